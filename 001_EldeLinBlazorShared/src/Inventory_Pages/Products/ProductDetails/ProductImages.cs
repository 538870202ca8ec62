/*
 * Renders a product's image gallery and its three modal dialogs, but only while the inherited
 * value flag is true; the style block is emitted either way. A compact carousel, or a clickable
 * placeholder when ImagesList is empty, calls OnBtnClick. The Product Images dialog shows
 * SelectedImage large above thumbnails that call DisplayImage, and when EnableEdit is set it adds
 * delete (DeleteConfirmation) and add (OpenUploader) buttons. The add dialog hosts an uploader
 * that posts to the product's upload endpoint. The delete-confirm dialog is rendered hidden and
 * captured into DeleteDialog, so showing it goes through that reference. Visibility and
 * AddImageVisibility hold the state of the other two dialogs and are written back when they close.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
	/// <summary>
	/// Markup is built by hand with RenderTreeBuilder, so each sequence number must stay fixed to
	/// its code position for Blazor's diff to match nodes between renders; inside the foreach loops
	/// every item reuses the same numbers, which is the expected pattern.
	/// </summary>
	public class ProductImages : ProductImagesBase
	{
		/// <summary>
		/// Placeholder for the compact view, sized by the Img-Height-Width class defined in Styles
		/// (130px square).
		/// </summary>
		private const string NoImageMarkup = "<img src=\"PlaceholderImages/NoImage.jpg\" class=\"Img-Height-Width\">";

		/// <summary>
		/// Large placeholder for the dialog; its inline style matches the one given to
		/// SelectedImage, so the layout doesn't shift between the empty and filled cases.
		/// </summary>
		private const string LargeNoImageMarkup = "<img src=\"PlaceholderImages/NoImage.jpg\" style=\"height:150px;width:150px; border: 1px solid #BCE0FD; border-radius: 1rem;\">";

		/// <summary>
		/// Placeholder thumbnail row, built with the same ImagesGrid markup and 50px size that the
		/// thumbnail loop produces.
		/// </summary>
		private const string SmallNoImageMarkup = "<div class=\"ImagesGrid\" style=\" gap: 10px;\"><div style=\"border: 1px solid #BCE0FD; border-radius: 1rem;\"><figure class=\"img-container\"><img src=\"PlaceholderImages/NoImage.jpg\" style=\"height:50px;width:50px;\"></figure></div></div>";

		/// <summary>
		/// Emitted on every render, even when value is false, so the classes used by the markup
		/// above are always defined.
		/// </summary>
		private const string Styles = "<style>\n\n\t.Img-Height-Width{\n\t\theight: 130px;\n\t\twidth: 130px;\n\t}\n\n    .e-carousel .e-carousel-items .e-carousel-item .img-container {\n        height: 100%;\n    }\n\n\t.container img {\n\t\twidth: 100%;\n\t\theight: auto;\n\t}\n\n\t.container .btn {\n\t\ttransform: translate(-0%, -110%);\n\t\t-ms-transform: translate(-0%, -110%);\n\t}\n\n\t.DialogGrid {\n\t\tdisplay: grid;\n\t\tgrid-template-columns: auto auto;\n\t\tpadding: 10px;\n\t\twidth: 50%;\n\t}\n\n\t.ImagesGrid {\n\t\tdisplay: grid;\n\t\tgrid-template-columns: auto auto auto;\n\t\tpadding: 10px;\n\t\twidth: 50%;\n\t}\n\n    .e-carousel .e-carousel-items .e-carousel-item .img-caption {\n        bottom: 4em;\n        color: #fff;\n        font-size: 12pt;\n        height: 2em;\n        position: relative;\n        padding: 0.3em 1em;\n        text-align: center;\n        width: 100%;\n    }\n\n\t.e-carousel .e-carousel-items .e-carousel-item {\n\t\ttext-align: center;\n\t}\n\n</style>";

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// When false, none of the gallery or dialogs are rendered, so the dialog fields and
			// DeleteDialog are not set by this render.
			if (value)
			{
				builder.OpenElement(0, "div");
				// An empty list swaps the carousel for a single placeholder that still opens the
				// dialog through OnBtnClick, so the gallery can be reached with no images.
				if (ImagesList.Count == 0)
				{
					builder.OpenElement(1, "figure");
					builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClick));
					builder.AddAttribute(3, "class", "Img-Height-Width");
					builder.AddMarkupContent(4, NoImageMarkup);
					builder.CloseElement();
				}
				else
				{
					builder.OpenComponent<Syncfusion.Blazor.Navigations.SfCarousel>(5);
					// Indicators are turned off; only the carousel's own navigation moves between
					// images.
					builder.AddAttribute(6, "ShowIndicators", false);
					builder.AddAttribute(7, "ChildContent", (RenderFragment)(carousel =>
					{
						// Each image becomes one CarouselItem whose img uses ImageBase64 directly
						// as its src, so that value must already be something a browser can load,
						// such as a data URI.
						foreach (ProductImagesDto image in ImagesList)
						{
							carousel.OpenComponent<Syncfusion.Blazor.Navigations.CarouselItem>(8);
							carousel.AddAttribute(9, "ChildContent", (RenderFragment)(item =>
							{
								item.OpenElement(10, "img");
								item.AddAttribute(11, "src", image.ImageBase64);
								item.AddAttribute(12, "class", "Img-Height-Width");
								// Every carousel image shares the same click handler; the clicked
								// image is not passed to it.
								item.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClick));
								item.CloseElement();
							}));
							carousel.CloseComponent();
						}
					}));
					builder.CloseComponent();
				}
				builder.CloseElement();

				builder.OpenComponent<SfDialog>(14);
				builder.AddAttribute(15, "Target", "#target");
				builder.AddAttribute(16, "Width", "400px");
				builder.AddAttribute(17, "Height", "400px");
				builder.AddAttribute(18, "EnableResize", true);
				builder.AddAttribute(19, "AllowDragging", true);
				builder.AddAttribute(20, "ShowCloseIcon", true);
				builder.AddAttribute(21, "AllowPrerender", true);
				builder.AddAttribute(22, "IsModal", true);
				builder.AddAttribute(23, "Visible", Visibility);
				// Writes the dialog's own close (close icon or modal dismissal) back into
				// Visibility, so the field doesn't stay true after the user closes it and the next
				// render doesn't reopen the dialog.
				builder.AddAttribute(24, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => { Visibility = visible; }));
				builder.AddAttribute(25, "ChildContent", (RenderFragment)(dialog =>
				{
					dialog.OpenComponent<DialogTemplates>(26);
					dialog.AddAttribute(27, "Header", (RenderFragment)(header =>
					{
						header.AddContent(28, PDictionary["Product Images"]);
					}));
					dialog.AddAttribute(29, "Content", (RenderFragment)(content =>
					{
						// Mirrors the empty case of the compact view: a large and a small
						// placeholder in place of SelectedImage and the thumbnails, with the same
						// edit buttons.
						if (ImagesList.Count == 0)
						{
							content.OpenElement(30, "div");
							content.AddAttribute(31, "class", "DialogGrid");
							content.OpenElement(32, "div");
							content.OpenElement(33, "figure");
							content.OpenElement(34, "div");
							content.AddAttribute(35, "class", "container");
							content.AddMarkupContent(36, LargeNoImageMarkup);
							// The delete button is rendered only in edit mode, even over the
							// placeholder.
							if (EnableEdit)
							{
								content.OpenComponent<SfButton>(37);
								content.AddAttribute(38, "class", "btn");
								content.AddAttribute(39, "CssClass", "e-flat e-danger");
								content.AddAttribute(40, "IconCss", "e-icons e-trash");
								content.AddAttribute(41, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteConfirmation));
								content.CloseComponent();
							}
							content.CloseElement();
							content.CloseElement();
							content.CloseElement();
							content.AddMarkupContent(42, "\n\t\t\t\t\t\t");
							content.OpenElement(43, "div");
							content.AddMarkupContent(44, SmallNoImageMarkup);
							if (EnableEdit)
							{
								content.OpenElement(45, "div");
								content.AddMarkupContent(46, "\n\t\t\t\t\t\t\t\t\t&nbsp;&nbsp;&nbsp;");
								content.OpenComponent<SfButton>(47);
								content.AddAttribute(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenUploader));
								content.AddAttribute(49, "IsPrimary", true);
								content.AddAttribute(50, "IconCss", "e-icons e-plus");
								content.CloseComponent();
								content.CloseElement();
							}
							content.CloseElement();
							content.CloseElement();
							// Leaves this fragment early; every element opened in the empty branch
							// (the three nested ones above and the outer two) is closed before
							// returning, so the tree stays balanced.
							return;
						}

						content.OpenElement(51, "div");
						content.AddAttribute(52, "class", "DialogGrid");
						content.OpenElement(53, "div");
						content.OpenElement(54, "figure");
						content.OpenElement(55, "div");
						content.AddAttribute(56, "class", "container");
						content.OpenElement(57, "img");
						// The large image shows SelectedImage rather than an entry of ImagesList,
						// so it changes only when that property changes.
						content.AddAttribute(58, "src", SelectedImage);
						content.AddAttribute(59, "style", "height:150px;width:150px; border: 1px solid #BCE0FD; border-radius: 1rem;");
						content.CloseElement();
						if (EnableEdit)
						{
							content.OpenComponent<SfButton>(60);
							content.AddAttribute(61, "class", "btn");
							content.AddAttribute(62, "CssClass", "e-flat e-danger");
							content.AddAttribute(63, "IconCss", "e-icons e-trash");
							content.AddAttribute(64, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteConfirmation));
							content.CloseComponent();
						}
						content.CloseElement();
						content.CloseElement();
						content.CloseElement();
						content.AddMarkupContent(65, "\n\t\t\t\t\t");
						content.OpenElement(66, "div");
						content.OpenElement(67, "div");
						content.AddAttribute(68, "class", "ImagesGrid");
						content.AddAttribute(69, "style", " gap: 10px;");
						// One 50px thumbnail per image, laid out three per row by the ImagesGrid
						// class.
						foreach (ProductImagesDto image in ImagesList)
						{
							content.OpenElement(70, "div");
							content.AddAttribute(71, "style", "border: 1px solid #BCE0FD; border-radius: 1rem;");
							content.OpenElement(72, "figure");
							content.AddAttribute(73, "class", "img-container");
							content.OpenElement(74, "img");
							content.AddAttribute(75, "src", image.ImageBase64);
							content.AddAttribute(76, "style", "height:50px;width:50px;");
							// The lambda captures the foreach variable, which C# creates fresh
							// each iteration, so every thumbnail passes its own ImageBase64 and Id
							// to DisplayImage.
							content.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DisplayImage(image.ImageBase64, image.Id)));
							content.CloseElement();
							content.CloseElement();
							content.CloseElement();
						}
						content.CloseElement();
						if (EnableEdit)
						{
							content.OpenElement(78, "div");
							content.AddMarkupContent(79, "\n\t\t\t\t\t\t\t&nbsp;&nbsp;&nbsp;");
							content.OpenComponent<SfButton>(80);
							content.AddAttribute(81, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenUploader));
							content.AddAttribute(82, "IsPrimary", true);
							content.AddAttribute(83, "IconCss", "e-icons e-plus");
							content.CloseComponent();
							content.CloseElement();
						}
						content.CloseElement();
						content.CloseElement();
					}));
					dialog.CloseComponent();
				}));
				builder.CloseComponent();

				builder.OpenComponent<SfDialog>(84);
				builder.AddAttribute(85, "Target", "#target");
				builder.AddAttribute(86, "Width", "400px");
				builder.AddAttribute(87, "ShowCloseIcon", true);
				builder.AddAttribute(88, "AllowPrerender", true);
				builder.AddAttribute(89, "IsModal", true);
				builder.AddAttribute(90, "Visible", AddImageVisibility);
				// Same write-back as the first dialog, keeping AddImageVisibility in step when the
				// uploader dialog is closed.
				builder.AddAttribute(91, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visible => { AddImageVisibility = visible; }));
				builder.AddAttribute(92, "ChildContent", (RenderFragment)(dialog =>
				{
					dialog.OpenComponent<DialogTemplates>(93);
					dialog.AddAttribute(94, "Header", (RenderFragment)(header =>
					{
						header.AddContent(95, PDictionary["Add New Images"]);
					}));
					dialog.AddAttribute(96, "Content", (RenderFragment)(content =>
					{
						content.OpenComponent<SfUploader>(97);
						content.AddAttribute(98, "ID", "images");
						// Files are queued rather than sent on selection; the upload starts from
						// the uploader's own upload action.
						content.AddAttribute(99, "AutoUpload", false);
						// Each extension is listed both with and without a leading dot.
						content.AddAttribute(100, "AllowedExtensions", ".gif, gif, .jpg, jpg, .jpeg, jpeg, .png, png, .avif, avif");
						content.AddAttribute(101, "ChildContent", (RenderFragment)(uploader =>
						{
							uploader.OpenComponent<UploaderEvents>(102);
							// BeforeUploadHandler runs before each upload request and
							// OnActionCompleteHandler after the upload action finishes; both are
							// wired through UploaderEvents.
							uploader.AddAttribute(103, "BeforeUpload", EventCallback.Factory.Create<BeforeUploadEventArgs>(this, BeforeUploadHandler));
							uploader.AddAttribute(104, "OnActionComplete", EventCallback.Factory.Create<ActionCompleteEventArgs>(this, OnActionCompleteHandler));
							uploader.CloseComponent();
							uploader.AddMarkupContent(105, "\n\t\t\t\t\t");
							uploader.OpenComponent<UploaderAsyncSettings>(106);
							// Built on every render by plain concatenation, so ApiAddress needs a
							// trailing slash, and ActiveCompany and ProductDetails must be
							// non-null here. For example, company 3 and product 42 give
							// {ApiAddress}api/Product/UploadProductImages/3/42.
							uploader.AddAttribute(107, "SaveUrl", $"{ApiAddress}api/Product/UploadProductImages/{SharedAuthService.ActiveCompany.Id}/{ProductDetails.Id}");
							uploader.CloseComponent();
						}));
						content.CloseComponent();
					}));
					dialog.CloseComponent();
				}));
				builder.CloseComponent();

				builder.OpenComponent<SfDialog>(108);
				builder.AddAttribute(109, "Width", "250px");
				builder.AddAttribute(110, "Height", "300px");
				builder.AddAttribute(111, "AllowDragging", true);
				// Fixed to false with no VisibleChanged binding; re-renders don't reopen it, and
				// it is shown only through the DeleteDialog reference.
				builder.AddAttribute(112, "Visible", false);
				builder.AddAttribute(113, "ShowCloseIcon", true);
				builder.AddAttribute(114, "IsModal", true);
				builder.AddAttribute(115, "ChildContent", (RenderFragment)(dialog =>
				{
					dialog.OpenComponent<DialogTemplates>(116);
					dialog.AddAttribute(117, "Header", (RenderFragment)(header =>
					{
						header.AddContent(118, PDictionary["Delete Image"]);
					}));
					dialog.AddAttribute(119, "Content", (RenderFragment)(content =>
					{
						content.AddContent(120, PDictionary["Are you sure you want to delete the image ?"]);
					}));
					dialog.CloseComponent();
					dialog.AddMarkupContent(121, "\n\t\t");
					dialog.OpenComponent<DialogButtons>(122);
					dialog.AddAttribute(123, "ChildContent", (RenderFragment)(buttons =>
					{
						buttons.OpenComponent<DialogButton>(124);
						// OK and Cancel are handled by OkClick and CancelClick; the image to
						// delete is not passed through these buttons.
						buttons.AddAttribute(125, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OkClick));
						buttons.AddAttribute(126, "Content", PDictionary["OK"]);
						buttons.AddAttribute(127, "IsPrimary", true);
						buttons.CloseComponent();
						buttons.AddMarkupContent(128, "\n\t\t\t");
						buttons.OpenComponent<DialogButton>(129);
						buttons.AddAttribute(130, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
						buttons.AddAttribute(131, "Content", PDictionary["Cancel"]);
						buttons.CloseComponent();
					}));
					dialog.CloseComponent();
				}));
				// The captured reference is assigned whenever the component instance is created,
				// which happens only while value is true.
				builder.AddComponentReferenceCapture(132, reference => DeleteDialog = (SfDialog)reference);
				builder.CloseComponent();
			}
			// Outside the value check, so the style block is present even when nothing else
			// renders.
			builder.AddMarkupContent(133, Styles);
		}
	}
}
