/*
 * Builds the barcode setup page by hand as a Blazor render tree rather than from markup. A
 * permission wrapper receives screen code "EGTCM" and passes back a permission dictionary. That
 * dictionary gates grid editing and is handed on to the sticker settings card. Inside the wrapper
 * the page shows a title and, once the inherited barcodeSetupDto list exists, a delete-confirm
 * modal and a Syncfusion grid of barcode setups. The grid has a toolbar, dialog editing, Excel
 * filtering, a foreign-key type column and a dropdown editor for encoding. Below these it shows a
 * card with the default sticker print settings. Data lists, OPDictionary translations, the Render
 * flag and the event handlers come from SingleBarcodeSetupBase; component references are captured
 * back into its DeleteConfirmation and BarcodeSetupGrid members.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.SingleBarcodeSetup;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup;

public class BarcodeSetup:SingleBarcodeSetupBase
{
    /// <summary>
    /// The CSS turns the grid's filtered-column indicator red and defines FlexCenter, which the
    /// title column uses to center the heading with flexbox.
    /// </summary>
    private const string PageStyle =
        "<style>\n    .e-grid .e-filtered::before {\n        color: red;\n    }\n\n    .FlexCenter {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        align-content: center;\n    }\n</style>";

[Inject] private HttpClient Http { get; set; }

    /// <summary>
    /// Perm's ChildContent is a RenderFragment of the permission dictionary, so everything except
    /// the style block is drawn only through Perm's callback with the map Perm supplies.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Perm>(0);
        builder.AddAttribute(1, "ScreenCode", "EGTCM");
        // The curried lambda takes the permissions first and then the builder, so RenderPage
        // receives both when Perm invokes the fragment.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => content => RenderPage(content, perms)));
        builder.CloseComponent();
        // The style markup is added outside Perm, so it is emitted even when Perm or the Render
        // flag suppresses the page content.
        builder.AddMarkupContent(119, PageStyle);
    }

    private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        // While Render is false, nothing inside Perm is drawn, including the title and the sticker
        // card.
        if (!Render)
        {
            return;
        }

        // This margin div wraps the title and the grid; it is closed before the sticker card, so
        // the card sits outside the margin.
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "style", "margin: 2rem;");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "row");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-sm-12 FlexCenter");
        builder.OpenElement(12, "h2");
        builder.OpenElement(14, "b");
        builder.AddContent(16, OPDictionary["Barcode Setups"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // While barcodeSetupDto is null, only the title and the card appear, and no grid or modal
        // exists yet, so BarcodeSetupGrid and DeleteConfirmation stay unset.
        if (barcodeSetupDto != null)
        {
            builder.OpenComponent<DeleteConfirmModal>(17);
            // The modal reports the user's yes or no as a bool to Confirmdelete.
            builder.AddAttribute(18, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
            builder.AddAttribute(19, "ConfirmationMessage", OPDictionary["Are you sure you want to delete this Record?"]);
            // The captured reference lets other code open this modal instance.
            builder.AddComponentReferenceCapture(20, value => DeleteConfirmation = (DeleteConfirmModal)value);
            builder.CloseComponent();

            RenderBarcodeGrid(builder, perms);
        }

        builder.CloseElement();

        builder.OpenElement(105, "div");
        builder.OpenComponent<SfCard>(107);
        builder.AddAttribute(108, "CssClass", "card-style");
        builder.AddAttribute(109, "ChildContent", (RenderFragment)(card => RenderStickerSettingsCard(card, perms)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderBarcodeGrid(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<SfGrid<BarcodeSetupViewModel>>(22);
        builder.AddAttribute(23, "DataSource", barcodeSetupDto);
        builder.AddAttribute(24, "AllowPaging", true);
        builder.AddAttribute(25, "AllowFiltering", true);
        builder.AddAttribute(26, "AllowSorting", true);
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(grid => RenderGridContent(grid, perms)));
        // The reference is captured so the toolbar Add button can call the grid directly; that
        // button only exists inside the grid, so the reference is set once the grid has rendered.
        builder.AddComponentReferenceCapture(104, value => BarcodeSetupGrid = (SfGrid<BarcodeSetupViewModel>)value);
        builder.CloseComponent();
    }

    private void RenderGridContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(28);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)RenderToolbar);
        builder.CloseComponent();

        builder.OpenComponent<GridEditSettings>(51);
        // Editing and adding depend on whether the "EDIT" and "ADD" keys are present in the
        // permission map; their values are not read. Deleting is enabled regardless of the map.
        builder.AddAttribute(52, "AllowEditing", perms.ContainsKey("EDIT"));
        builder.AddAttribute(53, "AllowDeleting", true);
        builder.AddAttribute(54, "AllowAdding", perms.ContainsKey("ADD"));
        // Double-click does not open the edit dialog.
        builder.AddAttribute(55, "AllowEditOnDblClick", false);
        // Dialog mode means add and edit happen in a popup, and the Encoding column's EditTemplate
        // is shown there.
        builder.AddAttribute(56, "Mode", EditMode.Dialog);
        builder.CloseComponent();

        builder.OpenComponent<GridFilterSettings>(58);
        // Excel-style filtering gives each column a checkbox filter menu; a filtered column gets
        // the red indicator from PageStyle.
        builder.AddAttribute(59, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
        builder.CloseComponent();

        builder.OpenComponent<GridEvents<BarcodeSetupViewModel>>(61);
        // ActionBeginHandler sees each grid action, such as save or delete, before the grid
        // applies it.
        builder.AddAttribute(62, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<BarcodeSetupViewModel>>(this, ActionBeginHandler));
        builder.CloseComponent();

        builder.OpenComponent<GridColumns>(64);
        builder.AddAttribute(65, "ChildContent", (RenderFragment)RenderGridColumns);
        builder.CloseComponent();
    }

    private void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(30);
        builder.AddAttribute(31, "ChildContent", (RenderFragment)(items =>
        {
            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(32);
            items.AddAttribute(33, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            items.AddAttribute(34, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Left);
            items.AddAttribute(35, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<SfButton>(36);
                template.AddAttribute(37, "CssClass", "e-primary");
                // The click starts the grid's add flow, which opens the add dialog; the returned
                // task is not awaited.
                template.AddAttribute(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(() => { BarcodeSetupGrid.AddRecordAsync(); })));
                template.AddAttribute(39, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddMarkupContent(40, "<i class=\"e-add e-icons e-btn-icon e-icon-left\"></i> ");
                    button.AddContent(41, OPDictionary["Add Barcode Setup"]);
                }));
                template.CloseComponent();
            }));
            items.CloseComponent();

            items.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(43);
            items.AddAttribute(44, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
            items.AddAttribute(45, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Center);
            items.AddAttribute(46, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(47);
                template.AddAttribute(48, "Placeholder", OPDictionary["Search"]);
                // OnInput is called with each change typed into the search box.
                template.AddAttribute(49, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                template.CloseComponent();
            }));
            items.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderGridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(66);
        builder.AddAttribute(67, "Field", "RuleName");
        builder.AddAttribute(68, "HeaderText", OPDictionary["Barcode Rule Name"]);
        // Rule names are required and must be 2 to 49 characters; the dialog blocks saving until
        // this holds.
        builder.AddAttribute(69, "ValidationRules", new ValidationRules { Required = true, MinLength = 2, MaxLength = 49 });
        builder.CloseComponent();

        // The row stores BarcodeTypeId and the grid displays the TypeName of the barcodeTypeDtos
        // entry whose Id matches. For example, BarcodeTypeId 3 shows the TypeName of the entry
        // with Id 3.
        builder.OpenComponent<GridForeignColumn<BarcodeTypeDto>>(71);
        builder.AddAttribute(72, "HeaderText", OPDictionary["Type"]);
        builder.AddAttribute(73, "ForeignDataSource", barcodeTypeDtos);
        builder.AddAttribute(74, "ForeignKeyField", "Id");
        builder.AddAttribute(75, "ForeignKeyValue", "TypeName");
        builder.AddAttribute(76, "Field", "BarcodeTypeId");
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(78);
        builder.AddAttribute(79, "Field", "Encoding");
        builder.AddAttribute(80, "HeaderText", OPDictionary["Encoding"]);
        // Grid cells show the Encoding field, but the dialog editor sets BarcodeEncodingId on the
        // edited row.
        builder.AddAttribute(81, "EditTemplate", (RenderFragment<object>)(context => editor => RenderEncodingEditor(editor, context)));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(96);
        builder.AddAttribute(97, "Field", "BarcodePattern");
        builder.AddAttribute(98, "HeaderText", OPDictionary["Barcode Pattern"]);
        builder.AddAttribute(99, "ValidationRules", new ValidationRules { Required = true, MinLength = 2, MaxLength = 49 });
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(101);
        builder.AddAttribute(102, "Field", "NextSequence");
        builder.AddAttribute(103, "HeaderText", OPDictionary["Next Sequence"]);
        builder.CloseComponent();
    }

    private void RenderEncodingEditor(RenderTreeBuilder builder, object context)
    {
        // The context must be a BarcodeSetupViewModel; any other object leaves setup null, and the
        // following member accesses would throw.
        var setup = context as BarcodeSetupViewModel;

        builder.OpenElement(82, "label");
        builder.AddContent(84, OPDictionary["Encoding"]);
        builder.CloseElement();

        builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, BarcodeEncodingDto>>(86);
        builder.AddAttribute(87, "DataSource", barcodeEncodingDtos);
        builder.AddAttribute(88, "Value", setup.BarcodeEncodingId);
        // Each selection is written straight into the row object being edited, so that object
        // carries the new id when the dialog saves.
        builder.AddAttribute(89, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => setup.BarcodeEncodingId = value));
        // The ValueExpression identifies the bound property for the dropdown's validation and
        // field tracking.
        builder.AddAttribute(90, "ValueExpression", (Expression<Func<byte>>)(() => setup.BarcodeEncodingId));
        builder.AddAttribute(91, "ChildContent", (RenderFragment)(fields =>
        {
            fields.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(92);
            // The list shows each entry's EncodingMethod text and stores its Id, which must fit
            // the byte value type.
            fields.AddAttribute(93, "Text", "EncodingMethod");
            fields.AddAttribute(94, "Value", "Id");
            fields.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderStickerSettingsCard(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<CardHeader>(110);
        builder.AddAttribute(111, "Title", OPDictionary["Default Barcode Sticker Print Settings"]);
        builder.CloseComponent();

        builder.OpenComponent<CardContent>(113);
        builder.AddAttribute(114, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<BarcodeStickerSettings>(115);
            // Location 0 is passed as the page-wide default. The cast to short is needed because
            // Blazor assigns the boxed value to the parameter, and a boxed int would fail that
            // cast.
            content.AddAttribute(116, "LocationId", (short)0);
            // The same permission map from Perm is passed on so the sticker settings can gate
            // their own actions.
            content.AddAttribute(117, "Perms", perms);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
