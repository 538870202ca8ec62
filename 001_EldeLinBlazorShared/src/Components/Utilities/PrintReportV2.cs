/*
 * Renders a print button followed by a modal dialog. Print fetches the report text from Url,
 * stores it in Base64 and opens the dialog, whose body passes Base64 to ViewPdfBase64 under
 * UrlName as the header. IsLoading prevents overlapping requests and disables the button while it
 * is set. showDialog follows the dialog's VisibleChanged, so closing the dialog there keeps the
 * field in step.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    /// <summary>
    /// Print button for a report whose whole request, filter values included, is given as Url:
    /// a click reads the report (a PDF in Base64) from Url and shows it in a dialog, titled with
    /// UrlName.
    /// </summary>
    public class PrintReportV2 : ComponentBase
    {
        [Inject] private HttpClientHelper httpClientHelper { get; set; }

        [Parameter] public string Url { get; set; } = string.Empty;
        [Parameter] public string UrlName { get; set; } = string.Empty;
        [Parameter] public string PlaceHolder { get; set; } = string.Empty;
        [Parameter] public bool IsDisabled { get; set; }

        public string Base64 { get; set; } = string.Empty;
        public bool IsLoading { get; set; }
        private bool showDialog;

        public async Task Print()
        {
            // Returns at once while a request is running or when Url is empty, so repeated clicks
            // start only one request.
            if (IsLoading || string.IsNullOrEmpty(Url))
            {
                return;
            }
            IsLoading = true;
            try
            {
                // A null reply becomes an empty string and the dialog still opens; if the request
                // throws, finally clears IsLoading and the dialog stays shut.
                Base64 = await httpClientHelper.Get<string>(Url, true) ?? string.Empty;
                showDialog = true;
            }
            finally
            {
                IsLoading = false;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "FontSize", 2d);
            builder.AddAttribute(2, "IconClass", "fa-solid fa-print");
            builder.AddAttribute(3, "IsWhite", true);
            // The button turns disabled during a request because the click callback targets this
            // component, which re-renders when Print first awaits.
            builder.AddAttribute(4, "IsDisabled", IsDisabled || IsLoading);
            builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create(this, Print));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, PlaceHolder)));
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(8);
            builder.AddAttribute(9, "ShowCloseIcon", true);
            builder.AddAttribute(10, "IsModal", true);
            builder.AddAttribute(11, "Visible", showDialog);
            builder.AddAttribute(12, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => showDialog = value));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(14);
                dialog.AddAttribute(15, "Header", (RenderFragment)(header => header.AddContent(16, UrlName)));
                dialog.AddAttribute(17, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<ViewPdfBase64>(18);
                    // Base64 keeps the last report until the next successful print replaces it.
                    content.AddAttribute(19, "Base64", Base64);
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
