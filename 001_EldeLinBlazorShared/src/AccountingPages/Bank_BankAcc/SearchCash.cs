/*
 * Renders a searchable, virtualized combo box of cash funds by building the render tree in code,
 * and loads its items through a custom data adaptor pointed at the api/CashFund endpoint. A
 * selection comes back through valueChanged. That method stores the id, raises the two-way binding
 * callback, then looks up the matching item among those the combo box has loaded and raises
 * AccountChosen with it. valueChanged depends on the ComboBox reference captured during rendering,
 * so it only works after the first render.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.RequestDto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    public class SearchCash : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the renderer's diff can match frames across
            // renders. Gaps such as 14 and 19 are harmless, but the numbers must not be computed
            // at run time.
            builder.OpenComponent<SfComboBox<short?, CashFundsView>>(0);
            builder.AddAttribute(1, "Autofill", true);
            builder.AddAttribute(2, "Placeholder", _languageHelper.IsRTL ? "البحث عن الحساب" : "Search Accounts");
            builder.AddAttribute(3, "AllowFiltering", true);
            builder.AddAttribute(4, "EnableVirtualization", true);
            builder.AddAttribute(5, "Value", AccountIdValue);
            // Routing ValueChanged to valueChanged lets this component update its own copy before
            // notifying the parent, instead of binding the parent callback directly.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<short?>(this, valueChanged));
            builder.AddAttribute(7, "Query", Query);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDataManager>(9);
                content.AddAttribute(10, "Adaptor", Adaptors.CustomAdaptor);
                content.AddAttribute(11, "ChildContent", (RenderFragment)(adaptor =>
                {
                    adaptor.OpenComponent<CustomAdaptor<CashFundsView>>(12);
                    adaptor.AddAttribute(13, "Url", "api/CashFund");
                    adaptor.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<ComboBoxTemplates<CashFundsView>>(15);
                // Each dropdown row shows only the fund's CashFundName inside a span.
                content.AddAttribute(16, "ItemTemplate", (RenderFragment<CashFundsView>)(item => itemBuilder =>
                {
                    itemBuilder.OpenElement(17, "span");
                    itemBuilder.AddContent(18, item.CashFundName);
                    itemBuilder.CloseElement();
                }));
                content.CloseComponent();

                // Text maps to CashFundName and Value maps to Id, so the short? value the combo
                // box reports is the selected fund's Id.
                content.OpenComponent<ComboBoxFieldSettings>(20);
                content.AddAttribute(21, "Text", "CashFundName");
                content.AddAttribute(22, "Value", "Id");
                content.CloseComponent();
            }));
            // ComboBox is assigned only after the component has rendered once, and stays null
            // before that.
            builder.AddComponentReferenceCapture(23, value => ComboBox = (SfComboBox<short?, CashFundsView>)value);
            builder.CloseComponent();
        }

        public SfComboBox<short?, CashFundsView> ComboBox { get; set; }

        [Parameter]
        public byte CurrencyId { get; set; }
        [Parameter]
        public byte TypeId { get; set; }
        [Parameter]
        public short? AccountIdValue { get; set; }

        [Parameter]
        public EventCallback<short?> AccountIdValueChanged { get; set; }
        [Parameter]
        public EventCallback<CashFundsView> AccountChosen { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        public async Task valueChanged(short? value)
        {
            AccountIdValue = value;
            await AccountIdValueChanged.InvokeAsync(AccountIdValue);

            // FirstOrDefault returns null when none of the loaded items has this id, for example
            // when value is null after the box is cleared. In that case AccountChosen is not
            // raised.
            var AccountChose = (await ComboBox.GetItemsAsync()).FirstOrDefault(S => S.Id == value);
            if (AccountChose != null)
            {
                await AccountChosen.InvokeAsync(AccountChose);
            }
        }
        /// <summary>
        /// Each request asks for at most 20 rows plus a total count, which the virtualized list
        /// uses to size its scroll range.
        /// </summary>
        public Query Query = new Query().Select(new List<string> { "AccountName" })
                                 .Take(20).RequiresCount();
    }
}
