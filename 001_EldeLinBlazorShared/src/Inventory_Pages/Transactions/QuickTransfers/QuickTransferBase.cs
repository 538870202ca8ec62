/*
 * Provides the page logic for quick stock transfers between two locations, working on the transfer
 * as a GrnHeader with GrnDetail lines and converting it to a TransferHeader for every
 * TransferService call. A scanned barcode or a search result goes through FetchProduct, which
 * checks the locations, loads the product and picks a unit. SaveProduct then adds or merges the
 * line and saves the whole header through CreateOrUpdatetransfer, and RefreshPage reloads today's
 * drafts. Send sends the current transfer, then creates and receives a second document from the
 * sent lines. All methods share Transfers, Index, GrnHeader, SelectedProduct and Barcode, and
 * Index is -1 while an unsaved new transfer is shown.
 */
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using System.Reflection.Emit;
using System.Linq;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using EldeLin.Blazor.Shared.Services.InventoryServices.Transaction;
using Microsoft.AspNetCore.Components.Forms;
using EldeLin.Blazor.Shared.helper;
using static System.Net.WebRequestMethods;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.QuickTransfers
{
    public class QuickTransferBase : ComponentBase
    {
        /// <summary>
        /// Comes from the query string; when true, initialization ends by starting a blank
        /// transfer.
        /// </summary>
        [Parameter, SupplyParameterFromQuery] public bool OpenOnNew { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> Translate { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Dictionary.GetValueOrDefault yields null for a text with no entry in Translate.
        /// </summary>
        public string TranslateTxt(string txt) => Translate.GetValueOrDefault(txt);

        [Inject] public IGrnService GrnService { get; set; }
        [Inject] public IProductsService ProductService { get; set; }
        [Inject] public TransferService TransferService { get; set; }
        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject] private Blazored.Toast.Services.IToastService ToastService { get; set; }

        /// <summary>
        /// Holds today's drafts after RefreshPage has remapped their locations; Index and the
        /// next/previous navigation point into this list.
        /// </summary>
        public List<GrnHeader> Transfers { get; set; } = new List<GrnHeader>();
        public string Barcode { get; set; } = string.Empty;
        /// <summary>
        /// Position of GrnHeader inside Transfers, or -1 for a new transfer not yet saved.
        /// </summary>
        public int Index { get; set; }

        public SfNumericTextBox<double> QuantityTextbox { get; set; } = new SfNumericTextBox<double>();
        public SfTextBox BarcodeTextbox { get; set; } = new SfTextBox();
        public GrnHeader GrnHeader { get; set; } = new GrnHeader();

        public SfGrid<GrnDetail> DetailsGrid { get; set; } = new SfGrid<GrnDetail>();

        public ProductView SelectedProduct { get; set; } = new ProductView();

        public PrintReport PrintReportComp { get; set; } = new PrintReport();
        /// <summary>
        /// Source location given to each transfer started by NewTransfer.
        /// </summary>
        public short DefaultLocation { get; set; }

        public SearchProductComponent SearchModal { get; set; }

        protected override async Task OnInitializedAsync()
        {
            Translate = await Dictionary.GetDictionary(1352);

            // RefreshPage runs before DefaultLocation is assigned below, so a blank header it
            // starts when there are no drafts takes the value DefaultLocation has at this point.
            await RefreshPage();
            var userLocation = (await UserLocationAccessService.GetUserLocations()).ToList();
            // Takes the location flagged as default, else the first location, else 0; for
            // locations [5, 7 (default)] this gives 7, and for no locations it gives 0.
            short locationId = userLocation.FirstOrDefault(x => x.IsDefault)?.LocationId
                               ?? userLocation.FirstOrDefault()?.LocationId
                               ?? 0;
            DefaultLocation = locationId;
            if (OpenOnNew)
            {
                NewTransfer();
            }
        }

        /// <summary>
        /// Reloads the drafts and chooses the current one: the draft with HeaderId when given and
        /// found, otherwise the first draft, or a new blank transfer when there are none.
        /// </summary>
        public async Task RefreshPage(int? HeaderId = null)
        {
            try
            {
                Transfers = await TransferService.GetTodaysDraftTransfers();

                // Each freshly loaded draft is remapped: the service's TargetLocationId becomes
                // the source, and SupplierId, cast to short, becomes the target.
                Transfers.ForEach(t =>
                {
                    t.SourceLocationId = t.TargetLocationId;
                    t.TargetLocationId = (short)t.SupplierId.GetValueOrDefault();
                });

                if (Transfers.Count > 0)
                {
                    if (HeaderId != null)
                    {
                        // A HeaderId that is not in the list falls back to the first draft, so
                        // with drafts [3, 8] and HeaderId 42 the page shows draft 3 and Index is
                        // 0.
                        GrnHeader = Transfers.FirstOrDefault(t => t.Id == HeaderId) ?? Transfers.First();
                        Index = Transfers.IndexOf(GrnHeader);
                    }
                    else
                    {
                        Index = 0;
                        GrnHeader = Transfers.First();
                    }
                }
                else
                {
                    // With no drafts the page starts a new transfer, which also sets Index to -1.
                    NewTransfer();
                }
                StateHasChanged();
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Loads the product to add, by Id when it comes from the search modal and by the typed
        /// Barcode otherwise, and fills SelectedProduct for the quantity form.
        /// </summary>
        public async Task FetchProduct(int? Id = null)
        {
            // Only an unsaved header is checked, and it is refused when a draft with status 1
            // already exists for the same source and target pair.
            if (GrnHeader.Id == 0)
            {
                if (Transfers.Any(t => t.SourceLocationId == GrnHeader.SourceLocationId && t.TargetLocationId == GrnHeader.TargetLocationId && t.DocumentStatusId == 1))
                {
                    ToastService.ShowWarning(TranslateTxt("Another Transfer For The Same Locations have been Created"));
                    Barcode = string.Empty;
                    return;
                }
            }
            if (GrnHeader.SourceLocationId == 0 || GrnHeader.TargetLocationId == 0)
            {
                ToastService.ShowWarning(TranslateTxt("Source and Target Locations are Required"));
                Barcode = string.Empty;
                return;
            }
            if (GrnHeader.SourceLocationId == GrnHeader.TargetLocationId)
            {
                ToastService.ShowWarning(TranslateTxt("Source and target Locations Cannot be the same"));
                Barcode = string.Empty;
                return;
            }
            // An Id takes priority over the barcode; a null or empty result becomes an empty
            // ProductView whose Id is 0.
            SelectedProduct = Id != null ? (await TransferService.GetProductById((int)Id))?.FirstOrDefault() ?? new ProductView() : (await TransferService.GetProductByBarcode(Barcode.Trim()))?.FirstOrDefault() ?? new ProductView();
            // Unlike the location checks above, this path keeps the typed Barcode.
            if (SelectedProduct.Id == 0)
            {
                ToastService.ShowWarning(TranslateTxt("No Product with This Barcode"));
                return;
            }
            // Prefers a unit with PackUnits 1 whose unit type is 1, otherwise the product's first
            // unit; a product with no units stops here.
            var Unit = SelectedProduct.ProductUnits?.FirstOrDefault(u => (u.PackUnits == 1) && (u.UnitOfMeasure.UnitTypeId == 1))
                        ?? SelectedProduct.ProductUnits?.FirstOrDefault()
                        ?? null;
            if (Unit == null)
            {
                ToastService.ShowWarning(TranslateTxt("Product has No Active Units"));
                return;
            }
            SelectedProduct.ProductUnitId = Unit.Id;

            // A scanned product keeps the typed barcode; a searched product takes the chosen
            // unit's first barcode, or the Sku when that unit has no barcodes.
            Barcode = Id == null
                ? Barcode
                : !Unit.ProductBarcodes.IsNullOrEmpty()
                    ? Unit.ProductBarcodes?.First().Barcode ?? SelectedProduct.Sku
                    : SelectedProduct.Sku;
            SelectedProduct.Barcode = Barcode;

            // Every fetched product starts with a quantity of 1, which the user can change before
            // saving.
            SelectedProduct.Qty = 1;

            // The image is requested only when the path is non-empty.
            if(SelectedProduct.FeaturedImagePath is not null)
            {
                if(SelectedProduct.FeaturedImagePath.Length > 0)
                {
                    var ImagePath = SelectedProduct.FeaturedImagePath;
                    ProductImageBase64 base64result = await ProductService.GetBase64Image(ImagePath);
                    SelectedProduct.Base64Image = base64result.Base64;
                }
            }

            StateHasChanged();

            // Moves focus to the quantity box so the user can adjust the quantity and save.
            await QuantityTextbox.FocusAsync();
        }

        public async Task ShowProductSearchModel()
        {
            await SearchModal.Open();
        }


        /// <summary>
        /// Callback for the search modal; it goes through the same checks as a scanned barcode.
        /// </summary>
        public async Task SaveSearchedProduct(ProductForSearch SelectedProduct)
        {
            await FetchProduct(SelectedProduct.Id);
        }

        /// <summary>
        /// Adds SelectedProduct to the current transfer, or raises the quantity of an existing
        /// line, and then saves the whole transfer.
        /// </summary>
        public async Task SaveProduct()
        {
            // Uses the unit held in ProductUnitId, which FetchProduct set and the form may have
            // changed.
            var Unit = SelectedProduct.ProductUnits.FirstOrDefault(u => u.Id == SelectedProduct.ProductUnitId);
            if (Unit is null)
            {
                ToastService.ShowWarning("Must Select a unit");
                return;
            }
            UnitOfMeasureDto uom = Unit.UnitOfMeasure;
            // The latest stock detail for this product at the target location supplies
            // StockQuantity and UnitCost for a new line.
            GrnDetail LastPurchase = await GrnService.GetLatestStockDetail(SelectedProduct.Id, GrnHeader.TargetLocationId);
            // A line matches only when both the product and the unit match, so the same product in
            // another unit becomes a separate line.
            var Existing = GrnHeader.StockDetails.FirstOrDefault(d => d.ProductId == SelectedProduct.Id && d.ProductUnitId == SelectedProduct.ProductUnitId);
            if (Existing != null)
            {
                // The existing quantity is made positive before adding, so an existing -3 plus 2
                // gives 5.
                Existing.Qty = Math.Abs(Existing.Qty) + SelectedProduct.Qty;
            }
            else
            {
                GrnDetail grnDetail = new GrnDetail
                {
                    LocationId = GrnHeader.SourceLocationId,
                    ProductUnitId = SelectedProduct.ProductUnitId,
                    ProductId = SelectedProduct.Id,
                    ProductCode = SelectedProduct.Barcode ?? SelectedProduct.Sku ?? string.Empty,
                    ProductName = SelectedProduct.ProductName ?? string.Empty,
                    Qty = SelectedProduct.Qty,
                    OrderedQty = SelectedProduct.Qty,
                    StockQuantity = LastPurchase.StockQuantity,
                    UnitOfMeasuresId = uom.Id,
                    PackageUnitTypeId = uom.UnitTypeId,
                    PackageUnitRatio = uom.UnitRatio,
                    ProductCodeTypeId = 2,
                    UnitCost = LastPurchase.UnitCost,
                    Products = new ProductPO
                    {
                        Id = SelectedProduct.Id,
                        ProductUnits = SelectedProduct.ProductUnits ?? null
                    },
                };
                GrnHeader.StockDetails.Add(grnDetail);
            }
            // Saving after every line keeps the stored draft in step with the grid; the form is
            // cleared only after the save returns without throwing.
            await CreateOrUpdatetransfer(GrnHeader);
            resetProductForm();
        }

        public async Task SendAndPrint()
        {
            // The report is printed only when Send returned true.
            if(await Send())
            {
               await PrintReportComp.ExternalPrint();

            }
        }

        /// <summary>
        /// Returns true after the send, the receive and the reload succeed; an empty transfer or
        /// any thrown exception shows a toast and returns false.
        /// </summary>
        public async Task<bool> Send()
        {
            try
            {
                if (!GrnHeader.StockDetails.Any())
                {
                    ToastService.ShowInfo(TranslateTxt("No Product To Transfer"));
                    return false;
                }
                await TransferService.SendTransfer(GrnHeader.Id);
                // The sent document is read back so that its stored lines and reference number can
                // be copied.
                var Sent = await TransferService.GetTransfer(GrnHeader.Id);
                // Builds a second document with the same source and destination, document type 15
                // and status 1, referring to the sent document's ReferenceNumber.
                var Received = new TransferHeader
                {
                    SourceId = Sent.SourceId,
                    DestinationId = Sent.DestinationId,
                    DocumentStatusId = 1,
                    DocumentTypeId = 15,
                    DocumentRefNumber = Sent.ReferenceNumber,
                    DocumentDate = DateTime.Now,
                    StockDetails = new List<TransferDetail>(),
                };
                // Each line gets Id 0 so it is stored as a new row of the second document, with
                // OrderedQty set to the sent quantity.
                foreach (var StockDetail in Sent.StockDetails)
                {
                    StockDetail.OrderedQty = StockDetail.Qty;
                    StockDetail.Id = 0;
                    Received.StockDetails.Add(StockDetail);
                }
                Received = await TransferService.CreateTransfer(Received);
                await TransferService.ReceiveTransfer(Received.Id);
                // Asks RefreshPage for the received document; when it is not among today's drafts,
                // the first draft or a new transfer is shown.
                await RefreshPage(Received.Id);
                return true;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message); 
                ToastService.ShowError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Appends the transfer's lines to grnHeader.StockDetails instead of replacing them, so
        /// callers pass a fresh header.
        /// </summary>
        public void CopyTransferToGrn(TransferHeader transfer, GrnHeader grnHeader)
        {
            grnHeader.Id = transfer.Id;
            grnHeader.SourceLocationId = transfer.SourceId;
            grnHeader.TargetLocationId = transfer.DestinationId;
            grnHeader.DocumentStatusId = transfer.DocumentStatusId;
            grnHeader.DocumentTypeId = transfer.DocumentTypeId;
            grnHeader.DocumentDate = transfer.DocumentDate;
            grnHeader.Remarks = transfer.Remarks;
            foreach (var detail in transfer.StockDetails)
            {
                GrnDetail GrnDetail = new GrnDetail
                {
                    ProductUnitId = detail.ProductUnitId,
                    ProductId = detail.ProductId,
                    ProductCode = detail.ProductCode ?? string.Empty,
                    ProductName = detail.ProductName ?? string.Empty,
                    Qty = detail.Qty,
                    OrderedQty = detail.Qty,
                    UnitOfMeasuresId = detail.UnitOfMeasuresId,
                    PackageUnitTypeId = detail.PackageUnitTypeId,
                    ExactQty = detail.ExactQty,
                    PackageUnitRatio = detail.PackageUnitRatio,
                    HasProduct = detail.HasProduct,
                    ProductCodeTypeId = detail.ProductCodeTypeId,
                    Products = detail.Products,
                    LocationId = detail.LocationId,
                };
                // The ratio and unit type are taken from the product's unit with the same unit of
                // measure; First throws when no such unit exists.
                var Unit = detail.Products.ProductUnits.First(x => x.UnitOfMeasure.Id == detail.UnitOfMeasuresId);
                GrnDetail.PackageUnitRatio = Unit.UnitOfMeasure.UnitRatio;
                GrnDetail.PackageUnitTypeId = Unit.UnitOfMeasure.UnitTypeId;
                grnHeader.StockDetails.Add(GrnDetail);
            }

            grnHeader.DocumentRefNumber = transfer.DocumentRefNumber;
            grnHeader.ReferenceNumber = transfer.ReferenceNumber ?? string.Empty;
            grnHeader.VoucherRefCode = transfer.VoucherRefCode ?? string.Empty;
            grnHeader.VoucherRefId = transfer.VoucherRefId;
            grnHeader.VoucherStatusId = transfer.VoucherStatusId;

        }
        /// <summary>
        /// Reverse of CopyTransferToGrn: a null DocumentDate becomes the default DateTime and null
        /// voucher ids become 0.
        /// </summary>
        public void CopyGrnToTransfer (TransferHeader transfer, GrnHeader grnHeader)
        {
            transfer.Id = grnHeader.Id;
            transfer.SourceId = grnHeader.SourceLocationId;
            transfer.DestinationId = grnHeader.TargetLocationId;
            transfer.DocumentStatusId = grnHeader.DocumentStatusId;
            transfer.DocumentTypeId = grnHeader.DocumentTypeId;
            transfer.DocumentDate = grnHeader.DocumentDate.GetValueOrDefault();
            transfer.Remarks = grnHeader.Remarks;
            foreach (var detail in grnHeader.StockDetails)
            {
                TransferDetail TransferDetail = new TransferDetail
                {
                    Id = detail.Id,
                    LocationId = detail.LocationId,
                    ProductUnitId = detail.ProductUnitId,
                    ProductId = detail.ProductId,
                    ProductCode = detail.ProductCode ?? string.Empty,
                    ProductName = detail.ProductName ?? string.Empty,
                    Qty = detail.Qty,
                    OrderedQty = detail.Qty,
                    StockQuantity = detail.StockQuantity,
                    UnitOfMeasuresId = detail.UnitOfMeasuresId,
                    PackageUnitTypeId = detail.PackageUnitTypeId,
                    PackageUnitRatio = detail.PackageUnitRatio,
                    ProductCodeTypeId =detail.ProductCodeTypeId,
                    ExactQty = detail.ExactQty.GetValueOrDefault(),
                    HasProduct = detail.HasProduct,
                    Products = detail.Products,
                };
                // Same unit lookup as in CopyTransferToGrn, so each line needs Products with a
                // matching unit.
                var Unit = detail.Products.ProductUnits.First(x => x.UnitOfMeasure.Id == detail.UnitOfMeasuresId);
                TransferDetail.PackageUnitRatio = Unit.UnitOfMeasure.UnitRatio;
                TransferDetail.PackageUnitTypeId = Unit.UnitOfMeasure.UnitTypeId;
                transfer.StockDetails.Add(TransferDetail);
            }
            transfer.DocumentRefNumber = grnHeader.DocumentRefNumber;
            transfer.ReferenceNumber = grnHeader.ReferenceNumber ?? string.Empty;
            transfer.VoucherRefCode = grnHeader.VoucherRefCode ?? string.Empty;
            transfer.VoucherRefId = grnHeader.VoucherRefId ?? 0;
            transfer.VoucherStatusId = grnHeader.VoucherStatusId ?? 0;

        }

        /// <summary>
        /// With 3 drafts, Index 2 shows the warning; from -1 (a new transfer) it moves to the first
        /// draft.
        /// </summary>
        public void NextDoc()
        {
            if (Index >= Transfers.Count - 1)
            {
                ToastService.ShowWarning("No More next");
                return;
            }
            Index++;
            var next = Transfers.ElementAt(Index);
            GrnHeader = next;
        }

        public void PrevDoc()
        {
            // Index 0 and the new-transfer value -1 both stop here with a warning.
            if (Transfers.Count == 0 || Index <= 0)
            {
                ToastService.ShowWarning("No More back");
            }
            else
            {
                Index--;
                var next = Transfers.ElementAt(Index);
                GrnHeader = next;
            }
        }
        /// <summary>
        /// Starts an unsaved transfer with document type 11 and status 1 from the default location;
        /// it is first stored when a product is saved.
        /// </summary>
        public void NewTransfer()
        {
            Index = - 1;
            GrnHeader = new GrnHeader()
            {
                DocumentDate = DateTime.Now,
                DocumentStatusId = 1,
                DocumentTypeId = 11,
                SourceLocationId = DefaultLocation,
                StockDetails = new List<GrnDetail>()
            };
            SelectedProduct = new ProductView();
            Barcode = string.Empty;
        }

        /// <summary>
        /// Clears the product form and returns focus to the barcode box for the next scan.
        /// </summary>
        public async void resetProductForm()
        {
            SelectedProduct = new ProductView();
            Barcode = String.Empty;
            await BarcodeTextbox.FocusAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Creates the transfer when the header Id is 0 and updates it otherwise, then reloads the
        /// drafts with the saved Id.
        /// </summary>
        public async Task CreateOrUpdatetransfer(GrnHeader GrnHeader)
        {
            try
            {
               TransferHeader TransferHeader = new TransferHeader();
                CopyGrnToTransfer(TransferHeader, GrnHeader);
                TransferHeader.Id = GrnHeader.Id;
                // Quantities are sent as absolute values, so a line holding -4 is stored as 4.
                TransferHeader.StockDetails.ForEach(d => d.Qty = Math.Abs(d.Qty));
                if (GrnHeader.Id == 0)
                {
                    TransferHeader = await TransferService.CreateTransfer(TransferHeader);
                }
                else
                {
                    TransferHeader = await TransferService.UpdateTransfer(TransferHeader);
                }
                // Replaces only the parameter, which shadows the GrnHeader property; the page's
                // header is set again by RefreshPage.
                GrnHeader = new GrnHeader();
                CopyTransferToGrn(TransferHeader, GrnHeader);
                // Reloading with the saved Id keeps the just-saved transfer selected and applies
                // the location remapping again.
                await RefreshPage(GrnHeader.Id);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Handles only grid deletes: the row is removed locally and the whole transfer is saved
        /// again; other grid actions pass through unchanged.
        /// </summary>
        public async Task GridBeginHandler(Syncfusion.Blazor.Grids.ActionEventArgs<GrnDetail> args)
        {
            if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
            {
                GrnHeader.StockDetails.Remove(args.Data);
                await CreateOrUpdatetransfer(GrnHeader);
            }
        }
    }
}
