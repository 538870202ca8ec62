/*
 * Lists, reads, creates and updates tax declarations through api/TaxDeclaration, and asks the
 * server for the detail lines of a date range. GetTaxDeclaration is overloaded: the
 * PaginationParams form returns a page of summaries, and the int form returns one full header.
 */
using System.Globalization;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/TaxDeclaration: tax returns for a period and the lines the server computes for
/// it.
/// </summary>
public class TaxDeclarationService
{
    private readonly HttpClientHelper httpClientHelper;

    public TaxDeclarationService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<PagedList<TaxDeclarationDto>> GetTaxDeclaration(PaginationParams paginationParams)
    {
        // The search text is escaped, and a null search goes as an empty value, since
        // Uri.EscapeDataString throws on null.
        return await httpClientHelper.Get<PagedList<TaxDeclarationDto>>($"api/TaxDeclaration?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }

    public async Task<TaxDeclarationHeaderDto> GetTaxDeclaration(int Id)
    {
        return await httpClientHelper.Get<TaxDeclarationHeaderDto>($"api/TaxDeclaration/{Id}", true);
    }

    public async Task<TaxDeclarationHeaderDto> CreateTaxDeclaration(TaxDeclarationHeaderDto header)
    {
        return await httpClientHelper.Add<TaxDeclarationHeaderDto, TaxDeclarationHeaderDto>("api/TaxDeclaration", header, true);
    }

    public async Task<TaxDeclarationHeaderDto> UpdateTaxDeclaration(TaxDeclarationHeaderDto header)
    {
        // There is no id in the route, so which declaration changes rests on the header in the
        // body.
        return await httpClientHelper.Update<TaxDeclarationHeaderDto, TaxDeclarationHeaderDto>("api/TaxDeclaration", header, true);
    }

    /// <summary>
    /// The declaration lines for the period's taxed sales and purchases.
    /// </summary>
    public async Task<List<TaxDeclarationDetailDto>> GenerateTaxDeclarationDetails(DateTime? FromDate, DateTime? ToDate)
    {
        // Both ends of the range are written as year-month-day with the invariant culture, so the
        // text is the same whatever the client's culture. A null end is sent as an empty value, so
        // the query still carries both parameter names.
        var from = FromDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        var to = ToDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        return await httpClientHelper.Get<List<TaxDeclarationDetailDto>>($"api/TaxDeclaration/GenerateDetails?FromDate={from}&ToDate={to}", true);
    }
}
