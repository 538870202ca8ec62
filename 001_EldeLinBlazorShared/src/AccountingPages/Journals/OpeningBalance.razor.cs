/*
 * Defines two routed Blazor components for opening-balance vouchers, both guarded by [Authorize],
 * that build their UI in code through BuildRenderTree instead of markup. The list component hands
 * PagedListTemplate an API route and a column template. Each column header text is looked up in
 * the language dictionary that the template passes in. The status column draws a Status component
 * instead of the raw id. The detail component serves both an integer-id route and a "New" route
 * and hands the editing to JournalVoucherComp, passing it a count-fetching callback that uses the
 * injected OpeningBalanceService. Both components render an explanation component after their main
 * content.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;
using VoucherHeader = EldeLin.Blazor.Shared.ViewModels.Accounting.VoucherHeader;
using Status = EldeLin.Blazor.Shared.Components.Utilities.Status;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals;


[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/ACC/services")]
public class OpeningBalanceList : JournalEntriesBase
{
    [Inject] public OpeningBalanceService JournalVoucherService { get; set; }

    /// <summary>
    /// Forwards the paging parameters to the service and returns the page it produces. Any
    /// exception from the service reaches the caller unchanged.
    /// </summary>
    public async Task<PagedList<VoucherHeader>> GetVouchers(PaginationParams paginationParams)
    {
        try
        {
            return await JournalVoucherService.GetVoucherHeaders(paginationParams);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// The integer passed to each builder call is a sequence number that the renderer uses to diff
    /// one render against the next. Keep them constant literals, unique and increasing within a
    /// builder, when adding or moving attributes. Gaps between them are allowed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PagedListTemplate<VoucherHeader>>(0);
        builder.AddAttribute(1, "ScreenCode", "OPB");
        builder.AddAttribute(2, "ScreenId", 230);
        builder.AddAttribute(3, "Title", "Opening Balance");
        builder.AddAttribute(4, "Route", "ACC/services");
        builder.AddAttribute(5, "DataRoute", "api/OpeningBalance");
        builder.AddAttribute(6, "AllowPagination", true);
        // The lambda runs with the dictionary that PagedListTemplate supplies. The English text
        // passed to GetValueOrDefault is the lookup key for each header, so renaming that text
        // changes which entry is found.
        builder.AddAttribute(7, "PlGridColumns", (RenderFragment<Dictionary<string, string>>)(langDictionary => columnsBuilder =>
        {
            columnsBuilder.OpenComponent<GridColumn>(8);
            columnsBuilder.AddAttribute(9, "Field", "VoucherCode");
            columnsBuilder.AddAttribute(10, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Code"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(12);
            columnsBuilder.AddAttribute(13, "Field", "VoucherDate");
            columnsBuilder.AddAttribute(14, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Date"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(16);
            columnsBuilder.AddAttribute(17, "Field", "VoucherReference");
            columnsBuilder.AddAttribute(18, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Reference"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(20);
            columnsBuilder.AddAttribute(21, "Field", "VoucherDescription");
            columnsBuilder.AddAttribute(22, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Description"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(24);
            columnsBuilder.AddAttribute(25, "Field", "Total");
            columnsBuilder.AddAttribute(26, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Total"));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(28);
            columnsBuilder.AddAttribute(29, "Field", "StatusId");
            columnsBuilder.AddAttribute(30, "HeaderText", DictionaryExtension.GetValueOrDefault(langDictionary, "Status"));
            // The cell context is cast to VoucherHeader, the row type given to PagedListTemplate.
            // The sort or filter field stays the numeric StatusId.
            columnsBuilder.AddAttribute(31, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                var voucher = context as VoucherHeader;
                templateBuilder.OpenComponent<Status>(32);
                // StatusName itself is used as a dictionary key, so the displayed status is
                // translated like the column headers.
                templateBuilder.AddAttribute(33, "StatusName", DictionaryExtension.GetValueOrDefault(langDictionary, voucher.StatusName));
                templateBuilder.AddAttribute(34, "StatusId", voucher.StatusId);
                templateBuilder.AddAttribute(35, "ModuleCode", "ACC");
                templateBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // Opened after the grid closes, so the explanation is a sibling rendered below the list,
        // not part of it.
        builder.OpenComponent<ScreenExplantionComp>(37);
        builder.AddAttribute(38, "Screenid", 260);
        builder.AddAttribute(39, "Customid", (int?)217);
        builder.CloseComponent();
    }
}

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/ACC/services/{Id:int}")]
[Route("/ACC/services/New")]
public class OpeningBalance : ComponentBase
{
    /// <summary>
    /// On "/ACC/services/New" there is no Id segment, so Id keeps its default 0. On
    /// "/ACC/services/7" the route constraint parses 7.
    /// </summary>
    [Parameter] public int Id { get; set; } = 0;

	[Inject] public OpeningBalanceService JournalVoucherService { get; set; }

	/// <summary>
	/// Passed as a delegate through the GetLists attribute. JournalVoucherComp decides when to call
	/// it.
	/// </summary>
	public async Task<ListCount> GetListCount()
	{
		return await JournalVoucherService.GetVoucherCount();
	}

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<JournalVoucherComp>(0);
        builder.AddAttribute(1, "ScreenCode", "OPB");
        // The document type is fixed at 41 and the child is told not to offer a choice, so every
        // voucher made here carries that type.
        builder.AddAttribute(2, "AllowChosingDocType", false);
        builder.AddAttribute(3, "DocuType", (byte)41);
        builder.AddAttribute(4, "Id", Id);
        builder.AddAttribute(5, "BaseRoute", "ACC/services");
        builder.AddAttribute(6, "Title", "Opening Balance");
        builder.AddAttribute(7, "GetLists", GetListCount);
        builder.CloseComponent();

        builder.OpenComponent<ScreenExplantionComp>(9);
        builder.AddAttribute(10, "Screenid", 260);
        // Picks the explanation variant by mode: Id 0 (the New route) gives 115, and any other Id,
        // for example 7, gives 116.
        builder.AddAttribute(11, "Customid", (int?)(Id == 0 ? 115 : 116));
        builder.CloseComponent();
    }
}
