/*
 * Client for the report column designer. It lists reports together with their print templates and
 * fields, and it manages each template's hidden fields, its default flag and its page orientation.
 * Every call goes through HttpClientHelper with a relative URL. The list reads rethrow failures
 * unchanged, and the remaining methods have no handler at all. Setting the default and changing
 * the orientation are issued through the helper's Get call, and both return a template list.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class ReportDesignerService
	{
		private readonly HttpClientHelper httpClientHelper;
		public ReportDesignerService(HttpClientHelper httpClientHelper)
		{
			this.httpClientHelper = httpClientHelper;
		}

		public async Task<List<ReportsView>> GetReports()
		{
			try
			{
				return await httpClientHelper.Get<List<ReportsView>>("api/ReportColumnDesigner/ReportsList", true);
			}
			catch (Exception)
			{

				throw;
			}

		}

		/// <summary>
		/// Templates are looked up by report id, while hidden fields below are looked up by
		/// template id.
		/// </summary>
		public async Task<List<ReportTemplatePrintView>> GetReportTemplates(int ReportId)
		{
			try
			{
				return await httpClientHelper.Get<List<ReportTemplatePrintView>>($"api/ReportColumnDesigner/ReportTemplatesList?ReportId={ReportId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}
		public async Task<List<ReportFieldView>> GetReportFields(int ReportId)
		{
			try
			{
				return await httpClientHelper.Get<List<ReportFieldView>>($"api/ReportColumnDesigner/ReportFieldsList?ReportId={ReportId}", true);
			}
			catch (Exception)
			{

				throw;
			}

		}

		public async Task<List<ReportTemplateHiddenFieldView>> GetReportHiddenFields(int ReportTemplateId)
		{
			try
			{
				return await httpClientHelper.Get<List<ReportTemplateHiddenFieldView>>($"api/ReportColumnDesigner/ReportTemplateHiddenFieldsList?ReportTemplateId={ReportTemplateId}", true);
			}
			catch (Exception)
			{

				throw;
			}
		}
		public async Task<ReportTemplateHiddenFieldView> AddHiddenField(ReportTemplateHiddenFieldView HiddenField)
		{
			return await httpClientHelper.Add<ReportTemplateHiddenFieldView, ReportTemplateHiddenFieldView>("api/ReportColumnDesigner/ReportTemplateHiddenFieldsCreate", HiddenField, true);
		}
		public async Task<ReportTemplateHiddenFieldView> RemoveHiddenField(int ReportTemplateHiddenFieldId)
		{
			// The hidden field is removed by its own id, and the helper's generic argument types
			// the returned view.
			return await httpClientHelper.Delete<ReportTemplateHiddenFieldView>($"api/ReportColumnDesigner/ReportTemplateHiddenFieldsDelete?ReportTemplateHiddenFieldId={ReportTemplateHiddenFieldId}", true);
		}

		public async Task<ReportTemplatePrintView> AddTemplate(ReportTemplatePrintView ReportTemplate)
		{
			return await httpClientHelper.Add<ReportTemplatePrintView, ReportTemplatePrintView>("api/ReportColumnDesigner/ReportTemplateCreate", ReportTemplate, true);
		}

		public async Task<ReportTemplatePrintView> DeleteTemplate(int ReportTemplateId)
		{
			// The ReportTemplateId argument is sent under the query name ReportTemplatePrintId.
			return await httpClientHelper.Delete<ReportTemplatePrintView>($"api/ReportColumnDesigner/ReportTemplateDelete?ReportTemplatePrintId={ReportTemplateId}", true);
		}

		public async Task<List<ReportTemplatePrintView>> SetTemplateDefualt(int ReportTemplateId, int ReportId)
		{
			// Both ids are sent, so the server receives the report whose templates are involved
			// along with the chosen template.
			return await httpClientHelper.Get<List<ReportTemplatePrintView>>($"api/ReportColumnDesigner/ReportTemplateSetDefault?ReportTemplateId={ReportTemplateId}&ReportId={ReportId}", true);
		}

		public async Task<List<ReportTemplatePrintView>> ChangeReportTemplateOrentation(int TemplateId, bool IsLandscape)
		{
			// The flag is negated before it is sent, and a bool formats as True or False. So
			// passing IsLandscape true requests IsLandscape=False, and passing false requests
			// IsLandscape=True.
			return await httpClientHelper.Get<List<ReportTemplatePrintView>>($"api/ReportColumnDesigner/ReportTemplateChangeOrentation?TemplateId={TemplateId}&IsLandscape={!IsLandscape}", true);
		}
	}
}
