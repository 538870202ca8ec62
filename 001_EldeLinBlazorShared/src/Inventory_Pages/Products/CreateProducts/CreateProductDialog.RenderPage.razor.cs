/*
 * Builds the product-creation UI as a render tree, and renders it only while DialogOpened is true.
 * It emits a modal main dialog whose body shows either a variant editor or a product editor,
 * depending on SelectedProductType. After it come a reference-search component, an
 * attribute-creation dialog, a variant-edit dialog and a save-confirmation dialog. The two smaller
 * dialogs target the main dialog's element, and their visibility lives in ShowVariantEditDialog
 * and ShowSaveConfirmation. Buttons and child callbacks route back into this component's handlers,
 * and references to two children are captured into fields for use by other methods.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;

public partial class CreateProductDialog : ComponentBase
{
    /// <summary>
    /// Returns a new delegate each call; fields such as DialogOpened and SelectedProductType are
    /// read when the renderer invokes it, so the tree reflects state at render time rather than at
    /// the call to RenderPage.
    /// </summary>
    RenderFragment RenderPage() => builder =>
    {
        // When false, nothing is emitted, so every child dialog is disposed; on reopening, new
        // instances are created and the reference captures below run again.
        if (DialogOpened)
        {
            // Sequence numbers are fixed literals per call site so the renderer can match frames
            // between renders; computing them at runtime or reusing one within a builder would
            // break diffing.
            builder.OpenComponent<SfDialog>(4);
            // The inner dialogs locate this element through the selector "#CreateDialog.e-dialog",
            // so this ID and both Target values must change together.
            builder.AddAttribute(5, "ID", "CreateDialog");
            builder.AddAttribute(6, "Width", "1000");
            builder.AddAttribute(7, "AllowDragging", true);
            builder.AddAttribute(8, "IsModal", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(10);
                dialogBuilder.AddAttribute(11, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(12, PDictionary["Create a New Product"]);
                    headerBuilder.AddMarkupContent(13, "\n");
                    headerBuilder.OpenComponent<ScreenExplantionComp>(14);
                    // Attribute values travel as object, so the casts must match the child's
                    // parameter types exactly or parameter assignment fails at runtime.
                    headerBuilder.AddAttribute(15, "Screenid", (int)ScreenEnum.CreateProducts);
                    headerBuilder.AddAttribute(16, "Customid", (int?)CustomFieldEnum.CreationProductButton);
                    headerBuilder.AddAttribute(17, "CallerId", ScreenExpCAllerID.Value);
                    headerBuilder.AddAttribute(18, "GeneralTypeOfInformation", false);
                    headerBuilder.CloseComponent();
                }));
                dialogBuilder.AddAttribute(19, "Content", (RenderFragment)(contentBuilder =>
                {
                    // A value of 2 shows the variant editor; any other value, including 0, shows
                    // the product editor. Distinct sequence numbers in each branch make a switch
                    // replace the subtree instead of patching it.
                    if (SelectedProductType == 2)
                    {
                        contentBuilder.AddContent(20, RenderVariant());
                    }
                    else
                    {
                        contentBuilder.AddContent(21, RenderProduct());
                    }
                }));
                dialogBuilder.AddAttribute(495, "FooterTemplate", (RenderFragment)(footerBuilder =>
                {
                    footerBuilder.OpenElement(496, "div");
                    footerBuilder.AddAttribute(497, "class", "FlexEnd");
                    // The bare attribute is the scope marker that applies this component's
                    // isolated CSS to the element; it must match the one on the other elements
                    // here.
                    footerBuilder.AddAttribute(498, "b-wo1rs80ugn");
                    footerBuilder.OpenComponent<SfButton>(499);
                    footerBuilder.AddAttribute(500, "Content", PDictionary["Cancel"]);
                    // Creating the callback with this as receiver makes the component re-render
                    // after CancelProductCreation completes.
                    footerBuilder.AddAttribute(501, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelProductCreation));
                    footerBuilder.CloseComponent();
                    footerBuilder.AddMarkupContent(502, "\n");
                    footerBuilder.OpenComponent<SfButton>(503);
                    footerBuilder.AddAttribute(504, "Content", PDictionary["Save"]);
                    footerBuilder.AddAttribute(505, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ProductSaveValidations));
                    footerBuilder.AddAttribute(506, "IsPrimary", true);
                    footerBuilder.CloseComponent();
                    footerBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SearchProductsByReference>(507);
            builder.AddAttribute(508, "SaveSupplier", EventCallback.Factory.Create<bool>(this, OnSaveProductReference));
            builder.AddAttribute(509, "SelectedRef", ProductSupplierReference.ProductReference);
            // SelectedRef and SelectedRefChanged form a two-way binding: edits in the child are
            // written back into ProductSupplierReference.ProductReference, which must be non-null
            // whenever the dialog is open because it is dereferenced on every render.
            builder.AddAttribute(510, "SelectedRefChanged", EventCallback.Factory.Create<string>(this, value => ProductSupplierReference.ProductReference = value));
            // Stores the child instance in ProductRefModal so other methods can call it directly;
            // the field holds the instance from the latest render.
            builder.AddComponentReferenceCapture(511, value => ProductRefModal = (SearchProductsByReference)value);
            builder.CloseComponent();

            builder.OpenComponent<CreateProductAttributeDialog>(512);
            // The child reports a newly created attribute as a ProductAttributeDto, which
            // NewAttributeSave receives.
            builder.AddAttribute(513, "AttributeSaved", EventCallback.Factory.Create<ProductAttributeDto>(this, NewAttributeSave));
            // Same capture pattern as the search component, stored in ProductAttributeDialog.
            builder.AddComponentReferenceCapture(514, value => ProductAttributeDialog = (CreateProductAttributeDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(515);
            // The selector places this dialog inside the main dialog's element instead of the page
            // body.
            builder.AddAttribute(516, "Target", "#CreateDialog.e-dialog");
            builder.AddAttribute(517, "IsModal", true);
            builder.AddAttribute(518, "Width", "500");
            builder.AddAttribute(519, "Visible", ShowVariantEditDialog);
            // Writes visibility changes made by the dialog itself back into ShowVariantEditDialog,
            // so the next render does not reopen a dialog that has already closed.
            builder.AddAttribute(520, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowVariantEditDialog = value));
            builder.AddAttribute(521, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogPositionData>(522);
                dialogBuilder.AddAttribute(523, "X", "center");
                dialogBuilder.AddAttribute(524, "Y", "center");
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(525, "\n");
                dialogBuilder.OpenComponent<DialogTemplates>(526);
                dialogBuilder.AddAttribute(527, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(528, "b");
                    headerBuilder.AddAttribute(529, "b-wo1rs80ugn");
                    headerBuilder.AddContent(530, PDictionary["Variant"]);
                    headerBuilder.AddContent(531, "  ");
                    // The header reads as the translated "Variant", two spaces, then the variant's
                    // Id; EditingVariant is dereferenced whenever this header fragment renders.
                    headerBuilder.AddContent(532, EditingVariant.Id);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(533, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(534, EditVariantAttributes());
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(604, "\n");
                // Unlike the main dialog, the action buttons here are a sibling of DialogTemplates
                // inside ChildContent rather than a FooterTemplate.
                dialogBuilder.OpenComponent<DialogButtons>(605);
                dialogBuilder.AddAttribute(606, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(607);
                    buttonsBuilder.AddAttribute(608, "Content", PDictionary["Save"]);
                    buttonsBuilder.AddAttribute(609, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveVariant));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(610, "\n");
                    buttonsBuilder.OpenComponent<DialogButton>(611);
                    buttonsBuilder.AddAttribute(612, "Content", PDictionary["Cancel"]);
                    buttonsBuilder.AddAttribute(613, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelVariantEdit));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(614);
            builder.AddAttribute(615, "Target", "#CreateDialog.e-dialog");
            builder.AddAttribute(616, "IsModal", true);
            builder.AddAttribute(617, "Width", "500");
            builder.AddAttribute(618, "Visible", ShowSaveConfirmation);
            builder.AddAttribute(619, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowSaveConfirmation = value));
            builder.AddAttribute(620, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogPositionData>(621);
                dialogBuilder.AddAttribute(622, "X", "center");
                dialogBuilder.AddAttribute(623, "Y", "center");
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(624, "\n");
                dialogBuilder.OpenComponent<DialogTemplates>(625);
                dialogBuilder.AddAttribute(626, "Content", (RenderFragment)(contentBuilder =>
                {
                    // Example: if "Create Product" maps to itself and ProductTitle is "Chair", the
                    // text is "Create Product (Chair) ?"; a null title gives "Create Product () ?"
                    // because string concatenation treats null as empty.
                    var stateName = PDictionary["Create Product"] + " (" + CreatedProduct.ProductTitle + ") ?";
                    contentBuilder.OpenElement(627, "h3");
                    contentBuilder.AddAttribute(628, "class", "FlexCenter");
                    contentBuilder.AddAttribute(629, "b-wo1rs80ugn");
                    contentBuilder.OpenElement(630, "b");
                    contentBuilder.AddAttribute(631, "b-wo1rs80ugn");
                    contentBuilder.AddContent(632, stateName);
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(633, "FooterTemplate", (RenderFragment)(footerBuilder =>
                {
                    footerBuilder.OpenElement(634, "div");
                    footerBuilder.AddAttribute(635, "class", "FlexEnd");
                    footerBuilder.AddAttribute(636, "b-wo1rs80ugn");
                    footerBuilder.OpenComponent<MdButton>(637);
                    footerBuilder.AddAttribute(638, "LoadingType", MdButton.LoadingTypes.FullScreen);
                    // Both buttons call the same handler and differ only in the flag, true for
                    // Create and false for Cancel; the parameterless lambdas use the factory
                    // overload that takes no event arguments.
                    footerBuilder.AddAttribute(639, "OnClick", EventCallback.Factory.Create(this, () => OnConfirm(true)));
                    footerBuilder.AddAttribute(640, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.AddContent(641, PDictionary["Create"]);
                    }));
                    footerBuilder.CloseComponent();
                    footerBuilder.AddMarkupContent(642, "\n");
                    footerBuilder.OpenComponent<MdButton>(643);
                    // The white colour sets the cancel button apart from the create button, which
                    // uses the default colour.
                    footerBuilder.AddAttribute(644, "Color", MdButton.Colors.White);
                    footerBuilder.AddAttribute(645, "OnClick", EventCallback.Factory.Create(this, () => OnConfirm(false)));
                    footerBuilder.AddAttribute(646, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.AddContent(647, PDictionary["Cancel"]);
                    }));
                    footerBuilder.CloseComponent();
                    footerBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    };
}
