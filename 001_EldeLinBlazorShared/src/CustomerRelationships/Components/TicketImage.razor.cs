/*
 * Shows a ticket attachment image and opens it enlarged in a modal Syncfusion dialog when clicked.
 * OnInitialized makes the link parameter absolute by prefixing the injected HttpClient's base
 * address, then enables rendering; BuildRenderTree emits nothing while IsRender is false. With
 * IsConversation the image sits in a 130px-high block; otherwise it is placed bare with margins,
 * and either form opens the dialog by setting ShowEnlargedImage. Dialog header and button text
 * switch on the language helper's RTL flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using EldeLin.Application.Shared;
using EldeLin.Domain;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using System.Collections.Immutable;

using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.CustomerRelationships.Components
{
    public class TicketImage : ComponentBase
    {
        [Parameter]
        public string link { get; set; } = string.Empty;
        [Parameter]
        public bool IsConversation { get; set; } = true;
        [Inject]
        public LanguageHelper? _languageHelper { get; set; }
        [Inject] public HttpClientHelper httpClientHelper { get; set; }
        [Inject]
        public HttpClient httpClient { get; set; }
        /// <summary>
        /// Reads the base address on every access, and the setter discards its value. The link is
        /// appended with no separator added: a base at the host root has an AbsoluteUri ending in
        /// "/", so a link "files/a.png" becomes that root followed by "files/a.png".
        /// </summary>
        public string ApiAddress
        {
            get { return httpClient.BaseAddress.AbsoluteUri; }
            set { }
        }
        public string ImageUrl { get; set; } = string.Empty;

        public string ImageBase64 { get; set; } = string.Empty;

        public bool ShowEnlargedImage { get; set; }

        /// <summary>
        /// Gates all output. OnInitialized sets it true, and ImgBase64String sets it false when its
        /// fetch fails, which hides both the image and the dialog.
        /// </summary>
        public bool IsRender { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!IsRender)
                return;

            if (IsConversation)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "style", "height: 130px; padding: 8px 0;");
                builder.OpenElement(2, "img");
                builder.AddAttribute(3, "src", link);
                builder.AddAttribute(4, "alt", "Attachment");
                builder.AddAttribute(5, "style", "height: 100%; aspect-ratio: auto; cursor: zoom-in;");
                // Clicking sets ShowEnlargedImage. The EventCallback then re-renders this
                // component, which passes Visible true to the dialog.
                builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Enlargeimage));
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(7, "img");
                builder.AddAttribute(8, "src", link);
                builder.AddAttribute(9, "alt", "Attachment");
                builder.AddAttribute(10, "style", "height: 100%; aspect-ratio: auto; margin: 11px 28px; cursor: zoom-in;");
                builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Enlargeimage));
                builder.CloseElement();
            }

            builder.OpenComponent<SfDialog>(12);
            builder.AddAttribute(13, "ID", "EnlargedImage");
            builder.AddAttribute(14, "IsModal", true);
            builder.AddAttribute(15, "Width", "80%");
            builder.AddAttribute(16, "Height", "80%");
            builder.AddAttribute(17, "ShowCloseIcon", true);
            builder.AddAttribute(18, "Visible", ShowEnlargedImage);
            // Keeps ShowEnlargedImage in step when the dialog closes itself through its close
            // icon, so a later click changes the flag back to true and reopens it.
            builder.AddAttribute(19, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowEnlargedImage = value));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<DialogTemplates>(21);
                dialogContent.AddAttribute(22, "Header", (RenderFragment)(header =>
                {
                    // Uses the right-to-left text when the language helper reports RTL, otherwise
                    // English.
                    header.AddContent(23, _languageHelper.IsRTL ? "مرفق تذكرة" : "Ticket Attachment");
                }));
                dialogContent.AddAttribute(24, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(25, "div");
                    content.AddAttribute(26, "style", "height: 100%; display: flex; justify-content: center;");
                    content.OpenElement(27, "img");
                    content.AddAttribute(28, "src", link);
                    content.AddAttribute(29, "alt", "Attachment");
                    content.AddAttribute(30, "style", "height: 100%; aspect-ratio: auto;");
                    content.CloseElement();
                    content.CloseElement();
                }));
                dialogContent.AddAttribute(31, "FooterTemplate", (RenderFragment)(footer =>
                {
                    footer.OpenElement(32, "div");
                    footer.AddAttribute(33, "class", "d-flex gap-3");
                    footer.AddAttribute(34, "style", "flex-direction: row-reverse;");
                    footer.OpenComponent<MdButton>(35);
                    // Only clears the flag. The resulting re-render passes Visible false to the
                    // dialog, which closes it.
                    footer.AddAttribute(36, "OnClick", EventCallback.Factory.Create(this, () => ShowEnlargedImage = false));
                    footer.AddAttribute(37, "IconClass", "fa-solid fa-times");
                    footer.AddAttribute(38, "ChildContent", (RenderFragment)(buttonContent =>
                    {
                        buttonContent.AddContent(39, _languageHelper.IsRTL ? "حسنا" : "OK");
                    }));
                    footer.CloseComponent();
                    footer.CloseElement();
                }));
                dialogContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // Prefixes the base address so each img and ImgBase64String use an absolute address,
            // then allows rendering.
            link = ApiAddress + link;
            IsRender = true;

        }
        /// <summary>
        /// Reads the link's response body as text into ImageBase64, using a client created and
        /// disposed here rather than the injected one. Any exception turns rendering off.
        /// </summary>
        public async Task ImgBase64String()
        {
            using (var httpClient = new HttpClient())
            {
                try
                {
                    ImageBase64 = await httpClient.GetStringAsync(link);
                    IsRender = true;
                }
                catch (Exception)
                {
                    IsRender = false;
                }
            }
        }

        public void Enlargeimage()
        {
            ShowEnlargedImage = true;
        }


    }
}
