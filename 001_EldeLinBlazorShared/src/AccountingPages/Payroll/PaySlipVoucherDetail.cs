/*
 * Fetches the journal lines of one payslip from the server whenever its parameters are set and
 * shows them read-only in a paged Syncfusion grid with five columns. OnParametersSetAsync replaces
 * Details, and the render that follows hands that list to the grid as its DataSource. AddColumn
 * builds each column and looks its header text up in PDictionary, so the shown headers depend
 * entirely on what the parent passes there.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    /// <summary>
    /// The journal lines a posted payslip batch was booked with: account, description, debit,
    /// credit and cost centre.
    /// </summary>
    public class PaySlipVoucherDetail : ComponentBase
    {
        [Parameter] public int Id { get; set; }
        /// <summary>
        /// Maps the English header keys used in BuildRenderTree, such as "Cost Center", to the text
        /// shown; a key it lacks gives the column a null header through GetValueOrDefault.
        /// </summary>
        [Parameter] public Dictionary<string, string> PDictionary { get; set; } = new();
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        public List<VoucherDetail> Details { get; set; } = new();

        protected override async Task OnParametersSetAsync()
        {
            // Runs each time the parent sets parameters, not only once, so a new Id reloads the
            // lines; a null reply becomes an empty list, so the grid never receives null.
            Details = (await httpClientHelper.Get<IEnumerable<VoucherDetail>>($"api/Payslip/{Id}/VoucherDetails", true))?.ToList() ?? new();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<VoucherDetail>>(0);
            builder.AddAttribute(1, "DataSource", Details);
            builder.AddAttribute(2, "AllowPaging", true);
            builder.AddAttribute(3, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridColumns>(0);
                grid.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
                {
                    // Each call passes its own region number, which lets the sequence numbers
                    // inside AddColumn restart at 0 for every column without clashing in the
                    // render tree.
                    AddColumn(columns, 0, nameof(VoucherDetail.AccountName), "Account");
                    AddColumn(columns, 1, nameof(VoucherDetail.Description), "Description");
                    AddColumn(columns, 2, nameof(VoucherDetail.Debit), "Debit");
                    AddColumn(columns, 3, nameof(VoucherDetail.Credit), "Credit");
                    AddColumn(columns, 4, nameof(VoucherDetail.CostCenterName), "Cost Center");
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void AddColumn(RenderTreeBuilder builder, int region, string field, string header)
        {
            builder.OpenRegion(region);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            // The header argument is a lookup key, not display text, so a missing entry in
            // PDictionary leaves the column header empty rather than showing the English key.
            builder.AddAttribute(2, "HeaderText", PDictionary.GetValueOrDefault(header));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
