/*
 * Renders an authorized payslip records page by building its render tree directly. It places an
 * explanation component for screen 246 first, then a generic paged list of PayslipHeaderView rows.
 * The list gets GetItems as its data source, which hands the paging request to the injected
 * PayslipHeaderView's GetAll. It also gets a column fragment that takes a dictionary of display
 * texts, so the header and status labels are looked up in whatever dictionary the list passes in.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/PayslipRecords")]
public class PayslipRecords : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 25 stay fixed for each call site so Blazor's diffing can match
        // frames between renders. They must remain unique and increasing within this method.
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 246);
        builder.AddAttribute(2, "Customid", (int?)176);
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\t");
        builder.OpenComponent<PagedListTemplate<PayslipHeaderView>>(4);
        builder.AddAttribute(5, "Title", "Payslip Records");
        builder.AddAttribute(6, "Route", "PayslipRecords");
        builder.AddAttribute(7, "ScreenCode", "WJJES");
        builder.AddAttribute(8, "ScreenId", 246);
        builder.AddAttribute(9, "GetItems", new Func<PaginationParams, Task<PagedList<PayslipHeaderView>>>(GetItems));
        // Each header text is looked up by its English key, and GetValueOrDefault yields null when
        // the dictionary lacks that key.
        builder.AddAttribute(10, "PlGridColumns", new RenderFragment<Dictionary<string, string>>((Dictionary<string, string> PDictionary) => (RenderFragment)delegate (RenderTreeBuilder __builder2)
        {
            __builder2.OpenComponent<GridColumn>(11);
            __builder2.AddAttribute(12, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("PayslipCode"));
            __builder2.AddAttribute(13, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Code")));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(14, "\n\t\t\t");
            __builder2.OpenComponent<GridColumn>(15);
            __builder2.AddAttribute(16, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("AttendanceCode"));
            __builder2.AddAttribute(17, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Attendance Reference")));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(18, "\n\t\t\t");
            __builder2.OpenComponent<GridColumn>(19);
            __builder2.AddAttribute(20, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault("Status")));
            // This column binds no Field; instead its Template casts each row object to
            // PayslipHeaderView and renders a Status component for it.
            __builder2.AddAttribute(21, "Template", (RenderFragment<object>)((object context) => (RenderFragment)delegate (RenderTreeBuilder __builder3)
            {
                PayslipHeaderView PayslipHeaderView = context as PayslipHeaderView;
                __builder3.OpenComponent<Status>(22);
                __builder3.AddAttribute(23, "StatusName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PDictionary.GetValueOrDefault(PayslipHeaderView.StatusName)));
                // Reading StatusId.Value needs every row to carry a status id, because a null one
                // throws InvalidOperationException. A status name missing from the dictionary
                // passes a null StatusName.
                __builder3.AddAttribute(24, "StatusId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PayslipHeaderView.StatusId.Value));
                __builder3.AddAttribute(25, "ModuleCode", "ACC");
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Returns GetAll's PagedList unchanged for the paging parameters the list template supplies
    /// through its GetItems delegate.
    /// </summary>
    public async Task<PagedList<PayslipHeaderView>> GetItems(PaginationParams paginationParams)
    {
        return await _payslipHeaderView.GetAll(paginationParams);
    }

    /// <summary>
    /// Blazor sets injected properties after construction, so the registered service replaces the
    /// initializer's instance before GetItems can run.
    /// </summary>
    [Inject]
    public PayslipHeaderView _payslipHeaderView { get; set; } = new();
}
