/*
 * Shows an expense product's image in a clickable square and, unless DisableEdit is set, opens a
 * modal dialog whose uploader posts one image to a company-scoped save URL. OnInitializedAsync
 * reads the active company to build UrlSave, then loads the expense to choose Pic.
 * AddImageVisibility holds the dialog state: OpenUploader sets it true, and the dialog's
 * VisibleChanged callback writes closes back. Each selected file carries the expense id as form
 * data, and each upload change reloads the expense and recomputes Pic.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Products
{
    public class ExpenseImage : ComponentBase
    {
        [Inject]
        public SharedAuthService sharedAuthService { get; set; } = default!;

        [Inject]
        public IExpenseProductService ExpenseService { get; set; } = default!;

        [CascadingParameter]
        public string ApiAddress { get; set; } = default!;

        [Parameter]
        public int ExpenseId { get; set; } = 0;

        [Parameter]
        public Dictionary<string, string> AccDictionary { get; set; } = default!;

        [Parameter]
        public string Height { get; set; } = "180px";

        [Parameter]
        public string Width { get; set; } = "180px";

        [Parameter]
        public bool DisableEdit { get; set; } = false;

        public string UrlSave { get; set; } = string.Empty;

        public string? ImagePath { get; set; }
        public string Pic { get; set; } = "PlaceholderImages/NoImage.jpg";

        public bool AddImageVisibility { get; set; } = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The same style goes on both the figure and the img, so with the defaults each gets
            // "height: 180px; width:180px; aspect-ratio: 1 / 1;".
            var sizeStyle = $"height: {Height}; width:{Width}; aspect-ratio: 1 / 1;";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "control-container");
            builder.OpenElement(2, "figure");
            // Binding with this as receiver makes the component re-render after OpenUploader runs,
            // which is what shows the dialog.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenUploader));
            builder.AddAttribute(4, "style", sizeStyle);
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", Pic);
            builder.AddAttribute(7, "alt", "Expense Product Image");
            builder.AddAttribute(8, "style", sizeStyle);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<SfDialog>(9);
            builder.AddAttribute(10, "Target", "#target");
            builder.AddAttribute(11, "Width", "400px");
            builder.AddAttribute(12, "ShowCloseIcon", true);
            builder.AddAttribute(13, "AllowPrerender", true);
            builder.AddAttribute(14, "IsModal", true);
            // Visible plus VisibleChanged form a two-way binding, so closing with the icon or
            // outside click resets AddImageVisibility to false and a later click can reopen it.
            builder.AddAttribute(15, "Visible", AddImageVisibility);
            builder.AddAttribute(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { AddImageVisibility = value; }));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", (RenderFragment)(header =>
                {
                    // The lookup runs while the dialog renders, so AccDictionary must hold the
                    // "Add New Logo" key or rendering throws KeyNotFoundException.
                    header.AddContent(0, AccDictionary["Add New Logo"]);
                }));
                dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfUploader>(0);
                    content.AddAttribute(1, "ID", "image");
                    content.AddAttribute(2, "AutoUpload", true);
                    content.AddAttribute(3, "AllowedExtensions", ".gif, gif, .jpg, jpg, .jpeg, jpeg, .png, png");
                    content.AddAttribute(4, "AllowMultiple", false);
                    content.AddAttribute(5, "ChildContent", (RenderFragment)(uploader =>
                    {
                        uploader.OpenComponent<UploaderAsyncSettings>(0);
                        // UrlSave is read at render time, so it is empty until OnInitializedAsync
                        // has built it.
                        uploader.AddAttribute(1, "SaveUrl", UrlSave);
                        // Syncfusion splits uploads into chunks of this many bytes, so a 1.2 MB
                        // file goes up in three requests.
                        uploader.AddAttribute(2, "ChunkSize", 500000d);
                        uploader.CloseComponent();

                        // Sequence numbers continue from 3 because both components share this
                        // fragment and each number must be unique within it.
                        uploader.OpenComponent<UploaderEvents>(3);
                        uploader.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<UploadChangeEventArgs>(this, OnChange));
                        uploader.AddAttribute(5, "FileSelected", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.SelectedEventArgs>(this, OnFileSelect));
                        uploader.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        public void OpenUploader()
        {
            if (DisableEdit)
            {
                return;
            }

            AddImageVisibility = true;
        }

        /// <summary>
        /// Company first, then expense: if the company lookup fails, neither UrlSave nor Pic is
        /// set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // A failure anywhere here only writes to the console; Pic then keeps the placeholder,
            // and UrlSave stays empty only when the company could not be read.
            try
            {
                var managedCompany = await sharedAuthService.GetActiveUserCompany();
                var companyId = managedCompany.Id;

                // ApiAddress is joined with no separator, so it needs a trailing slash for the
                // path to form correctly.
                UrlSave = $"{ApiAddress}api/ExpenseProduct/SaveExpenseImage?companyid={companyId}";

                ExpenseProduct? result = await ExpenseService.GetExpense(ExpenseId);
                ImagePath = result.ImagePath ?? string.Empty;
                // An empty stored path gives the placeholder; any other path is appended to
                // ApiAddress to make the image URL.
                Pic = ImagePath == null || ImagePath == string.Empty ? "PlaceholderImages/NoImage.jpg" : ApiAddress + ImagePath;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        private bool shouldRender = true;
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        /// <summary>
        /// The expense id is added to the upload request's form data, since the save URL itself
        /// carries only the company id.
        /// </summary>
        private void OnFileSelect(Syncfusion.Blazor.Inputs.SelectedEventArgs args)
        {
            args.CustomFormData = new()
            {
                new ApiAssist<int>(ExpenseId)
            };
        }
        /// <summary>
        /// The new path is taken from a fresh GetExpense call, not from args, so Pic follows what
        /// the service returns after the upload.
        /// </summary>
        public async Task OnChange(UploadChangeEventArgs args)
        {
            ExpenseProduct? result = await ExpenseService.GetExpense(ExpenseId);
            ImagePath = result.ImagePath ?? string.Empty;
            Pic = ImagePath == null || ImagePath == string.Empty ? "PlaceholderImages/NoImage.jpg" : ApiAddress + ImagePath;
        }
    }
}
