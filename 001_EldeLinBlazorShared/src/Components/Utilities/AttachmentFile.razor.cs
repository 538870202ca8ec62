/*
 * Displays, previews, downloads, uploads and removes the archived attachment for one record
 * through the EArchive API. Id, DocumentTypeId, ModuleCode, the active company and the subdomain
 * go into QueryParams, which the count, fetch and download requests all share. Each parameter
 * change refreshes Count. Opening the dialog fetches the file once per Id. Uploader events attach
 * the token, company and subdomain to requests, then update ExistingFile and Count when an upload
 * completes.
 */
using Blazored.LocalStorage;

using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

using System.Net.Http.Json;

using FileInfo = EldeLin.Blazor.Shared.Extensions.FileInfo;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
	[Route("/testupload")]
	[Layout(typeof(AccountsLayout))]
	public partial class AttachmentFile : ComponentBase
	{
		[Inject] public NavigationManager navManager { get; set; } = null!;
		[Inject] public SharedAuthService sharedAuthService { get; set; } = null!;
		[Inject] public LanguageHelper LanguageHelper { get; set; } = null!;
		[Inject] public IJSRuntime jSRuntime { get; set; } = null!;
		[Inject] public HttpClient httpClient { get; set; } = null!;
		public string ApiAddress
		{
			// Always follows the injected client's base address; assigned values are discarded.
			get => httpClient.BaseAddress!.AbsoluteUri;
			set { }
		}
		SfUploader UploadObj = new();
		[Parameter, EditorRequired] public int Id { get; set; }
		/// <summary>
		/// Id whose file was last fetched, so reopening the dialog for the same record skips the
		/// request; starting at 0 means an Id of 0 never triggers a fetch.
		/// </summary>
		private int PrevId { get; set; } = 0;
		[Parameter, EditorRequired] public byte DocumentTypeId { get; set; }
		private string _uploadUrl => $"{ApiAddress}api/EArchive";
		[Parameter] public string ModuleCode { get; set; } = string.Empty;
		[Inject] public ILocalStorageService localStorageService { get; set; } = null!;
		/// <summary>
		/// For Id 5, DocumentTypeId 2 and ModuleCode "INV" this gives
		/// "?Id=5&amp;DocumentTypeId=2&amp;ModuleCode=INV&amp;CompanyId=…&amp;subdomain=…".
		/// </summary>
		public string QueryParams => $"?Id={Id}&DocumentTypeId={DocumentTypeId}&ModuleCode={ModuleCode}&CompanyId={sharedAuthService.ActiveCompany.Id}&subdomain={navManager.GetSubdomain()} ";
		public string Archive => LanguageHelper.IsRTL == false ? "Archive" : "أرشفة";
		public int Count { get; set; }
		public FileInfo? ExistingFile { get; set; }
		public bool NoPdfUploaded => ExistingFile == null;
		public bool ShowDialog { get; set; }
		public string PdfUrl => $"{ApiAddress}api/EArchive{QueryParams}";
		public bool ShowPdfViewer { get; set; }
		public bool ShowImage { get; set; }
		public string Base64 { get; set; } = string.Empty;

		protected override async Task OnParametersSetAsync()
		{
			try
			{
				// Any failure is swallowed, so Count keeps its previous value.
				int curCount = await httpClient.GetFromJsonAsync<int>($"api/EArchive/Count/{QueryParams}");
				Count = curCount;
			}
			catch (Exception)
			{
			}
		}
		public async Task HandleIconClicked()
		{
			if (PrevId == Id)
			{
				ShowDialog = true;
				return;
			}
			PrevId = Id;
			// Cleared before fetching so the dialog never shows the previous record's file.
			ExistingFile = null;
			ShowDialog = true;
			await SetPdfNameFromPath();
		}

		public async Task SetPdfNameFromPath()
		{
			try
			{
				// Any exception from the request, the response extension or the Base64 conversion
				// lands in the catch, and NoPdfUploaded then reports no file.
				var response = await httpClient.GetAsync(PdfUrl);
				ExistingFile = await httpClient.ProcessResponseAndGetFileInfo(response);
				Base64 = Convert.ToBase64String(ExistingFile.FileBytes);
			}
			catch (Exception)
			{
				ExistingFile = null;
			}
		}
		public void HandleOnRemove()
		{
			// Resets local state only; no request is sent here.
			ExistingFile = null;
			Count = 0;
		}
		public async Task<string> GetBase64()
		{
			var response = await httpClient.GetAsync(PdfUrl);
			// A non-success status yields an empty string instead of an exception.
			if (response.IsSuccessStatusCode)
			{
				return Convert.ToBase64String(await response.Content.ReadAsByteArrayAsync());
			}
			return string.Empty;
		}
		public async Task DownloadPdf()
		{
			if (ExistingFile == null)
			{
				return;
			}
			// Fetches fresh bytes rather than reusing the cached Base64, and hands them with the
			// file name to the page's saveAsFile script.
			var b64 = await GetBase64();
			await jSRuntime.InvokeAsync<object>("saveAsFile", ExistingFile.FileName, b64);
		}
		public async Task PreviewFileClickedHandler()
		{
			if (ExistingFile == null)
				return;
			// PDFs open in a blob viewer from the cached Base64; any other type sets ShowImage for
			// the markup.
			if (ExistingFile.IsPDF() == true)
			{
				await jSRuntime.InvokeVoidAsync("openPdfViewerUsingBlob", Base64);
			}
			else
			{
				ShowImage = true;
			}
		}
		private async Task OnActionCompleteHandler(ActionCompleteEventArgs args)
		{
			// Only the first uploaded file is used; First throws if FileData is empty.
			Syncfusion.Blazor.Inputs.FileInfo fileFile = args.FileData.First();
			// Re-downloads from the server, and if nothing comes back, leaves the state unchanged.
			Base64 = await GetBase64();
			if (string.IsNullOrEmpty(Base64))
			{
				return;
			}
			ExistingFile = new FileInfo(fileFile.Name, fileFile.MimeContentType, (long)fileFile.Size, fileFile.Type);
			Count = 1;
		}

		public async Task BeforeUploadHandler(BeforeUploadEventArgs args)
		{
			var subDomain = navManager.GetSubdomain();
			var accessToken = await localStorageService.GetItemAsync<string>("token");
			// The company comes from GetActiveUserCompany, not ActiveCompany as in QueryParams.
			var companyId = (await sharedAuthService.GetActiveUserCompany()).Id;
			// Token, company and subdomain are attached to the uploader's outgoing request.
			args.CurrentRequest = new List<object>() {
			new { Authorization = accessToken },
			new { CompanyId = companyId },
			new { subdomain = subDomain } };
		}
		public async Task BeforeRemoveHandler(BeforeRemoveEventArgs args)
		{
			var subDomain = navManager.GetSubdomain();
			var accessToken = await localStorageService.GetItemAsync<string>("token");
			var companyId = (await sharedAuthService.GetActiveUserCompany()).Id;
			// Same values as for upload, attached to the removal request.
			args.CurrentRequest = new List<object>() {
			new { Authorization = accessToken },
			new { CompanyId = companyId },
			new { subdomain = subDomain } };
		}
	}
}
