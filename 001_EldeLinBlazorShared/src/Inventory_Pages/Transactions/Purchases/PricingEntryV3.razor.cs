/*
 * Runs a Blazor editor for a pricing document, which is a header (price group, pricing type,
 * dates, remarks) plus a batch-edit grid of PricingEntryDetail lines. PricingEntryV3Base does the
 * work: on start it builds or loads the header and handles the grid's toolbar, add and delete
 * events. It also saves the header, with its detail list, through the create or update endpoint.
 * PricingEntryV3 builds all markup by hand with RenderTreeBuilder and wraps the page in a Perm
 * component, so the main layout only appears once initialisation sets RenderPage. Header and
 * Header.DocumentDetails are the shared state: grid events edit the list, cell templates recompute
 * row values on every render, and IsChangesHappend switches the save and discard buttons on and
 * off.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products.Pricing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using PricingEntryHeader = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PricingEntryHeaderView;
using PricingType = EldeLin.Domain.InventoryQuavoto.Product.PricingType;
using Location = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    /// <summary>
    /// Holds the page state and event handlers. Header, Id, GridComp, the services and most helpers
    /// used below are inherited through STDetailsVM, and this class adds the pricing-entry loading,
    /// saving and grid handling on top of them.
    /// </summary>
    public class PricingEntryV3Base : STDetailsVM<PricingEntryMasterRecord, PricingEntryHeader, PricingEntryDetail>
    {
        #region Vars
        /// <summary>
        /// Gates the main layout in RenderPermittedContent. It becomes true only as the last step
        /// of OnInitializedAsync, after the view-permission check passes, so a half-loaded or
        /// unauthorised document renders nothing but the permission wrapper and the modals.
        /// </summary>
        public bool RenderPage=false;
        /// <summary>
        /// Passed to the transaction layout, the print report and the details grid, so all three
        /// treat this page as the same document type.
        /// </summary>
        public byte DocumentTypeId { get; set; } = DocumentTypesIds.PricingDocumentType;
        public DateTime DocumentDate { get; set; }
        /// <summary>
        /// Replaced by the live component instance captured in BuildRenderTree. The initial
        /// instance only keeps the field non-null until the first render completes.
        /// </summary>
        public ProductHistoryComponentV2<ProductForSearch> ProductHistoryModal = new();
        /// <summary>
        /// Fixed data source for the Pricing Type dropdown, shown in this order. The selected Id is
        /// stored in Header.PricingTypeId, which then decides which header fields appear and how
        /// the price column is computed.
        /// </summary>
        protected List<PricingType> PricingTypesList = new()
        {
        new PricingType{Id = PricingTypesIds.Override, PricingTypeName=PricingTypesNames.Override,},
        new PricingType{Id = PricingTypesIds.Markup, PricingTypeName=PricingTypesNames.Markup,},
        new PricingType{Id = PricingTypesIds.GeneralDiscount, PricingTypeName=PricingTypesNames.GeneralDiscount,},
        new PricingType{Id = PricingTypesIds.SpecialCampaign, PricingTypeName=PricingTypesNames.SpecialCampaign,},
        };
        /// <summary>
        /// Backs the text box in the retrieve-from-reference area, which is only rendered while the
        /// document has no detail lines.
        /// </summary>
        public string RetreiveReference { get; set; }

        #endregion
        #region OnInitialized
        /// <summary>
        /// The order of steps matters here: header defaults, then the serial and reference numbers,
        /// then the dropdown sources, then the stored header when Id is not zero, and only then the
        /// permission check and RenderPage.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            // A fresh header gives a new document its type, status 1 and price group 1. For an
            // existing Id it is replaced further down by the loaded header, but only if that load
            // reports success.
            Header = new()
            {
                DocumentTypeId = DocumentTypesIds.PricingDocumentType,
                DocumentStatusId = 1,
                PriceGroupId = 1,
               
            };
            // The document Id comes from the wrapper body under the key "Id". int.Parse throws if
            // the value is missing or not numeric, and a value of 0 takes the new-document path
            // through the rest of this method and through STSave.
            Id =int.Parse( Wrapper.GetBody(new string[] { "Id" }));
            Header.DocumentDate =DateTime.Now;
            // Serial and reference numbers are requested for every document, including existing
            // ones. When an existing header loads successfully, it overwrites these values with
            // its own.
            var r = await TransactionsService.GetInvoiceNumber(new GetInvoiceNumberRequest
            {
                TableName = StockTransactionHeaderTableName,
                SerialColumnName = SerialColumnName
            },EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(HttpMethods.Post,requestQuerystring: $"tableName={StockTransactionHeaderTableName}&serialColumnName={SerialColumnName}"));
            // r.Data is read without a check, so the invoice-number call must return data for
            // initialisation to continue.
            Header.SerialNumber = r.Data.SerialNumber;
            Header.ReferenceNumber = r.Data.ReferenceNumber;
            // Price groups and locations are loaded before the stored header, so the dropdown data
            // sources already exist when the loaded PriceGroupId is bound.
            await LoadPriceGroups();
            await LoadLocations();
            if (Id != 0)
            {
                // Loads the stored header, including its detail lines and price group, by the
                // parsed Id.
                var getResult = await _Service.Get<PricingEntryHeader>("api/PricingEntry/Header/" + Id,
                    EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(FormAction));
                // Only a successful result replaces Header. Otherwise the new-document defaults
                // stay in place, and the following lines still read Header.PriceGroup and
                // DocumentStatusId from them.
                if (getResult.Status)
                Header = getResult.Data;
                // ChoosenPriceGroup feeds the Affected Locations list. Here it comes from the
                // loaded header; later it comes from PriceGroupChosen when the user picks another
                // group.
                ChoosenPriceGroup = Header.PriceGroup;
                if (ChoosenPriceGroup?.LocationIds != null)
                {
                    // The location Ids become a comma-joined query value. For example, LocationIds
                    // 3 and 7 produce "LocationIds=3,7", and the service returns those locations.
                    var r2 = await _Service.Get<List<Location>>("api/Location/GetByIds?LocationIds=" + string.Join(",", ChoosenPriceGroup.LocationIds),
                        EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(FormAction));
                    // The locations are mapped to LocationsView objects with name and Id only,
                    // which is all RenderAffectedLocations reads when it builds its numbered list.
                    ChoosenPriceGroup.Locations = r2.Data.Select(i => new LocationsView { LocationName = i.LocationName, Id = i.Id }).ToList();
                    StateHasChanged();
                }
                // InitPreviewMode receives the loaded status, so the inherited preview and
                // approval state matches the stored document before the first full render.
                InitPreviewMode(Header.DocumentStatusId);
                StateHasChanged();
            }
            // A null RecordPermission counts as denied because the check is "!= true". The
            // redirect returns early, so RenderPage stays false and the layout never renders.
            if (RecordPermission?.AllowView != true)
            {
                NavigationManager.NavigateTo($"/NotAuthorized");
                return;
            }
            RenderPage = true;
        }
        #endregion
        #region DetailsGridActions
        /// <summary>
        /// Toolbar item Ids are the grid's ID plus a suffix. For example, a grid with ID "G1" sends
        /// "G1_deleterow" for delete, and each branch compares against these built strings.
        /// </summary>
        protected async Task ToolbarClickHandler(ClickEventArgs args)
        {
            // Row deletion from the toolbar is refused while the document is approved. The click
            // is cancelled and an error toast is shown, so the grid never enters its delete flow.
            if (GridComp.Grid != null && args.Item.Id == GridComp.Grid.ID + "_deleterow" && IsApproved)
            {
                NotificationService.DisplayToast(TranslateTxt("PO Is Approved"), ToastType.Error);
                args.Cancel = true;
                return;
            }
            if (GridComp.Grid != null && args.Item.Id == GridComp.Grid.ID + "_pdfexport")
            {
                 // The PDF-export item opens the grid's column chooser at 420,420 and cancels the
                 // grid's built-in action.
                 await GridComp.Grid.ShowColumnChooserAsync(420,420);
                args.Cancel = true;
            }
            else if (GridComp.Grid != null && args.Item.Id == GridComp.Grid.ID + "_excelexport")
            {
                // PdfButtonClicked is cleared before the export popup opens, so the shared export
                // dialog treats this request as an Excel export.
                PdfButtonClicked = false;
                await ExportIntoExcelPopUp();
                args.Cancel = true;
            }
            else if (GridComp.Grid != null)
            {
                // All other items go to the inherited handler together with EnableDetailsAdding,
                // which decides whether add actions may proceed. Nothing is forwarded before the
                // grid reference exists.
                await base.STOnToolbarClick(args, EnableDetailsAdding);
            }
        }
        /// <summary>
        /// Wired to the grid's Created event, so any filter state left on the grid is cleared as
        /// soon as the grid is built.
        /// </summary>
        protected async Task ClearFiltering()
        {
            if (GridComp.Grid != null)
            {
                await GridComp.Grid.ClearFilteringAsync();
            }
        }
        /// <summary>
        /// When the grid's current view and its batch view differ in row count, there are pending
        /// batch changes. In that case the current view rows are copied into Header.DocumentDetails
        /// with fresh TempKeys, the edit is closed, the grid is refreshed, any copy matching the
        /// row being added is removed, and the add is cancelled. When the counts match, the grid's
        /// own add goes ahead unchanged.
        /// </summary>
        protected async void OnBatchAdd(BeforeBatchAddArgs<PricingEntryDetail> Args)
        {
            if (GridComp.Grid != null)
            {
                // GridComp.ExcepFiltered runs on every add, before the count comparison below.
                GridComp.ExcepFiltered();
            }
            if (GridComp.Grid != null && GridComp.Grid.CurrentViewData.Count() != GridComp.Grid.GetBatchCurrentViewRecords().Count)
            {
                foreach (PricingEntryDetail record in GridComp.Grid.CurrentViewData)
                {
                    // TempKey is a new Guid string with the managed thread id appended. It is the
                    // grid's hidden primary key, and it is how details without a database Id are
                    // found again in Header.DocumentDetails.
                    record.TempKey = Guid.NewGuid().ToString()+ 
                        System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                    // A copy made with the PricingEntryDetail copy constructor is stored, not the
                    // grid's own row object. Each current view row therefore adds one entry, and
                    // ShowSave is called for each.
                    Header.DocumentDetails.Add(new PricingEntryDetail(record));
                    ShowSave();
                }
                await GridComp.Grid.CloseEditAsync();
                await GridComp.CompleteRow();
                await GridComp.Grid.DeleteRecordAsync();
                await GridComp.Grid.RefreshColumnsAsync();
                // The row the grid was about to add is looked up by its TempKey. FindIndex returns
                // -1 when it is absent, and the removal is then skipped.
                var index = Header.DocumentDetails.FindIndex(o => o.TempKey == Args.RowData.TempKey);
                if (index >= 0)
                    Header.DocumentDetails.RemoveAt(index);
                // Cancelling stops the grid from adding its own row on top of the rows already
                // moved into the detail list.
                Args.Cancel = true;
            }
        }
        /// <summary>
        /// Deletions are only mirrored into Header.DocumentDetails when the current view and batch
        /// view have the same number of rows, which is the opposite of the condition OnBatchAdd
        /// handles.
        /// </summary>
        protected async Task RowDeleted(BeforeBatchDeleteArgs<PricingEntryDetail> Args)
        {
            if (GridComp.Grid != null && GridComp.Grid.CurrentViewData.Count() == GridComp.Grid.GetBatchCurrentViewRecords().Count)
            {
                // The deleted row is found in one of two ways. Without a grid ValueProperty, the
                // event's RowData is used. With one, the value for that identifier field is taken
                // from Args.Where, unboxed to int and matched against Id in the current view. A
                // blank PricingEntryDetail stands in when nothing is found.
                PricingEntryDetail? ro = (GridComp.Grid.ValueProperty == null ? Args.RowData ?? new PricingEntryDetail() : GridComp.Grid.CurrentViewData.Where(o => o.Id == (int)Args.Where.Where(p => p.Field == GridComp.Grid.ValueProperty.Identifier).Select(q => q.value).FirstOrDefault()).FirstOrDefault()) ?? new PricingEntryDetail();
                try
                {
                    // Saved rows match by a non-zero Id and unsaved rows by TempKey. For example,
                    // a row with Id 0 and TempKey "abc7" can only match the detail whose TempKey
                    // is "abc7", because Id 0 is never compared.
                    var index = Header.DocumentDetails.FindIndex(o => (o.Id != 0 && o.Id == ro.Id) || o.TempKey == ro.TempKey);
                    if (index >= 0)
                        Header.DocumentDetails.RemoveAt(index);
                }
                catch
                {
                    // If the indexed removal throws, removal falls back to List.Remove, which
                    // matches by Equals on the resolved row object.
                    Header.DocumentDetails.Remove(ro);
                }
                // Marking a change brings back the Save and Discard buttons and hides Approve and
                // Print until the next save.
                IsChangesHappend = true;
            }
        }
        #endregion
        #region NotMine
        /// <summary>
        /// Sent to the server as UploadedAttachment on both create and update in STSave.
        /// </summary>
        public byte[]? File { get; set; } = null;
        /// <summary>
        /// Attachment
        /// </summary>
        public string ImageSrc { get; set; } = null;
        /// <summary>
        /// Saves the header and its detail list with one call: update when Id is set, create
        /// otherwise. It then decides whether to close the page or stay, and recomputes IsApproved
        /// from the final status.
        /// </summary>
        protected async override Task STSave(bool closeAfterSave = true)
        {
            bool PrintInvoice = false;
            bool ApproveCheckFromUnapproved = false;
            // A header at status 2 is saved as status 1. The flag set here changes the success
            // toast and stops the page closing after the save.
            if (Header.DocumentStatusId == 2)
            {
                ApproveCheckFromUnapproved = true;
                Header.DocumentStatusId = 1;
            }
            // When Validate fails, nothing is sent and IsChangesHappend stays set. IsApproved is
            // still recomputed at the end of the method.
            if (Validate())
            {
                if (Id != 0)
                {
                    // The update sends the whole header and its details, with the attachment, to
                    // the existing Id.
                    var result = await _Service.Update<PricingEntryMasterRecord, long>(new PricingEntryMasterRecord
                    {
                        Header = Header,
                        UploadedAttachment = File
                    }, Id,
                        EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(FormAction));
                    if (ApproveCheckFromUnapproved)
                        NotificationService.DisplayToast(TranslateTxt("PO is approved and transferred to stock"), ToastType.Success);
                    else NotificationService.DisplayToast("", ToastType.Success);
                }
                else
                {
                    // Create posts the same master record shape. The new Id is read from the
                    // returned header, so result.Data must be present.
                    var result = await _Service.Create<PricingEntryMasterRecord, PricingEntryMasterRecord>(new PricingEntryMasterRecord
                    {
                        Header = Header,
                        UploadedAttachment = File
                    },
                        EldeLin.Blazor.Shared.Helper.Helpers.ExceptionHandler.GetOperations(FormAction)!);
                    Id = result.Data!.Header.Id;
                    // Both newHeader and Header are set to status 1 after a create, so the
                    // inherited state and the page state agree.
                    newHeader!.DocumentStatusId = 1;
                    Header!.DocumentStatusId = 1;
                    NotificationService.DisplayToast("", ToastType.Success);
                    // Response is set to null and a render is requested before the new result is
                    // stored, so a render runs with no response before Response holds the create
                    // result.
                    Response = null;
                    StateHasChanged();
                    Response = result;
                    await Task.CompletedTask;
                }

                // Id is non-zero after any successful path. The page closes only when
                // closeAfterSave is true, the status is 1, the header was not lowered from status
                // 2, and PrintInvoice is false. Otherwise it stays open.
                if (Id != 0)
                {
                    if (closeAfterSave && Header.DocumentStatusId == 1 && !ApproveCheckFromUnapproved && !PrintInvoice)
                        await CloseAction(true);
                    else
                    {
                        // Copying Id into Header.Id lets the print URL, the export URL and the
                        // history route built from Header.Id point at the saved document.
                        Header.Id = Id;
                        if (AutoPrintOnSave)
                        {
                            await Preview();
                        }
                    }
                }
                StateHasChanged();
                // Clearing the flag hides Save and Discard and shows Approve and Print for the
                // saved document.
                IsChangesHappend = false;
            }
            // Runs whether or not validation passed, so IsApproved always reflects the header's
            // current status when the method returns.
            IsApproved = Header.DocumentStatusId == 2;
        }

        #endregion
        #region Events
        /// <summary>
        /// Key presses in editable cells are forwarded, together with their row, to the search
        /// modal captured in BuildRenderTree. That modal decides whether a key opens product
        /// search.
        /// </summary>
        protected async Task OnKeyDown(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs keyboardEventArgs, PricingEntryDetail PODetail)
        {
            await SearchModal.OnKeyDown(keyboardEventArgs, PODetail);
        }

        /// <summary>
        /// Handles a product chosen from the search modal's reference selection. It validates the
        /// current cell, edits ProductCode on the first selected row, and inserts a new row just
        /// after the last selected one. For example, selected rows at indexes 2 and 4 edit index 2
        /// and insert at index 5. Min and Max need at least one selected record.
        /// </summary>
        protected async Task FillRow(ProductForSearch r)
        {
            await GridCurrentValidation();
            await GridComp.Grid!.EditCellAsync(GridComp.SelectedRecords.Min(o => o.Index), "ProductCode");
            await GridComp.Grid!.AddRecordAsync(new PricingEntryDetail(r)
            {
                TempKey = Guid.NewGuid().ToString()+
                        System.Threading.Thread.CurrentThread.ManagedThreadId.ToString(),
                ProductCode = r.ProductUnitBarcode
            }, GridComp.SelectedRecords.Max(o => o.Index) + 1);

            // The batch edit is pushed for ProductCode, then the last row in the batch view is
            // selected. Any failure while selecting is ignored, so the discount recalculation and
            // ShowSave still run.
            await GridComp.BatchUpdate("ProductCode");
            try
            {
                await GridComp.SelectRow(GridComp.Grid.GetBatchCurrentViewRecords().Count - 1);
            }
            catch { }
            await AfterCalculationsDiscountProcess();
            ShowSave();
        }
        /// <summary>
        /// Handles a product picked from the search modal. The current edit is ended first, then a
        /// row with a zero discount and a fresh TempKey is added at the grid's default new-row
        /// position, which is set to Bottom in RenderGridContent.
        /// </summary>
        protected async Task SaveSearchedProduct(ProductForSearch r)
        {
            await GridComp.Grid!.EndEditAsync();
            var ch = new PricingEntryDetail(r)
            {
                DiscountAmount = 0.00,
                TempKey = Guid.NewGuid().ToString()+
                        System.Threading.Thread.CurrentThread.ManagedThreadId.ToString()
            };
            await GridComp.Grid.AddRecordAsync(ch);
            ShowSave();
        }
        #endregion
        /// <summary>
        /// Keeps the whole chosen group for the Affected Locations list as well as its Id on the
        /// header. The list then shows whatever Locations the chosen item carries, because the
        /// by-Id location fetch only runs during initialisation.
        /// </summary>
        protected void PriceGroupChosen(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PriceGroups> args)
        {
            ChoosenPriceGroup = args.ItemData;
            Header.PriceGroupId = args.ItemData.Id;
        }

        /// <summary>
        /// Both the chosen item and its Id are stored. The Id decides which date and discount
        /// fields RenderHeaderInfo shows and whether PriceTemplate derives the price.
        /// </summary>
        protected void PricingTypeChanged(Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte?, PricingType> args)
        {
            ChoosenPricingType = args.ItemData;
            Header.PricingTypeId = args.ItemData.Id;
        }

        /// <summary>
        /// Bound to the "Get new product only" checkbox in the retrieve-from-reference area.
        /// </summary>
        public bool GetNewProductOnly { get; set; } = false;
        /// <summary>
        /// After the base disposal, two cached generator entries are removed under the user key.
        /// Any exception from that removal is swallowed, so disposal always completes.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            try
            {
                CacheStorageAccessor.RemoveItem(StokGenerator, ApplicationConsts.LocalStorage.User);
                CacheStorageAccessor.RemoveItem(StockHeaderGenerator, ApplicationConsts.LocalStorage.User);
            }
            catch (Exception err) { }
        }
    }
    public partial class PricingEntryV3 : PricingEntryV3Base
    {
        /// <summary>
        /// Draws the permission-wrapped page, then the product search modal and the product history
        /// modal. The two modals are drawn outside Perm, so they exist whatever RenderPage is.
        /// Blazor diffs frames by their sequence numbers, so each number must stay fixed and unique
        /// within its builder, and new frames need unused numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", ScreenCode);
            builder.AddAttribute(2, "ChildContent", new RenderFragment<Dictionary<string, string>>(RenderPermittedContent));
            builder.CloseComponent();
            builder.OpenComponent<SearchProductComponent>(569);
            // A product chosen in the search modal becomes a new row via SaveSearchedProduct,
            // while a reference selection goes to FillRow, which inserts next to the selected
            // rows.
            builder.AddAttribute(570, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
            builder.AddAttribute(571, "OnRefSelected", EventCallback.Factory.Create<ProductForSearch>(this, FillRow));
            // The captured instance becomes SearchModal, which OnKeyDown relies on. It is only set
            // after the first render.
            builder.AddComponentReferenceCapture(572, value => SearchModal = (SearchProductComponent)value);
            builder.CloseComponent();
            builder.OpenComponent<ProductHistoryComponentV2<ProductForSearch>>(574);
            builder.AddComponentReferenceCapture(575, value => ProductHistoryModal = (ProductHistoryComponentV2<ProductForSearch>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Perm calls this with the user's permission dictionary, which is stored in Perms on every
        /// render. While RenderPage is false, the fragment renders nothing inside Perm.
        /// </summary>
        private RenderFragment RenderPermittedContent(Dictionary<string, string> perm) => builder =>
        {
            Perms = perm;
            if (RenderPage)
            {
                // TransactionDetailsLayout receives each page region as a separate fragment. The
                // sequence gaps between the attributes leave room for the frames each of those
                // fragments emits.
                builder.OpenComponent<TransactionDetailsLayout>(3);
                builder.AddAttribute(4, "DocumentTypeId", DocumentTypeId);
                builder.AddAttribute(5, "BaseRoute", BaseRoute);
                builder.AddAttribute(6, "RefNo", Header.ReferenceNumber);
                builder.AddAttribute(7, "LeftButtons", new RenderFragment(RenderLeftButtons));
                builder.AddAttribute(19, "RightButtons", new RenderFragment(RenderRightButtons));
                builder.AddAttribute(42, "HeaderLeft", new RenderFragment(RenderHeaderLeft));
                builder.AddAttribute(53, "HeaderRight", new RenderFragment(RenderHeaderRight));
                builder.AddAttribute(97, "HeaderInfo", new RenderFragment(RenderHeaderInfo));
                builder.AddAttribute(230, "GridDiv", new RenderFragment(RenderGridDiv));
                builder.CloseComponent();
            }
        };

        /// <summary>
        /// Save and Discard appear only while IsChangesHappend is set, that is, between an edit and
        /// a successful save.
        /// </summary>
        private void RenderLeftButtons(RenderTreeBuilder builder)
        {
            if (IsChangesHappend)
            {
                builder.OpenComponent<MdButton>(8);
                builder.AddAttribute(9, "IconClass", "fa-solid fa-save");
                builder.AddAttribute(10, "OnClick", EventCallback.Factory.Create(this, SaveBatchHandler));
                builder.AddAttribute(11, "ChildContent", new RenderFragment(content => content.AddContent(12, TranslateTxt("Save"))));
                builder.CloseComponent();
                builder.OpenComponent<MdButton>(14);
                builder.AddAttribute(15, "IconClass", "fa-solid fa-times");
                builder.AddAttribute(16, "OnClick", EventCallback.Factory.Create(this, Discard));
                builder.AddAttribute(17, "ChildContent", new RenderFragment(content => content.AddContent(18, TranslateTxt("Discard Changes"))));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Delete shows when CheckShowDelete allows it. Approve needs a saved, unapproved document
        /// with no pending changes. Print needs a saved document with no pending changes, and
        /// UnApprove also needs AllowUnapprove and status 2.
        /// </summary>
        private void RenderRightButtons(RenderTreeBuilder builder)
        {
            if (CheckShowDelete())
            {
                builder.OpenComponent<MdButton>(20);
                builder.AddAttribute(21, "IconClass", "fa-solid fa-trash");
                builder.AddAttribute(22, "Color", MdButton.Colors.Red);
                builder.AddAttribute(23, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(24, "Confirm", true);
                builder.AddAttribute(25, "OnClick", EventCallback.Factory.Create(this, DeleteHeader));
                builder.AddAttribute(26, "ChildContent", new RenderFragment(content => content.AddContent(27, TranslateTxt("Delete"))));
                builder.CloseComponent();
            }
            if (!IsApproved && !isNew && !IsChangesHappend)
            {
                builder.OpenComponent<MdButton>(28);
                builder.AddAttribute(29, "IconClass", "fa-solid fa-check");
                builder.AddAttribute(30, "LoadingType", MdButton.LoadingTypes.FullScreen);
                builder.AddAttribute(31, "OnClick", EventCallback.Factory.Create(this, Approve));
                builder.AddAttribute(32, "ChildContent", new RenderFragment(content => content.AddContent(33, TranslateTxt("Approve"))));
                builder.CloseComponent();
            }
            if (!IsChangesHappend && !isNew)
            {
                builder.OpenComponent<EldeLin.Blazor.Shared.Components.PrintReport>(34);
                // The report reads the header by Header.Id, which is why STSave copies the new Id
                // into the header before this can render.
                builder.AddAttribute(35, "URL", $"api/PricingEntry/Header/{Header.Id}");
                builder.AddAttribute(36, "ReportId", DocumentTypeId);
                builder.CloseComponent();
                if (AllowUnapprove && Header.DocumentStatusId == 2)
                {
                    builder.OpenComponent<MdButton>(37);
                    builder.AddAttribute(38, "OnClick", EventCallback.Factory.Create(this, UnApprove));
                    builder.AddAttribute(39, "LoadingType", MdButton.LoadingTypes.FullScreen);
                    builder.AddAttribute(40, "ChildContent", new RenderFragment(content => content.AddContent(41, TranslateTxt("UnApprove"))));
                    builder.CloseComponent();
                }
            }
        }

        /// <summary>
        /// A saved document shows its reference number and its audit history. A new document shows
        /// only a translated "Draft" label. The early return keeps the two cases apart.
        /// </summary>
        private void RenderHeaderLeft(RenderTreeBuilder builder)
        {
            if (!isNew)
            {
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "title", "History");
                builder.AddAttribute(45, "class", "d-flex gap-3 align-items-center");
                builder.AddContent(46, Header.ReferenceNumber);
                builder.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.TransactionHistory>(48);
                // The history component loads audit entries for this header through its Id.
                builder.AddAttribute(49, "Route", $"api/PricingEntry/getDocumentHeaderAudits?stockHeaderId={Header.Id}");
                builder.CloseComponent();
                builder.CloseElement();
                return;
            }
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "d-flex align-items-center");
            builder.AddContent(52, TranslateTxt("Draft"));
            builder.CloseElement();
        }

        /// <summary>
        /// The retrieve area appears only while the detail list is empty. Once lines exist and a
        /// DocumentRefNumber is set, that reference is shown read-only instead. The status badge is
        /// added for any saved document.
        /// </summary>
        private void RenderHeaderRight(RenderTreeBuilder builder)
        {
            if (!Header.DocumentDetails.Any())
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "retreive-div");
                builder.OpenElement(56, "span");
                builder.AddContent(57, TranslateTxt("Retrieve from reference"));
                builder.CloseElement();
                builder.OpenElement(59, "span");
                builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(60);
                // Value, ValueChanged and ValueExpression together form the two-way binding the
                // Syncfusion input expects. Each change writes RetreiveReference and re-renders
                // the component.
                builder.AddAttribute(61, "Value", RetreiveReference);
                builder.AddAttribute(62, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RetreiveReference = value));
                builder.AddAttribute(63, "ValueExpression", (Expression<Func<string>>)(() => RetreiveReference));
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<TransactionListBrowse>(65);
                // A reference picked in the browse list goes to ReRetrieveData, while the download
                // button calls RetreiveData, which works from the typed reference.
                builder.AddAttribute(66, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
                builder.AddAttribute(67, "DocumentTypeId", Header.DocumentTypeId);
                builder.CloseComponent();
                builder.OpenComponent<MdButton>(69);
                builder.AddAttribute(70, "OnClick", EventCallback.Factory.Create(this, RetreiveData));
                builder.AddAttribute(71, "IconClass", "fa fa-download");
                builder.CloseComponent();
                builder.OpenElement(73, "span");
                builder.OpenComponent<SfCheckBox<bool>>(74);
                builder.AddAttribute(75, "Checked", GetNewProductOnly);
                builder.AddAttribute(76, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => GetNewProductOnly = value));
                builder.AddAttribute(77, "CheckedExpression", (Expression<Func<bool>>)(() => GetNewProductOnly));
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(79, "span");
                builder.AddContent(80, TranslateTxt("Get new product only"));
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (Header.DocumentRefNumber != null)
            {
                builder.OpenElement(81, "div");
                builder.AddAttribute(82, "class", "d-flex gap-3 align-items-center");
                builder.OpenElement(83, "div");
                builder.AddAttribute(84, "class", "retreive-div");
                builder.OpenElement(85, "span");
                builder.AddContent(86, TranslateTxt("Ref"));
                builder.CloseElement();
                builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(88);
                // Shown disabled, so the ValueChanged binding only mirrors the header value and
                // gives the user no way to edit it.
                builder.AddAttribute(89, "Enabled", false);
                builder.AddAttribute(90, "Value", Header.DocumentRefNumber);
                builder.AddAttribute(91, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.DocumentRefNumber = value));
                builder.AddAttribute(92, "ValueExpression", (Expression<Func<string>>)(() => Header.DocumentRefNumber));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (!isNew)
            {
                builder.OpenElement(93, "div");
                builder.AddAttribute(94, "class", "users-manage");
                builder.OpenComponent<InventoryStatus>(95);
                // The status badge reads DocumentStatusId straight from the header, so it follows
                // any status change made by STSave on the next render.
                builder.AddAttribute(96, "StatusId", Header.DocumentStatusId);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Which items appear depends on PricingTypeId: 2 or 3 adds the start and end dates, and 3
        /// or 4 adds the discount type. For example, type 3 shows both sets, type 4 shows only the
        /// discount type, and type 1 shows neither. The description item always spans the full row.
        /// </summary>
        private void RenderHeaderInfo(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridItem>(98);
            builder.AddAttribute(99, "Name", TranslateTxt("Price Group"));
            builder.AddAttribute(100, "ChildContent", new RenderFragment(RenderPriceGroup));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(119);
            builder.AddAttribute(120, "Name", TranslateTxt("Affected Locations"));
            builder.AddAttribute(121, "ChildContent", new RenderFragment(RenderAffectedLocations));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(131);
            builder.AddAttribute(132, "Name", TranslateTxt("Date"));
            builder.AddAttribute(133, "ChildContent", new RenderFragment(RenderDocumentDate));
            builder.CloseComponent();
            builder.OpenComponent<GridItem>(139);
            builder.AddAttribute(140, "Name", TranslateTxt("Pricing Type"));
            builder.AddAttribute(141, "ChildContent", new RenderFragment(RenderPricingType));
            builder.CloseComponent();
            if (Header.PricingTypeId == 2 || Header.PricingTypeId == 3)
            {
                builder.OpenComponent<GridItem>(159);
                builder.AddAttribute(160, "Name", TranslateTxt("Start Date"));
                builder.AddAttribute(161, "ChildContent", new RenderFragment(RenderStartDate));
                builder.CloseComponent();
                builder.OpenComponent<GridItem>(173);
                builder.AddAttribute(174, "Name", TranslateTxt("End Date"));
                builder.AddAttribute(175, "ChildContent", new RenderFragment(RenderEndDate));
                builder.CloseComponent();
            }
            if (Header.PricingTypeId == 3 || Header.PricingTypeId == 4)
            {
                builder.OpenComponent<GridItem>(186);
                builder.AddAttribute(187, "Name", TranslateTxt("Discount Type"));
                builder.AddAttribute(188, "ChildContent", new RenderFragment(RenderDiscountType));
                builder.CloseComponent();
            }
            builder.OpenComponent<GridItem>(218);
            builder.AddAttribute(219, "SpanAll", true);
            builder.AddAttribute(220, "Name", TranslateTxt("Description"));
            builder.AddAttribute(221, "ChildContent", new RenderFragment(RenderDescription));
            builder.CloseComponent();
        }

        private void RenderPriceGroup(RenderTreeBuilder builder)
        {
            // The enabled state depends on IsApproved, so an approved document's price group
            // cannot be changed. The IsEditing binding here also writes the flag that enables the
            // document date picker.
            builder.OpenComponent<SfDropDownList<int?, PriceGroups>>(101);
            builder.AddAttribute(102, "ShowClearButton", false);
            builder.AddAttribute(103, "DataSource", priceGroups);
            builder.AddAttribute(104, "Enabled", !IsApproved);
            builder.AddAttribute(105, "AllowFiltering", true);
            builder.AddAttribute(106, "IsEditing", IsEditing);
            builder.AddAttribute(107, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, value => IsEditing = value));
            builder.AddAttribute(108, "Value", Header.PriceGroupId);
            // ValueChanged keeps PriceGroupId in sync, while the ValueChange event below also
            // replaces ChoosenPriceGroup, so the locations list follows the new selection.
            builder.AddAttribute(109, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Header.PriceGroupId = value));
            builder.AddAttribute(110, "ValueExpression", (Expression<Func<int?>>)(() => Header.PriceGroupId));
            builder.AddAttribute(111, "ChildContent", new RenderFragment(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(112);
                // The field settings map the display text to PriceGroupName and the value to Id,
                // and these must match the property names of PriceGroups.
                content.AddAttribute(113, "Text", "PriceGroupName");
                content.AddAttribute(114, "Value", "Id");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<int?, PriceGroups>>(116);
                content.AddAttribute(117, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PriceGroups>>(this, PriceGroupChosen));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lists the chosen group's locations numbered from 1, with each line shown as the counter,
        /// " -" and the location name. An empty or null location list leaves only the empty wrapper
        /// span.
        /// </summary>
        private void RenderAffectedLocations(RenderTreeBuilder builder)
        {
            builder.OpenElement(122, "div");
            builder.OpenElement(123, "span");
            if (ChoosenPriceGroup?.Locations != null)
            {
                int counter = 1;
                foreach (LocationsView location in ChoosenPriceGroup.Locations)
                {
                    builder.OpenElement(124, "span");
                    builder.AddContent(125, counter);
                    builder.AddContent(126, " -");
                    builder.CloseElement();
                    builder.OpenElement(128, "span");
                    builder.AddContent(129, location.LocationName);
                    builder.CloseElement();
                    counter++;
                }
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderDocumentDate(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InvDatePicker<DateTime?>>(134);
            // The date picker is enabled by IsEditing rather than by the approval state the other
            // header inputs use.
            builder.AddAttribute(135, "Enabled", IsEditing);
            builder.AddAttribute(136, "Value", Header.DocumentDate);
            builder.AddAttribute(137, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Header.DocumentDate = value));
            builder.CloseComponent();
        }

        private void RenderPricingType(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDropDownList<byte?, PricingType>>(142);
            builder.AddAttribute(143, "Enabled", !IsApproved);
            // Both OnChange and OnInput call ShowSave, so typing in the dropdown filter also
            // brings up the Save button.
            builder.AddAttribute(144, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ShowSave));
            builder.AddAttribute(145, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ShowSave));
            builder.AddAttribute(146, "Placeholder", "Select Type");
            builder.AddAttribute(147, "ShowClearButton", false);
            builder.AddAttribute(148, "DataSource", PricingTypesList);
            builder.AddAttribute(149, "Value", Header.PricingTypeId);
            builder.AddAttribute(150, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => Header.PricingTypeId = value));
            builder.AddAttribute(151, "ValueExpression", (Expression<Func<byte?>>)(() => Header.PricingTypeId));
            builder.AddAttribute(152, "ChildContent", new RenderFragment(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(153);
                content.AddAttribute(154, "Text", "PricingTypeName");
                content.AddAttribute(155, "Value", "Id");
                content.CloseComponent();
                content.OpenComponent<DropDownListEvents<byte?, PricingType>>(157);
                content.AddAttribute(158, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte?, PricingType>>(this, PricingTypeChanged));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderStartDate(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Calendars.SfDateTimePicker<DateTime?>>(162);
            builder.AddAttribute(163, "Enabled", !IsApproved);
            // A change sets IsChangesHappend directly, and the picker's ValueChange event also
            // calls ShowSave, so either path shows Save and Discard.
            builder.AddAttribute(164, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => IsChangesHappend = true));
            builder.AddAttribute(165, "ShowClearButton", true);
            builder.AddAttribute(166, "Value", Header.StartDate);
            builder.AddAttribute(167, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Header.StartDate = value));
            builder.AddAttribute(168, "ValueExpression", (Expression<Func<DateTime?>>)(() => Header.StartDate));
            builder.AddAttribute(169, "ChildContent", new RenderFragment(content =>
            {
                content.OpenComponent<Syncfusion.Blazor.Calendars.DateTimePickerEvents<DateTime?>>(170);
                content.AddAttribute(171, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.ChangedEventArgs<DateTime?>>(this, ShowSave));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderEndDate(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Calendars.SfDateTimePicker<DateTime?>>(176);
            builder.AddAttribute(177, "Enabled", !IsApproved);
            // Mirrors the start-date picker, but binds Header.EndDate.
            builder.AddAttribute(178, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => IsChangesHappend = true));
            builder.AddAttribute(179, "ShowClearButton", true);
            builder.AddAttribute(180, "Value", Header.EndDate);
            builder.AddAttribute(181, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Header.EndDate = value));
            builder.AddAttribute(182, "ValueExpression", (Expression<Func<DateTime?>>)(() => Header.EndDate));
            builder.AddAttribute(183, "ChildContent", new RenderFragment(content =>
            {
                content.OpenComponent<Syncfusion.Blazor.Calendars.DateTimePickerEvents<DateTime?>>(184);
                content.AddAttribute(185, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Calendars.ChangedEventArgs<DateTime?>>(this, ShowSave));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void SetDiscountByInvoice(bool? value)
        {
            Header.IsDiscountByInvoice = value;
        }

        private void SetDiscountByInvoiceOption(bool? value)
        {
            Header.IsDiscountByInvoice = value;
        }

        private void SetDiscountPercent(double? value)
        {
            Header.DiscountPercent = value;
        }

        /// <summary>
        /// Multiline remarks bound to Header.Remarks. The box is disabled once the document is
        /// approved, and any change calls ShowSave.
        /// </summary>
        private void RenderDescription(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(222);
            builder.AddAttribute(223, "Multiline", true);
            builder.AddAttribute(224, "ID", "Remarks");
            builder.AddAttribute(225, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ShowSave));
            builder.AddAttribute(226, "Enabled", !IsApproved);
            builder.AddAttribute(227, "Value", Header.Remarks);
            builder.AddAttribute(228, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Header.Remarks = value));
            builder.AddAttribute(229, "ValueExpression", (Expression<Func<string>>)(() => Header.Remarks));
            builder.CloseComponent();
        }

        private void RenderGridDiv(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfTooltip>(231);
            builder.AddAttribute(232, "ID", "Tooltip");
            // The tooltip targets the element whose id is "#" plus the translated "Actions" text.
            // The same translated text is passed to DetailsGrid as Actions, so the selector and
            // the element only match because both go through TranslateTxt.
            builder.AddAttribute(233, "Target", "#" + TranslateTxt("Actions"));
            builder.AddAttribute(234, "OpensOn", "Click");
            builder.AddAttribute(235, "Position", Syncfusion.Blazor.Popups.Position.TopLeft);
            builder.AddAttribute(236, "ContentTemplate", new RenderFragment(RenderActionsTooltip));
            builder.AddComponentReferenceCapture(279, value => ActionTooltip = (SfTooltip)value);
            builder.CloseComponent();
            builder.OpenComponent<DetailsGrid<PricingEntryDetail>>(281);
            builder.AddAttribute(282, "ScreenCode", ScreenCode);
            builder.AddAttribute(283, "DocumentTypeId", DocumentTypeId);
            // The grid works directly on Header.DocumentDetails, so rows saved, added and deleted
            // through the grid handlers are the same list STSave sends.
            builder.AddAttribute(284, "DataSource", Header.DocumentDetails);
            builder.AddAttribute(285, "Actions", TranslateTxt("Actions"));
            builder.AddAttribute(286, "OnDelete", EventCallback.Factory.Create(this, DeleteSelectedRecords));
            builder.AddAttribute(287, "ChildContent", new RenderFragment(RenderGridContent));
            // GridComp is only set after this render. This is why the toolbar, add and delete
            // handlers check GridComp.Grid for null before using it.
            builder.AddComponentReferenceCapture(567, value => GridComp = (DetailsGrid<PricingEntryDetail>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The tooltip shows the selected line count and a close button, and a delete button that
        /// is disabled when nothing is selected. It adds an Excel export for a saved document with
        /// a selection, and the Excel import only for new documents or status 1.
        /// </summary>
        private void RenderActionsTooltip(RenderTreeBuilder builder)
        {
            builder.OpenElement(237, "div");
            builder.OpenElement(238, "div");
            builder.AddAttribute(239, "class", "d-flex flex-row-reverse");
            builder.OpenComponent<MdButton>(240);
            builder.AddAttribute(241, "CssClass", "e-small actionbtnclose");
            builder.AddAttribute(242, "IconClass", "fa-solid fa-times");
            builder.AddAttribute(243, "FontSize", 1.5);
            builder.AddAttribute(244, "OnClick", EventCallback.Factory.Create(this, CloseActionSplit));
            builder.AddAttribute(245, "ChildContent", new RenderFragment(content => content.AddContent(246, TranslateTxt("Close"))));
            builder.CloseComponent();
            builder.CloseElement();
            // The count is read once per render, and RefreshAfterRowSelection on row select and
            // deselect is what refreshes this figure.
            int selectedCount = DetailsGrid.SelectedRecords.Count();
            builder.OpenElement(247, "h4");
            builder.AddAttribute(248, "class", "m-1 p-1");
            builder.AddAttribute(249, "style", "color:black");
            builder.AddContent(250, TranslateTxt("Selected lines:"));
            builder.AddContent(251, " ");
            builder.AddContent(252, selectedCount);
            builder.CloseElement();
            if (!isNew && selectedCount != 0)
            {
                builder.AddMarkupContent(253, "<br>");
                builder.OpenElement(254, "div");
                builder.AddAttribute(255, "class", "m-2 row d-flex justify-content-center");
                builder.OpenComponent<ExcelExport<PricingEntryDetail>>(256);
                // The export reads the saved header by Id, so it is only offered once the document
                // has been saved.
                builder.AddAttribute(257, "URL", $"api/PricingEntry/HeaderExport/{Header.Id}");
                builder.AddAttribute(258, "FileName", TranslateTxt("POS Pricing Entry"));
                builder.AddAttribute(259, "GetGrid", new Func<SfGrid<PricingEntryDetail>>(GetActiveGrid));
                builder.AddAttribute(260, "ObjectPatameter", productExcelParameters);
                builder.AddComponentReferenceCapture(261, value => ExcelExportComp = (ExcelExport<PricingEntryDetail>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(262, "<br>");
            }
            builder.OpenElement(263, "div");
            builder.AddAttribute(264, "class", "m-2 row d-flex justify-content-center");
            builder.OpenComponent<MdButton>(265);
            builder.AddAttribute(266, "IconClass", "fa-solid fa-trash");
            builder.AddAttribute(267, "Color", MdButton.Colors.Red);
            builder.AddAttribute(268, "IsDisabled", selectedCount <= 0);
            builder.AddAttribute(269, "FontSize", 1.85);
            builder.AddAttribute(270, "CssClass", "cstsize");
            builder.AddAttribute(271, "OnClick", EventCallback.Factory.Create(this, DeleteSelectedRecords));
            builder.AddAttribute(272, "Confirm", true);
            builder.AddAttribute(273, "ChildContent", new RenderFragment(content => content.AddContent(274, TranslateTxt("Delete"))));
            builder.CloseComponent();
            builder.CloseElement();
            if (isNew || Header.DocumentStatusId == 1)
            {
                builder.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel.ImportPricingEntry>(275);
                builder.AddAttribute(276, "Enabled", EnableDetailsEdit);
                // Rows read from an imported Excel file are passed to FillList, and PODictionary
                // is given to the importer as its PDictionary parameter.
                builder.AddAttribute(277, "NewExcelStockDetail", EventCallback.Factory.Create<IEnumerable<PricingEntryDetail>>(this, FillList));
                builder.AddAttribute(278, "PDictionary", PODictionary);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private void RenderGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEditSettings>(288);
            // Editing is allowed when either EnableDetailsEdit is true or the document is not
            // approved. For example, an unapproved document with EnableDetailsEdit false still
            // allows cell edits, but not deleting or adding.
            builder.AddAttribute(289, "AllowEditing", EnableDetailsEdit || !IsApproved);
            builder.AddAttribute(290, "AllowDeleting", EnableDetailsEdit);
            builder.AddAttribute(291, "AllowAdding", EnableDetailsEdit && EnableDetailsAdding);
            builder.AddAttribute(292, "AllowEditOnDblClick", EnableDetailsEdit);
            builder.AddAttribute(293, "NewRowPosition", NewRowPosition.Bottom);
            builder.AddAttribute(294, "ShowConfirmDialog", false);
            builder.AddAttribute(295, "AllowNextRowEdit", true);
            // Batch mode keeps edits in the grid until they are committed. This is what makes
            // CurrentViewData and GetBatchCurrentViewRecords differ in count when OnBatchAdd and
            // RowDeleted compare them.
            builder.AddAttribute(296, "Mode", EditMode.Batch);
            builder.CloseComponent();
            builder.OpenComponent<GridEvents<PricingEntryDetail>>(298);
            // Batch add and delete go to the base handlers that keep Header.DocumentDetails in
            // step with the grid. The context-menu open handler receives the same add and edit
            // permissions as the edit settings.
            builder.AddAttribute(299, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<PricingEntryDetail>>(this, RowDeleted));
            builder.AddAttribute(300, "OnBatchAdd", EventCallback.Factory.Create<BeforeBatchAddArgs<PricingEntryDetail>>(this, OnBatchAdd));
            builder.AddAttribute(301, "OnToolbarClick", EventCallback.Factory.Create<ClickEventArgs>(this, ToolbarClickHandler));
            builder.AddAttribute(302, "Created", EventCallback.Factory.Create<object>(this, ClearFiltering));
            builder.AddAttribute(303, "ContextMenuItemClicked", EventCallback.Factory.Create<ContextMenuClickEventArgs<PricingEntryDetail>>(this, e => GridComp.OnContextMenuClick(e)));
            builder.AddAttribute(304, "ContextMenuOpen", EventCallback.Factory.Create<ContextMenuOpenEventArgs<PricingEntryDetail>>(this, e => this.ContextMenuOpen(e, EnableDetailsEdit && EnableDetailsAdding, EnableDetailsEdit)));
            builder.AddAttribute(305, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<PricingEntryDetail>>(this, () => RefreshAfterRowSelection()));
            builder.AddAttribute(306, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<PricingEntryDetail>>(this, () => RefreshAfterRowSelection()));
            builder.CloseComponent();
            builder.OpenComponent<GridAggregates>(308);
            builder.AddAttribute(309, "ChildContent", new RenderFragment(RenderAggregates));
            builder.CloseComponent();
            builder.OpenComponent<GridColumns>(362);
            builder.AddAttribute(363, "ChildContent", new RenderFragment(RenderColumns));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds six footer sum columns. Each AddSumColumn call uses its start sequence plus three
        /// more, so the start values are spaced by eight to keep every sequence unique. Net is
        /// formatted with the user's currency format and the rest with NumberFormatString.
        /// </summary>
        private void RenderAggregates(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridAggregate>(310);
            builder.AddAttribute(311, "ChildContent", new RenderFragment(aggregate =>
            {
                aggregate.OpenComponent<GridAggregateColumns>(312);
                aggregate.AddAttribute(313, "ChildContent", new RenderFragment(columns =>
                {
                    AddSumColumn(columns, 314, "TaxAmount", NumberFormatString);
                    AddSumColumn(columns, 322, "Amount", NumberFormatString);
                    AddSumColumn(columns, 330, "DiscountAmount", NumberFormatString);
                    AddSumColumn(columns, 338, "Net", UserCurrencyFormat);
                    AddSumColumn(columns, 346, "FxNet", NumberFormatString);
                    AddSumColumn(columns, 354, "FxNetAfterDiscount", NumberFormatString);
                }));
                aggregate.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one sum aggregate whose footer converts the aggregate Sum to decimal and formats
        /// it. With a format such as "{0:N2}" and a sum of 1234.5, the footer shows "1,234.50". A
        /// null Sum converts to 0. The footer's own sequences restart at 0 because it is a separate
        /// fragment.
        /// </summary>
        private void AddSumColumn(RenderTreeBuilder builder, int sequence, string field, string format)
        {
            builder.OpenComponent<GridAggregateColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "Type", AggregateType.Sum);
            builder.AddAttribute(sequence + 3, "FooterTemplate", new RenderFragment<object>(context => footer =>
            {
                decimal sum = Convert.ToDecimal((context as AggregateTemplateContext).Sum);
                string text = string.Format(format, sum);
                footer.OpenElement(0, "div");
                footer.OpenElement(1, "span");
                footer.AddContent(2, text);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adapts the column's key event to OnKeyDown by casting the column context to the row
        /// type, so every column sends its key presses to the same search handler.
        /// </summary>
        private Task OnColumnKeyDown(MdGridColumn.EventColumn e)
        {
            return OnKeyDown(e.KeyboardEventArgs, (PricingEntryDetail)e.Context);
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            // TempKey is the hidden primary key the batch grid uses to identify rows. Because of
            // this, every row this page adds gets a fresh TempKey, including rows not yet saved
            // and without a database Id.
            builder.OpenComponent<MdGridColumn>(364);
            builder.AddAttribute(365, "Field", "TempKey");
            builder.AddAttribute(366, "IsPrimaryKey", true);
            builder.AddAttribute(367, "Visible", false);
            builder.AddAttribute(368, "ShowInColumnChooser", false);
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(370);
            builder.AddAttribute(371, "Field", "Id");
            builder.AddAttribute(372, "AllowEditing", false);
            builder.AddAttribute(373, "Visible", false);
            builder.AddAttribute(374, "ShowInColumnChooser", false);
            builder.AddAttribute(375, "MinWidth", "20");
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(377);
            builder.AddAttribute(378, "HeaderText", "#");
            builder.AddAttribute(379, "Field", "LineNumber");
            builder.AddAttribute(380, "TextAlign", TextAlign.Left);
            builder.AddAttribute(381, "AutoFit", true);
            builder.AddAttribute(382, "AllowEditing", false);
            builder.AddAttribute(383, "Width", "55");
            builder.AddAttribute(384, "MinWidth", "55");
            // The line-number column forwards key presses to the search handler like the editable
            // columns, although the column itself cannot be edited.
            builder.AddAttribute(385, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(386, "Template", new RenderFragment<object>(LineNumberTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(394);
            builder.AddAttribute(395, "HeaderText", TranslateTxt("Product Code"));
            builder.AddAttribute(396, "Field", "ProductCode");
            builder.AddAttribute(397, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(398, "AutoFit", true);
            builder.AddAttribute(399, "MinWidth", "150");
            builder.AddAttribute(400, "AllowSorting", false);
            builder.AddAttribute(401, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(402, "Template", new RenderFragment<object>(ProductCodeTemplate));
            // ProductCode has a display template and an edit template. The edit template trims the
            // code and runs AutoFill when its value changes.
            builder.AddAttribute(405, "EditTemplate", new RenderFragment<object>(ProductCodeEditTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(417);
            builder.AddAttribute(418, "HeaderText", TranslateTxt("Product Name"));
            builder.AddAttribute(419, "Field", "ProductName");
            builder.AddAttribute(420, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(421, "AutoFit", true);
            builder.AddAttribute(422, "MinWidth", "200");
            builder.AddAttribute(423, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(424, "EditTemplate", new RenderFragment<object>(ProductNameEditTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(437);
            builder.AddAttribute(438, "HeaderText", TranslateTxt("Category"));
            builder.AddAttribute(439, "Field", "CategoryName");
            builder.AddAttribute(440, "AllowEditing", false);
            builder.AddAttribute(441, "ShowInColumnChooser", true);
            builder.AddAttribute(442, "AutoFit", true);
            // The Category column is hidden by default but listed in the column chooser, so users
            // can turn it on.
            builder.AddAttribute(443, "Visible", false);
            builder.AddAttribute(444, "MinWidth", "200");
            builder.AddAttribute(445, "Template", new RenderFragment<object>(CategoryTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(449);
            builder.AddAttribute(450, "HeaderText", TranslateTxt("Packing"));
            builder.AddAttribute(451, "Field", "UnitOfMeasuresId");
            builder.AddAttribute(452, "AutoFit", true);
            builder.AddAttribute(453, "AllowSorting", false);
            builder.AddAttribute(454, "AllowEditing", EnableDetailsEdit);
            builder.AddAttribute(455, "MinWidth", "140");
            builder.AddAttribute(456, "Width", "140");
            builder.AddAttribute(457, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(458, "Template", new RenderFragment<object>(PackingTemplate));
            builder.AddAttribute(466, "EditTemplate", new RenderFragment<object>(PackingEditTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(475);
            // The header text comes from PriceColumnName. Price is editable only while the
            // document is unapproved and IsDiscountByInvoice has no value, so either true or false
            // locks the column.
            builder.AddAttribute(476, "HeaderText", TranslateTxt(PriceColumnName()));
            builder.AddAttribute(477, "Field", "Price");
            builder.AddAttribute(478, "AllowEditing", !IsApproved && !Header.IsDiscountByInvoice.HasValue);
            builder.AddAttribute(479, "MinWidth", "90");
            builder.AddAttribute(480, "Width", "90");
            builder.AddAttribute(481, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(482, "Template", new RenderFragment<object>(PriceTemplate));
            builder.AddAttribute(485, "EditTemplate", new RenderFragment<object>(PriceEditTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(493);
            builder.AddAttribute(494, "HeaderText", TranslateTxt("Discount") + " %");
            builder.AddAttribute(495, "Field", "DiscountPercentage");
            builder.AddAttribute(496, "HeaderTextAlign", TextAlign.Right);
            // Both discount columns are shown and editable only when IsDiscountByInvoice is
            // exactly false. A null or true value hides them.
            builder.AddAttribute(497, "AllowEditing", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(498, "Visible", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(499, "MinWidth", "110");
            builder.AddAttribute(500, "Width", "110");
            builder.AddAttribute(501, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(502, "EditTemplate", new RenderFragment<object>(DiscountPercentEditTemplate));
            builder.AddAttribute(511, "Template", new RenderFragment<object>(DiscountPercentTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(515);
            builder.AddAttribute(516, "HeaderText", TranslateTxt("Discount"));
            builder.AddAttribute(517, "Field", "DiscountAmount");
            builder.AddAttribute(518, "AllowEditing", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(519, "Visible", Header.IsDiscountByInvoice == false);
            builder.AddAttribute(520, "MinWidth", "151");
            builder.AddAttribute(521, "Width", "151");
            builder.AddAttribute(522, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(523, "Template", new RenderFragment<object>(DiscountAmountTemplate));
            builder.AddAttribute(526, "EditTemplate", new RenderFragment<object>(DiscountAmountEditTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(536);
            builder.AddAttribute(537, "HeaderText", TranslateTxt("Cost"));
            builder.AddAttribute(538, "Field", "UnitCost");
            builder.AddAttribute(539, "AllowEditing", false);
            builder.AddAttribute(540, "MinWidth", "90");
            builder.AddAttribute(541, "Width", "90");
            builder.AddAttribute(542, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(543, "Template", new RenderFragment<object>(UnitCostTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(547);
            builder.AddAttribute(548, "HeaderText", TranslateTxt("Profit") + " %");
            // Bound to the UnitCost field, but the template shows ProfitPercent, so the cell text
            // is the profit figure.
            builder.AddAttribute(549, "Field", "UnitCost");
            builder.AddAttribute(550, "AllowEditing", false);
            builder.AddAttribute(551, "MinWidth", "90");
            builder.AddAttribute(552, "Width", "90");
            builder.AddAttribute(553, "Template", new RenderFragment<object>(ProfitPercentTemplate));
            builder.CloseComponent();

            builder.OpenComponent<MdGridColumn>(557);
            builder.AddAttribute(558, "Field", "PrevPrice");
            // Previous price comes from PrevPriceColumnName and is read-only. Its template
            // refreshes PrevPrice, which the price and discount templates then read.
            builder.AddAttribute(559, "HeaderText", TranslateTxt(PrevPriceColumnName()));
            builder.AddAttribute(560, "AllowEditing", false);
            builder.AddAttribute(561, "MinWidth", "92");
            builder.AddAttribute(562, "Width", "92");
            builder.AddAttribute(563, "Onkeydown", EventCallback.Factory.Create<MdGridColumn.EventColumn>(this, OnColumnKeyDown));
            builder.AddAttribute(564, "Template", new RenderFragment<object>(PrevPriceTemplate));
            builder.CloseComponent();
        }

        /// <summary>
        /// The line number is recomputed on every render from the row's TempKey through
        /// GetRowCounterPaging, waiting on the task's Result. A row whose product is flagged
        /// Disabled also shows a warning icon, and a row without Products counts as active.
        /// </summary>
        private RenderFragment LineNumberTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            detail.LineNumber = GetRowCounterPaging(detail.TempKey).Result;
            bool inactive = detail.Products?.Disabled ?? false;
            builder.OpenElement(387, "span");
            builder.AddContent(388, detail.LineNumber);
            builder.CloseElement();
            builder.OpenComponent<WarningToolTip>(390);
            builder.AddAttribute(391, "Visible", inactive);
            builder.AddAttribute(392, "ToolTip", TranslateTxt("This product is inactive"));
            builder.CloseComponent();
        };

        private RenderFragment ProductCodeTemplate(object context) => builder =>
        {
            // This template casts the context with as and uses no fallback row, unlike the other
            // templates.
            string productCode = (context as PricingEntryDetail).ProductCode;
            builder.OpenElement(403, "span");
            builder.AddContent(404, productCode);
            builder.CloseElement();
        };

        /// <summary>
        /// The input id comes from the row's GetElementId for ProductCode, so focus handling can
        /// find this row's box. A change trims the typed code, marks the document changed and calls
        /// AutoFill to fill the row from that code.
        /// </summary>
        private RenderFragment ProductCodeEditTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            string elementId = detail.GetElementId("ProductCode");
            builder.OpenElement(406, "div");
            builder.AddAttribute(407, "class", "d-inline-flex");
            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(408);
            builder.AddAttribute(409, "ID", elementId);
            builder.AddAttribute(410, "OnFocus", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, () => FocusTextBox(elementId)));
            builder.AddAttribute(411, "Enabled", true);
            builder.AddAttribute(412, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
            {
                detail.ProductCode = detail.ProductCode.Trim();
                IsChangesHappend = true;
                await AutoFill(detail);
            }));
            builder.AddAttribute(413, "Value", detail.ProductCode);
            builder.AddAttribute(414, "ValueChanged", EventCallback.Factory.Create<string>(this, value => detail.ProductCode = value));
            builder.AddAttribute(415, "ValueExpression", (Expression<Func<string>>)(() => detail.ProductCode));
            builder.CloseComponent();
            builder.CloseElement();
        };

        /// <summary>
        /// Shows the product name in bold next to a search button. TabIndex -1 keeps the button out
        /// of the tab order, so tabbing moves between editable cells.
        /// </summary>
        private RenderFragment ProductNameEditTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            builder.OpenElement(425, "div");
            builder.AddAttribute(426, "class", "disc_div");
            builder.OpenElement(427, "b");
            builder.AddContent(428, detail.ProductName);
            builder.CloseElement();
            builder.OpenComponent<MdButton>(430);
            builder.AddAttribute(431, "TabIndex", -1);
            builder.AddAttribute(432, "Width", "25px");
            builder.AddAttribute(433, "Height", "25px");
            builder.AddAttribute(434, "OnClick", EventCallback.Factory.Create(this, () => ShowProductSearchModel(detail)));
            builder.AddAttribute(435, "IconClass", "fa-solid fa-magnifying-glass");
            builder.CloseComponent();
            builder.CloseElement();
        };

        private RenderFragment CategoryTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            builder.OpenComponent<CategoryColumn>(446);
            builder.AddAttribute(447, "Context", detail);
            builder.CloseComponent();
        };

        /// <summary>
        /// Shows the packing as text only. Rows without a loaded product render nothing in this
        /// cell.
        /// </summary>
        private RenderFragment PackingTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            if (detail.Products != null)
            {
                builder.OpenComponent<ProductUnitChooseComp>(459);
                builder.AddAttribute(460, "OnlyText", true);
                builder.AddAttribute(461, "ProductPO", detail.Products);
                builder.AddAttribute(462, "ProductUnitId", detail.ProductUnitId);
                builder.AddAttribute(463, "ProductUnitIdChanged", EventCallback.Factory.Create<int?>(this, value => detail.ProductUnitId = value));
                builder.AddAttribute(464, "UoMId", detail.UnitOfMeasuresId);
                builder.AddAttribute(465, "UoMIdChanged", EventCallback.Factory.Create<byte>(this, value => detail.UnitOfMeasuresId = value));
                builder.CloseComponent();
            }
        };

        /// <summary>
        /// Choosing a unit calls UOMChanged with the row; the chosen unit object is not passed on.
        /// The two bindings write ProductUnitId and UnitOfMeasuresId on the row.
        /// </summary>
        private RenderFragment PackingEditTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail;
            if (detail.Products != null)
            {
                builder.OpenComponent<ProductUnitChooseComp>(467);
                builder.AddAttribute(468, "ProductPO", detail.Products);
                builder.AddAttribute(469, "OnChoseUnit", EventCallback.Factory.Create<ProductUnitPO>(this, unit => UOMChanged(detail)));
                builder.AddAttribute(470, "ProductUnitId", detail.ProductUnitId);
                builder.AddAttribute(471, "ProductUnitIdChanged", EventCallback.Factory.Create<int?>(this, value => detail.ProductUnitId = value));
                builder.AddAttribute(472, "UoMId", detail.UnitOfMeasuresId);
                builder.AddAttribute(473, "UoMIdChanged", EventCallback.Factory.Create<byte>(this, value => detail.UnitOfMeasuresId = value));
                builder.CloseComponent();
            }
        };

        /// <summary>
        /// For pricing types 3 and 4, the shown price is recomputed on every render as PrevPrice
        /// minus DiscountAmount. For example, 10 and 2.5 give Round(7.5). If either value is null,
        /// the difference is null and the price becomes Round(0).
        /// </summary>
        private RenderFragment PriceTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            if (Header.PricingTypeId == 3 || Header.PricingTypeId == 4)
            {
                detail.Price = Round((detail.PrevPrice - detail.DiscountAmount).GetValueOrDefault());
            }
            builder.OpenElement(483, "span");
            builder.AddContent(484, detail.Price);
            builder.CloseElement();
        };

        /// <summary>
        /// CalculateDiscountPriceForPriceEntry runs on every render of the editor. The box is
        /// enabled only for rows with a product, and a change rounds the typed price and marks the
        /// document changed.
        /// </summary>
        private RenderFragment PriceEditTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            CalculateDiscountPriceForPriceEntry(detail);
            string elementId = detail.GetElementId("Price");
            builder.OpenComponent<MdNumericTextBox<double>>(486);
            builder.AddAttribute(487, "ID", elementId);
            builder.AddAttribute(488, "Enabled", detail.HasProduct);
            builder.AddAttribute(489, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
            {
                detail.Price = Round(detail.Price);
                IsChangesHappend = true;
            }));
            builder.AddAttribute(490, "Value", detail.Price);
            builder.AddAttribute(491, "ValueChanged", EventCallback.Factory.Create<double>(this, value => detail.Price = value));
            builder.CloseComponent();
        };

        /// <summary>
        /// The percentage is limited to 0 through 99.99. A change calls CalculateDiscountAmount so
        /// the discount amount follows the new percentage.
        /// </summary>
        private RenderFragment DiscountPercentEditTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            string elementId = detail.GetElementId("DiscountPercentage");
            builder.OpenComponent<MdNumericTextBox<double?>>(503);
            builder.AddAttribute(504, "ID", elementId);
            builder.AddAttribute(505, "Max", (double?)99.99);
            builder.AddAttribute(506, "Min", (double?)0d);
            builder.AddAttribute(507, "Enabled", detail.HasProduct);
            builder.AddAttribute(508, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
            {
                CalculateDiscountAmount(detail);
                IsChangesHappend = true;
                return Task.CompletedTask;
            }));
            builder.AddAttribute(509, "Value", detail.DiscountPercentage);
            builder.AddAttribute(510, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.DiscountPercentage = value));
            builder.CloseComponent();
        };

        private RenderFragment DiscountPercentTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail;
            string text = string.Format(NumberFormatString, detail.DiscountPercentage);
            builder.OpenElement(512, "span");
            builder.AddContent(513, text);
            builder.CloseElement();
        };

        /// <summary>
        /// CalculateValues runs each time this cell renders, so the displayed discount amount
        /// reflects the row's current price data before it is formatted.
        /// </summary>
        private RenderFragment DiscountAmountTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail;
            CalculateValues(detail);
            string text = string.Format(NumberFormatString, detail.DiscountAmount);
            builder.OpenElement(524, "span");
            builder.AddContent(525, text);
            builder.CloseElement();
        };

        /// <summary>
        /// The discount is capped just under the previous price. For example, a PrevPrice of 10
        /// gives a maximum of 9.999, so the price derived in PriceTemplate stays above zero. A
        /// change reruns CalculateValues.
        /// </summary>
        private RenderFragment DiscountAmountEditTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            string elementId = detail.GetElementId("DiscountAmount");
            builder.OpenComponent<MdNumericTextBox<double?>>(527);
            builder.AddAttribute(528, "ID", elementId);
            builder.AddAttribute(529, "Max", detail.PrevPrice - 0.001);
            builder.AddAttribute(530, "Min", (double?)0d);
            builder.AddAttribute(531, "Enabled", detail.HasProduct);
            builder.AddAttribute(532, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () =>
            {
                CalculateValues(detail);
                IsChangesHappend = true;
                return Task.CompletedTask;
            }));
            builder.AddAttribute(533, "Value", detail.DiscountAmount);
            builder.AddAttribute(534, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => detail.DiscountAmount = value));
            builder.CloseComponent();
        };

        private RenderFragment UnitCostTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail;
            string text = string.Format(NumberFormatString, detail.UnitCost);
            builder.OpenElement(544, "span");
            builder.AddContent(545, text);
            builder.CloseElement();
        };

        private RenderFragment ProfitPercentTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail;
            string text = string.Format(NumberFormatString, detail.ProfitPercent);
            builder.OpenElement(554, "span");
            builder.AddContent(555, text);
            builder.CloseElement();
        };

        /// <summary>
        /// Each render reloads PrevPrice from GetProductRetail before formatting it. PriceTemplate
        /// and the discount editor's maximum read this stored value.
        /// </summary>
        private RenderFragment PrevPriceTemplate(object context) => builder =>
        {
            var detail = context as PricingEntryDetail ?? new PricingEntryDetail();
            detail.PrevPrice = GetProductRetail(detail);
            string text = string.Format(NumberFormatString, detail.PrevPrice);
            builder.OpenElement(565, "span");
            builder.AddContent(566, text);
            builder.CloseElement();
        };
    }
}
