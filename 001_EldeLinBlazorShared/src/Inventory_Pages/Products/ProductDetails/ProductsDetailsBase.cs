/*
 * Supports a Blazor product-details tab. On first initialization it checks whether the user's
 * default location is one of the user's inventory locations. On every parameter update it copies
 * supplier references and units from ProductDetails, loads company stock and whether an opening
 * balance may be edited, and picks the base unit. Supplier references are added and edited through
 * a dialog whose validation either saves, warns or opens a search modal, while grid edit and
 * delete actions are intercepted, with deletes passing through a confirmation modal. SaveChanges
 * closes pending grid edits, may create opening stock, and reports success as a bool.
 */
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;

public class ProductsDetailsBase : ComponentBase
{
    [Parameter]
    public EventCallback<NewProductDto> ProductDetailsChanged { get; set; }

    [Parameter]
    public byte ProductTypeId { get; set; }

    [Parameter]
    public bool Expires { get; set; }

    [Parameter]
    public int CategoryId { get; set; }

    [Parameter]
    public int Id { get; set; }

    [Parameter]
    public bool HasVariants { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public EventCallback<bool> DisabledChanged { get; set; }

    [Parameter]
    public bool EditState { get; set; }

    [Parameter]
    public EventCallback<bool> EditStateChanged { get; set; }

    [Parameter]
    public int? UnitCategory { get; set; }

    [Parameter]
    public ProductTax SalesTax { get; set; }

    [Parameter]
    public NewProductDto ProductDetails { get; set; } = new();

    [Parameter]
    public Dictionary<string, string> Perms { get; set; } = new();

    [Parameter]
    public Dictionary<string, string> PDictionary { get; set; } = new();

    [Parameter]
    public int? ScreenExpCAllerID { get; set; } = 2;//---- 1=> Company User(CCU), 2=> Inventory User(IU)
    
    [CascadingParameter]
    public Error Error { get; set; } = new();

    [Inject]
    public IProductsService ProductsService { get; set; }

    [Inject]
    public IDictionaryService Dictionary { get; set; }

    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    
    [Inject]
    public AuthProvider.SharedAuthService SharedAuthService { get; set; }

    [Inject]
    public IToastService ToastService { get; set; }

    [Inject]
    public IUserLocationAccessService UserLocationAccessService { get; set; }

    /// <summary>
    /// Filled in OnParametersSetAsync with the unit whose PackUnits is 1, or an empty DTO when no
    /// such unit exists.
    /// </summary>
    public ProductUnitsDto baseUnit { get; set; } = new();

    /// <summary>
    /// Assigned only when Perms contains "ADD"; otherwise it stays null.
    /// </summary>
    public List<string> ToolbarAdd { get; set; }

    public UserLocationAccessView UserLocation { get; set; } = new();

    public Dictionary<string, object> htmlattribute { get; set; } = new()
    {
        {"maxlength","200" }
    };

    /// <summary>
    /// Working list behind SuppliersGrid; create, update and delete change it in place and then
    /// refresh the grid.
    /// </summary>
    public List<SupplierReferenceDto> SuppliersList { get; set; }
    public List<ProductUnitsDto> RetailingListDto { get; set; }
    public ProductUnits unitscomp { get; set; } = new();
    public SfGrid<SupplierReferenceDto> SuppliersGrid { get; set; } = new();
    public CompanyProductStock ProductStockInCompany { get; set; }

    /// <summary>
    /// Set to true only in OnInitializedAsync and never reset here; it is one of the gates for
    /// creating opening stock in SaveChanges.
    /// </summary>
    public bool LocationIsInventory { get; set; }
    public bool CanEditStock { get; set; }

    /// <summary>
    /// Holds the reference text passed to the search modal when the same reference exists under
    /// another supplier; OnSaveSupplier(false) clears it.
    /// </summary>
    public string SelectedReference { get; set; } = string.Empty;
    public SearchProductsByReference SearchModal { get; set; } = new();
    public ProductTransactionsBySupplier transactionsBySupplier { get; set; } = new();

    public DeleteConfirmModal ReferenceDeleteConfirmation { get; set; } = new();
    /// <summary>
    /// Editable opening-balance values; seeded from ProductDetails only when CanEditStock is true
    /// and company stock was returned, otherwise they keep their earlier values (0 at first).
    /// </summary>
    public double stock { get; set; }
    public double cost { get; set; }
    public double ProductCost { get; set; }
    public string ProductRefDialogHeader { get; set; } = string.Empty;
    public string ProductRefRequiredFileds { get; set; } = string.Empty;
    public string ProductRefDeleteMessage { get; set; } = string.Empty;
    /// <summary>
    /// Shared by the grid handler, the dialog, validation and save; Id 0 means a new reference, any
    /// other Id means an update.
    /// </summary>
    public SupplierReferenceDto EditSupplierRef { get; set; } = new();

    public byte LanguageId { get; set; }
    public byte decimalplaces { get; set; }

    protected override async Task OnInitializedAsync()
    {
        UserLocation = await SharedAuthService.GetUserDefaultLocation();

        //---- Get is User Location is an inventory location
        var userLocations = await UserLocationAccessService.GetUserLocations(true);
        // The default location may be null, and then LocationIsInventory stays false.
        if (UserLocation != null && userLocations.Any(l => l.LocationId == UserLocation.LocationId))
        {
            LocationIsInventory = true;
        }
    }

    protected override async Task OnParametersSetAsync()
    {
        try
        {
            if (Perms.ContainsKey("ADD"))
            {
                ToolbarAdd = new()
                {
                    "Add"
                };
            }

            LanguageId = SharedAuthService.ActiveCompany.LanguageId;
            decimalplaces = SharedAuthService.ActiveCompany.DecimalPlaces;

            // ToList builds new lists from ProductDetails, so each parameter update rebuilds
            // SuppliersList and RetailingListDto from the DTO, and later Add or RemoveAll calls do
            // not touch ProductDetails' own collections.
            SuppliersList = ProductDetails.ProductSupplierReferences.ToList();
            RetailingListDto = ProductDetails.ProductUnits.ToList();
            // Both service calls run on every parameter update, not only the first.
            ProductStockInCompany = await ProductsService.CompanyProductStock(ProductDetails.Id);
            CanEditStock = await ProductsService.CanEditProductOB(ProductDetails.Id);

            if (CanEditStock && ProductStockInCompany != null)
            {
                cost = ProductDetails.Cost ?? 0;
                stock = ProductDetails.StockQuantity ?? 0;
            }

            // Falls back to a new DTO so later reads of baseUnit do not hit null.
            baseUnit = ProductDetails.ProductUnits.FirstOrDefault(u => u.PackUnits == 1) ?? new();
            
            Console.WriteLine("Details");
        }
        catch (Exception ex)
        {
            // Any failure above goes to the cascading Error component, and the fields assigned
            // before the failure keep their new values.
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }

    /// <summary>
    /// Captured on the first Delete pass and used on the second pass, after confirmation.
    /// </summary>
    public int RefToDelete { get; set; }

    public bool ProductRefDialogOpen { get; set; } = false;

    /// <summary>
    /// When true, the next grid Delete action really deletes instead of asking for confirmation.
    /// </summary>
    public bool ConfirmRefDelete { get; set; } = false;

    /// <summary>
    /// For refId 0 it starts a new reference prefilled with the product SKU; for other ids
    /// EditSupplierRef must already hold the row, as ActionBeginHandler4 sets it first.
    /// </summary>
    public void OpenProductRefDialog(int refId)
    {
        // Clears any earlier validation message when the dialog opens.
        ProductRefRequiredFileds = string.Empty;

        if (refId == 0)
        {
            ProductRefDialogHeader = PDictionary["New Product Reference"];
            EditSupplierRef = new()
            {
                ProductReference = ProductDetails.Sku
            };
        }
        else
        {
            // With translations "Edit" and "From", reference R-1 and supplier S1, the header reads
            // "Edit[R-1] From S1".
            ProductRefDialogHeader = $"{PDictionary["Edit"]}[{EditSupplierRef.ProductReference}] {PDictionary["From"]} {EditSupplierRef.SupplierName}";
        }

        ProductRefDialogOpen = true;
    }

    public async Task ProductReferenceValidations()
    {
        // A missing or zero supplier, or an empty reference, only sets the message; nothing is
        // saved and the dialog stays open.
        if (EditSupplierRef.SupplierId == null || EditSupplierRef.SupplierId == 0 || EditSupplierRef.ProductReference.IsNullOrEmpty())
        {
            ProductRefRequiredFileds = PDictionary["All Fields are required"];
            return;
        }

        // Excludes the reference being edited by its Id, so saving an unchanged reference does not
        // count as a duplicate of itself.
        var RefIds = (await ProductsService.GetSupplierReferenceByRef(EditSupplierRef.ProductReference)).Where(r => r.Id != EditSupplierRef.Id).ToList();

        // A reference equal to the product SKU skips the duplicate check and is saved even when it
        // exists elsewhere; for example, SKU A1 under a new supplier saves at once.
        if (RefIds.Count() > 0 && EditSupplierRef.ProductReference != ProductDetails.Sku)
        {
            // FSupplier is a duplicate under the same supplier; FProduct is any duplicate, so it
            // is only reached when the duplicates belong to other suppliers.
            var FSupplier = RefIds.FirstOrDefault(r => r.SupplierId == EditSupplierRef.SupplierId);
            var FProduct = RefIds.FirstOrDefault();

            {
                if (FSupplier != null)
                {
                    ToastService.ShowWarning(PDictionary["Product Reference Already Exists Under This Supplier"]);
                    // Clears the reference so the user must enter another; nothing is saved.
                    EditSupplierRef.ProductReference = string.Empty;
                }
                else if (FProduct != null)
                {
                    SelectedReference = EditSupplierRef.ProductReference;
                    // Queues a render with the new SelectedReference before the modal opens.
                    StateHasChanged();
                    await SearchModal.Open();
                    return;
                }
            }
        }
        else
        {
            await SaveProductReference();
        }
    }

    /// <summary>
    /// True saves the pending reference as entered; false clears both the selected and the edited
    /// reference so the user enters another.
    /// </summary>
    public async Task OnSaveSupplier(bool saved)
    {
        if (saved)
        {
            await SaveProductReference();
            return;
        }

        SelectedReference = string.Empty;
        EditSupplierRef.ProductReference = string.Empty;
    }

    public async Task SaveProductReference()
    {
        if (EditSupplierRef.Id == 0)
        {
            {
                EditSupplierRef.ProductId = ProductDetails.Id;
                // Replaced by the DTO the service returns, and that returned object is what gets
                // added to SuppliersList.
                EditSupplierRef = await ProductsService.CreateSupplierReference(EditSupplierRef);
                if (SuppliersList == null)
                {
                    SuppliersList = new();
                }
                SuppliersList.Add(EditSupplierRef);
                ToastService.ShowSuccess(PDictionary["Supplier Reference created."]);
            }
        }
        else
        {
            {
                // First requires the edited reference to already be in SuppliersList; the list row
                // is patched after the update call so the grid shows the new supplier and
                // reference.
                var editref = SuppliersList.First(r => r.Id == EditSupplierRef.Id);
                await ProductsService.UpdateSupplierRef(EditSupplierRef);
                editref.SupplierId = EditSupplierRef.SupplierId;
                editref.SupplierName = EditSupplierRef.SupplierName;
                editref.ProductReference = EditSupplierRef.ProductReference;
                ToastService.ShowSuccess(PDictionary["Supplier Reference updated."]);
            }
        }
        // The dialog closes only after the service call and the grid refresh finish; if either
        // throws, it stays open.
        await SuppliersGrid.Refresh();

        ProductRefDialogOpen = false;
    }

    /// <summary>
    /// Cancels the grid's own editing so changes go through the reference dialog, and splits
    /// deletes into a confirm pass and a delete pass.
    /// </summary>
    public async Task ActionBeginHandler4(ActionEventArgs<SupplierReferenceDto> Args)
    {
        try
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.BeginEdit)
            {
                Args.Cancel = true;

                // References owned by another company can't be edited here, and that check runs
                // before the transactions check.
                if (Args.Data.CompanyId != SharedAuthService.ActiveCompany.Id)
                {
                    ToastService.ShowWarning(PDictionary["Cannot Edit Another Company's Supplier Reference"]);
                }
                else
                if (await ProductsService.ReferenceHasTransactions(Args.Data.Id))
                {
                    ToastService.ShowWarning(PDictionary["Cannot Edit This Reference Since it is already Used in Transactions"]);
                }
                else
                {
                    {
                        EditSupplierRef = Args.Data;
                        OpenProductRefDialog(EditSupplierRef.Id);
                    }
                }
            }

            // First pass: stores RefToDelete and shows the modal. OnRefDeleteConfirmatin(true)
            // sets ConfirmRefDelete and calls DeleteRecordAsync, which raises Delete again; that
            // second pass lets the grid delete, calls the service, and resets the flag.
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                Args.Cancel = true;

                // The transactions check runs again on the second pass too.
                if (await ProductsService.ReferenceHasTransactions(Args.Data.Id))
                {
                    ToastService.ShowWarning(PDictionary["Cannot Delete This Reference Since it is already Used in Transactions"]);
                }
                else
                {
                    if (ConfirmRefDelete)
                    {
                        // Undoes the cancel above so the grid removes the row itself.
                        Args.Cancel = false;
                        await ProductsService.DeleteSupplierReference(RefToDelete);
                        SuppliersList.RemoveAll(r => r.Id == RefToDelete);
                        ConfirmRefDelete = false;
                        await SuppliersGrid.Refresh();
                    }
                    else
                    {
                        ProductRefDeleteMessage = $"{PDictionary["Are you sure you want to delete the"]} {PDictionary["Product Reference"]} : ({Args.Data.SupplierName} - {Args.Data.ProductReference})";

                        RefToDelete = Args.Data.Id;

                        ReferenceDeleteConfirmation.Show();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }
    }

    public async Task OnRefDeleteConfirmatin(bool confirmation)
    {
        if (confirmation)
        {
            ConfirmRefDelete = true;
            await SuppliersGrid.DeleteRecordAsync();
        }
        else
        {
            ConfirmRefDelete = false;
            // Declining resets the flag so the next Delete asks again.
            ReferenceDeleteConfirmation.close();
        }
    }

    /// <summary>
    /// Returns false to signal that the caller should not go on, either after a validation warning
    /// or after an error.
    /// </summary>
    public async Task<bool> SaveChanges()
    {
        try
        {
            if (ProductDetails.ProductName.IsNullOrEmpty())
            {
                ToastService.ShowWarning(PDictionary["You must Enter the Product Name in the Main Language of the company"]);
                return false;
            }

            // Ends pending inline edits in both grids so their values are committed before saving.
            if (SuppliersGrid.IsEdit)
            {
                await SuppliersGrid.EndEditAsync();
            }

            if (unitscomp != null && unitscomp.UnitsGrid != null && unitscomp.UnitsGrid.IsEdit)
                await unitscomp.UnitsGrid.EndEditAsync();

            //Create opening stock
            if (Perms.ContainsKey("EditStock"))
            {
                // Opening stock is created only when the EditStock permission is present, the form
                // is enabled, ProductTypeId is 1, the location is an inventory location and the
                // service allowed stock editing.
                if (!Disabled && ProductTypeId == 1 && LocationIsInventory && CanEditStock)
                {
                    if (stock > 0 || cost > 0) //Meaning that he has actually tried to put an Opening balance
                    {
                        if (stock != ProductDetails.StockQuantity || cost != (ProductDetails.Cost ?? 0)) //Meaning that he has actually tried to put an Opening balance
                        {
                            // Example: if StockQuantity and Cost are unset, entering stock 10 with
                            // cost 0 passes both checks above and then fails here; stock 10 with
                            // cost 5 creates stock with AvgCost and InitialCost 5.
                            if (stock <= 0 || cost <= 0)
                            {
                                ToastService.ShowWarning(PDictionary["Creating an Opening Balance Requires that both Cost and Stock are Greater than ZERO"]);
                                return false;
                            }
                            await ProductsService.CreateNewProductStock(ProductDetails.Id, stock, cost);
                            ProductStockInCompany = new()
                            {
                                AvgCost = cost,
                                InitialCost = cost,
                                StockQty = stock,
                                CompanyId = SharedAuthService.ActiveCompany.Id,
                                ProductId = ProductDetails.Id
                            };
                            // Storing the saved quantity makes a later save with the same stock
                            // and cost skip the check above.
                            ProductDetails.StockQuantity = stock;
                        }
                    }
                }
            }
            return true;
        }
        catch (HttpRequestException )
        {
            return false;
        }
        catch (Exception ex)
        {
            await Error.ProcessError(ex, _languageHelper.IsRTL);
            return false;
        }
    }

    /// <summary>
    /// Only swipe-driven tab changes are cancelled; clicking a tab still changes it.
    /// </summary>
    public void Select(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            //this prevents changing tab by swiping on the Details Tab
            args.Cancel = true;
        }
    }
}
