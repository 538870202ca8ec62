/*
 * Renders a combo box over an account list that the parent supplies, with no remote data source.
 * Filtering happens on the client with a Contains match against the CodeAndName field. On change,
 * the new id is sent to the parent. The row is then looked up in the combo's items and passed to
 * ChosenAccount when found.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Components
{
    public class SearchCompanyAcc : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(0);
            // The list is bound directly, so filtering and display work only on the rows the
            // parent passed in.
            builder.AddAttribute(1, "DataSource", ChartList);
            builder.AddAttribute(2, "Enabled", Enabled);
            builder.AddAttribute(3, "Autofill", true);
            builder.AddAttribute(4, "Placeholder", "Search Accounts By Code/name");
            builder.AddAttribute(5, "AllowFiltering", true);
            builder.AddAttribute(6, "EnableVirtualization", true);
            builder.AddAttribute(7, "Value", AccountId);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            // Contains matches anywhere in the text, e.g. typing "100" matches "4100 Cash" as well
            // as "1001 Bank".
            builder.AddAttribute(9, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ComboBoxFieldSettings>(11);
                content.AddAttribute(12, "Text", "CodeAndName");
                content.AddAttribute(13, "Value", "Id");
                content.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, value => ComboBox = (SfComboBox<int?, AccountChartDto>)value);
            builder.CloseComponent();
        }

        public SfComboBox<int?, AccountChartDto> ComboBox { get; set; }
        [Parameter] public int? AccountId { get; set; }
        [Parameter] public EventCallback<int?> AccountIdChanged { get; set; }
        /// <summary>
        /// The default empty list leaves the dropdown with no items until the parent provides some.
        /// </summary>
        [Parameter] public List<AccountChartDto> ChartList { get; set; } = new();
        [Parameter] public EventCallback<AccountChartDto> ChosenAccount { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;

        public async Task valueChanged(int? value)
        {
            AccountId = value;
            await AccountIdChanged.InvokeAsync(AccountId);
            // When the value is null or not among the items, ChosenAccount is skipped; the parent
            // only receives AccountIdChanged with that value.
            var item = (await ComboBox.GetItemsAsync()).Where(S => S.Id == value).FirstOrDefault();
            if (item != null)
            {
                await ChosenAccount.InvokeAsync(item);
            }
        }
    }

}
