/*
 * Builds, by hand with RenderTreeBuilder calls, the detail page of a transaction document whose
 * fields vary with DocumentTypeId and with flags such as IsDeliveryOrder, IsQoutation and
 * IsInternal. The page's named fragments (buttons, header, item tabs and footers) go to
 * TransactionDetailsLayout, and all of it is wrapped in Perm, which supplies the permission
 * dictionary and renders the layout only while RenderPage is true. Each branch reads shared
 * component state at render time: Header holds the document, IsApproved, IsChangesHappend and
 * isNew decide editability and buttons, and the Check/Show methods decide which actions appear.
 * Input events go back to handlers through EventCallback.Factory.Create(this, …), which re-renders
 * this component after the handler, so every edit is reflected on the next pass. The dialogs at
 * the end sit outside Perm, hand their instances to setter methods, and raise chosen products,
 * references and pivot closing back into the same handlers.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;
public partial class PurchaseOrdersDetailsBatch : PurchaseOrdersDetailsBatchBase
{
    /// <summary>
    /// Runs on every render and emits the whole page. The integer passed with each Open or Add call
    /// is a fixed sequence marker that the renderer uses to match this output against the previous
    /// render's, so changing those numbers changes how existing elements and components are matched
    /// and reused.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder){
	// The page is drawn inside Perm, which hands the user's permissions for ScreenCode to the
	// content. The content runs again on every render, so each condition below reads the page
	// state at render time.
	__builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
	__builder.AddAttribute(1, "ScreenCode", ScreenCode);
	// ChildContent is a template: Perm calls it with its permission dictionary, and the inner
	// lambda writes into the builder Perm renders it with, so nothing below runs until Perm
	// renders its content.
	__builder.AddAttribute(2, "ChildContent", (RenderFragment<System.Collections.Generic.Dictionary<string, string>>)(Perm => b => {
			// Storing the dictionary in Perms lets later fragments, such as the PRINT check in
			// RightButtons, read it; those fragments run after this assignment because the layout
			// invokes them only when it renders them.
			Perms = Perm;
			// With RenderPage false the fragment returns before opening the layout, so nothing
			// shows inside Perm while the dialogs after Perm still render.
			if (!RenderPage) return;
			// The layout receives eight named fragments, from LeftButtons to FooterItems; each is
			// its own lambda with its own builder, which is why every one restarts its sequence
			// numbers at zero.
			b.OpenComponent<TransactionDetailsLayout>(0);
			b.AddAttribute(2, nameof(DocumentTypeId), DocumentTypeId);
			b.AddAttribute(3, nameof(BaseRoute), BaseRoute);
			b.AddAttribute(5, "RefNo", Header.ReferenceNumber);
			b.AddAttribute(6, "LeftButtons", (RenderFragment) (b =>
			{
				// Save and Discard Changes appear only while there are unsaved edits and the
				// document is not approved; handlers such as the Partial checkbox's Change set
				// IsChangesHappend, which brings these buttons in on the next render.
				if (IsChangesHappend && !IsApproved)
				{
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					// Passing this as receiver makes the component re-render once SaveBatchHandler
					// finishes, so the visibility of both buttons is recomputed from whatever
					// state the handler leaves.
					b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, SaveBatchHandler));
					b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Save"));
					}));
					b.CloseComponent();

					b.AddMarkupContent(3, "\n                    ");    
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(4);
					b.AddAttribute(5, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, Discard));
					b.AddAttribute(6, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Discard Changes"));
					}));
					b.CloseComponent();
				}
			}));
			b.AddAttribute(7, "RightButtons", (RenderFragment) (b =>
			{
				// Each right-hand button is checked on its own in this order, so several can show
				// at once. Delete is red, sets Confirm to true and uses the full-screen loading
				// type while DeleteHeader runs.
				if (CheckShowDelete())
				{	
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					b.AddAttribute(9, nameof(Components.inputs.MdButton.Color), Components.inputs.MdButton.Colors.Red);
					b.AddAttribute(10, nameof(Components.inputs.MdButton.LoadingType), Components.inputs.MdButton.LoadingTypes.FullScreen);
					b.AddAttribute(11, "Confirm", true);
					b.AddAttribute(12, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, DeleteHeader));
					b.AddAttribute(13, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Delete"));
					}));
					b.CloseComponent();
				}
				if (ShowApproveButton())
				{
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					b.AddAttribute(1, nameof(Components.inputs.MdButton.IconClass), "fa-solid fa-check");
					b.AddAttribute(2, nameof(Components.inputs.MdButton.LoadingType), Components.inputs.MdButton.LoadingTypes.FullScreen);
					b.AddAttribute(3, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, Approve));
					b.AddAttribute(4, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Approve"));
					}));
					b.CloseComponent();
				}
				// Print, Duplicate and UnApprove are offered only when isNew is false and
				// IsChangesHappend is false; after any edit they drop out until IsChangesHappend
				// is cleared again.
				if (!IsChangesHappend && !isNew)
				{
					// Printing also needs the PRINT key in the dictionary stored in Perms.
					// PrintReport gets a URL built from POId, e.g. POId 42 gives
					// api/PurchaseOrder/Header/42, and DocumentTypeId as its ReportId.
					if (Perms.ContainsKey("PRINT"))
                    {
						b.OpenComponent<Components.PrintReport>(0);
						b.AddAttribute(1, "URL", $"api/PurchaseOrder/Header/{POId}");
						b.AddAttribute(2, "ReportId", DocumentTypeId);
						b.CloseComponent();
					}

					if (CheckShowDuplicate())
                    {
						b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
						b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => DuplicateStockHeader()));
						b.AddAttribute(2, nameof(Components.inputs.MdButton.LoadingType), Components.inputs.MdButton.LoadingTypes.FullScreen);
						b.AddAttribute(3, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
						{
							b.AddContent(0, TranslateTxt("Duplicate"));
						}));
						b.CloseComponent();
					}
					if (CheckShowUnApprove())
                    {
						b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
						b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, UnApprove));
						b.AddAttribute(2, nameof(Components.inputs.MdButton.LoadingType), Components.inputs.MdButton.LoadingTypes.FullScreen);
						b.AddAttribute(3, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
						{
							b.AddContent(0, TranslateTxt("UnApprove"));
						}));
						b.CloseComponent();
					}
				}
				// The conversion buttons all call GoToReferencePage with this document's reference
				// number and a different numeric second argument (3, 27, 2 or 25); the Make
				// Delivery Note and Make Sales Order variants also forward ServicesOnly by name.
				if (CheckShowRecieve())
				{
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 3)));
					b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Recieve"));
					}));
					b.CloseComponent();
				}
				if (CheckShowDeliver())
				{
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 27,ServicesOnly:ServicesOnly)));
					b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Make Delivery Note"));
					}));
					b.CloseComponent();
				}
				if (CheckShowMakePO())
				{
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 2)));
					b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Make PO"));
					}));
					b.CloseComponent();
				}
				if (CheckShowMakeDO())
				{
					b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
					b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => GoToReferencePage(Header.ReferenceNumber, 25,ServicesOnly:ServicesOnly)));
					b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Make Sales Order"));
					}));
					b.CloseComponent();
				}
                // Create Voucher ignores the isNew and edit-state checks above; whether it shows
                // is left entirely to ShowCreateVoucherButton, and the click goes to CreateBill.
                if (ShowCreateVoucherButton())
                {
                    b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
                    b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, CreateBill));
                    b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment)(b =>
                    {
                        b.AddContent(0, TranslateTxt("Create Voucher"));
                    }));
                    b.CloseComponent();
                }
            }));
			b.AddAttribute(8, "HeaderLeft", (RenderFragment) (b =>
			{
				// A saved document shows its reference number beside a TransactionHistory and an
				// AttachmentFile, both keyed by Header.Id; e.g. Id 57 gives the audit route
				// api/PurchaseOrder/getDocumentHeaderAudits?headerId=57, and the attachment also
				// gets DocumentTypeId and module code INV.
				if (!isNew)
				{
					b.OpenElement(0, "div");
					b.AddAttribute(1, "title", "History"); 
					b.AddAttribute(2, "class", "d-flex gap-3 align-items-center"); 
						b.AddContent(3, Header.ReferenceNumber); 
						b.AddMarkupContent(4, "\n\t\t\t\t\t\t"); 
						b.OpenComponent<EldeLin.Blazor.Shared.AccountingPages.Components.TransactionHistory>(5);
						b.AddAttribute(6, "Route", $"api/PurchaseOrder/getDocumentHeaderAudits?headerId={Header.Id}");
						b.CloseComponent(); 
						b.AddMarkupContent(7, "\n\t\t\t\t\t\t"); 
						b.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.AttachmentFile>(8);
						b.AddAttribute(9, "Id", Header.Id);
						b.AddAttribute(10, "DocumentTypeId", Header.DocumentTypeId);
						b.AddAttribute(11, "ModuleCode", "INV");
						b.CloseComponent(); 
					b.CloseElement(); 
				}
				else
				{
					// An unsaved document shows only the translated word Draft in place of the
					// reference and its controls.
					b.OpenElement(0, "div");
					b.AddAttribute(1, "class", "d-flex align-items-center");
						b.AddContent(2, TranslateTxt("Draft"));
					b.CloseElement();
				}
			}));
			b.AddAttribute(12, "HeaderRight", (RenderFragment) (b =>
			{
				// The retrieve box needs all three conditions: an unsaved document, an empty
				// DocumentRefNumber and ShowRetrieveBox returning true. A number can be typed and
				// fetched with the download button through RetreiveData, or picked in
				// TransactionListBrowse, whose chosen reference goes straight to ReRetrieveData.
				if (isNew && Header.DocumentRefNumber.IsNullOrEmpty() && ShowRetrieveBox())
				{
					b.OpenElement(0, "div");
					b.AddAttribute(1, "class", "retreive-div");
						b.OpenElement(2, "span");
							b.AddContent(3, TranslateTxt("Retrieve from reference"));
						b.CloseElement(); 
						b.AddMarkupContent(4, "\n\t\t\t\t\t\t"); 
						b.OpenElement(5, "span");
							b.OpenComponent<SfTextBox>(6);
							b.AddAttribute(7, "Value", RetrieveReferenceNumber);
							// Typing only updates RetrieveReferenceNumber; nothing else happens
							// until the download button's handler runs.
							b.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create(this, (string __value) => RetrieveReferenceNumber = __value));
							b.AddAttribute(9, "ValueExpression", (System.Linq.Expressions.Expression<global::System.Func<string>>)(() => RetrieveReferenceNumber));
							b.CloseComponent();
						b.CloseElement(); 
						b.AddMarkupContent(10, "\n\t\t\t\t\t\t"); 
						b.OpenComponent<TransactionListBrowse>(11);
						b.AddAttribute(12, "ReferenceNumberChoosen", EventCallback.Factory.Create<string>(this, ReRetrieveData));
						b.AddAttribute(13, "DocumentTypeId", Header.DocumentTypeId);
						b.CloseComponent(); 
						b.AddMarkupContent(14, "\n\t\t\t\t\t\t"); 
						b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(15);
							b.AddAttribute(16, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, RetreiveData));
							b.AddAttribute(17, nameof(Components.inputs.MdButton.IconClass), "fa fa-download");
						b.CloseComponent(); 
					b.CloseElement(); 
				}
				else if (!Header.DocumentRefNumber.IsNullOrEmpty())
				{
					// Once DocumentRefNumber is set it is shown in a disabled text box, and the
					// eye button calls OpenReferencedTransactionDialog. Because this is an
					// else-if, a new document with an empty reference and ShowRetrieveBox false
					// shows neither block.
					b.OpenElement(0, "div");
					b.AddAttribute(1, "class", "retreive-div");
						b.OpenElement(2, "span");
							b.AddContent(3, TranslateTxt("Ref"));
						b.CloseElement(); 
						b.AddMarkupContent(4, "\n\t\t\t\t\t\t"); 
						b.OpenComponent<SfTextBox>(5);
							b.AddAttribute(6, "Width", "fit-content");
							b.AddAttribute(7, "Enabled", false);
							b.AddAttribute(8, "Value", Header.DocumentRefNumber);
							b.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create(this, (string __value) => Header.DocumentRefNumber = __value));
							b.AddAttribute(10, "ValueExpression", (System.Linq.Expressions.Expression<global::System.Func<string>>)(() => Header.DocumentRefNumber));
						b.CloseComponent(); 
						b.AddMarkupContent(11, "\n\t\t\t\t\t\t"); 
						b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(12);
							b.AddAttribute(13, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => OpenReferencedTransactionDialog()));
							b.AddAttribute(14, nameof(Components.inputs.MdButton.IconClass), "fa-regular fa-eye");
						b.CloseComponent(); 
					b.CloseElement(); 
				}
				// The status badge does not depend on the branches above and appears for every
				// saved document; a null DocumnetStatusName becomes an empty string before
				// translation.
				if (!isNew)
				{
					b.OpenElement(0, "div");
					b.AddAttribute(1, "class", "users-manage");
						b.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Status >(2);
							b.AddAttribute(3, "ModuleCode", "INV");
							b.AddAttribute(4, "StatusId", Header.DocumentStatusId);
							// StatusId and the translated name are passed separately, so the badge
							// receives both the numeric status and its display text from the
							// header.
							b.AddAttribute(5, "StatusName", TranslateTxt(Header.DocumnetStatusName ??""));
						b.CloseComponent(); 
					b.CloseElement(); 
				}
			}));
			b.AddAttribute(13, "HeaderInfo", (RenderFragment) (b =>
			{
				// The partner fields follow DocumentTypeId: any type other than 21, 25 and 31 gets
				// a supplier search or a source location, 21 and 25 get a customer search and
				// price list, and 31 gets neither.
				if (DocumentTypeId is not 21 and not 25 and not 31)
				{
					// This condition amounts to not being an internal delivery order: e.g.
					// IsDeliveryOrder true with IsInternal false shows the supplier search, while
					// both true switch to the Source dropdown in the else branch.
					if (!IsDeliveryOrder || (IsDeliveryOrder && !IsInternal))
					{
						b.OpenComponent<Components.Cards.GridItem>(0);
						b.AddAttribute(1, nameof(Components.Cards.GridItem.NameTemplate), (RenderFragment) (b =>
						{
							b.OpenElement(0, "div");
							b.AddAttribute(1, "class", "d-flex align-content-center gap-3");
								b.AddContent(2, TranslateTxt("Supplier"));
							b.AddMarkupContent(3, "\n\t\t\t\t\t\t\t\t\t");
							// The asterisk is static markup inside the name template, so it shows
							// whether or not a supplier has been chosen.
							b.AddMarkupContent(4, "<div style=\"color: #f30000;\">\n\t\t\t\t\t\t\t\t\t\t*\n\t\t\t\t\t\t\t\t\t</div>");
							b.CloseElement();
						}));
						b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
						{
							b.OpenComponent<Components.SearchSuppliers>(0);
							// Editing follows CheckEnableHeaderEdit; the search reports back
							// through three callbacks: the id to SupplierChanged, a flag to
							// PartnerIsSelected and the whole SupplierDTO to SupplierChosen.
							b.AddAttribute(1, nameof(Components.SearchSuppliers.IsEditing), CheckEnableHeaderEdit());
							b.AddAttribute(2, nameof(Components.SearchSuppliers.SupplierIdValue), Header.SupplierId);
							b.AddAttribute(3, nameof(Components.SearchSuppliers.SupplierIdValueChanged), EventCallback.Factory.Create<int?>(this, SupplierChanged));
							b.AddAttribute(4, nameof(Components.SearchSuppliers.OnSupplierSelected), EventCallback.Factory.Create<bool>(this, PartnerIsSelected));
							b.AddAttribute(5, nameof(Components.SearchSuppliers.SupplierChosen), EventCallback.Factory.Create<Components.SearchSuppliers.SupplierDTO>(this, SupplierChosen));
							// References are assigned after render, so SearchSupplierCompRef holds
							// this instance only after a render in which this branch was taken.
							b.AddComponentReferenceCapture(6, __value => SearchSupplierCompRef = (Components.SearchSuppliers)__value);
							b.CloseComponent();
						}));
						b.CloseComponent();
					}
					else
					{
						b.OpenComponent<Components.Cards.GridItem>(1);
						b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Source"));
						b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
						{
							b.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(0);
							// Unlike most header fields this dropdown follows EnableFullHeaderEdit
							// rather than CheckEnableHeaderEdit. The binding writes
							// Header.SourceLocationId, SourceLocationChanged also receives each
							// ValueChange, and the field settings show LocationName while storing
							// LocationId.
							b.AddAttribute(1, "Enabled", EnableFullHeaderEdit);
							b.AddAttribute(2, "DataSource", UserLocations);
							b.AddAttribute(3, "Value", Header.SourceLocationId);
							b.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<short>(this, (short __value) => Header.SourceLocationId = __value));
							b.AddAttribute(5, "ValueExpression", (System.Linq.Expressions.Expression<global::System.Func<short>>)(() => Header.SourceLocationId));
							b.AddAttribute(6, nameof(SfDropDownList<string, UserLocationAccessView>.ChildContent), (RenderFragment) (b =>{						b.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(0);						b.AddAttribute(1, nameof(DropDownListEvents<string, UserLocationAccessView>.ValueChange), EventCallback.Factory.Create<ChangeEventArgs<short, UserLocationAccessView>>(this, SourceLocationChanged));						b.CloseComponent();b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t\t");						b.OpenComponent<DropDownListFieldSettings>(3);						b.AddAttribute(4, "Text", "LocationName");						b.AddAttribute(5, "Value", "LocationId");						b.CloseComponent();}));
							b.CloseComponent();
						}));
						b.CloseComponent();
					}
				}
				else if (DocumentTypeId is 21 or 25)
				{
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Customer"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						// The customer id is stored in Header.SupplierId, the same field the
						// supplier search binds, so the document keeps one partner id either way;
						// the Currency control below reads that field as its PartnerId.
						b.OpenComponent<SearchCustomers>(0);
						b.AddAttribute(1, nameof(SearchCustomers.IsEditing), CheckEnableHeaderEdit());
						b.AddAttribute(2, "CustomerChosen", EventCallback.Factory.Create<SearchCustomers.CustomerDTO>(this, CustomerChosen));
						b.AddAttribute(3, "OnCustomerSelected", EventCallback.Factory.Create<bool>(this, PartnerIsSelected));
						b.AddAttribute(4, "CustomerIdValue", Header.SupplierId);
						b.AddAttribute(5, "CustomerIdValueChanged", EventCallback.Factory.Create<int?>(this, (int? __value) => Header.SupplierId = __value));
						b.CloseComponent();
					}));
					b.CloseComponent();

					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Price List"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						// The price list combo is always disabled here, so it only displays
						// Header.PriceGroupId by PriceListName; the user cannot change it from
						// this box even though PriceListChosen and the IsEditing binding are
						// wired.
						b.OpenComponent<SfComboBox<int?, PriceListView>>(0);
						b.AddAttribute(1, "DataSource", PriceLists);
						b.AddAttribute(2, "Autofill", true);
						b.AddAttribute(3, "AllowFiltering", true);
						b.AddAttribute(4, "Enabled", false);
						b.AddAttribute(5, "IsEditing", EnableFullHeaderEdit);
						b.AddAttribute(6, "IsEditingChanged", EventCallback.Factory.Create<bool>(this, (bool __value) => EnableFullHeaderEdit = __value));
						b.AddAttribute(7, "Value", Header.PriceGroupId);
						b.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? __value) => Header.PriceGroupId = __value));
						b.AddAttribute(9, "ValueExpression", (System.Linq.Expressions.Expression<global::System.Func<int?>>)(() => Header.PriceGroupId));
						b.AddAttribute(10, nameof(SfComboBox<int?, PriceListView>.ChildContent), (RenderFragment) (b =>			{				b.OpenComponent<ComboBoxFieldSettings>(0);				b.AddAttribute(1, nameof(ComboBoxFieldSettings.Text), "PriceListName");				b.AddAttribute(2, nameof(ComboBoxFieldSettings.Value), "Id");				b.CloseComponent();b.AddMarkupContent(3, "\n\t\t\t\t\t\t\t\t\t");				b.OpenComponent<ComboBoxEvents<int?, PriceListView>>(4);				b.AddAttribute(5, nameof(ComboBoxEvents<int?, PriceListView>.ValueChange), EventCallback.Factory.Create<ChangeEventArgs<int?, PriceListView>>(this, PriceListChosen));				b.CloseComponent();}));
						b.CloseComponent();
					}));
					b.CloseComponent();
				}
				// Target Location and Date sit outside every type check and show for all
				// documents. The target dropdown has no direct binding: DocumentLocationChange
				// receives the new value, so Header.TargetLocationId changes only if that handler
				// sets it, and changesInLocation also receives each selection.
				b.OpenComponent<Components.Cards.GridItem>(0);
				b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Target Location"));
				b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
				{
					b.OpenComponent<SfDropDownList<short, UserLocationAccessView>>(0);
					b.AddAttribute(1, "Enabled", CheckEnableHeaderEdit());
					b.AddAttribute(2, "DataSource", UserLocations);
					b.AddAttribute(3, "Value", Header.TargetLocationId);
					b.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<short>(this, DocumentLocationChange));
					b.AddAttribute(5, nameof(SfDropDownList<string, UserLocationAccessView>.ChildContent), (RenderFragment) (b =>			{				b.OpenComponent<DropDownListEvents<short, UserLocationAccessView>>(0);				b.AddAttribute(1, nameof(DropDownListEvents<string, UserLocationAccessView>.OnValueSelect), EventCallback.Factory.Create<SelectEventArgs<UserLocationAccessView>>(this, changesInLocation));				b.CloseComponent();b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t");				b.OpenComponent<DropDownListFieldSettings>(3);				b.AddAttribute(4, "Text", "LocationName");				b.AddAttribute(5, "Value", "LocationId");				b.CloseComponent();}));
					b.CloseComponent();
				}));
				b.CloseComponent();
				b.AddMarkupContent(3, "\n\t\t\t\t\n\t\t\t\t");
				b.OpenComponent<Components.Cards.GridItem>(4);
				b.AddAttribute(5, nameof(Components.Cards.GridItem.Name), TranslateTxt("Date"));
				b.AddAttribute(6, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
				{
					// The date works the same way: DocumentDateChange receives each new date
					// instead of a direct assignment to Header.DocumentDate.
					b.OpenComponent<GridComponents.InvDatePicker<DateTime?>>(0);
					b.AddAttribute(1, nameof(GridComponents.InvDatePicker<DateTime?>.Enabled), CheckEnableHeaderEdit());
					b.AddAttribute(2, nameof(GridComponents.InvDatePicker<DateTime?>.Value), Header.DocumentDate);
					b.AddAttribute(3, nameof(GridComponents.InvDatePicker<DateTime?>.ValueChanged), EventCallback.Factory.Create<DateTime?>(this, DocumentDateChange));
					b.CloseComponent();
				}));
				b.CloseComponent();

				// Currency and Tax are left out for type 31 and for delivery orders; quotations
				// keep Currency but skip the Tax choice.
				if (DocumentTypeId != 31 && !IsDeliveryOrder)
				{
					b.AddMarkupContent(0, "<!--Currency->\n\t\t\t\t\t");
					b.OpenComponent<Components.Cards.GridItem>(1);
					b.AddAttribute(2, nameof(Components.Cards.GridItem.Name), TranslateTxt("Currency"));
					b.AddAttribute(3, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						b.OpenComponent<Components.PartnerCurrencies>(0);
						b.AddAttribute(1, nameof(Components.PartnerCurrencies.IsEditing), CheckEnableHeaderEdit());
						// PartnerCurrencies gets the current partner id and CurrencyId on every
						// render, and the chosen Currencies record goes to ChangeInCurrency.
						b.AddAttribute(2, nameof(Components.PartnerCurrencies.PartnerId), Header.SupplierId);
						b.AddAttribute(3, nameof(Components.PartnerCurrencies.CurrencyId), Header.CurrencyId);
						b.AddAttribute(4, nameof(Components.PartnerCurrencies.CurrencySelected), EventCallback.Factory.Create<ViewModels.Accounting.Currencies>(this, ChangeInCurrency));
						b.CloseComponent();
					}));
					b.CloseComponent();

					if (!IsQoutation)
					{
						// Tax
						b.OpenComponent<Components.Cards.GridItem>(0);
						b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Tax"));
						b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
						{
							b.OpenElement(0, "div");
							b.AddAttribute(1, "class", "d-flex align-items-center gap-4");
								// The three radios share the name TaxTypeId so they form one
								// group; their string values 1, 2 and 3 carry the labels
								// Inclusive, Exclusive and None, the CheckedChanged binding writes
								// Header.TaxType, and TaxTypeChoose also receives every
								// ValueChange.
								b.OpenComponent<SfRadioButton<byte?>>(2);
								b.AddAttribute(3, "Disabled", !CheckEnableHeaderEdit());
								b.AddAttribute(4, "Name", "TaxTypeId");
								b.AddAttribute(5, "Value", "1");
								b.AddAttribute(6, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
								b.AddAttribute(7, "Label", TranslateTxt("Inclusive"));
								b.AddAttribute(8, "Checked", Header.TaxType);
								b.AddAttribute(9, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, (byte? __value) => Header.TaxType = __value));
								b.AddAttribute(10, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<byte?>>)(() => Header.TaxType));
								b.CloseComponent();
								b.AddMarkupContent(11, "\n\t\t\t\t\t\t\t\t");
								b.OpenComponent<SfRadioButton<byte?>>(12);
								b.AddAttribute(13, "Disabled", !CheckEnableHeaderEdit());
								b.AddAttribute(14, "Name", "TaxTypeId");
								b.AddAttribute(15, "Value", "2");
								b.AddAttribute(16, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
								b.AddAttribute(17, "Label", TranslateTxt("Exclusive"));
								b.AddAttribute(18, "Checked", Header.TaxType);
								b.AddAttribute(19, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, (byte? __value) => Header.TaxType = __value));
								b.AddAttribute(20, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<byte?>>)(() => Header.TaxType));
								b.CloseComponent();
								b.AddMarkupContent(21, "\n\t\t\t\t\t\t\t\t");
								b.OpenComponent<SfRadioButton<byte?>>(22);
								b.AddAttribute(23, "Disabled", !CheckEnableHeaderEdit());
								b.AddAttribute(24, "Name", "TaxTypeId");
								b.AddAttribute(25, "Value", "3");
								b.AddAttribute(26, "ValueChange", EventCallback.Factory.Create<ChangeArgs<byte?>>(this, TaxTypeChoose));
								b.AddAttribute(27, "Label", TranslateTxt("None"));
								b.AddAttribute(28, "Checked", Header.TaxType);
								b.AddAttribute(29, "CheckedChanged", EventCallback.Factory.Create<byte?>(this, (byte? __value) => Header.TaxType = __value));
								b.AddAttribute(30, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<byte?>>)(() => Header.TaxType));
								b.CloseComponent();
							b.CloseElement();
						}));
						b.CloseComponent();
					}
				}
				// Type 28 adds a read-only Retrieve Date and an editable Frequency in days. The
				// frequency is a byte?, so it holds 0 to 255 or null, and it stays editable until
				// approval regardless of CheckEnableHeaderEdit.
				if(DocumentTypeId == 28)
				{
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Retrieve Date"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						b.OpenComponent<SfDatePicker<DateTime?>>(0);
						b.AddAttribute(1, nameof(SfDatePicker<DateTime?>.Enabled), false);
						b.AddAttribute(2, nameof(SfDatePicker<DateTime?>.Value), Header.RetrieveDate);
						b.AddAttribute(3, nameof(SfDatePicker<DateTime?>.ValueChanged), EventCallback.Factory.Create<DateTime?>(this, __value => Header.RetrieveDate = __value));
						b.AddAttribute(4, nameof(SfDatePicker<DateTime?>.ValueExpression), (System.Linq.Expressions.Expression<global::System.Func<DateTime?>>)(() => Header.RetrieveDate));
						b.CloseComponent();
					}));
					b.CloseComponent();

					b.AddMarkupContent(0, "\n\t\t\t\t\t");

					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Frequency (In Days)"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						b.OpenComponent<SfNumericTextBox<byte?>>(0);
						b.AddAttribute(1, nameof(SfNumericTextBox<byte?>.Enabled), !IsApproved);
						b.AddAttribute(3, nameof(SfNumericTextBox<byte?>.ValueChanged), EventCallback.Factory.Create<byte?>(this, __value => Header.Frequency = __value));
						b.AddAttribute(4, nameof(SfNumericTextBox<byte?>.Value), Header.Frequency);
						b.AddAttribute(5, nameof(SfNumericTextBox<byte?>.ValueExpression), (System.Linq.Expressions.Expression<global::System.Func<byte?>>)(() => Header.Frequency));
						b.CloseComponent();
					}));
					b.CloseComponent();
				}
				if (IsDeliveryOrder)
				{
					// Source
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Source"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						// Both radios bind IsInternal: Value false is From Supplier, Value true is
						// From Internal Location. Picking one sets IsInternal, which on the next
						// render swaps the supplier search above for the Source dropdown, and
						// SourceTypeChoose also receives the change. Both lock once approved or
						// when EnableFullHeaderEdit is off.
						b.OpenComponent<SfRadioButton<bool>>(0);
						b.AddAttribute(1, "Disabled", IsApproved || !EnableFullHeaderEdit);
						b.AddAttribute(2, "Name", "Source");
						b.AddAttribute(3, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool>>(this, SourceTypeChoose));
						b.AddAttribute(4, "Label", TranslateTxt("From Supplier"));
						b.AddAttribute(5, "Value", "false");
						b.AddAttribute(6, "Checked", IsInternal);
						b.AddAttribute(7, "CheckedChanged", EventCallback.Factory.Create<bool>(this, __value => IsInternal = __value));
						b.AddAttribute(8, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<bool>>)(() => IsInternal));
						b.CloseComponent();
						b.AddMarkupContent(9, "\n\t\t\t\t\t\t\t");
						b.OpenComponent<SfRadioButton<bool>>(10);
						b.AddAttribute(11, "Disabled", IsApproved || !EnableFullHeaderEdit);
						b.AddAttribute(12, "Name", "Source");
						b.AddAttribute(13, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool>>(this, SourceTypeChoose));
						b.AddAttribute(14, "Label", TranslateTxt("From Internal Location"));
						b.AddAttribute(15, "Value", "true");
						b.AddAttribute(16, "Checked", IsInternal);
						b.AddAttribute(17, "CheckedChanged", EventCallback.Factory.Create<bool>(this, __value => IsInternal = __value));
						b.AddAttribute(18, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<bool>>)(() => IsInternal));
						b.CloseComponent();
					}));
					b.CloseComponent();
				}
				// Discount Type is offered on every document except quotations and delivery
				// orders; Value false is By Item and true is By Invoice, both bound to
				// Header.IsDiscountByInvoice and reported to DiscountTypeChanged.
				if (!IsQoutation && !IsDeliveryOrder)
				{
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Discount Type"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						b.OpenElement(0, "div");
						b.AddAttribute(1, "class", "d-flex align-items-center gap-4");
							b.OpenComponent<SfRadioButton<bool?>>(2);
							b.AddAttribute(3, "Disabled", !CheckEnableHeaderEdit());
							b.AddAttribute(4, "Name", "DiscountType");
							b.AddAttribute(5, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
							b.AddAttribute(6, "Value", "false");
							b.AddAttribute(7, "Label", TranslateTxt("By Item"));
							b.AddAttribute(8, "Checked", Header.IsDiscountByInvoice);
							b.AddAttribute(9, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, (bool? __value) => Header.IsDiscountByInvoice = __value));
							b.AddAttribute(10, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<bool?>>)(() => Header.IsDiscountByInvoice));
							b.CloseComponent();
							b.AddMarkupContent(11, "\n\t\t\t\t\t\t\t");
							b.OpenComponent<SfRadioButton<bool?>>(12);
							b.AddAttribute(13, "Disabled", !CheckEnableHeaderEdit());
							b.AddAttribute(14, "Name", "DiscountType");
							b.AddAttribute(15, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool?>>(this, DiscountTypeChanged));
							b.AddAttribute(16, "Value", "true");
							b.AddAttribute(17, "Label", TranslateTxt("By Invoice"));
							b.AddAttribute(18, "Checked", Header.IsDiscountByInvoice);
							b.AddAttribute(19, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, (bool? __value) => Header.IsDiscountByInvoice = __value));
							b.AddAttribute(20, "CheckedExpression", (System.Linq.Expressions.Expression<global::System.Func<bool?>>)(() => Header.IsDiscountByInvoice));
							b.CloseComponent();
							// The percent box appears only when IsDiscountByInvoice is exactly
							// true; null and false both hide it. It accepts 0 to 100 in steps of
							// 5, e.g. the spinner moves 10 to 15, and HeaderDisAmountCHange gets
							// each Change alongside the binding of Header.DiscountPercent.
							if (Header.IsDiscountByInvoice == true)
							{
								b.OpenComponent<SfNumericTextBox<double?>>(0);
								b.AddAttribute(1, nameof(SfNumericTextBox<double?>.Enabled), CheckEnableHeaderEdit());
								b.AddAttribute(3, nameof(SfNumericTextBox<double?>.Change), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HeaderDisAmountCHange));
								b.AddAttribute(4, nameof(SfNumericTextBox<double?>.Min), (double?)0);
								b.AddAttribute(5, nameof(SfNumericTextBox<double?>.Max), (double?)100);
								b.AddAttribute(6, nameof(SfNumericTextBox<double?>.Step), (double?)5);
								b.AddAttribute(7, nameof(SfNumericTextBox<double?>.Width), "60px");
								b.AddAttribute(8, nameof(SfNumericTextBox<double?>.Value), Header.DiscountPercent);
								b.AddAttribute(9, nameof(SfNumericTextBox<double?>.ValueChanged), EventCallback.Factory.Create<double?>(this, (double? __value) => Header.DiscountPercent = __value));
								b.AddAttribute(10, nameof(SfNumericTextBox<double?>.ValueExpression), (System.Linq.Expressions.Expression<global::System.Func<double?>>)(() => Header.DiscountPercent));
								b.CloseComponent();
								b.AddMarkupContent(11, "<i style=\"margin-left: 10px;\" class=\"fa-solid fa-percent\"></i>");
							}
						b.CloseElement();
					}));
					b.CloseComponent();
				}
				// Sales quotations and orders show a sales representative and pass CallerId 1 to
				// the search; every other document gets the purchase label without CallerId. Both
				// write Header.RepresentiveId and report the chosen employee to EmployeeChosen.
				if (IsSaleQuotationOrSaleOrder())
				{ 
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Sale Representative"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						b.OpenComponent<Components.SearchPurchaseRep>(0);
						b.AddAttribute(1, nameof(Components.SearchPurchaseRep.IsEditing), CheckEnableHeaderEdit());
						b.AddAttribute(2, nameof(Components.SearchPurchaseRep.CallerId), (int?)1);
						b.AddAttribute(3, nameof(Components.SearchPurchaseRep.EmployeeChosen), EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
						b.AddAttribute(4, nameof(Components.SearchPurchaseRep.EmployeeIdValue), Header.RepresentiveId);
						b.AddAttribute(5, nameof(Components.SearchPurchaseRep.EmployeeIdValueChanged), EventCallback.Factory.Create<int?>(this, (int? __value) => Header.RepresentiveId = __value));
						b.CloseComponent();
					}));
					b.CloseComponent();
				}
				else
				{
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Purchase Representative"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
					{
						b.OpenComponent<Components.SearchPurchaseRep>(0);
						b.AddAttribute(1, nameof(Components.SearchPurchaseRep.IsEditing), CheckEnableHeaderEdit());
						b.AddAttribute(2, nameof(Components.SearchPurchaseRep.EmployeeChosen), EventCallback.Factory.Create<EmployeeViewModel>(this, EmployeeChosen));
						b.AddAttribute(3, nameof(Components.SearchPurchaseRep.EmployeeIdValue), Header.RepresentiveId);
						b.AddAttribute(4, nameof(Components.SearchPurchaseRep.EmployeeIdValueChanged), EventCallback.Factory.Create<int?>(this, (int? __value) => Header.RepresentiveId = __value));
						b.CloseComponent();
					}));
					b.CloseComponent();
				}
				// Type 2 puts a Partial checkbox in the item's name template. Its Change sets
				// IsChangesHappend, which brings Save and Discard Changes into LeftButtons on the
				// next render.
				if (DocumentTypeId == 2)
				{
					b.OpenComponent<Components.Cards.GridItem>(0);
					b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Partial"));
					b.AddAttribute(2, nameof(Components.Cards.GridItem.NameTemplate), (RenderFragment) (b =>
					{
						b.AddContent(0, TranslateTxt("Partial"));
						b.AddMarkupContent(1, "\n\t\t\t\t\t\t\t");
						b.OpenComponent<SfCheckBox<bool?>>(2);
						b.AddAttribute(3, nameof(SfCheckBox<bool?>.Change), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => IsChangesHappend = true));
						b.AddAttribute(4, nameof(SfCheckBox<bool?>.Enabled), CheckEnableHeaderEdit());
						b.AddAttribute(5, nameof(SfCheckBox<bool?>.Checked), Header.IsPartial);
						b.AddAttribute(6, nameof(SfCheckBox<bool?>.CheckedChanged), EventCallback.Factory.Create<bool?>(this, (bool? __value) => Header.IsPartial = __value));
						b.AddAttribute(7, nameof(SfCheckBox<bool?>.CheckedExpression), (System.Linq.Expressions.Expression<global::System.Func<bool?>>)(() => Header.IsPartial));
						b.CloseComponent();
					}));

					b.AddAttribute(3, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment) (b =>
					{
						// When Header is null, Header?.… yields null, ! of null stays null and ??
						// false makes the test false. Otherwise the button shows when
						// IsNullOrEmpty returns false for PurchaseOrderPivots, and clicking it
						// sets ShowPivot, the Visible value of the pivot dialog rendered after
						// Perm.
						if (!Header?.PurchaseOrderPivots.IsNullOrEmpty() ?? false)
						{
							b.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(0);
							b.AddAttribute(1, nameof(Components.inputs.MdButton.OnClick), EventCallback.Factory.Create(this, () => { ShowPivot = true; }));
							b.AddAttribute(2, nameof(Components.inputs.MdButton.ChildContent), (RenderFragment) (b =>
							{
								b.AddContent(0, TranslateTxt("Prev GRNs"));
							}));
							b.CloseComponent();
						}
					}));

					b.CloseComponent();
				}
				b.OpenComponent<Components.Cards.GridItem>(0);
				b.AddAttribute(1, nameof(Components.Cards.GridItem.Name), TranslateTxt("Price Retrieve Method"));
				// The row is hidden when NoPriceColumn returns true. The dropdown is enabled from
				// the IsNullOrEmpty check on Header.DocumentDetails, so the method can be picked
				// only while that check holds, and the chosen id is written back to
				// Header.PriceRetrieveMethodId.
				b.AddAttribute(2, nameof(Components.Cards.GridItem.Visible), !NoPriceColumn());
				b.AddAttribute(3, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
				{
					b.OpenComponent<PriceRetrieveMethodDropDown>(0);
					b.AddAttribute(1, nameof(PriceRetrieveMethodDropDown.Enabled), Header.DocumentDetails.IsNullOrEmpty());
					b.AddAttribute(2, nameof(PriceRetrieveMethodDropDown.AllPriceRetrieveMethodList), AllPriceRetrieveMethodList);
					b.AddAttribute(3, nameof(PriceRetrieveMethodDropDown.PODictionary), PODictionary);
					b.AddAttribute(4, nameof(PriceRetrieveMethodDropDown.PriceRetrieveMethodId), Header.PriceRetrieveMethodId);
					b.AddAttribute(5, nameof(PriceRetrieveMethodDropDown.PriceRetrieveMethodIdChanged), EventCallback.Factory.Create<byte?>(this, __value => Header.PriceRetrieveMethodId = __value));
					b.CloseComponent();
				}));
				b.CloseComponent();

				b.AddMarkupContent(381, "\n\n\n\t\t\t\t");
				b.OpenComponent<Components.Cards.GridItem>(382);
				// Description spans the full row, holds at most 200 characters and locks once
				// approved; its OnChange goes to ChangeInPOTerms, the same handler the Additional
				// Terms box uses.
				b.AddAttribute(383, nameof(Components.Cards.GridItem.SpanAll), true);
				b.AddAttribute(384, nameof(Components.Cards.GridItem.Name), TranslateTxt("Description"));
				b.AddAttribute(385, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment) (b =>
				{
					b.OpenComponent<Components.inputs.MdTextBox>(0);
						b.AddAttribute(1, "Enabled", !IsApproved);
						b.AddAttribute(2, "MaxLength", 200);
						b.AddAttribute(3, "Multiline", true);
						b.AddAttribute(4, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeInPOTerms));
						b.AddAttribute(5, "Value", Header.Remarks);
						b.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, (string __value) => Header.Remarks = __value));
					b.CloseComponent();
				}));
				b.CloseComponent();
			}));
			b.AddAttribute(14, "GridDiv", (RenderFragment) (b =>
			{
				// The item tabs: the lines grid and, for sales documents, the payment schedule.
				BuildDetailsTabs(b);
			}));
			b.AddAttribute(15, "FooterTableItems", (RenderFragment) (b =>
			{
				// Every total is guarded by CheckShowFooter. Most amounts are formatted with
				// NumberFormatString and followed by the chosen currency's name; Maximum Amount
				// and Net Inc. Tax use UserCurrencyFormat and the user's currency instead.
				if (CheckShowFooter())
				{
					// Total
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Total"));
					// Total and Tax are hidden for services-only documents, where only the service
					// rows below carry amounts.
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.Visible), !ServicesOnly);
					b.AddAttribute(3, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						string localNetTotal = string.Format(NumberFormatString, Header.SubTotal);
						b.OpenElement(0, "span");
							b.AddContent(1, localNetTotal);
						b.CloseElement();
						b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t");
						b.OpenElement(3, "span");
							b.AddContent(4, ChoosenCurrency.CurrencyFullName);
						b.CloseElement();
					}));
					b.CloseComponent();
					// Tax
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Tax"));
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.Visible), !ServicesOnly);
					b.AddAttribute(3, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						string localTax = string.Format(NumberFormatString, Header.ProductsTaxAmount);
						b.OpenElement(0, "span");
							b.AddContent(1, localTax);
						b.CloseElement(); 
						b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t");
						b.OpenElement(3, "span");
							b.AddContent(4, ChoosenCurrency.CurrencyFullName);
						b.CloseElement(); 
					}));
					b.CloseComponent();
					// Net Value
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("FxNet Inc. Tax"));
					// FxNet Inc. Tax shows only when the chosen currency differs from the user's
					// and the document is not services-only; e.g. chosen Id 2 against user Id 1
					// shows it, equal ids hide it.
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.Visible), ChoosenCurrency.Id != UserCurrency.Id && !ServicesOnly);
					b.AddAttribute(3, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						string localNetTotal = string.Format(NumberFormatString, Header.FxTotalAmount);
						b.OpenElement(0, "span");
							b.AddContent(1, localNetTotal);
						b.CloseElement();
						b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t\t");
						b.OpenElement(3, "span");
							b.AddContent(4, ChoosenCurrency.CurrencyFullName);
						b.CloseElement();
					}));
					b.CloseComponent();
					// Services
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Services"));
					// Service rows show for services-only documents or when DocumentServiceDetails
					// has any entry; a null list makes ?.Any() null, and null == true is false, so
					// the rows stay hidden.
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.Visible), ServicesOnly || Header.DocumentServiceDetails?.Any() == true);
					b.AddAttribute(3, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						string localNetTotal = string.Format(NumberFormatString, Header.ServiceNetSum);
						b.OpenElement(0, "span");
							b.AddContent(1, localNetTotal);
						b.CloseElement();
						b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t");
						b.OpenElement(3, "span");
							b.AddContent(4, ChoosenCurrency.CurrencyFullName);
						b.CloseElement(); 
					}));
					b.CloseComponent();
					// Services Tax
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Services Tax"));
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.Visible), ServicesOnly || Header.DocumentServiceDetails?.Any() == true);
					b.AddAttribute(3, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						string localNetTotal = string.Format(NumberFormatString, Header.ServiceTax);
						b.OpenElement(0, "span");
							b.AddContent(1, localNetTotal);
						b.CloseElement();
						b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t");
						b.OpenElement(3, "span");
							b.AddContent(4, ChoosenCurrency.CurrencyFullName);
						b.CloseElement();
					}));
					b.CloseComponent();
					// The amount row covers invoice-level discount and an unset type (null), and
					// only when DiscountAmount is not zero; By Item (false) never shows it.
					if (Header.IsDiscountByInvoice is true or null)
					{
						// Discount Amount
						if (Header.DiscountAmount != 0)
						{
							b.OpenComponent<Components.CommonUI.TableItem>(0);
							b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Discount"));
							b.AddAttribute(2, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
							{
								string localNetTotal = string.Format(NumberFormatString, Header.DiscountAmount);
								b.OpenElement(0, "span");
									b.AddContent(1, localNetTotal);
								b.CloseElement();
								b.AddMarkupContent(2, "\n\t\t\t\t\t\t\t\t\t");
								b.OpenElement(3, "span");
									b.AddContent(4, ChoosenCurrency.CurrencyFullName);
								b.CloseElement();
							}));
							b.CloseComponent();
						}
					}
					//Discount Percent
					SetDiscountPercentageFromAmount();

					// The call just above runs on each footer render before
					// DiscountPercentageFromAmount is read here. The row is emitted only when that
					// value is above zero, and it is flagged by InvalidDataIndicator when
					// ValidDiscountPercentage returns false.
					var localDiscPercent = string.Format(NumberFormatString, DiscountPercentageFromAmount);
					if (DiscountPercentageFromAmount > 0)
					{
						b.OpenComponent<Components.CommonUI.TableItem>(0);
						b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Discount") + " % ");
						b.AddAttribute(2, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
						{
							b.OpenComponent<Components.Utilities.InvalidDataIndicator>(0);
							b.AddAttribute(1, nameof(Components.Utilities.InvalidDataIndicator.Invalid), !ValidDiscountPercentage());
							b.AddAttribute(2, nameof(Components.Utilities.InvalidDataIndicator.ChildContent), (RenderFragment) (b =>
							{
								b.AddContent(0, localDiscPercent);
							}));
							b.CloseComponent();
							// For sales quotations and orders with a price list, that list's
							// DiscountPercentage is added in brackets as the maximum, falling back
							// to 0 when it is null.
							if (IsSaleQuotationOrSaleOrder() && ChoosenPriceList != null)
                            {
								var maxDiscount = ChoosenPriceList?.DiscountPercentage ?? 0;
								var localMaxDiscPercent = string.Format(NumberFormatString, maxDiscount);

								b.OpenElement(1,"span");
									b.AddContent(2," (");
									b.AddContent(3, TranslateTxt("Maximum Discount %"));
									b.AddContent(4, localMaxDiscPercent);
									b.AddContent(5, ")");
								b.CloseElement();
                            }
						}));
						b.CloseComponent();
					}
					// MAx Value
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Maximum Amount"));
					// Maximum Amount shows only when MaximumAllowedAmount has a value. It is
					// flagged when Header.TotalAmount exceeds it; with a null maximum the lifted
					// comparison is false, so nothing is flagged.
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.Visible), MaximumAllowedAmount.HasValue);
					b.AddAttribute(3, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						var localMaxValue = string.Format(UserCurrencyFormat, MaximumAllowedAmount);
						b.OpenComponent<Components.Utilities.InvalidDataIndicator>(0);
						b.AddAttribute(1, nameof(Components.Utilities.InvalidDataIndicator.Invalid), Header.TotalAmount > MaximumAllowedAmount);
						b.AddAttribute(2, nameof(Components.Utilities.InvalidDataIndicator.ChildContent), (RenderFragment) (b =>
						{
							b.AddContent(0, localMaxValue);
						}));
						b.CloseComponent();
						b.AddMarkupContent(3, "\n\t\t\t\t\t\t\t\t");
						b.OpenElement(4, "span");
							b.AddContent(5, UserCurrency.CurrencyFullName);
						b.CloseElement();
					}));
					b.CloseComponent();
					b.AddMarkupContent(4, "\n\t\t\t\t\t");
					// Net Value
					b.OpenComponent<Components.CommonUI.TableItem>(0);
					b.AddAttribute(1, nameof(Components.CommonUI.TableItem.Label), TranslateTxt("Net Inc. Tax"));
					b.AddAttribute(2, nameof(Components.CommonUI.TableItem.ChildContent), (RenderFragment)(b =>
					{
						// Service amounts are converted by the rate before being added:
						// TotalAmount 1000 plus ServiceNetAmount 50 at CurrencyRate 3.5 gives 1000
						// + 175 = 1175. The flag compares only TotalAmount with the maximum, so
						// with a maximum of 1100 that 1175 is shown unflagged.
						var localNetTotal = string.Format(UserCurrencyFormat, (Header.TotalAmount + (Header.ServiceNetAmount * (double)CurrencyRate)));
						b.OpenComponent<Components.Utilities.InvalidDataIndicator>(0);
						b.AddAttribute(1, nameof(Components.Utilities.InvalidDataIndicator.Invalid), Header.TotalAmount > MaximumAllowedAmount);
						b.AddAttribute(2, nameof(Components.Utilities.InvalidDataIndicator.ChildContent), (RenderFragment) (b =>
						{
							b.AddContent(0, localNetTotal);
						}));
						b.CloseComponent();
						b.AddMarkupContent(1, "\n\t\t\t\t\t\t\t\t");
						b.OpenElement(2, "span");
							b.AddContent(3, UserCurrency.CurrencyFullName);
						b.CloseElement();
					}));
					b.CloseComponent();
				}
			}));
			b.AddAttribute(16, "FooterItems", (RenderFragment) (b =>
			{
				if (CheckShowFooter())
				{
					b.OpenElement(0, "div");
					// Each footer block sits in its own div, and the divs are emitted even when
					// their content is skipped. Payment terms show only when the list is not null,
					// joined by commas without spaces, e.g. descriptions A and B give A,B.
					if (Header.PaymentTerms != null){
						b.OpenComponent<Components.Cards.GridItem>(0);
						b.AddAttribute(1, nameof(Components.Cards.GridItem.SpanAll), true);
						b.AddAttribute(2, nameof(Components.Cards.GridItem.Name), TranslateTxt("Payment Terms"));
						b.AddAttribute(3, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
						{
							var paymentTemsText = string.Join(',', Header.PaymentTerms.Select(x => x.PaymentTermDescription));
							b.OpenElement(0, "div");
								b.OpenElement(1, "span");
									b.AddContent(2, paymentTemsText);
								b.CloseElement();
							b.CloseElement(); 
						}));
						b.CloseComponent();
					}
					b.CloseElement();
					b.AddMarkupContent(0, "\n\t\t\t\t\t");
					b.OpenElement(0, "div");
						b.OpenComponent<Components.Cards.GridItem>(0);
						b.AddAttribute(1, nameof(Components.Cards.GridItem.SpanAll), true);
						b.AddAttribute(2, nameof(Components.Cards.GridItem.Name), TranslateTxt("Additional Terms"));
						b.AddAttribute(3, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
						{
							b.OpenComponent<Components.inputs.MdTextBox>(0);
								b.AddAttribute(1, "Enabled", !IsApproved);
								b.AddAttribute(2, "Multiline", true);
								// Additional Terms is capped at MaxTermsLength characters and
								// locks once approved; each edit updates Header.DocumentTerms and
								// also reaches ChangeInPOTerms.
								b.AddAttribute(3, "MaxLength", MaxTermsLength);
								b.AddAttribute(4, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeInPOTerms));
								b.AddAttribute(5, "Value", Header.DocumentTerms);
								b.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, (string __value) => Header.DocumentTerms = __value));
							b.CloseComponent();
						}));
						b.CloseComponent();
					b.CloseElement();
					b.AddMarkupContent(0, "\n\t\t\t\t\t");
					b.OpenElement(0, "div");
					// The voucher link appears once VoucherRefId has a value; it points to
					// /BillEntries/{id}, e.g. id 12 gives /BillEntries/12, and shows
					// VoucherRefCode as its text.
					if (Header.VoucherRefId.HasValue)
					{
						b.OpenComponent<Components.Cards.GridItem>(0);
						b.AddAttribute(1, nameof(Components.Cards.GridItem.SpanAll), true);
						b.AddAttribute(2, nameof(Components.Cards.GridItem.Name), TranslateTxt("Voucher Reference Number"));
						b.AddAttribute(3, nameof(Components.Cards.GridItem.ChildContent), (RenderFragment)(b =>
						{
							b.OpenElement(0, "a");
							b.AddAttribute(1, "href", $"/BillEntries/{Header.VoucherRefId}");
								b.AddContent(2, Header.VoucherRefCode);
							b.CloseElement();
						}));
						b.CloseComponent();
					}
					b.CloseElement();
				}
			}));
			b.CloseComponent();
		}));
	__builder.CloseComponent();

	// The dialogs stay in the tree whatever the permissions, so the handlers that open them always
	// find their references.
	__builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(1106);
	__builder.AddAttribute(1107, "ShowCloseIcon", true);
	__builder.AddAttribute(1108, "IsModal", true);
	__builder.AddAttribute(1109, "Width", "600");
	__builder.AddAttribute(1110, "Height", "800");
	__builder.AddAttribute(1111, "AllowDragging", true);
	__builder.AddAttribute(1112, "Visible", ShowPivot);
	__builder.AddAttribute(1113, "VisibleChanged", EventCallback.Factory.Create<bool>(this, SetShowPivot));
	__builder.AddAttribute(1114, "ChildContent", (RenderFragment)RenderPivotDialogTemplates);
	__builder.CloseComponent();
	// The product search sends a picked product to SaveSearchedProduct and a picked reference to
	// FillRow; its instance goes to SetSearchModalRef after render.
	__builder.OpenComponent<SearchProductComponent>(1170);
	__builder.AddAttribute(1171, "OnProductSelected", EventCallback.Factory.Create<ProductForSearch>(this, SaveSearchedProduct));
	__builder.AddAttribute(1172, "OnRefSelected", EventCallback.Factory.Create<ProductForSearch>(this, FillRow));
	__builder.AddComponentReferenceCapture(1173, SetSearchModalRef);
	__builder.CloseComponent();
	// A new reference from this dialog and a new SKU from CreateProductDialog both reach
	// NewProRefAdded, so the two paths share one handler.
	__builder.OpenComponent<AddProductReference>(1174);
	__builder.AddAttribute(1175, "ProductRef", EventCallback.Factory.Create<string>(this, NewProRefAdded));
	__builder.AddAttribute(1176, "PODictionary", PODictionary);
	__builder.AddComponentReferenceCapture(1177, SetAddProductReferenceRef);
	__builder.CloseComponent();
	__builder.OpenComponent<AddMultipleProductReference>(1178);
	__builder.AddAttribute(1179, "PODictionary", PODictionary);
	// The string raised by OnRefsAdded is dropped; ChangeSupplier is called with NewSupplierId as
	// it stands when the event fires and with 2 as its second argument.
	__builder.AddAttribute(1180, "OnRefsAdded", EventCallback.Factory.Create<string>(this, () => ChangeSupplier(NewSupplierId, 2)));
	__builder.AddComponentReferenceCapture(1181, SetAddMultipleProductReferenceRef);
	__builder.CloseComponent();
	__builder.OpenComponent<CreateProductDialog>(1182);
	__builder.AddAttribute(1183, "ProductAddedSku", EventCallback.Factory.Create<string>(this, NewProRefAdded));
	__builder.AddComponentReferenceCapture(1184, SetCreateProductDialogRef);
	__builder.CloseComponent();
	// No parameters are passed to TransactionDetailsModal here; only its instance is captured,
	// through SetTransactionDetailsModalRef.
	__builder.OpenComponent<TransactionDetailsModal>(1185);
	__builder.AddComponentReferenceCapture(1186, SetTransactionDetailsModalRef);
	__builder.CloseComponent();
    }
}
