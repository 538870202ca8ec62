/*
 * Lists, adds, edits and deletes the supplier references of one product, rendered as a toolbar, a
 * Syncfusion grid, an edit dialog and three helper modals built in code. The grid's action-begin
 * event sends every edit and delete through the handler below, which cancels the built-in grid
 * behaviour and routes the row into the dialog or the delete confirmation instead. Saving passes
 * through a validation step that checks the reference against the ones the products service
 * already stores, and may hand off to a search modal whose answer comes back through a callback
 * before anything is written. The shared state is EditSupplierRef for the dialog, and the pair
 * RefToDelete and ConfirmRefDelete across the two passes of a delete.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.Grid;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents;

public class ProductSupplierReferencesComponent : ComponentBase
{
    /// <summary>
    /// The cascading Error component reports any exception caught in the grid action handler.
    /// </summary>
    [CascadingParameter] public Error Error { get; set; } = new Error();
    [Inject] public SharedAuthService SharedAuthService { get; set; }
    [Inject] public IToastService ToastService { get; set; }

    [Inject] public IProductsService ProductsService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }

    /// <summary>
    /// Permission keys are only tested for presence: "ADD" shows the toolbar, while "EDIT" and
    /// "DELETE" show the matching row buttons.
    /// </summary>
    [Parameter] public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
    [Parameter] public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
    [Parameter] public List<SupplierReferenceDto> SuppliersList { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool EditState { get; set; }
    [Parameter] public int ProductId { get; set; }
    [Parameter] public int? ScreenExpCAllerID { get; set; } = 2;
    [Parameter] public string Sku { get; set; } = string.Empty;

    /// <summary>
    /// Returns null for a key missing from PDictionary, so a missing translation renders as empty
    /// text rather than throwing.
    /// </summary>
    public string Translate(string key) => PDictionary.GetValueOrDefault(key);
    /// <summary>
    /// These initial instances are placeholders; each is replaced by the rendered instance through
    /// a component reference capture in BuildRenderTree.
    /// </summary>
    public SfGrid<SupplierReferenceDto> SuppliersGrid { get; set; } = new();
    public SearchProductsByReference? SearchModal { get; set; } = new SearchProductsByReference();
    public ProductTransactionsBySupplier? transactionsBySupplier { get; set; } = new ProductTransactionsBySupplier();
    public bool EditingDialogOpen { get; set; } = false;
    public string EditingDialogHeaderMsg { get; set; } = string.Empty;
    public string ProductRefDeleteMessage { get; set; } = string.Empty;
    public DeleteConfirmModal ReferenceDeleteConfirmation { get; set; } = new();
    /// <summary>
    /// Holds the row id between the first delete pass, which asks for confirmation, and the second
    /// pass, which performs it.
    /// </summary>
    public int RefToDelete { get; set; }
    public bool ConfirmRefDelete { get; set; }
    public SupplierReferenceDto EditSupplierRef { get; set; } = new SupplierReferenceDto();

    /// <summary>
    /// A refId of 0 starts a new reference prefilled with the product's Sku; any other value edits
    /// the current EditSupplierRef, so callers must assign it first. Both branches read PDictionary
    /// by indexer, so those keys must be present.
    /// </summary>
    public void OpenProductRefDialog(int refId)
    {
        if (refId == 0)
        {
            EditingDialogHeaderMsg = PDictionary["New Product Reference"];
            EditSupplierRef = new SupplierReferenceDto() { ProductReference = Sku };
        }
        else
        {
            // Example: for reference "A-12" from supplier "Acme" the header reads "Edit[A-12] From
            // Acme", using the translated words.
            EditingDialogHeaderMsg = $"{PDictionary["Edit"]}[{EditSupplierRef.ProductReference}] {PDictionary["From"]} {EditSupplierRef.SupplierName}";
        }
        EditingDialogOpen = true;
    }

    /// <summary>
    /// Handles the grid's BeginEdit and Delete requests and cancels the grid's own processing of
    /// each, except on the confirmed second pass of a delete.
    /// </summary>
    public async Task ActionBeginHandler(ActionEventArgs<SupplierReferenceDto> Args)
    {
        try
        {
            // Editing
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.BeginEdit)
            {
                // Cancels the grid's built-in inline edit, because editing happens in the dialog
                // instead.
                Args.Cancel = true;

                // If Editing Check if this Supplier Reference Was created by other Compeny, if so exit the operation
                if (Args.Data.CompanyId != SharedAuthService.ActiveCompany.Id)
                {
                    ToastService.ShowWarning(Translate("Cannot Edit Another Company's Supplier Reference"));
                    return;
                }
                else if (await ProductsService.ReferenceHasTransactions(Args.Data.Id))
                {
                    ToastService.ShowWarning(Translate("Cannot Edit This Reference Since it is already Used in Transactions"));
                    return;
                }

                // Assigned before opening the dialog, because OpenProductRefDialog builds the edit
                // header from EditSupplierRef.
                EditSupplierRef = Args.Data;
                OpenProductRefDialog(EditSupplierRef.Id);
            }

            // Deleting Supplier Reference
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                Args.Cancel = true;

                // The transaction check runs on both delete passes, and a refusal also clears any
                // pending confirmation.
                if (await ProductsService.ReferenceHasTransactions(Args.Data.Id))
                {
                    ToastService.ShowWarning(Translate("Cannot Delete This Reference Since it is already Used in Transactions"));
                    ConfirmRefDelete = false;
                    return;
                }

                // if Confirmed, Delete
                if (ConfirmRefDelete)
                {
                    // Only the confirmed pass lets the grid go ahead; the record is removed on the
                    // server and from the local list by RefToDelete, not by Args.Data.
                    Args.Cancel = false;
                    await ProductsService.DeleteSupplierReference(RefToDelete);
                    SuppliersList.RemoveAll(r => r.Id == RefToDelete);
                    ConfirmRefDelete = false;
                    await SuppliersGrid.Refresh();
                }
                // else Ask For Delete Confirmation
                else
                {
                    // The first pass only records the row id and shows the confirmation;
                    // OnRefDeleteConfirmatin raises the delete action again when the user answers
                    // yes.
                    ProductRefDeleteMessage = $"{Translate("Are you sure you want to delete the")} {Translate("Product Reference")} : ({Args.Data.SupplierName} - {Args.Data.ProductReference})";
                    RefToDelete = Args.Data.Id;
                    ReferenceDeleteConfirmation.Show();
                }
            }

        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }

    /// <summary>
    /// Runs when the dialog's Save button is clicked. It rejects empty fields, then looks up every
    /// stored reference with the same text, leaving out the one being edited. If the text equals
    /// the product's Sku it saves directly, even when other references already use it.
    /// </summary>
    public async Task ProductReferenceValidations()
    {
        // A null or zero SupplierId both count as no supplier chosen.
        if (EditSupplierRef.SupplierId == null || EditSupplierRef.SupplierId == 0 ||
            EditSupplierRef.ProductReference.IsNullOrEmpty())
        {
            ToastService.ShowInfo(Translate("All Fields are required"));
            return;
        }

        // Find Other Existing Supplier References With this Product Reference
        var existingRef = (await ProductsService.GetSupplierReferenceByRef(EditSupplierRef.ProductReference))
            .Where(r => r.Id != EditSupplierRef.Id).ToList();

        // Example: the lookup returns ids 5 and 9 and the edited reference is 9, so only 5
        // remains. If 5 has the same supplier, the text is cleared with a warning; otherwise the
        // search modal opens.
        if (existingRef.Count() > 0 && EditSupplierRef.ProductReference != this.Sku)
        {
            var sameSupAndRef = existingRef.FirstOrDefault(r => r.SupplierId == EditSupplierRef.SupplierId);
            // This is simply the first remaining match, so it is non-null whenever the list is
            // non-empty. The search modal therefore opens whenever no match has the same supplier.
            var sameRefDifferentSup = existingRef.FirstOrDefault();

            if (sameSupAndRef != null)
            {
                ToastService.ShowWarning(Translate("Product Reference Already Exists Under This Supplier"));
                EditSupplierRef.ProductReference = string.Empty;
            }
            else if (sameRefDifferentSup != null)
            {
                // Re-renders before the modal opens, so the dialog reflects the current field
                // values.
                StateHasChanged();

                // Saving continues only when the modal raises SaveSupplier, which lands in
                // OnSaveSupplier.
                await SearchModal.Open(EditSupplierRef.ProductReference);
            }

            // Nothing is saved on this path; saving either waits for the modal's answer or is
            // abandoned after the warning.
            return;
        }
        else
        {
            await SaveProductReference();
        }



    }

    /// <summary>
    /// Creates the reference when Id is 0, otherwise updates it, then mirrors the change into
    /// SuppliersList, closes the dialog and refreshes the grid.
    /// </summary>
    public async Task SaveProductReference()
    {
        if (EditSupplierRef.Id == 0)
        {
            // A new reference is bound to this component's ProductId before it is sent.
            EditSupplierRef.ProductId = ProductId;

            // Replaced with the service's returned object, so the list gets the server's version,
            // including its assigned Id.
            EditSupplierRef = await ProductsService.CreateSupplierReference(EditSupplierRef);

            if (SuppliersList == null)
                SuppliersList = new List<SupplierReferenceDto>();

            SuppliersList.Add(EditSupplierRef);

            ToastService.ShowSuccess(Translate("Supplier Reference created."));
        }
        else
        {
            // Precondition: the edited reference must already be in SuppliersList, because First
            // throws when no element matches.
            var editref = SuppliersList.First(r => r.Id == EditSupplierRef.Id);

            await ProductsService.UpdateSupplierRef(EditSupplierRef);

            // Only supplier and reference text are copied into the list entry, after the service
            // update has finished without throwing.
            editref.SupplierId = EditSupplierRef.SupplierId;
            editref.SupplierName = EditSupplierRef.SupplierName;
            editref.ProductReference = EditSupplierRef.ProductReference;

            ToastService.ShowSuccess(Translate("Supplier Reference updated."));
        }

        EditingDialogOpen = false;

        await SuppliersGrid.Refresh();
    }

    /// <summary>
    /// Receives the search modal's answer: true saves the pending reference, false clears its text
    /// so the user must enter another.
    /// </summary>
    public async Task OnSaveSupplier(bool saved)
    {
        if (saved)
        {
            await SaveProductReference();
        }
        else
            EditSupplierRef.ProductReference = string.Empty;
    }

    /// <summary>
    /// A yes sets the flag and raises the grid delete again, so ActionBeginHandler performs the
    /// deletion on that pass. A no clears the flag and closes the modal.
    /// </summary>
    public async Task OnRefDeleteConfirmatin(bool confirmation)
    {
        // If Confirmated, Delete by the OnActionBegin event
        if (confirmation)
        {
            ConfirmRefDelete = true;

            await SuppliersGrid.DeleteRecordAsync();

            return;
        }

        ConfirmRefDelete = false;
        ReferenceDeleteConfirmation.close();
    }

    /// <summary>
    /// The numbers passed to the builder are fixed sequence ids that Blazor uses to diff renders,
    /// so each call site keeps its own number. The toolbar appears only with the ADD permission
    /// while not Disabled.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Toolbar with the "New Reference" button
        if (Perms.ContainsKey("ADD") && !Disabled)
        {
            builder.OpenComponent<SfToolbar>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<ToolbarItems>(2);
                toolbar.AddAttribute(3, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<ToolbarItem>(4);
                    items.AddAttribute(5, "Align", ItemAlign.Left);
                    items.AddAttribute(6, "Template", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MdButton>(7);
                        // Passing 0 opens the dialog in create mode.
                        item.AddAttribute(8, "OnClick", EventCallback.Factory.Create(this, () => OpenProductRefDialog(0)));
                        item.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, Translate("New Reference"))));
                        item.CloseComponent();
                    }));
                    items.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Supplier references grid
        builder.OpenComponent<SfGrid<SupplierReferenceDto>>(11);
        builder.AddAttribute(12, "DataSource", SuppliersList);
        builder.AddAttribute(13, "EnableAdaptiveUI", true);
        builder.AddAttribute(14, "AdaptiveUIMode", AdaptiveMode.Mobile);
        builder.AddAttribute(15, "RowRenderingMode", RowDirection.Vertical);
        builder.AddAttribute(16, "AllowSorting", true);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<GridEvents<SupplierReferenceDto>>(18);
            // Every grid edit and delete request goes through ActionBeginHandler.
            grid.AddAttribute(19, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<SupplierReferenceDto>>(this, ActionBeginHandler));
            grid.CloseComponent();

            grid.OpenComponent<GridEditSettings>(21);
            // Double-click editing is off, so edits start only from the Edit command button.
            grid.AddAttribute(22, "AllowEditOnDblClick", false);
            grid.AddAttribute(23, "AllowAdding", true);
            grid.AddAttribute(24, "AllowEditing", true);
            grid.AddAttribute(25, "AllowDeleting", true);
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(27);
            grid.AddAttribute(28, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(29);
                // The hidden Id column is the grid's primary key, which its edit and delete
                // operations use to identify rows.
                columns.AddAttribute(30, "Field", "Id");
                columns.AddAttribute(31, "Visible", false);
                columns.AddAttribute(32, "IsPrimaryKey", true);
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(34);
                columns.AddAttribute(35, "Width", "auto");
                columns.AddAttribute(36, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<GridCommandColumns>(37);
                    column.AddAttribute(38, "ChildContent", (RenderFragment)(commands =>
                    {
                        commands.OpenComponent<GridCommandColumn>(39);
                        // Save and Cancel command buttons are always added; Edit and Delete are
                        // added only while not Disabled and only with the matching permission.
                        commands.AddAttribute(40, "Type", CommandButtonType.Save);
                        commands.AddAttribute(41, "ButtonOption", new CommandButtonOptions() { IconCss = "fas fa-save colorBlue", CssClass = "e-flat" });
                        commands.CloseComponent();

                        commands.OpenComponent<GridCommandColumn>(43);
                        commands.AddAttribute(44, "Type", CommandButtonType.Cancel);
                        commands.AddAttribute(45, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat" });
                        commands.CloseComponent();

                        if (!Disabled)
                        {
                            if (Perms.ContainsKey("EDIT"))
                            {
                                commands.OpenComponent<GridCommandColumn>(46);
                                commands.AddAttribute(47, "Type", CommandButtonType.Edit);
                                commands.AddAttribute(48, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat" });
                                commands.CloseComponent();
                            }
                            if (Perms.ContainsKey("DELETE"))
                            {
                                commands.OpenComponent<GridCommandColumn>(49);
                                commands.AddAttribute(50, "Type", CommandButtonType.Delete);
                                commands.AddAttribute(51, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
                                commands.CloseComponent();
                            }
                        }
                    }));
                    column.CloseComponent();
                }));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(53);
                columns.AddAttribute(54, "Field", "SupplierName");
                columns.AddAttribute(55, "HeaderText", Translate("Supplier"));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(57);
                columns.AddAttribute(58, "Field", "ProductReference");
                columns.AddAttribute(59, "HeaderText", Translate("Reference"));
                columns.CloseComponent();

                columns.OpenComponent<GridColumn>(61);
                columns.AddAttribute(62, "Template", (RenderFragment<object>)(context => cell =>
                {
                    // Falls back to an empty reference if the row context is not the expected
                    // type, so the button then opens transactions for Id 0.
                    var supRef = context as SupplierReferenceDto ?? new SupplierReferenceDto();
                    cell.OpenComponent<MdButton>(63);
                    cell.AddAttribute(64, "IconClass", "fa-regular fa-eye");
                    // The eye button opens the transactions dialog filtered to this row's
                    // reference id.
                    cell.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, () => transactionsBySupplier.OpenDialog(supRef.Id)));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        // Captures the rendered grid so SuppliersGrid.Refresh and DeleteRecordAsync act on it.
        builder.AddComponentReferenceCapture(66, value => SuppliersGrid = (SfGrid<SupplierReferenceDto>)value);
        builder.CloseComponent();

        // Add / Edit reference dialog
        builder.OpenComponent<SfDialog>(68);
        builder.AddAttribute(69, "IsModal", true);
        builder.AddAttribute(70, "ShowCloseIcon", true);
        builder.AddAttribute(71, "CloseOnEscape", true);
        builder.AddAttribute(72, "AllowDragging", true);
        builder.AddAttribute(73, "Width", "400px");
        // Visibility is bound both ways, so closing the dialog by its icon or Escape also resets
        // EditingDialogOpen.
        builder.AddAttribute(74, "Visible", EditingDialogOpen);
        builder.AddAttribute(75, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => EditingDialogOpen = value));
        builder.AddAttribute(76, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<DialogTemplates>(77);
            dialog.AddAttribute(78, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(79, "b");
                header.AddContent(80, EditingDialogHeaderMsg);
                header.CloseElement();
            }));
            dialog.AddAttribute(81, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<GridItem>(82);
                content.AddAttribute(83, "NameTemplate", (RenderFragment)(name => name.AddContent(84, Translate("Supplier"))));
                content.AddAttribute(85, "ChildContent", (RenderFragment)(field =>
                {
                    field.OpenComponent<SearchSuppliers>(86);
                    // The supplier picker writes the chosen name and id separately into
                    // EditSupplierRef, since the save copies both into the list.
                    field.AddAttribute(87, "SupplierChosen", EventCallback.Factory.Create<SearchSuppliers.SupplierDTO>(this, e => EditSupplierRef.SupplierName = e.SupplierName));
                    field.AddAttribute(88, "SupplierIdValue", EditSupplierRef.SupplierId);
                    field.AddAttribute(89, "SupplierIdValueChanged", EventCallback.Factory.Create<int?>(this, value => EditSupplierRef.SupplierId = value));
                    field.CloseComponent();
                }));
                content.CloseComponent();

                content.OpenComponent<GridItem>(91);
                content.AddAttribute(92, "NameTemplate", (RenderFragment)(name => name.AddContent(93, Translate("Product Reference"))));
                content.AddAttribute(94, "ChildContent", (RenderFragment)(field =>
                {
                    field.OpenComponent<SfTextBox>(95);
                    field.AddAttribute(96, "Placeholder", Translate("Product Reference"));
                    field.AddAttribute(97, "FloatLabelType", FloatLabelType.Never);
                    field.AddAttribute(98, "Value", EditSupplierRef.ProductReference);
                    field.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditSupplierRef.ProductReference = value));
                    // ValueExpression is supplied alongside Value and ValueChanged, as Blazor
                    // requires when binding an input by hand without @bind.
                    field.AddAttribute(100, "ValueExpression", (Expression<Func<string>>)(() => EditSupplierRef.ProductReference));
                    field.CloseComponent();
                }));
                content.CloseComponent();
            }));
            dialog.AddAttribute(101, "FooterTemplate", (RenderFragment)(footer =>
            {
                footer.OpenElement(102, "div");
                footer.AddAttribute(103, "class", "d-flex justify-content-end");
                footer.OpenComponent<MdButton>(104);
                // Save runs the validation step rather than saving directly.
                footer.AddAttribute(105, "OnClick", EventCallback.Factory.Create(this, ProductReferenceValidations));
                footer.AddAttribute(106, "ChildContent", (RenderFragment)(text => text.AddContent(107, Translate("Save"))));
                footer.CloseComponent();
                footer.CloseElement();
            }));
            dialog.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<SearchProductsByReference>(109);
        // Connects the search modal's answer back to OnSaveSupplier.
        builder.AddAttribute(110, "SaveSupplier", EventCallback.Factory.Create<bool>(this, OnSaveSupplier));
        builder.AddComponentReferenceCapture(111, value => SearchModal = (SearchProductsByReference)value);
        builder.CloseComponent();

        builder.OpenComponent<ProductTransactionsBySupplier>(113);
        builder.AddComponentReferenceCapture(114, value => transactionsBySupplier = (ProductTransactionsBySupplier)value);
        builder.CloseComponent();

        builder.OpenComponent<DeleteConfirmModal>(116);
        // Connects the delete confirmation answer to OnRefDeleteConfirmatin; its message is bound
        // both ways with ProductRefDeleteMessage.
        builder.AddAttribute(117, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, OnRefDeleteConfirmatin));
        builder.AddAttribute(118, "ConfirmationMessage", ProductRefDeleteMessage);
        builder.AddAttribute(119, "ConfirmationMessageChanged", EventCallback.Factory.Create<string>(this, value => ProductRefDeleteMessage = value));
        builder.AddComponentReferenceCapture(120, value => ReferenceDeleteConfirmation = (DeleteConfirmModal)value);
        builder.CloseComponent();
    }

}
