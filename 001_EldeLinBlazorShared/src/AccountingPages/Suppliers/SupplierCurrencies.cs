/*
 * Multi-select of additional currencies for a supplier, with two modes chosen by Id. When Id is
 * positive, it loads the saved currencies into the selection on each parameter set and writes
 * every add or remove straight through ISupplierService. Otherwise, it keeps a local list of
 * PartnerCurrencyDto entries, does not save them itself, and reports the whole list to the parent
 * through OnCurrencyListChange after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.AccountingPages.Suppliers
{
    public class SupplierCurrencies : ComponentBase
    {
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and used by the select handler to move
        /// focus off the control, so it is available only after the first render.
        /// </summary>
        private SfMultiSelect<List<byte>, Currencies?>? MultiSelectCurrency;
        [Parameter] public IEnumerable<Currencies> currencies { get; set; } = default!;
        [Parameter] public int Id { get; set; }
        [Parameter] public EventCallback<List<PartnerCurrencyDto>> OnCurrencyListChange { get; set; }

        [Parameter] public Dictionary<string, string> CDictionary { get; set; }
        /// <summary>
        /// For a saved supplier, this mirrors the rows last loaded. For an unsaved one, it is the
        /// list sent to the parent, and the same instance is passed on every change.
        /// </summary>
        private List<PartnerCurrencyDto> SupplierCurrenciesList { get; set; } = new List<PartnerCurrencyDto>();
        public List<byte> Multicurrency { get; set; } = new List<byte>();
        public List<byte> currenciesList { get; set; } = new List<byte>();
        [Parameter] public bool Enabled { get; set; } = true;
        [Inject] public ISupplierService supplierService { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "flex-item-detail");
            builder.OpenComponent<SfMultiSelect<List<byte>, Currencies>>(2);
            builder.AddAttribute(3, "ID", "default");
            builder.AddAttribute(4, "FloatLabelType", FloatLabelType.Always);
            builder.AddAttribute(5, "Mode", VisualMode.Box);
            // The indexer throws KeyNotFoundException if CDictionary lacks this key, so the
            // dictionary must be set and contain it before the first render.
            builder.AddAttribute(6, "Placeholder", CDictionary["Choose additional currencies"]);
            builder.AddAttribute(7, "DataSource", currencies);
            builder.AddAttribute(8, "ShowDropDownIcon", true);
            builder.AddAttribute(9, "Enabled", Enabled);
            builder.AddAttribute(10, "Value", Multicurrency);
            // Two-way binding: ValueChanged replaces Multicurrency with the control's new list,
            // and ValueExpression identifies the bound property.
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<List<byte>>(this, value => Multicurrency = value));
            builder.AddAttribute(12, "ValueExpression", (Expression<Func<List<byte>>>)(() => Multicurrency));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<MultiSelectEvents<List<byte>, Currencies>>(14);
                childBuilder.AddAttribute(15, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Currencies>>(this, OnValueSelecthandler));
                childBuilder.AddAttribute(16, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<Currencies>>(this, OnValueRemovehandler));
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectFieldSettings>(17);
                childBuilder.AddAttribute(18, "Text", "CurrencyName");
                childBuilder.AddAttribute(19, "Value", "Id");
                childBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(20, reference => MultiSelectCurrency = (SfMultiSelect<List<byte>, Currencies?>)reference);
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Id 0 means there is no saved supplier to load, so the current selection and local
            // list are kept.
            if (Id == 0)
                return;
            SupplierCurrenciesList = (await supplierService.GetSupplierCurrencies(Id)).ToList();
            currenciesList.Clear();
            foreach (var v in SupplierCurrenciesList)
            {
                currenciesList.Add(v.CurrencyId);
            }
            // Copied into a new list so the bound value does not share the instance that is
            // cleared on the next load. For example, rows with CurrencyId 3 and 5 give a selection
            // of [3, 5].
            Multicurrency = currenciesList.ToList();
        }

        private async void OnValueSelecthandler(SelectEventArgs<Currencies> args)
        {
            if (Id > 0)
            {
                await supplierService.AddSupplierCurrency(Id, args.ItemData.Id);
            }
            else
            {
                // PartnerId takes the current Id, which on this path is zero or negative.
                var partnerCurrency = new PartnerCurrencyDto() { PartnerId = Id, CurrencyId = args.ItemData.Id };
                SupplierCurrenciesList.Add(partnerCurrency);
                await OnCurrencyListChange.InvokeAsync(SupplierCurrenciesList);
            }

            await MultiSelectCurrency!.FocusOutAsync();
        }

        private async void OnValueRemovehandler(RemoveEventArgs<Currencies> args)
        {
            if (Id > 0)
            {
                await supplierService.DeleteSupplierCurrency(Id, args.ItemData.Id);
            }
            else
            {
                // A currency not in the local list gets index -1 and is ignored without notifying
                // the parent; the null-conditional also yields -1 if the list is null.
                var index = SupplierCurrenciesList?.FindIndex(c => c.CurrencyId == args.ItemData.Id) ?? -1;
                if (index >= 0)
                {
                    SupplierCurrenciesList!.RemoveAt(index);
                    await OnCurrencyListChange.InvokeAsync(SupplierCurrenciesList);
                }
            }
            // InvokeAsync brings the rerender back onto the renderer's context after the awaits
            // above.
            await InvokeAsync(StateHasChanged);
        }
    }
}
