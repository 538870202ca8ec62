/*
 * Lets the user pick any number of barcodes from a filterable dropdown whose items come from a
 * server endpoint through a custom data adaptor, and reports the picked barcode strings to the
 * host page. The Barcodes list is both the dropdown's value and the list the select and remove
 * handlers edit in place. After each edit BarcodesChanged is raised, so a host using two-way
 * binding sees the change. Clearing swaps in a new empty list instead of emptying the old one. The
 * placeholder is translated only when the current language code is Arabic.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Toolbelt.Blazor.HttpClientInterceptor;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents
{
    public class BarcodeMultiSelection : ComponentBase
    {
        /// <summary>
        /// Arabic text keyed by the English placeholder; Translate reads it only in Arabic mode.
        /// </summary>
        public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>
        {
           {"Select a Barcode","حدد الباركود" }
        };

        #region Supplier

        /// <summary>
        /// Holds barcode strings, not ids, because the field settings map both the text and the
        /// value to the Barcode property.
        /// </summary>
        [Parameter] public List<string> Barcodes { get; set; } = new List<string>();
        [Parameter] public EventCallback<List<string>> BarcodesChanged { get; set; }

        [Inject] private LanguageHelper languageHelper { get; set; }

        public async Task HandleRemoveSelect(RemoveEventArgs<BarcodeDropDownView> args)
        {
            // Removes only the first matching string; if the barcode is absent the list is
            // unchanged, but the host is still notified.
            Barcodes.Remove(args.ItemData.Barcode);
            await BarcodesChanged.InvokeAsync(Barcodes);
        }

        public async Task HandleSelect(SelectEventArgs<BarcodeDropDownView> args)
        {
            // Appends without a duplicate check, so the list holds whatever sequence of selections
            // the dropdown reports.
            Barcodes.Add(args.ItemData.Barcode);
            await BarcodesChanged.InvokeAsync(Barcodes);
        }

        private async Task Cleared()
        {
            // A new instance is assigned, so a list the host still holds from before keeps its old
            // items; the host receives the empty one through the callback.
            Barcodes = new List<string>();
            await BarcodesChanged.InvokeAsync(Barcodes);
        }

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diff can match frames between
            // renders; they must stay unique and unchanged within this builder.
            builder.OpenComponent<SfMultiSelect<List<string>, BarcodeDropDownView>>(0);
            builder.AddAttribute(1, "Placeholder", Translate("Select a Barcode"));
            builder.AddAttribute(2, "AllowFiltering", true);
            builder.AddAttribute(3, "FilterBarPlaceholder", "ttt");
            builder.AddAttribute(4, "Value", Barcodes);
            // ValueChanged keeps the list the host passed; the select and remove handlers
            // update that same instance, and Cleared hands the host a new empty one.
            builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => { }));
            builder.AddAttribute(6, "ValueExpression", (Expression<Func<List<string>>>)(() => Barcodes));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<SfDataManager>(8);
                childBuilder.AddAttribute(9, "Adaptor", Adaptors.CustomAdaptor);
                childBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(adaptorBuilder =>
                {
                    adaptorBuilder.OpenComponent<CustomAdaptor<BarcodeDropDownView>>(11);
                    adaptorBuilder.AddAttribute(12, "Url", "api/Helper/BarcodeDropDown");
                    adaptorBuilder.CloseComponent();
                }));
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectFieldSettings>(14);
                childBuilder.AddAttribute(15, "Text", "Barcode");
                childBuilder.AddAttribute(16, "Value", "Barcode");
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<MultiSelectEvents<List<string>, BarcodeDropDownView>>(18);
                childBuilder.AddAttribute(19, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<BarcodeDropDownView>>(this, HandleRemoveSelect));
                childBuilder.AddAttribute(20, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<BarcodeDropDownView>>(this, HandleSelect));
                childBuilder.AddAttribute(21, "Cleared", EventCallback.Factory.Create<MouseEventArgs>(this, Cleared));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private string Translate(string key)
        {
            // Any language code other than ar, in any letter case, returns the key unchanged; in
            // Arabic mode a key missing from Lang yields null.
            if (languageHelper.LangCode.ToLower() == "ar")
            {
                return Lang.GetValueOrDefault(key);
            }
            else
            {
                return key;
            }
        }
    }
}
