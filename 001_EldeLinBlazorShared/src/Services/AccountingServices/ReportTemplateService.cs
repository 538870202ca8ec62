using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;

namespace EldeLin.Blazor.Shared.Services.AccountingServices;

/// <summary>
/// Client for api/ReportTemplate: the layouts of the financial reports. Saving or deleting a
/// template raises an event, so every open list of templates can follow the change.
/// </summary>
public class ReportTemplateService
{
    private readonly HttpClientHelper httpClientHelper;

    public ReportTemplateService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    /// <summary>
    /// Raised with the template as saved.
    /// </summary>
    public event Action<ReportTemplate> OnReportTemplateUpdated;

    /// <summary>
    /// Raised with the template that was deleted.
    /// </summary>
    public event Action<ReportTemplate> OnReportTemplateDeleted;

    public async Task<IEnumerable<ReportType>> GetReportTypes()
    {
        return await httpClientHelper.Get<IEnumerable<ReportType>>("api/ReportTemplate/ReportTypes", true);
    }

    public async Task<IEnumerable<ReportTemplate>> GetReportTemplates()
    {
        return await httpClientHelper.Get<IEnumerable<ReportTemplate>>("api/ReportTemplate", true);
    }

    /// <summary>
    /// Sets the report's default template on the parameters, or 0 when the report has none.
    /// </summary>
    public async Task GetReportTemplate(string ReportName, TBReportFilterParameters reportParameters)
    {
        var template = await httpClientHelper.Get<ReportTemplate>($"api/ReportTemplate/Default?ReportName={Uri.EscapeDataString(ReportName)}", true);
        reportParameters.ReportTemplateId = template?.Id ?? 0;
    }

    public async Task<ReportTemplate> AddTemplate(ReportTemplate template)
    {
        return await httpClientHelper.Add<ReportTemplate, ReportTemplate>("api/ReportTemplate", template, true);
    }

    public async Task<ReportTemplate> UpdateTemplate(ReportTemplate template)
    {
        var saved = await httpClientHelper.Update<ReportTemplate, ReportTemplate>("api/ReportTemplate", template, true);
        OnReportTemplateUpdated?.Invoke(saved ?? template);
        return saved;
    }

    public async Task<ReportTemplate> DeleteTemplate(short Id)
    {
        var deleted = await httpClientHelper.Delete<ReportTemplate>($"api/ReportTemplate/{Id}", true);
        OnReportTemplateDeleted?.Invoke(deleted ?? new ReportTemplate { Id = Id });
        return deleted;
    }
}
