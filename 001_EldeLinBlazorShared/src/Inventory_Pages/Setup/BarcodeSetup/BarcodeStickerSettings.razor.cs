/*
 * Builds the barcode sticker settings page entirely in C# by writing the render tree by hand, the
 * same way compiled Razor markup would. BuildRenderTree lays out three rows of columns plus an
 * action row. The columns are sticker size and margins, the ordered list of sticker fields, an
 * optional printer grid, the barcode options, and two columns of font sizes. Each part is drawn by
 * a private Build method inside its own region. All inputs bind two-way to state held by the base
 * class, chiefly stickerSetting, and send user actions to handlers the base class also supplies.
 * The preview dialog and the style block are emitted last, outside the main card.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Setup;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Linq.Expressions;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup
{
    /// <summary>
    /// The page answers this route directly. The markup is produced by the BuildRenderTree override
    /// below, so there is no Razor template to edit for this page.
    /// </summary>
    [Route("/NewBarcodeStickerSettings")]
    public class BarcodeStickerSettings : BarcodeStickerSettingsBase
    {
        /// <summary>
        /// Style sheet written into the page as raw markup at the end of every render. It carries
        /// the layout classes used below: parent, account-name, functions and arrow for the field
        /// list, FlexStart and FlexEnd for the card headers. It also overrides the Syncfusion
        /// dialog classes so the preview popup sizes to its content.
        /// </summary>
        private const string PageStyles = @"<style>

    .rowpad {
        padding: 1rem;
    }

    .parent {
        width: 100%;
        display: flex;
        align-items: center;
        justify-content: space-between;
        padding: 0.5rem 1rem;
        background-color: white;
        box-shadow: 0px 0px 6px #00000029;
        border: 1px solid #BCE0FD;
        border-radius: 7px;
        margin-bottom: 0.5rem;
        font-size: 1.2rem;
        font-weight: bold;
        color: black;
    }

    .icon {
        display: flex;
        align-items: center;
        justify-content: center;
    }

    .account-name {
        display: flex;
        align-items: center;
        gap: 1rem;
    }

    .functions {
        display: flex;
        align-items: center;
    }

    .arrow {
        height: 2rem;
        ;
        aspect-ratio: 1/1;
        border-radius: 50%;
        display: flex;
        align-items: center;
        justify-content: center;
        transition: 0.2s ease-in-out;
    }

        .arrow:hover {
            background-color: #BCE0FD;
        }


    .layout {
        background: #ededf7 0% 0% no-repeat padding-box;
        box-shadow: 0px 3px 6px #00000029;
        border: 2px solid #BCE0FD;
        border-radius: 11px;
        opacity: 1;
    }

    .modal-content {
        padding: 10px;
        width: fit-content;
        height: fit-content;
    }

    .closeIcon {
        color: #2699FB;
        width: 20px;
        font-size: 2em;
    }

    .closebutton {
        background-color: transparent;
        background-repeat: no-repeat;
        border: none;
        cursor: pointer;
        overflow: hidden;
        outline: none;
    }

    .modal-header {
        justify-content: flex-start;
        border: none;
        padding: 0px;
    }

    .modal-body {
        align-self: center;
    }

    .FlexEnd{
        display:flex;
        justify-content:flex-end;
    }

    .FlexStart{
        display: flex;
        justify-content: flex-start;
        align-items: center;
    }

    .e-dialog.e-popup {
        width: fit-content;
    }

    .e-dlg-content {
        background: #ededf7 0% 0% no-repeat padding-box;
    }
</style>";

        /// <summary>
        /// Each top-level call gets its own fixed sequence number from 0 to 26. The helpers wrap
        /// their content in regions, so their inner numbers can restart at 0 without clashing with
        /// these. Keep the numbers constant between renders. Blazor's diffing matches frames by
        /// sequence, and reusing or reordering them here would make it patch the wrong elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // When dic is false the whole settings card is skipped. Only the preview dialog and
            // the styles are rendered, so nothing on the form shows until dic turns true.
            if (dic)
            {
                // Outer card and card-body wrappers. They are closed by the last two CloseElement
                // calls of the if-block, after the actions row, so every row below sits inside
                // them.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "card");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "card-body");

                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row");
                builder.AddAttribute(6, "style", "border-bottom: 1px solid rgba(0,0,0,.125);");
                BuildStickerSizeColumn(builder, 7);
                BuildFieldsOrderColumn(builder, 8);
                // The printers column is drawn only when LocationId is non-zero. With LocationId 0
                // the first row holds just the size column and the field-order column.
                if (LocationId != 0)
                {
                    BuildPrintersColumn(builder, 9);
                }
                builder.CloseElement();

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row");
                builder.AddAttribute(12, "style", "border-bottom: 1px solid rgba(0,0,0,.125);");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "col-sm-12");
                // Heading warning that the measures below are in dots per millimetre. Only the
                // middle sentence goes through OPDictionary; the "** " prefix and the unit suffix
                // are fixed text.
                builder.OpenElement(15, "h5");
                builder.AddContent(16, "** ");
                builder.AddContent(17, OPDictionary["Please note that the following measures follow zebra printers unit of measurement"]);
                builder.AddContent(18, " : Dots per Millimeter (dpmm)");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "row");
                BuildBarcodeColumn(builder, 21);
                BuildNameFontsColumn(builder, 22);
                BuildCodeFontsColumn(builder, 23);
                builder.CloseElement();

                // The action row is placed inside the card, after the three setting rows, so the
                // Preview and Save buttons appear below all inputs.
                BuildActionsRow(builder, 24);

                builder.CloseElement();
                builder.CloseElement();
            }
            // The preview dialog is always part of the tree, whatever dic is. Its visibility is
            // controlled only by the Preview flag.
            BuildPreviewDialog(builder, 25);
            // The style markup comes last, as a sibling of the card. It is added on every render,
            // including when dic is false.
            builder.AddMarkupContent(26, PageStyles);
        }

        /// <summary>
        /// First column of the top row. It holds the printer density selector, then the sticker
        /// height and width, the top and left margins, and the distance between rows. Every value
        /// writes straight into stickerSetting.
        /// </summary>
        private void BuildStickerSizeColumn(RenderTreeBuilder builder, int sequence)
        {
            // The region gives this column its own sequence-number space. The caller's single
            // number (7) identifies the whole block, and the numbers inside start again from 0.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row rowpad");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-sm-12");
            // Density dropdown keyed by a nullable byte. A null Value shows the placeholder
            // instead of a selected item. PrinterDensities provides the items, and each item's
            // Density becomes the stored value while DensityName is shown.
            builder.OpenComponent<SfDropDownList<byte?, PrinterDensity>>(6);
            builder.AddAttribute(7, "DataSource", PrinterDensities);
            builder.AddAttribute(8, "Placeholder", OPDictionary["Printer Density"]);
            builder.AddAttribute(9, "FloatLabelType", FloatLabelType.Always);
            builder.AddAttribute(10, "Value", stickerSetting.PrinterDensity);
            // Value, ValueChanged and ValueExpression together reproduce @bind-Value. Each
            // selection assigns the new byte to stickerSetting.PrinterDensity, and the
            // EventCallback created on this component re-renders the page afterwards.
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => stickerSetting.PrinterDensity = value));
            // The expression lets the Syncfusion input find the bound property, for example when
            // used inside an edit form. It must point at the same member that ValueChanged
            // assigns.
            builder.AddAttribute(12, "ValueExpression", (Expression<Func<byte?>>)(() => stickerSetting.PrinterDensity));
            // Child content that tells the dropdown which properties of PrinterDensity act as
            // value and text. The names are strings, so renaming those properties breaks the
            // mapping without a compile error.
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<DropDownListFieldSettings>(0);
                fields.AddAttribute(1, "Value", "Density");
                fields.AddAttribute(2, "Text", "DensityName");
                fields.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row rowpad");
            builder.OpenElement(16, "h4");
            builder.AddContent(17, OPDictionary["Sticker (cm)"]);
            builder.CloseElement();
            // Each AddDecimalColumn call passes the current value, a setter and a matching
            // expression. All three must name the same stickerSetting property, or the input will
            // show one field while saving into another.
            AddDecimalColumn(builder, 18, "col-sm-6", OPDictionary["Sticker height"], stickerSetting.HeightOfSticker, value => stickerSetting.HeightOfSticker = value, () => stickerSetting.HeightOfSticker);
            AddDecimalColumn(builder, 19, "col-sm-6", OPDictionary["Sticker Width"], stickerSetting.WidthOfSticker, value => stickerSetting.WidthOfSticker = value, () => stickerSetting.WidthOfSticker);
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row rowpad");
            builder.OpenElement(22, "h4");
            builder.AddContent(23, OPDictionary["Margins"]);
            builder.CloseElement();
            AddDecimalColumn(builder, 24, "col-sm-6", OPDictionary["Top Margin"], stickerSetting.TopMargin, value => stickerSetting.TopMargin = value, () => stickerSetting.TopMargin);
            AddDecimalColumn(builder, 25, "col-sm-6", OPDictionary["Left Margin"], stickerSetting.LeftMargin, value => stickerSetting.LeftMargin = value, () => stickerSetting.LeftMargin);
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row rowpad");
            AddDecimalColumn(builder, 28, "col-sm-12", OPDictionary["Distance Between Two Rows"], stickerSetting.RowsDistance, value => stickerSetting.RowsDistance = value, () => stickerSetting.RowsDistance);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Second column, a card listing the sticker fields in their current order. It has an
        /// optional Add button in the header and, while NewFieldOrder is true, an extra row for
        /// picking a new field.
        /// </summary>
        private void BuildFieldsOrderColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4 card");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header row");
            builder.AddAttribute(4, "style", "background-color: rgba(0,0,0,0);");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-sm-6 FlexStart");
            builder.OpenElement(7, "h4");
            builder.OpenElement(8, "b");
            builder.AddContent(9, OPDictionary["Ordering Of Barcode Sticker Fields"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-sm-6 FlexEnd");
            // The Add button appears only when the Perms dictionary has the FieldAdd key. The
            // key's value is not checked, only its presence.
            if (Perms.ContainsKey("FieldAdd"))
            {
                builder.OpenComponent<SfButton>(12);
                // AddNewField runs on click. The new-field row further down depends on
                // NewFieldOrder, which this handler is expected to set.
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewField));
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(0, "<i class=\"fa-sharp fa-solid fa-plus\"></i> ");
                    content.AddContent(1, OPDictionary["Add Sticker Field"]);
                }));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "card-body");
            // Every entry of StickerFieldsOrder is rendered in enumeration order. The arrows below
            // assume that the Ordinal values run from 1 to FieldsCount.
            foreach (var field in StickerFieldsOrder)
            {
                // All items share sequence 17. Each one opens its own region, so repeating the
                // number is valid in a loop. No @key is set, though, so diffing pairs items by
                // position after a reorder.
                BuildFieldOrderItem(builder, 17, field);
            }
            // The pending-field row follows the existing items, so it always appears at the bottom
            // of the list.
            if (NewFieldOrder)
            {
                BuildNewFieldItem(builder, 18);
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// One row for a field already in the order. It shows a grip icon and the field name on the
        /// left, and the reorder arrows and delete icon on the right, each shown only when the
        /// matching permission key is present.
        /// </summary>
        private void BuildFieldOrderItem(RenderTreeBuilder builder, int sequence, BarcodeStickerFieldsOrderView field)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "parent");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "account-name");
            builder.AddMarkupContent(4, "<div class=\"icon\"><i class=\"fa-solid fa-grip-vertical\"></i></div>");
            // The language code "ar" picks ForeignFieldName; every other code shows Fieldname. The
            // two AddContent calls use different sequence numbers because they are alternative
            // branches.
            if (_languageHelper.LangCode == "ar")
            {
                builder.AddContent(5, field.ForeignFieldName);
            }
            else
            {
                builder.AddContent(6, field.Fieldname);
            }
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "functions");
            // Both arrows depend on the ReorderFields permission key. Without it a row shows no
            // arrows at all, only the delete icon if that is allowed.
            if (Perms.ContainsKey("ReorderFields"))
            {
                // The first field (Ordinal 1) gets no up arrow, because there is nothing above it
                // to swap with.
                if (field.Ordinal != 1)
                {
                    builder.OpenElement(9, "span");
                    builder.AddAttribute(10, "class", "arrow");
                    // HandleArrowClick receives the current ordinal and the target one. For
                    // Ordinal 3 the up arrow sends (3, 2). The cast is needed because short minus
                    // int produces an int.
                    builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleArrowClick(field.Ordinal, (short)(field.Ordinal - 1))));
                    builder.AddMarkupContent(12, "<i class=\"fa-solid fa-up-long\"></i>");
                    builder.CloseElement();
                }
                // The last field, whose ordinal equals FieldsCount, gets no down arrow. If
                // FieldsCount is out of step with the list, a down arrow can point past the end.
                if (field.Ordinal != FieldsCount)
                {
                    builder.OpenElement(13, "span");
                    builder.AddAttribute(14, "class", "arrow");
                    // Down arrow: for Ordinal 3 this sends (3, 4) to the same handler as the up
                    // arrow.
                    builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleArrowClick(field.Ordinal, (short)(field.Ordinal + 1))));
                    builder.AddMarkupContent(16, "<i class=\"fa-solid fa-down-long\"></i>");
                    builder.CloseElement();
                }
            }
            // Deletion is gated by the FieldDelete key. The click passes the row's Id, not its
            // ordinal, to RemoveField.
            if (Perms.ContainsKey("FieldDelete"))
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "delete-icon");
                builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveField(field.Id)));
                builder.OpenComponent<DeleteIcon>(20);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Temporary row for adding a field. It holds a dropdown of all StickerFields, a plus icon
        /// that commits the choice, and a delete icon that only hides the row again.
        /// </summary>
        private void BuildNewFieldItem(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "parent");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "account-name");
            // The value type is a non-nullable byte, so with nothing chosen NewFieldId holds 0.
            // The check below relies on that.
            builder.OpenComponent<SfDropDownList<byte, BarcodeStickerFieldView>>(4);
            builder.AddAttribute(5, "DataSource", StickerFields);
            builder.AddAttribute(6, "Placeholder", OPDictionary["Barcode Sticker Field"]);
            // The selection is kept in NewFieldId, not in the order list. Nothing joins
            // StickerFieldsOrder until AddNewFieldOrder runs.
            builder.AddAttribute(7, "Value", NewFieldId);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => NewFieldId = value));
            builder.AddAttribute(9, "ValueExpression", (Expression<Func<byte>>)(() => NewFieldId));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<DropDownListFieldSettings>(0);
                fields.AddAttribute(1, "Value", "Id");
                // The text column follows the same language rule as the listed items:
                // ForeignFieldName for "ar", Fieldname otherwise.
                fields.AddAttribute(2, "Text", _languageHelper.LangCode == "ar" ? "ForeignFieldName" : "Fieldname");
                fields.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "functions");
            // The plus icon appears only once a field with a non-zero Id has been chosen. It calls
            // AddNewFieldOrder with the value held in NewFieldId.
            if (NewFieldId != 0)
            {
                builder.OpenElement(13, "span");
                builder.AddAttribute(14, "class", "arrow");
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewFieldOrder));
                builder.AddMarkupContent(16, "<i class=\"fa-sharp fa-solid fa-plus\"></i>");
                builder.CloseElement();
            }
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "delete-icon");
            // This icon only sets NewFieldOrder to false, which removes the pending row on the
            // next render. NewFieldId is left as it was.
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NewFieldOrder = false));
            builder.OpenComponent<DeleteIcon>(20);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Third column, shown only for a non-zero LocationId. It is a card with an Add Printer
        /// button and a paged Syncfusion grid over Printers, whose rows are edited in a dialog.
        /// </summary>
        private void BuildPrintersColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4 card");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header row");
            builder.AddAttribute(4, "style", "background-color: rgba(0,0,0,0);");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-sm-6 FlexStart");
            builder.OpenElement(7, "h4");
            builder.OpenElement(8, "b");
            // The header text here goes through Translate, while most of the page uses
            // OPDictionary.
            builder.AddContent(9, Translate("Barcode Printers"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-sm-6 FlexEnd");
            builder.OpenComponent<MdButton>(12);
            // The button is the MdButton component, whose callback parameter is named OnClick,
            // unlike the lowercase onclick attribute used with SfButton elsewhere.
            builder.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, AddNewPrinter));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(0, "<i class=\"fa-sharp fa-solid fa-plus\"></i> ");
                content.AddContent(1, Translate("Add Printer"));
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "card-body");
            // The grid renders Printers as it stands at render time. Edit, delete and add actions
            // pass through PrintersEventHandler, wired in BuildPrintersGridContent.
            builder.OpenComponent<SfGrid<LocationPrinterViewModel>>(17);
            builder.AddAttribute(18, "DataSource", Printers);
            builder.AddAttribute(19, "AllowPaging", true);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)BuildPrintersGridContent);
            // Keeps a reference to the grid instance in PrintersGrid once it has rendered. The
            // reference is null before the first render of this column, and stays null while
            // LocationId is 0.
            builder.AddComponentReferenceCapture(21, grid => PrintersGrid = (SfGrid<LocationPrinterViewModel>)grid);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Fills the grid's child content. It sets the edit options with a custom dialog header and
        /// body, connects the action-begin event, and defines three columns: a hidden key, the
        /// printer name, and the command buttons.
        /// </summary>
        private void BuildPrintersGridContent(RenderTreeBuilder grid)
        {
            // The dialog header gets the edited row as an object. If it is not a
            // LocationPrinterViewModel, a blank model is used, so the header reads "Edit " with no
            // name instead of failing.
            RenderFragment<object> headerTemplate = header => template =>
            {
                var editedPrinter = header as LocationPrinterViewModel ?? new LocationPrinterViewModel();
                template.OpenElement(0, "span");
                template.AddContent(1, "Edit ");
                template.AddContent(2, editedPrinter.PrinterName);
                template.CloseElement();
            };

            // Dialog mode shows BuildPrinterEditTemplate in a popup for both adding and editing.
            // ShowDeleteConfirmDialog makes the grid ask before a delete goes ahead.
            grid.OpenComponent<GridEditSettings>(0);
            grid.AddAttribute(1, "AllowAdding", true);
            grid.AddAttribute(2, "AllowEditing", true);
            grid.AddAttribute(3, "AllowDeleting", true);
            // Double-click editing is turned off, so rows enter edit mode only through the Edit
            // command button.
            grid.AddAttribute(4, "AllowEditOnDblClick", false);
            grid.AddAttribute(5, "Mode", EditMode.Dialog);
            grid.AddAttribute(6, "ShowDeleteConfirmDialog", true);
            grid.AddAttribute(7, "HeaderTemplate", headerTemplate);
            grid.AddAttribute(8, "Template", (RenderFragment<object>)BuildPrinterEditTemplate);
            grid.CloseComponent();

            // OnActionBegin fires before the grid carries out an action such as save or delete.
            // This lets PrintersEventHandler act on the row first.
            grid.OpenComponent<GridEvents<LocationPrinterViewModel>>(9);
            grid.AddAttribute(10, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<LocationPrinterViewModel>>(this, PrintersEventHandler));
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(11);
            grid.AddAttribute(12, "ChildContent", (RenderFragment)(columns =>
            {
                // Name cell template. It prints PrinterName and, for the default printer, a green
                // bold "(Default)" suffix translated through Translate.
                RenderFragment<object> nameTemplate = context => cell =>
                {
                    var listedPrinter = context as LocationPrinterViewModel ?? new LocationPrinterViewModel();
                    cell.OpenElement(0, "span");
                    cell.AddContent(1, listedPrinter.PrinterName);
                    // The suffix depends only on this row's IsDefault flag. If several rows have
                    // it set, all of them show the label.
                    if (listedPrinter.IsDefault)
                    {
                        cell.OpenElement(2, "b");
                        cell.AddAttribute(3, "style", "color:green;");
                        cell.AddContent(4, " (");
                        cell.AddContent(5, Translate("Default"));
                        cell.AddContent(6, ")");
                        cell.CloseElement();
                    }
                    cell.CloseElement();
                };

                // Hidden Id column marked as primary key. Syncfusion grid editing and deleting use
                // it to identify which row an action applies to.
                columns.OpenComponent<GridColumn>(0);
                columns.AddAttribute(1, "IsPrimaryKey", true);
                columns.AddAttribute(2, "Field", "Id");
                columns.AddAttribute(3, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(4);
                columns.AddAttribute(5, "Width", "70%");
                columns.AddAttribute(6, "HeaderText", Translate("Printer Name"));
                columns.AddAttribute(7, "Field", "PrinterName");
                columns.AddAttribute(8, "Template", nameTemplate);
                columns.CloseComponent();

                // Command column with Edit, Delete, Save and Cancel buttons. Each one is made by
                // AddCommandColumn with its own icon class.
                columns.OpenComponent<GridColumn>(9);
                columns.AddAttribute(10, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<GridCommandColumns>(0);
                    column.AddAttribute(1, "ChildContent", (RenderFragment)(commands =>
                    {
                        AddCommandColumn(commands, 0, CommandButtonType.Edit, "e-icons e-edit colorBlue");
                        AddCommandColumn(commands, 1, CommandButtonType.Delete, "e-icons e-delete colorRed");
                        AddCommandColumn(commands, 2, CommandButtonType.Save, "e-icons e-update colorBlue");
                        AddCommandColumn(commands, 3, CommandButtonType.Cancel, "e-icons e-cancel-icon colorRed");
                    }));
                    column.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            grid.CloseComponent();
        }

        /// <summary>
        /// Body of the add or edit dialog. It gets the edited row as an object and binds its inputs
        /// directly to that object's properties: name, connection type, IP address for network
        /// printers, and the default flag.
        /// </summary>
        private RenderFragment BuildPrinterEditTemplate(object context) => template =>
        {
            // Same fallback as the header. A context that is not a LocationPrinterViewModel yields
            // a new blank model, and any changes then go to that throwaway object.
            var printer = context as LocationPrinterViewModel ?? new LocationPrinterViewModel();

            template.OpenElement(0, "div");

            template.OpenElement(1, "div");
            template.AddAttribute(2, "class", "form-row");
            template.OpenElement(3, "div");
            template.AddAttribute(4, "class", "form-group col-sm-12");
            template.AddAttribute(5, "style", "margin: 1px;");
            template.OpenComponent<SfTextBox>(6);
            template.AddAttribute(7, "Enabled", true);
            template.AddAttribute(8, "Placeholder", "Printer Name");
            template.AddAttribute(9, "FloatLabelType", FloatLabelType.Always);
            template.AddAttribute(10, "Value", printer.PrinterName);
            template.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => printer.PrinterName = value));
            template.AddAttribute(12, "ValueExpression", (Expression<Func<string>>)(() => printer.PrinterName));
            template.CloseComponent();
            template.CloseElement();
            template.CloseElement();

            template.OpenElement(13, "div");
            template.AddAttribute(14, "class", "form-row");
            template.OpenElement(15, "div");
            template.AddAttribute(16, "class", "form-group col-sm-12");
            // Connection type dropdown over connectionTypes. The Connection property of each item
            // is used both as the stored string and as the visible text.
            template.OpenComponent<SfDropDownList<string, ConnectionTypes>>(17);
            template.AddAttribute(18, "Placeholder", "Connection Type");
            template.AddAttribute(19, "FloatLabelType", FloatLabelType.Always);
            template.AddAttribute(20, "DataSource", connectionTypes);
            template.AddAttribute(21, "Value", printer.ConnectionType);
            template.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => printer.ConnectionType = value));
            template.AddAttribute(23, "ValueExpression", (Expression<Func<string>>)(() => printer.ConnectionType));
            template.AddAttribute(24, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListEvents<string, ConnectionTypes>>(0);
                dropDown.CloseComponent();
                dropDown.OpenComponent<DropDownListFieldSettings>(1);
                dropDown.AddAttribute(2, "Value", "Connection");
                dropDown.AddAttribute(3, "Text", "Connection");
                dropDown.CloseComponent();
            }));
            template.CloseComponent();
            template.CloseElement();
            template.CloseElement();

            // The IP address box is rendered only when ConnectionType is exactly "NETWORK". The
            // comparison is ordinal and case-sensitive, so "network" would hide it.
            if (printer.ConnectionType == "NETWORK")
            {
                template.OpenElement(25, "div");
                template.AddAttribute(26, "class", "form-row");
                template.OpenElement(27, "div");
                template.AddAttribute(28, "class", "form-group col-sm-12");
                template.OpenComponent<SfTextBox>(29);
                template.AddAttribute(30, "Enabled", true);
                template.AddAttribute(31, "Placeholder", "Ip Address");
                template.AddAttribute(32, "FloatLabelType", FloatLabelType.Always);
                template.AddAttribute(33, "Value", printer.PrinterIpAdress);
                template.AddAttribute(34, "ValueChanged", EventCallback.Factory.Create<string>(this, value => printer.PrinterIpAdress = value));
                template.AddAttribute(35, "ValueExpression", (Expression<Func<string>>)(() => printer.PrinterIpAdress));
                template.CloseComponent();
                template.CloseElement();
                template.CloseElement();
            }

            template.OpenElement(36, "div");
            template.AddAttribute(37, "class", "form-row");
            template.OpenElement(38, "div");
            template.AddAttribute(39, "class", "form-group col-sm-12");
            // Default-printer checkbox bound to IsDefault on the same edited row. Its label text
            // is fixed and not translated.
            template.OpenComponent<SfCheckBox<bool>>(40);
            template.AddAttribute(41, "Label", "Default Printer");
            template.AddAttribute(42, "Checked", printer.IsDefault);
            template.AddAttribute(43, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => printer.IsDefault = value));
            template.AddAttribute(44, "CheckedExpression", (Expression<Func<bool>>)(() => printer.IsDefault));
            template.CloseComponent();
            template.CloseElement();
            template.CloseElement();

            template.CloseElement();
        };

        /// <summary>
        /// First column of the lower row. It holds the barcode type dropdown, the barcode height
        /// and width, and the Show Text checkbox.
        /// </summary>
        private void BuildBarcodeColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row rowpad");
            builder.AddMarkupContent(4, "<h4>Barcode</h4>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-sm-12");

            // Barcode type dropdown over BarcodeTypes. Each item's TypeCode string is stored in
            // stickerSetting.BarcodeType, and TypeName is shown.
            builder.OpenComponent<SfDropDownList<string, ZPLBarcodeType>>(7);
            builder.AddAttribute(8, "DataSource", BarcodeTypes);
            builder.AddAttribute(9, "Placeholder", OPDictionary["Barcode Type"]);
            builder.AddAttribute(10, "FloatLabelType", FloatLabelType.Always);
            builder.AddAttribute(11, "Value", stickerSetting.BarcodeType);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => stickerSetting.BarcodeType = value));
            builder.AddAttribute(13, "ValueExpression", (Expression<Func<string>>)(() => stickerSetting.BarcodeType));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<DropDownListFieldSettings>(0);
                fields.AddAttribute(1, "Value", "TypeCode");
                fields.AddAttribute(2, "Text", "TypeName");
                fields.CloseComponent();
            }));
            builder.CloseComponent();

            // Height and width inputs without an extra column wrapper. They sit together inside
            // the col-sm-12 div opened above.
            AddDecimalInput(builder, 15, OPDictionary["Barcode Height"], stickerSetting.BarcodeHeight, value => stickerSetting.BarcodeHeight = value, () => stickerSetting.BarcodeHeight);
            AddDecimalInput(builder, 16, OPDictionary["Barcode Width"], stickerSetting.BarcodeWidth, value => stickerSetting.BarcodeWidth = value, () => stickerSetting.BarcodeWidth);

            // ShowText is a separate page field, not a stickerSetting property. It is kept in sync
            // by CheckedChanged, while an onchange attribute also passes the raw change event to
            // onShowTextChange.
            builder.OpenComponent<SfCheckBox<bool>>(17);
            builder.AddAttribute(18, "Label", OPDictionary["Show Text"]);
            builder.AddAttribute(19, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, onShowTextChange));
            builder.AddAttribute(20, "Checked", ShowText);
            builder.AddAttribute(21, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => ShowText = value));
            builder.AddAttribute(22, "CheckedExpression", (Expression<Func<bool>>)(() => ShowText));
            builder.CloseComponent();
            builder.AddMarkupContent(23, "<br>");

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Middle column of the lower row. It has font height and width pairs for the business
        /// name, product name and SKU, each writing into its own stickerSetting properties.
        /// </summary>
        private void BuildNameFontsColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4");
            // Each AddFontSizeRow call carries two value/setter/expression triples, height first
            // and then width. Swapping them would write the height into the width property.
            AddFontSizeRow(builder, 2, "row rowpad", OPDictionary["Business Name"],
                stickerSetting.BusinessNameHeight, value => stickerSetting.BusinessNameHeight = value, () => stickerSetting.BusinessNameHeight,
                stickerSetting.BusinessNameWidth, value => stickerSetting.BusinessNameWidth = value, () => stickerSetting.BusinessNameWidth);
            AddFontSizeRow(builder, 3, "row  rowpad", OPDictionary["Product Name"],
                stickerSetting.ProductNameHeight, value => stickerSetting.ProductNameHeight = value, () => stickerSetting.ProductNameHeight,
                stickerSetting.ProductNameWidth, value => stickerSetting.ProductNameWidth = value, () => stickerSetting.ProductNameWidth);
            AddFontSizeRow(builder, 4, "row  rowpad", OPDictionary["SKU"],
                stickerSetting.SkuHeight, value => stickerSetting.SkuHeight = value, () => stickerSetting.SkuHeight,
                stickerSetting.SkuWidth, value => stickerSetting.SkuWidth = value, () => stickerSetting.SkuWidth);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Right column of the lower row. It has the same font height and width pairs for the
        /// supplier code, product price and date.
        /// </summary>
        private void BuildCodeFontsColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-sm-4");
            AddFontSizeRow(builder, 2, "row rowpad", OPDictionary["Supplier Code"],
                stickerSetting.SupplierCodeHeight, value => stickerSetting.SupplierCodeHeight = value, () => stickerSetting.SupplierCodeHeight,
                stickerSetting.SupplierCodeWidth, value => stickerSetting.SupplierCodeWidth = value, () => stickerSetting.SupplierCodeWidth);
            AddFontSizeRow(builder, 3, "row rowpad", OPDictionary["Product Price"],
                stickerSetting.ProductPriceHeight, value => stickerSetting.ProductPriceHeight = value, () => stickerSetting.ProductPriceHeight,
                stickerSetting.ProductPriceWidth, value => stickerSetting.ProductPriceWidth = value, () => stickerSetting.ProductPriceWidth);
            AddFontSizeRow(builder, 4, "row rowpad", OPDictionary["Date"],
                stickerSetting.DateHeight, value => stickerSetting.DateHeight = value, () => stickerSetting.DateHeight,
                stickerSetting.DateWidth, value => stickerSetting.DateWidth = value, () => stickerSetting.DateWidth);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Bottom row with the actions. Preview is always offered, and Save Changes only with the
        /// StickerEdit permission.
        /// </summary>
        private void BuildActionsRow(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.AddAttribute(2, "style", "border-top: 1px solid rgba(0,0,0,.125); padding-top: calc(var(--bs-gutter-x) * .5);");
            builder.AddMarkupContent(3, "<br>");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-sm-1");
            builder.OpenComponent<SfButton>(6);
            // PreviewBarcode is the only way to open the preview. The dialog depends on the
            // Preview flag and the zpl image source, which this handler is expected to fill in.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PreviewBarcode));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(0, OPDictionary["Preview"])));
            builder.CloseComponent();
            builder.CloseElement();

            // Without the StickerEdit key the page still shows and accepts edits, but no save
            // button is rendered.
            if (Perms.ContainsKey("StickerEdit"))
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col-sm-1");
                builder.OpenComponent<SfButton>(11);
                builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveStickerSettings));
                builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(0, OPDictionary["Save Changes"])));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Modal dialog that shows the preview image. Its visibility follows the Preview field in
        /// both directions.
        /// </summary>
        private void BuildPreviewDialog(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ShowCloseIcon", true);
            builder.AddAttribute(2, "IsModal", true);
            // Visible reads Preview on every render, so any handler that sets Preview to true
            // opens the dialog on the next render.
            builder.AddAttribute(3, "Visible", Preview);
            // When the close icon is used, the dialog reports false here and Preview is reset.
            // Without this callback the next render would open the dialog again.
            builder.AddAttribute(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => Preview = value));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(0);
                dialog.AddAttribute(1, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(0, "b");
                    header.AddContent(1, Translate("Barcode Print Preview"));
                    header.CloseElement();
                }));
                dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(0, "div");
                    content.OpenElement(1, "img");
                    // The image source is the zpl field used as is. The preview shows whatever URL
                    // or data URI the preview handler stored there.
                    content.AddAttribute(2, "src", zpl);
                    content.CloseElement();
                    content.CloseElement();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws one titled row with a font-height and a font-width input, each in a half-width
        /// column. It is shared by all six font sections of the two font columns.
        /// </summary>
        private void AddFontSizeRow(RenderTreeBuilder builder, int sequence, string rowClass, string title,
            decimal? height, Action<decimal?> setHeight, Expression<Func<decimal?>> heightExpression,
            decimal? width, Action<decimal?> setWidth, Expression<Func<decimal?>> widthExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", rowClass);
            builder.OpenElement(2, "h4");
            builder.AddContent(3, title);
            builder.CloseElement();
            AddDecimalColumn(builder, 4, "col-sm-6", OPDictionary["Font Height"], height, setHeight, heightExpression);
            AddDecimalColumn(builder, 5, "col-sm-6", OPDictionary["Font Width"], width, setWidth, widthExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps one decimal input in a div with the given column class. This lets the same input
        /// sit in half-width or full-width layouts.
        /// </summary>
        private void AddDecimalColumn(RenderTreeBuilder builder, int sequence, string columnClass, string placeholder,
            decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            AddDecimalInput(builder, 2, placeholder, value, setValue, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws one nullable decimal SfNumericTextBox bound two-way through the value, setter and
        /// expression passed in. Every measurement on the page goes through this method.
        /// </summary>
        private void AddDecimalInput(RenderTreeBuilder builder, int sequence, string placeholder,
            decimal? value, Action<decimal?> setValue, Expression<Func<decimal?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfNumericTextBox<decimal?>>(0);
            builder.AddAttribute(1, "Enabled", true);
            // The "n3" format shows the number with three decimal places; a stored 0.5 appears as
            // 0.500. It affects only the display, not the bound value.
            builder.AddAttribute(2, "Format", "n3");
            builder.AddAttribute(3, "Placeholder", placeholder);
            builder.AddAttribute(4, "FloatLabelType", FloatLabelType.Always);
            builder.AddAttribute(5, "Value", value);
            // The EventCallback wraps the setter with this component as receiver, so each change
            // to a measurement re-renders the page after the assignment.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, setValue));
            builder.AddAttribute(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one Syncfusion grid command button of the given type. It is static because it only
        /// uses the builder and its arguments.
        /// </summary>
        private static void AddCommandColumn(RenderTreeBuilder builder, int sequence, CommandButtonType type, string iconCss)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridCommandColumn>(0);
            builder.AddAttribute(1, "Type", type);
            // Each command button is flat and shows only the icon class passed in. The type
            // decides what the grid does on click.
            builder.AddAttribute(2, "ButtonOption", new CommandButtonOptions() { IconCss = iconCss, CssClass = "e-flat" });
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
