/*
 * A Blazor print control that loads the report templates for ReportId and gets a report as a
 * base64 PDF in one of two ways. It either fetches the PDF from URL, using a query built from
 * ObjectPatameter's properties and an optional grid filter, or waits for the parent to set Base64
 * through OnOpenPrintDialog. With more than one template it renders a print button plus a template
 * dropdown; otherwise it renders a single button. A modal loading dialog shows while the report is
 * prepared, then checkSize either opens the viewer dialog or leaves the loading dialog offering
 * download and view for large reports. IsLoading is checked by print, menu selection and download
 * so none of them starts while it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.Services;

namespace EldeLin.Blazor.Shared.Components
{
  public class PrintReport : ComponentBase
  {
    [Inject]
    private LanguageHelper languageHelper { get; set; }
    [Inject]
    private IJSRuntime JSRuntime { get; set; }
    [Inject]
    private HttpClient httpClient { get; set; }
    [Inject]
    private HttpClientHelper httpClientHelper { get; set; }

    [Parameter]
    public string Placeholder { get; set; } = string.Empty;
    private SfDialog Dialog { get; set; } = new SfDialog();
    private SfDialog LoadingDialog { get; set; } = new SfDialog();
    private SfDropDownButton DropdownBtn { get; set; } = new SfDropDownButton();

    private List<ReportTemplatePrintView> ReportTemplates { get; set; } = new List<ReportTemplatePrintView>();


    [Parameter]
    public double FontSize { get; set; } = 2;
    [Parameter]
    public string URL { get; set; } = string.Empty;

    [Parameter]
    public byte ReportId { get; set; }
    [Parameter]
    public object ObjectPatameter { get; set; } = new object();

    [Inject]
    private ReportDesignerService reportDesignerService { get; set; }
    [Parameter]
    public string Parameter { get; set; } = string.Empty;
    [Parameter]
    public string Base64 { get; set; } = string.Empty;
    [Parameter]
    public bool IsDisabled { get; set; }

    /// <summary>
    /// Id of the template flagged IsDefault; it stays 0 when no template is flagged, and it is the
    /// TemplateId the plain print button sends.
    /// </summary>
    private int DefaultTemplate { get; set; }

    private MdButton PrintButton { get; set; } = new MdButton();
    private MdButton DownloadButton { get; set; } = new MdButton();

    /// <summary>
    /// Starts true so the print controls stay disabled until OnInitializedAsync loads the
    /// templates; if that load throws, it is never cleared.
    /// </summary>
    public bool DisableLoading { get; set; } = true;
    public bool IsLoading { get; set; } = false;
    /// <summary>
    /// Size of the base64 text in thousands of bytes, using integer division in checkSize; 700 is
    /// the limit for opening the viewer directly.
    /// </summary>
    public int FileSize { get; set; }
    /// <summary>
    /// Arabic texts keyed by their English text; Translate looks here only when the language code
    /// is "ar".
    /// </summary>
    public Dictionary<string, string> Lang { get; set; } = new()
    {
        { "Print Report", "طباعة التقرير" },
        { "Preparing the report", "إعداد التقرير" },
        { "Report preparation has been completed", "اكتمل إعداد التقرير" },
        { "The report is very large. You can download the report", "التقرير حجمه كبير جداً, يمكنك تحميل التقرير" },
        { "Download", "تحميل" },
        { "View Report", "عرض التقرير" },

    };

    [Parameter]
    public Func<string> SetGridFilter { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      // The split layout with a template menu appears only with two or more templates; with zero
      // or one, the single button prints with DefaultTemplate.
      if (ReportTemplates.Count > 1)
      {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex");
        builder.AddAttribute(2, "style", "box-shadow: 0px 3px 6px #00000029; border-radius: 5px;");

        builder.OpenComponent<MdButton>(3);
        builder.AddAttribute(4, "FontSize", 2d);
        builder.AddAttribute(5, "Color", MdButton.Colors.White);
        builder.AddAttribute(6, "IconClass", "fa-solid fa-print");
        builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create(this, CheckTemplates));
        builder.AddAttribute(8, "IsDisabled", IsDisabled || DisableLoading);
        builder.AddComponentReferenceCapture(9, value => PrintButton = (MdButton)value);
        builder.CloseComponent();

        builder.OpenComponent<SfDropDownButton>(10);
        builder.AddAttribute(11, "Disabled", IsDisabled || DisableLoading);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(dropDown =>
        {
          dropDown.OpenComponent<DropDownButtonEvents>(13);
          dropDown.AddAttribute(14, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, ItemSelected));
          dropDown.CloseComponent();

          dropDown.OpenComponent<DropDownMenuItems>(15);
          dropDown.AddAttribute(16, "ChildContent", (RenderFragment)(items =>
          {
            foreach (var template in ReportTemplates)
            {
              items.OpenComponent<DropDownMenuItem>(17);
              items.AddAttribute(18, "Text", template.TemplateName);
              items.AddAttribute(19, "Id", template.Id.ToString());
              // Marks the default template in bold; its name already carries the " (Default)"
              // suffix added in OnInitializedAsync.
              items.AddAttribute(20, "style", template.IsDefault ? "font-weight:bold" : "");
              items.CloseComponent();
            }
          }));
          dropDown.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(21, value => DropdownBtn = (SfDropDownButton)value);
        builder.CloseComponent();

        builder.CloseElement();
      }
      else
      {
        builder.OpenComponent<MdButton>(22);
        builder.AddAttribute(23, "FontSize", FontSize);
        builder.AddAttribute(24, "IconClass", "fa-solid fa-print");
        builder.AddAttribute(25, "OnClick", EventCallback.Factory.Create(this, CheckTemplates));
        builder.AddAttribute(26, "IsWhite", true);
        builder.AddAttribute(27, "IsDisabled", IsDisabled || DisableLoading);
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(content => content.AddContent(29, Placeholder)));
        builder.AddComponentReferenceCapture(30, value => PrintButton = (MdButton)value);
        builder.CloseComponent();
      }

      builder.OpenComponent<SfDialog>(31);
      builder.AddAttribute(32, "CssClass", "posstion");
      builder.AddAttribute(33, "ShowCloseIcon", true);
      // Both dialogs start hidden and are opened only through the references captured into Dialog
      // and LoadingDialog.
      builder.AddAttribute(34, "Visible", false);
      builder.AddAttribute(35, "ChildContent", (RenderFragment)(dialog =>
      {
        dialog.OpenComponent<DialogTemplates>(36);
        dialog.AddAttribute(37, "Header", (RenderFragment)(header =>
        {
          header.OpenElement(38, "div");
          header.AddAttribute(39, "class", "d-flex gap-3");

          header.OpenComponent<MdButton>(40);
          header.AddAttribute(41, "OnClick", EventCallback.Factory.Create(this, DownloadPdf));
          header.AddAttribute(42, "IconClass", "fa-solid fa-circle-down");
          header.AddAttribute(43, "FontSize", 2d);
          header.AddAttribute(44, "IsWhite", true);
          header.AddComponentReferenceCapture(45, value => DownloadButton = (MdButton)value);
          header.CloseComponent();

          header.OpenElement(46, "p");
          header.AddContent(47, Translate("Print Report"));
          header.CloseElement();

          header.CloseElement();
        }));
        dialog.AddAttribute(48, "Content", (RenderFragment)(content =>
        {
          content.OpenComponent<ViewPdfBase64>(49);
          // The viewer reads Base64 at render time, so it shows whatever the last Print call or
          // the parent's callback stored there.
          content.AddAttribute(50, "Base64", Base64);
          content.CloseComponent();
        }));
        dialog.CloseComponent();
      }));
      builder.AddComponentReferenceCapture(51, value => Dialog = (SfDialog)value);
      builder.CloseComponent();

      builder.OpenComponent<SfDialog>(52);
      builder.AddAttribute(53, "Visible", false);
      builder.AddAttribute(54, "Width", "260px");
      builder.AddAttribute(55, "IsModal", true);
      builder.AddAttribute(56, "ChildContent", (RenderFragment)(dialog =>
      {
        dialog.OpenComponent<DialogTemplates>(57);
        dialog.AddAttribute(58, "Content", (RenderFragment)(content =>
        {
          content.OpenElement(59, "center");
          // IsLoading switches this dialog between the spinner and the large-report choices; the
          // choices stay visible only when checkSize left the dialog open.
          if (IsLoading)
          {
            content.OpenElement(60, "h3");
            content.AddContent(61, Translate("Preparing the report"));
            content.CloseElement();

            content.OpenElement(62, "div");
            content.AddAttribute(63, "style", "height:40px;");
            content.OpenComponent<LoadingSpinner>(64);
            content.CloseComponent();
            content.CloseElement();
          }
          else
          {
            content.OpenElement(65, "h2");
            content.AddContent(66, Translate("Report preparation has been completed"));
            content.CloseElement();

            content.OpenElement(67, "h4");
            content.AddContent(68, Translate("The report is very large. You can download the report"));
            content.CloseElement();

            content.OpenElement(69, "div");
            content.AddAttribute(70, "class", "d-flex justify-content-around mt-5");

            content.OpenComponent<MdButton>(71);
            content.AddAttribute(72, "OnClick", EventCallback.Factory.Create(this, DownloadPdf));
            content.AddAttribute(73, "IconClass", "fa-solid fa-circle-down");
            content.AddAttribute(74, "FontSize", 2d);
            content.AddAttribute(75, "IsWhite", true);
            content.AddAttribute(76, "ChildContent", (RenderFragment)(text => text.AddContent(77, Translate("Download"))));
            content.AddComponentReferenceCapture(78, value => DownloadButton = (MdButton)value);
            content.CloseComponent();

            content.OpenComponent<MdButton>(79);
            content.AddAttribute(80, "OnClick", EventCallback.Factory.Create(this, () =>
            {
              // The view button swaps from the loading dialog to the viewer; neither call is
              // awaited.
              LoadingDialog.HideAsync();
              Dialog.ShowAsync();
            }));
            content.AddAttribute(81, "IconClass", "fa-solid fa-eye");
            content.AddAttribute(82, "FontSize", 2d);
            content.AddAttribute(83, "IsWhite", true);
            content.AddAttribute(84, "ChildContent", (RenderFragment)(text => text.AddContent(85, Translate("View Report"))));
            content.AddComponentReferenceCapture(86, value => DownloadButton = (MdButton)value);
            content.CloseComponent();

            content.CloseElement();
          }
          content.CloseElement();
        }));
        dialog.CloseComponent();
      }));
      builder.AddComponentReferenceCapture(87, value => LoadingDialog = (SfDialog)value);
      builder.CloseComponent();

      builder.AddMarkupContent(88, "<style>\n    .e-dialog .e-dlg-header {\n        width: auto !important;\n    }\n\n    .posstion {\n        top: 30px !important;\n        left: 0 !important;\n    }\n\n    button.e-control.e-btn.e-lib.e-dlg-closeicon-btn.e-flat.posstion.e-icon-btn {\n        position: unset;\n    }\n</style>");
    }

    protected override async Task OnInitializedAsync()
    {
      try
      {
        // Templates are fetched once per component instance, so a later change of ReportId does
        // not reload them.
        ReportTemplates = await reportDesignerService.GetReportTemplates(ReportId);
        var findDefault = ReportTemplates.FirstOrDefault(x=>x.IsDefault);
        if (findDefault != null)
        {
          // The suffix is written into the fetched object, so the menu shows it as part of the
          // template name.
          findDefault.TemplateName = findDefault.TemplateName + " (Default)";
            DefaultTemplate = findDefault.Id;
        }
        DisableLoading = false;

      }
      catch (Exception ex)
      {

        Console.WriteLine($"Error:" + ex.Message);

      }

    }

    private async Task CheckTemplates()
    {
      // An empty URL means the parent supplies the PDF through OnOpenPrintDialog; any other value,
      // null included, fetches it from the server.
      if (URL == string.Empty)
      {
        await PrintByMethod();
      }
      else
      {
        await ExternalPrint();
      }
    }

    public async Task ExternalPrint()
    {
      string Url = GetUrl("IsPrint");
      await Print(Url,DefaultTemplate);
    }

    /// <summary>
    /// Rebuilds the Parameter property on every call. For example, with URL "/api/r",
    /// ObjectPatameter new { Id = 5, Name = "a b" } and no filter, the loop yields
    /// "?Id=5&amp;Name=a%20b", a trailing "&amp;" is added and the result is
    /// "/api/r?Id=5&amp;Name=a%20b&amp;IsPrint=true". The default plain object has no public
    /// properties, which gives "/api/r?IsPrint=true".
    /// </summary>
    private string GetUrl(string type)
    {
      Parameter = string.Empty;
      foreach (var prop in ObjectPatameter.GetType().GetProperties())
      {
        if (Parameter == string.Empty)
        {
          Parameter += "?";
        }
        else
        {
          Parameter += "&";
        }

        // Values are written as their ToString() text, URL-encoded.
        Parameter += $"{prop.Name}={Uri.EscapeDataString($"{prop.GetValue(ObjectPatameter, null)}")}";
      }

      // The filter delegate is called twice and its text is appended unescaped, so it must already
      // be a query fragment such as "Status=1".
      if (!string.IsNullOrEmpty(SetGridFilter?.Invoke()))
      {
        Parameter = Parameter + (Parameter == string.Empty ? "?" : "&") + SetGridFilter.Invoke();
      }
      // Adds the separator that goes before the type flag, so the result always ends with
      // "type=true" after a "?" or "&".
      if (Parameter.IsNullOrEmpty())
      {
        Parameter += "?";
      }
      else
      {
        Parameter += "&";
      }

      return $"{URL}{Parameter}{type}=true";
    }

    /// <summary>
    /// GetUrl always returns a query string, so TemplateId is joined with "&amp;", as in
    /// "...&amp;IsPrint=true&amp;TemplateId=3". A failure hides the loading dialog and rethrows,
    /// and the finally block resets the button and IsLoading in every case.
    /// </summary>
    private async Task Print(string  Url, int TemplateId)
    {
        if (IsLoading)
        {
            return;
        }
        PrintButton.StartLoading();
        IsLoading = true;
        await LoadingDialog.ShowAsync();

        try
        {
            Base64 = await httpClientHelper.Get<string>($"{Url}&TemplateId={TemplateId}",true);

            await checkSize();
        }
        catch
        {
            await LoadingDialog.HideAsync();
            throw;
        }
        finally
        {
            PrintButton.EndLoading();

            IsLoading = false;
        }


    }

    /// <summary>
    /// The parent's OnOpenPrintDialog handler must set Base64 before it returns, because checkSize
    /// measures Base64 right after the callback.
    /// </summary>
    private async Task PrintByMethod()
    {
        if (IsLoading)
        {
            return;
        }
        PrintButton.StartLoading();
        IsLoading = true;
        await LoadingDialog.ShowAsync();

        await OnOpenPrintDialog.InvokeAsync();


        await checkSize();
        PrintButton.EndLoading();

        IsLoading = false;


    }

    /// <summary>
    /// An async void menu handler: errors from Print are caught and logged here so they do not
    /// escape the event. The template id comes from the menu item Id, which holds template.Id as
    /// text. A re-render follows so the dialog and the button reflect the final state.
    /// </summary>
    private async void ItemSelected(MenuEventArgs args)
    {
      if (IsLoading)
      {
        return;
      }
      string Url = GetUrl("IsPrint");
      try
      {
        await Print(Url, int.Parse(args.Item.Id));
      }
      catch (Exception ex)
      {
        Console.WriteLine($"Error:" + ex.Message);
      }
      await InvokeAsync(StateHasChanged);
    }

    private async Task DownloadPdf()
    {
      if (IsLoading)
      {
        return;
      }
      DownloadButton.StartLoading();
      IsLoading = true;
      // DateTime.Now is formatted with the current culture's default format, so the file name
      // depends on the user's locale.
      var fileName = $"report-{DateTime.Now}";
      var contentType = "application/pdf";
      var fileFormat = "pdf";
      // Relies on a JavaScript function "saveAs" on the page that accepts the name, the base64
      // data, the content type and the extension.
      await JSRuntime.InvokeAsync<object>("saveAs", fileName, Base64, contentType, fileFormat);
      DownloadButton.EndLoading();
      IsLoading = false;
    }

    [Parameter]
    public EventCallback OnOpenPrintDialog { get; set; }

    /// <summary>
    /// The "ar" check ignores case; in Arabic mode a key missing from Lang returns null rather than
    /// the English text.
    /// </summary>
    private string Translate(string key)
    {
      if (languageHelper.LangCode.ToLower() == "ar")
      {
        return Lang.GetValueOrDefault(key);
      }
      return key;
    }

    /// <summary>
    /// Base64 text is ASCII, so the UTF-8 byte count equals its length. For example, 700,999
    /// characters give 700 and open the viewer, while 701,000 give 701 and leave the loading dialog
    /// open, where it shows the download and view choices once IsLoading is cleared.
    /// </summary>
    private async Task checkSize()
    {
      var base64len = System.Text.Encoding.UTF8.GetBytes(Base64).Length;
      FileSize = base64len / 1000;

      if (FileSize <= 700)
      {
        await LoadingDialog.HideAsync();
        await Dialog.ShowAsync();
      }
      // Set after either branch so the loading dialog can be dismissed from now on.
      LoadingDialog.ShowCloseIcon = true;
    }
  }
}
