/*
 * Renders the allowed discount vouchers screen. It gives a shared paged list template a
 * data-fetching delegate and a column layout, then adds a screen explanation component after it.
 * The template calls GetAllowedDiscountVouchers with its paging state to get rows. It also passes
 * the language dictionary to the column fragment, so each header and status label is looked up
 * there. GoToPayment turns a clicked row into a route to that voucher's own page.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Purchase
{
    [Layout(typeof(PurchaseLayout))]
    [Route("/DiscountVouchers")]
    [Authorize]
    [Authorize]
    public class AllowedDiscountVouchers : ComponentBase
    {
        [Inject] public DiscountVoucherService DiscountVoucherService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Passes the template's paging request straight to the voucher service and returns the
        /// page unchanged. No filtering happens here.
        /// </summary>
        public async Task<PagedList<DiscountVoucher>> GetAllowedDiscountVouchers(PaginationParams pagination)
        {
            return await DiscountVoucherService.GetDiscountVouchers(pagination);
        }

        public void GoToPayment(RecordClickEventArgs<DiscountVoucher> recordClickEventArgs)
        {
            // The path has no leading slash, so NavigationManager resolves it against the app's
            // base URI. A row with Id 15 leads to DiscountVouchers/15.
            NavigationManager.NavigateTo($"DiscountVouchers/{recordClickEventArgs.RowData.Id}");
        }

        /// <summary>
        /// The render tree is built by hand instead of from markup. Each sequence number passed to
        /// the builder must stay fixed for its code location so Blazor's diffing can match frames
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PagedListTemplate<DiscountVoucher>>(0);
            builder.AddAttribute(1, "ScreenCode", "ONVYI");
            builder.AddAttribute(2, "ScreenId", 230);
            builder.AddAttribute(3, "Title", "Allowed Discount Vouchers");
            builder.AddAttribute(4, "Route", "DiscountVouchers");
            // The method group is wrapped in an explicit Func because a method group has no type
            // of its own and cannot otherwise be stored as the attribute's value.
            builder.AddAttribute(5, "GetItems", new Func<PaginationParams, Task<PagedList<DiscountVoucher>>>(GetAllowedDiscountVouchers));
            // The fragment receives the language dictionary from the template, so headers are
            // translated when the grid renders its columns.
            builder.AddAttribute(6, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)(langDictionary => columnsBuilder =>
            {
                var columns = new[]
                {
                    (Field: "VoucherCode", Header: "Code"),
                    (Field: "PartnerName", Header: "Supplier"),
                    (Field: "Amount", Header: "Amount"),
                    (Field: "VoucherDescription", Header: "Description"),
                    (Field: "DiscountPercent", Header: "Discount"),
                    (Field: "CostCentreName", Header: "Cost Center")
                };

                // Sequence numbers 0 to 2 repeat on every pass of the loop. This is allowed
                // because they identify the code position, not the individual column.
                foreach (var column in columns)
                {
                    columnsBuilder.OpenComponent<GridColumn>(0);
                    columnsBuilder.AddAttribute(1, "Field", column.Field);
                    columnsBuilder.AddAttribute(2, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, column.Header));
                    columnsBuilder.CloseComponent();
                }

                // The status column is added after the loop with its own sequence range because it
                // needs sorting, filtering and a custom cell template.
                columnsBuilder.OpenComponent<GridColumn>(3);
                columnsBuilder.AddAttribute(4, "Field", "StatusId");
                columnsBuilder.AddAttribute(5, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
                columnsBuilder.AddAttribute(6, "AllowSorting", true);
                columnsBuilder.AddAttribute(7, "AllowFiltering", true);
                columnsBuilder.AddAttribute(8, "Template", (RenderFragment<object>)(context => templateBuilder =>
                {
                    // The grid hands each row to the template as object, and the cast recovers the
                    // voucher. Its status name, translated through the dictionary, and its status
                    // id then go to the Status component.
                    var voucher = context as DiscountVoucher;
                    templateBuilder.OpenComponent<Status>(0);
                    templateBuilder.AddAttribute(1, "StatusName", DictionaryExtension.GetValueOrDefault(langDictionary, voucher.StatusName));
                    templateBuilder.AddAttribute(2, "StatusId", voucher.StatusId);
                    templateBuilder.AddAttribute(3, "ModuleCode", "ACC");
                    templateBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<ScreenExplantionComp>(7);
            builder.AddAttribute(8, "Screenid", 223);
            builder.AddAttribute(9, "Customid", (int?)260);
            builder.AddAttribute(10, "CallerId", 3);
            builder.CloseComponent();
        }
    }
}
