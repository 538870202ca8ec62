/*
 * Builds, in code, the header and body of an import dialog that lets the user pick vouchers for
 * the current partner and import them. The body has a searchable combo box whose items are loaded
 * page by page through a custom adaptor from a partner-specific route. A pick is handed to
 * selectVoucher. When SelectedVoucher is set, an Add button calls AddVoucher. The SelectedVouchers
 * list is shown below with a delete icon per entry, and an Ok button at the bottom calls
 * ImportVouchers.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.AccountingPages.Components
{
    public partial class AdvancedVoucher : AdvancedVouhcerBase
    {
        /// <summary>
        /// Added as a valueless attribute to every element rendered here, so styles scoped to this
        /// component match the markup built by hand.
        /// </summary>
        private const string CssScope = "b-f13j5p3rhw";

        /// <summary>
        /// Dismissing the dialog discards the pending import through DiscardImportation.
        /// </summary>
        private void dismis()
        {
            DiscardImportation();
        }

        private void ImportDialogHeader(RenderTreeBuilder builder)
        {
            // The title is looked up in LangDictionary under the key "Import".
            builder.AddContent(0, DictionaryExtension.GetValueOrDefault(LangDictionary, "Import"));
        }

        private void ImportDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column justify-content-between");
            // The minimum height together with justify-content-between keeps the Ok footer at the
            // bottom of the dialog while the picker and list stay at the top.
            builder.AddAttribute(2, "style", "min-height:40rem");
            builder.AddAttribute(3, CssScope);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex flex-column gap-3");
            builder.AddAttribute(6, CssScope);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "d-flex align-items-center justify-content-center gap-3");
            builder.AddAttribute(9, "style", "width:100%");
            builder.AddAttribute(10, CssScope);

            builder.OpenComponent<SfComboBox<int?, Voucher>>(11);
            builder.AddAttribute(12, "Autofill", true);
            builder.AddAttribute(13, "Placeholder", DictionaryExtension.GetValueOrDefault(LangDictionary, "Search Vouchers"));
            builder.AddAttribute(14, "AllowFiltering", true);
            // Each request asks for 20 items plus the total count. Virtualization uses that count
            // to fetch further pages as the list scrolls instead of loading every voucher at once.
            builder.AddAttribute(15, "Query", new Query().Take(20).RequiresCount());
            builder.AddAttribute(16, "EnableVirtualization", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(comboBuilder =>
            {
                comboBuilder.OpenComponent<SfDataManager>(0);
                comboBuilder.AddAttribute(1, "Adaptor", Adaptors.CustomAdaptor);
                comboBuilder.AddAttribute(2, "ChildContent", (RenderFragment)(adaptorBuilder =>
                {
                    // The URL is rebuilt each time this fragment renders, so it follows the
                    // current voucherHeader.PartnerId. For example, route "vouchers/import" and
                    // PartnerId 7 give "vouchers/import/7".
                    string url = string.Concat(GetVouchersToImportRoute, $"/{voucherHeader.PartnerId}");
                    adaptorBuilder.OpenComponent<helper.CustomAdaptor<Voucher>>(0);
                    adaptorBuilder.AddAttribute(1, "Url", url);
                    adaptorBuilder.CloseComponent();
                }));
                comboBuilder.CloseComponent();

                comboBuilder.OpenComponent<ComboBoxEvents<int?, Voucher>>(3);
                comboBuilder.AddAttribute(4, "OnValueSelect",
                    EventCallback.Factory.Create<SelectEventArgs<Voucher>>(this,
                        new Action<SelectEventArgs<Voucher>>(e => selectVoucher(e.ItemData, e))));
                comboBuilder.CloseComponent();

                comboBuilder.OpenComponent<ComboBoxFieldSettings>(5);
                comboBuilder.AddAttribute(6, "Text", "VoucherCode");
                // The combo box value is the voucher Id and the displayed text is VoucherCode,
                // matching the int? value type declared above.
                comboBuilder.AddAttribute(7, "Value", "Id");
                comboBuilder.CloseComponent();

                comboBuilder.OpenComponent<ComboBoxTemplates<Voucher>>(8);
                comboBuilder.AddAttribute(9, "ItemTemplate", (RenderFragment<Voucher>)(voucher => itemBuilder =>
                {
                    itemBuilder.OpenElement(0, "div");
                    itemBuilder.AddAttribute(1, "class", "d-flex align-items-center justify-content-between");
                    itemBuilder.AddAttribute(2, CssScope);
                    itemBuilder.AddContent(3, voucher.VoucherCode);
                    itemBuilder.OpenElement(4, "i");
                    // The eye icon's hover handlers toggle HoveringOverEye. Each callback uses
                    // this component as receiver, so the component re-renders after the flag
                    // changes.
                    itemBuilder.AddAttribute(5, "onmouseover",
                        EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(() => HoveringOverEye = true)));
                    itemBuilder.AddAttribute(6, "onmouseout",
                        EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(() => HoveringOverEye = false)));
                    itemBuilder.AddAttribute(7, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(() => ShowBill(voucher))));
                    itemBuilder.AddAttribute(8, "class", "fa-solid fa-eye");
                    itemBuilder.AddAttribute(9, CssScope);
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                comboBuilder.CloseComponent();
            }));
            // The rendered combo box instance is stored in ImportComboBox so other members can
            // call it directly.
            builder.AddComponentReferenceCapture(18, value => ImportComboBox = (SfComboBox<int?, Voucher>)value);
            builder.CloseComponent();

            // The Add button exists only while a voucher is picked. AddVoucher is the step that
            // moves it toward the SelectedVouchers list shown below.
            if (SelectedVoucher != null)
            {
                builder.OpenComponent<MdButton>(19);
                builder.AddAttribute(20, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(AddVoucher)));
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(0, DictionaryExtension.GetValueOrDefault(LangDictionary, "Add"));
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "d-flex flex-column gap-1");
            builder.AddAttribute(24, CssScope);
            // One row per selected voucher. Sequence numbers repeat on each pass, which is
            // expected for rows produced by a loop.
            foreach (var voucher in SelectedVouchers)
            {
                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "d-flex align-items-center justify-content-between");
                builder.AddAttribute(27, CssScope);

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, CssScope);
                builder.AddContent(30, voucher.VoucherCode);
                builder.CloseElement();

                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(() => SelectedVouchers.Remove(voucher))));
                builder.AddAttribute(33, CssScope);
                builder.OpenComponent<DeleteIcon>(34);
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "d-flex justify-content-end");
            builder.AddAttribute(37, CssScope);
            builder.OpenComponent<MdButton>(38);
            // Ok starts the import of the vouchers gathered in the list through ImportVouchers.
            builder.AddAttribute(39, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(ImportVouchers)));
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddContent(0, DictionaryExtension.GetValueOrDefault(LangDictionary, "Ok"));
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
