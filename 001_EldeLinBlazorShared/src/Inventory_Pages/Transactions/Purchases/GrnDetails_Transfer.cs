/*
 * Renders the detail page for a stock transfer document. A permission wrapper decides whether the
 * page appears at all. If it does, a transaction layout is filled with header fields, workflow
 * buttons, a batch-editing grid of TransferDetail lines and a voucher footer. All state lives in
 * inherited members: Header holds the document and its StockDetails, and flags such as isNew,
 * IsEditing, IsApproved, IsRetrieved, EnableDetailsEdit and IsChangesHappend choose which controls
 * show and which can be edited. Editing a line sets IsChangesHappend, which shows Save and Discard
 * and hides Send, Receive and Delete. Three dialogs rendered after the layout are captured into
 * fields for later use.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    /// <summary>
    /// Renders the page inside InventoryLayout, so that layout's frame surrounds all the markup
    /// built here.
    /// </summary>
    [global::Microsoft.AspNetCore.Components.LayoutAttribute(typeof(global::EldeLin.Blazor.Shared.Inventory_Pages.InventoryLayout))]
    public class GrnDetails_Transfer : GrnDetailsTransferBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Blazor calls this on each render to rebuild the whole page. The integer passed with each
        /// Open/Add call is a sequence number that the diffing step uses to match frames between
        /// renders. Each number must stay tied to its place in the code and rise in source order.
        /// New markup needs its own unused numbers; an existing number must not be reused
        /// elsewhere, even inside a different conditional branch.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Wraps the page in Perm, keyed by ScreenCode. Its ChildContent takes a permission
            // dictionary, so the page body can only render once Perm supplies that dictionary.
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
            __builder.AddAttribute(1, "ScreenCode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.ScreenCode));
            __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<System.String, System.String>>)((Perm) => (__builder2) => {
                // Copies the dictionary handed in by Perm onto Perms on every render of the child
                // content, before RenderPage is read. Any code that reads Perms therefore sees the
                // dictionary from this render.
                Perms = Perm;
                // When RenderPage is false, Perm renders nothing inside it. Only the three dialogs
                // after the Perm component are still rendered.
                if (RenderPage)
                {
                    // Fills the named slots of TransactionDetailsLayout: EmptyPageContent,
                    // LeftButtons, RightButtons, HeaderLeft, HeaderRight, HeaderInfo, GridDiv and
                    // FooterItems. Each slot below is a separate render fragment that is evaluated
                    // when the layout renders it.
                    __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.TransactionDetailsLayout>(3);
                    // The layout, the print report and the grid get the component's
                    // DocumentTypeId. The button choices, browse lists and field locks read
                    // Header.DocumentTypeId instead. These are two separate members, so changing
                    // one does not update the other.
                    __builder2.AddAttribute(4, "DocumentTypeId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(DocumentTypeId));
                    __builder2.AddAttribute(5, "BaseRoute", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(BaseRoute));
                    __builder2.AddAttribute(6, "RefNo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Header.ReferenceNumber));
                    // IsShowEmptyPage decides whether the layout shows EmptyPageContent. That
                    // content has something to render only for a new document in edit mode.
                    __builder2.AddAttribute(7, "IsEmpty", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(IsShowEmptyPage()));
                    __builder2.AddAttribute(8, "EmptyPageContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // Only a new document that is being edited offers retrieval from a
                        // reference here. In every other state this slot renders an empty
                        // fragment.
                        if (isNew && IsEditing)
                        {
                            __builder3.OpenElement(9, "div");
                            __builder3.AddAttribute(10, "class", "retreive-div");
                            __builder3.OpenElement(11, "span");
                            __builder3.AddMarkupContent(12, "<i class=\"fa fa-download\"></i> ");
                            __builder3.AddContent(13, TranslateTxt("Retrieve from reference"));
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(14, "\n                        ");
                            __builder3.OpenElement(15, "span");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(16);
                            // Two-way binds RetrieveReferenceNumber. The HeaderRight retrieve box
                            // binds the same field, so text typed in one box appears in the other
                            // on the next render.
                            __builder3.AddAttribute(17, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(RetrieveReferenceNumber));
                            __builder3.AddAttribute(18, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => RetrieveReferenceNumber = __value, RetrieveReferenceNumber))));
                            __builder3.AddAttribute(19, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => RetrieveReferenceNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(20, "\n                        ");
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(21);
                            __builder3.AddAttribute(22, "CssClass", "fa fa-download");
                            // The download button calls RetrieveTransfer with no argument, while
                            // the browse list below passes the reference number the user picks.
                            // The matching controls in HeaderRight call RetrieveData instead, so
                            // the two retrieve areas use different handlers.
                            __builder3.AddAttribute(23, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, RetrieveTransfer));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(24, "\n                        ");
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.TransactionListBrowse>(25);
                            // Passes the reference number chosen in TransactionListBrowse straight
                            // to RetrieveTransfer. The list is filtered by Header.DocumentTypeId,
                            // passed just below.
                            __builder3.AddAttribute(26, "ReferenceNumberChoosen", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, async (string e) =>
                            {
                                await RetrieveTransfer(e);

                            }));
                            __builder3.AddAttribute(27, "DocumentTypeId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(Header.DocumentTypeId));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                        }
                    }
                    ));
                    __builder2.AddAttribute(28, "LeftButtons", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // Save and Discard Changes appear only while IsChangesHappend is true. The
                        // product code editor, unit chooser, quantity box and Exact Qty checkbox
                        // all set that flag, so the first edit on a line shows these two buttons.
                        if (IsChangesHappend)
                        {
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(29);
                            __builder3.AddAttribute(30, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Save));
                            __builder3.AddAttribute(31, "IconClass", "fas fa-save");
                            __builder3.AddAttribute(32, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.AddContent(33, TranslateTxt("Save"));
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(34, "\n                    ");
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(35);
                            __builder3.AddAttribute(36, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Discard));
                            __builder3.AddAttribute(37, "IconClass", "fa-solid fa-arrow-rotate-left");
                            __builder3.AddAttribute(38, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.AddContent(39, TranslateTxt("Discard Changes"));
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                    }
                    ));
                    __builder2.AddAttribute(40, "RightButtons", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // Workflow buttons depend on CallerId together with AllowInventoryPosting.
                        // When posting is allowed they appear only for CallerId 1; when it is not,
                        // only for CallerId 2. For example, AllowInventoryPosting false with
                        // CallerId 1 shows none of them, although Print below still appears for
                        // saved documents.
                        if ((AllowInventoryPosting && CallerId == 1) || (!AllowInventoryPosting && CallerId == 2))
                        {
                            // Send, Receive and Delete need a saved, unapproved document with no
                            // pending edits. Any unsaved change hides them until the user saves or
                            // discards.
                            if (!IsApproved && !isNew && !IsChangesHappend)
                            {
                                // Header types 11 and 12 get a Send button and types 15 and 16 get
                                // a Receive button. Any other type gets neither, yet still gets
                                // the Delete button that follows, because Delete sits outside this
                                // if/else.
                                if (Header.DocumentTypeId == 11 || Header.DocumentTypeId == 12)
                                {
                                    __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(41);
                                    __builder3.AddAttribute(42, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Send));
                                    __builder3.AddAttribute(43, "IconClass", "fa-solid fa-check");
                                    __builder3.AddAttribute(44, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                        __builder4.AddContent(45, TranslateTxt("Send"));
                                    }
                                    ));
                                    __builder3.CloseComponent();
                                }
                                else if (Header.DocumentTypeId == 16 || Header.DocumentTypeId == 15)
                                {
                                    __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(46);
                                    __builder3.AddAttribute(47, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Recieve));
                                    __builder3.AddAttribute(48, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                        __builder4.AddContent(49, TranslateTxt("Receive"));
                                    }
                                    ));
                                    __builder3.CloseComponent();
                                }
                                // Delete is styled red and sets Confirm. It is reached for every
                                // document that passes the saved, unapproved and unchanged check
                                // above, whatever its type.
                                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(50);
                                __builder3.AddAttribute(51, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.Red));
                                __builder3.AddAttribute(52, "Confirm", true);
                                __builder3.AddAttribute(53, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Delete));
                                __builder3.AddAttribute(54, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.AddContent(55, TranslateTxt("Delete"));
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                            // CheckShowRecieve, CheckShowReturn and CheckShowReturnReceive are
                            // tested one after another and do not depend on each other, so several
                            // of these navigation buttons can show at once. Unlike Send and
                            // Delete, they are not hidden by pending edits or by approval in this
                            // markup.
                            if (CheckShowRecieve())
                            {
                                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(56);
                                __builder3.AddAttribute(57, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
                                {
                                    // Opens the related page through GoToReferencePage with this
                                    // document's reference number, target 15 and
                                    // Header.ReceivedTransferId, with false as the last argument.
                                    // The Return and Return Receive buttons pass 12 and 16 with a
                                    // default id.
                                    GoToReferencePage(Header.ReferenceNumber, 15, Header.ReceivedTransferId, false);

                                }));
                                __builder3.AddAttribute(58, "IconClass", "fa-solid fa-check");
                                __builder3.AddAttribute(59, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    // The label is plain Receive when ReceivedTransferRef is null
                                    // or empty. Otherwise it joins the translated 'Receive at', '
                                    // : ' and the reference. For example, a reference of R-5 gives
                                    // 'Receive at : R-5' in the current language.
                                    if (string.IsNullOrEmpty(Header.ReceivedTransferRef))
                                    {
                                        __builder4.AddContent(60, TranslateTxt("Receive"));
                                    }
                                    else
                                    {
                                        var displayText = TranslateTxt("Receive at") + " : " + Header.ReceivedTransferRef;
                                        __builder4.AddContent(61, displayText);
                                    }
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                            if (CheckShowReturn())
                            {
                                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(62);
                                __builder3.AddAttribute(63, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
                                {
                                    // Return navigates with target 12 and the default value for
                                    // the id argument, so no related record id is handed over.
                                    GoToReferencePage(Header.ReferenceNumber, 12, default, false);

                                }));
                                __builder3.AddAttribute(64, "IconClass", "fa-solid fa-check");
                                __builder3.AddAttribute(65, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.AddContent(66, TranslateTxt("Return"));
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                            if (CheckShowReturnReceive())
                            {
                                __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(67);
                                __builder3.AddAttribute(68, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () =>
                                {
                                    // Return Receive navigates with target 16 and, like Return, a
                                    // default id.
                                    GoToReferencePage(Header.ReferenceNumber, 16, default, false);

                                }));
                                __builder3.AddAttribute(69, "IconClass", "fa-solid fa-check");
                                __builder3.AddAttribute(70, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                    __builder4.AddContent(71, TranslateTxt("Return Receive"));
                                }
                                ));
                                __builder3.CloseComponent();
                            }
                        }
                        // Print sits outside the CallerId and approval checks, so every saved
                        // document gets it. Its URL uses POId while the audit and export URLs use
                        // Header.Id. These are separate members.
                        if (!isNew)
                        {
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.PrintReport>(72);
                            __builder3.AddAttribute(73, "URL", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>($"api/Grn/Header/{POId}"));
                            __builder3.AddAttribute(74, "ReportId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(DocumentTypeId));
                            __builder3.CloseComponent();
                        }
                    }
                    ));
                    __builder2.AddAttribute(75, "HeaderLeft", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // A saved document shows its reference number next to a TransactionHistory
                        // control. That control loads audit entries through a route built from
                        // Header.Id. A new document shows the translated word Draft instead.
                        if (!isNew)
                        {
                            __builder3.AddContent(76, Header.ReferenceNumber);
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.AccountingPages.Components.TransactionHistory>(77);
                            __builder3.AddAttribute(78, "Route", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>($"api/Grn/getStockHeaderAudits?stockHeaderId={Header.Id}"));
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            __builder3.OpenElement(79, "span");
                            __builder3.AddContent(80, TranslateTxt("Draft"));
                            __builder3.CloseElement();
                        }
                    }
                    ));
                    __builder2.AddAttribute(81, "HeaderRight", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // For a new document in edit mode, every type except 11 gets a retrieve
                        // box here. A new type-11 document falls through to the else-if, so it
                        // shows only a read-only reference, and only when DocumentRefNumber is
                        // set.
                        if (isNew && IsEditing && Header.DocumentTypeId != 11)
                        {
                            __builder3.OpenElement(82, "div");
                            __builder3.AddAttribute(83, "class", "retreive-div");
                            __builder3.OpenElement(84, "span");
                            __builder3.AddContent(85, TranslateTxt("Retrieve from reference"));
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(86, "\n                        ");
                            __builder3.OpenElement(87, "span");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(88);
                            __builder3.AddAttribute(89, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(RetrieveReferenceNumber));
                            __builder3.AddAttribute(90, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => RetrieveReferenceNumber = __value, RetrieveReferenceNumber))));
                            __builder3.AddAttribute(91, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => RetrieveReferenceNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(92, "\n                        ");
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(93);
                            __builder3.AddAttribute(94, "CssClass", "fa fa-download");
                            // A lambda is used so that RetrieveData receives the current
                            // RetrieveReferenceNumber at click time rather than the value when the
                            // fragment was built.
                            __builder3.AddAttribute(95, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => RetrieveData(RetrieveReferenceNumber)));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(96, "\n                        ");
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.TransactionListBrowse>(97);
                            // The method group receives the reference number chosen in the browse
                            // list directly, bypassing the text box.
                            __builder3.AddAttribute(98, "ReferenceNumberChoosen", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, RetrieveData));
                            __builder3.AddAttribute(99, "DocumentTypeId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(Header.DocumentTypeId));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                        }
                        else if (Header.DocumentRefNumber != null)
                        {
                            __builder3.OpenElement(100, "div");
                            __builder3.AddAttribute(101, "class", "retreive-div");
                            __builder3.OpenElement(102, "span");
                            __builder3.AddContent(103, TranslateTxt("Document Reference Number"));
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(104, "\n                        ");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(105);
                            __builder3.AddAttribute(106, "Width", "fit-content");
                            __builder3.AddAttribute(107, "Enabled", false);
                            __builder3.AddAttribute(108, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Header.DocumentRefNumber));
                            __builder3.AddAttribute(109, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.DocumentRefNumber = __value, Header.DocumentRefNumber))));
                            __builder3.AddAttribute(110, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Header.DocumentRefNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                        }
                        // Saved documents get an InventoryStatus badge driven by
                        // Header.DocumentStatusId; new documents have no status to show.
                        if (!isNew)
                        {
                            __builder3.OpenElement(111, "div");
                            __builder3.AddAttribute(112, "class", "users-manage");
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.InventoryStatus>(113);
                            __builder3.AddAttribute(114, "StatusId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(Header.DocumentStatusId));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                        }
                    }
                    ));
                    // Lays out the four header fields as GridItems: From, To, Date, and a
                    // Description that spans the full row.
                    __builder2.AddAttribute(115, "HeaderInfo", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.Cards.GridItem>(116);
                        __builder3.AddAttribute(117, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("From")));
                        __builder3.AddAttribute(118, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Int16, global::EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(119);
                            // From can be changed only on unapproved documents of Header type 11,
                            // new or not. The To list, by contrast, is enabled only while a new
                            // document is being edited.
                            __builder4.AddAttribute(120, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsApproved && Header.DocumentTypeId == 11));
                            __builder4.AddAttribute(121, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(UserLocations));
                            __builder4.AddAttribute(122, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int16>(Header.SourceId));
                            // Value is bound one way only. The chosen id reaches the page solely
                            // through DocumentLocationChange, so Header.SourceId changes only if
                            // that handler stores it. The DropDownListEvents ValueChange below
                            // also calls changesInSourceLocation on the same change.
                            __builder4.AddAttribute(123, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int16>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int16>(this, DocumentLocationChange)));
                            // Hides the location currently chosen as destination, so source and
                            // destination cannot be the same. For example, with DestinationId 4
                            // the From list leaves out LocationId 4. The To list applies the
                            // mirror filter on Id against SourceId.
                            __builder4.AddAttribute(124, "Query", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Data.Query>(new Syncfusion.Blazor.Data.Query().Where("LocationId", "notequal", Header.DestinationId, false)));
                            __builder4.AddAttribute(125, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Int16, global::EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(126);
                                __builder5.AddAttribute(127, "ValueChange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Int16, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(this, changesInSourceLocation));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(128, "\n                            ");
                                __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(129);
                                // The From list draws on UserLocations and stores LocationId. The
                                // To list below draws on AllLocations and stores Id. Both show
                                // LocationName.
                                __builder5.AddAttribute(130, "Text", "LocationName");
                                __builder5.AddAttribute(131, "Value", "LocationId");
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(132, "\n\n            ");
                        __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.Cards.GridItem>(133);
                        __builder3.AddAttribute(134, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("To")));
                        __builder3.AddAttribute(135, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<System.Int16, global::EldeLin.Blazor.Shared.ViewModels.LocationsView>>(136);
                            // The destination can be chosen only while a new document is being
                            // edited; after that it is fixed.
                            __builder4.AddAttribute(137, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(isNew && IsEditing));
                            __builder4.AddAttribute(138, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.LocationsView>>(AllLocations));
                            __builder4.AddAttribute(139, "Query", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Data.Query>(new Syncfusion.Blazor.Data.Query().Where("Id", "notequal", Header.SourceId)));
                            __builder4.AddAttribute(140, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int16>(Header.DestinationId));
                            // To is two-way bound to Header.DestinationId. Its ValueChange event
                            // also calls changesInLocation, so both the binding and that handler
                            // run on each change.
                            __builder4.AddAttribute(141, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int16>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int16>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.DestinationId = __value, Header.DestinationId))));
                            __builder4.AddAttribute(142, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Int16>>)(() => Header.DestinationId));
                            __builder4.AddAttribute(143, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Int16, global::EldeLin.Blazor.Shared.ViewModels.LocationsView>>(144);
                                __builder5.AddAttribute(145, "ValueChange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Int16, EldeLin.Blazor.Shared.ViewModels.LocationsView>>(this, changesInLocation));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(146, "\n                            ");
                                __builder5.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(147);
                                __builder5.AddAttribute(148, "Text", "LocationName");
                                __builder5.AddAttribute(149, "Value", "Id");
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(150, "\n\n                ");
                        __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.Cards.GridItem>(151);
                        __builder3.AddAttribute(152, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Date")));
                        __builder3.AddAttribute(153, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.InvDatePicker<System.DateTime>>(154);
                            // The date stays editable until the document is approved. Max is
                            // today's date, so future dates cannot be chosen.
                            __builder4.AddAttribute(155, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsApproved));
                            __builder4.AddAttribute(156, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(Header.DocumentDate));
                            // As with From, the date is passed in one way and changes reach
                            // Header.DocumentDate only through DocumentDateChange.
                            __builder4.AddAttribute(157, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, DocumentDateChange)));
                            __builder4.AddAttribute(158, "Max", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(DateTime.Today));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(159, "\n\n                ");
                        __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.Cards.GridItem>(160);
                        __builder3.AddAttribute(161, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Description")));
                        __builder3.AddAttribute(162, "SpanAll", true);
                        __builder3.AddAttribute(163, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(164);
                            __builder4.AddAttribute(165, "Multiline", true);
                            __builder4.AddAttribute(166, "ID", "Remarks");
                            // The remarks box two-way binds Header.Remarks and also calls
                            // ChangeInPOTerms on change. It is locked once the document is
                            // approved.
                            __builder4.AddAttribute(167, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, ChangeInPOTerms)));
                            __builder4.AddAttribute(168, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!IsApproved));
                            __builder4.AddAttribute(169, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Header.Remarks));
                            __builder4.AddAttribute(170, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.Remarks = __value, Header.Remarks))));
                            __builder4.AddAttribute(171, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => Header.Remarks));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.AddAttribute(172, "GridDiv", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Popups.SfTooltip>(173);
                        __builder3.AddAttribute(174, "ID", "Tooltip");
                        // The tooltip targets the element whose id is the translated Actions text.
                        // DetailsGrid receives the same translated string through its Actions
                        // attribute, so the two must stay in step. For example, if Actions
                        // translates to Aktionen, the target selector becomes #Aktionen.
                        __builder3.AddAttribute(175, "Target", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("#" + TranslateTxt("Actions")));
                        // The action panel opens on click at the top-left of its target, rather
                        // than on hover.
                        __builder3.AddAttribute(176, "OpensOn", "Click");
                        __builder3.AddAttribute(177, "Position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Popups.Position>(Syncfusion.Blazor.Popups.Position.TopLeft));
                        __builder3.AddAttribute(178, "ContentTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenElement(179, "div");
                            __builder4.OpenElement(180, "div");
                            __builder4.AddAttribute(181, "class", "d-flex flex-row-reverse");
                            __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(182);
                            __builder4.AddAttribute(183, "CssClass", "e-small actionbtnclose");
                            __builder4.AddAttribute(184, "IconClass", "fa-solid fa-times");
                            __builder4.AddAttribute(185, "FontSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(1.5));
                            // The Close button calls CloseActionSplit, which is the only close
                            // control inside the panel markup.
                            __builder4.AddAttribute(186, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, CloseActionSplit));
                            __builder4.AddAttribute(187, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(188, TranslateTxt("Close"));
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            // Counts selected grid rows at render time. This one value drives the
                            // label, whether the export block renders, and whether the delete
                            // button is disabled.
                            int Selected = DetailsGrid.SelectedRecords.Count();
                            __builder4.OpenElement(189, "h4");
                            __builder4.AddAttribute(190, "class", "m-1 p-1");
                            __builder4.AddAttribute(191, "style", "color:black");
                            __builder4.AddContent(192, TranslateTxt("Selected lines:"));
                            __builder4.AddContent(193, " ");
                            __builder4.AddContent(194, Selected);
                            __builder4.CloseElement();
                            // Excel export renders only for saved documents with at least one
                            // selected line. It calls api/Transfer/HeaderExport with Header.Id,
                            // takes its file name from GetFileExportName, and gets the grid
                            // through the GetActiveGrid delegate, so the grid is looked up when
                            // the export needs it.
                            if (!isNew && Selected != 0)
                            {
                                __builder4.OpenElement(195, "div");
                                __builder4.AddAttribute(196, "class", "m-2 row d-flex justify-content-center");
                                __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Components.Utilities.ExcelExport<global::EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(197);
                                __builder4.AddAttribute(198, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>((Selected <= 0)));
                                __builder4.AddAttribute(199, "URL", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>($"api/Transfer/HeaderExport/{Header.Id}"));
                                __builder4.AddAttribute(200, "FileName", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(GetFileExportName()));
                                __builder4.AddAttribute(201, "GetGrid", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Func<Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>>(GetActiveGrid));
                                __builder4.AddAttribute(202, "ObjectPatameter", productExcelParameters);
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                            }
                            __builder4.OpenElement(203, "div");
                            __builder4.AddAttribute(204, "class", "m-2 row d-flex justify-content-center");
                            __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(205);
                            __builder4.AddAttribute(206, "IconClass", "fa-solid fa-trash");
                            __builder4.AddAttribute(207, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.Red));
                            // Delete is disabled while no line is selected. It calls
                            // DeleteSelectedRecords, the same handler the grid's OnDelete uses, so
                            // both paths delete the same way.
                            __builder4.AddAttribute(208, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>((Selected <= 0)));
                            __builder4.AddAttribute(209, "FontSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(1.85));
                            __builder4.AddAttribute(210, "CssClass", "cstsize");
                            __builder4.AddAttribute(211, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, DeleteSelectedRecords));
                            __builder4.AddAttribute(212, "Confirm", true);
                            __builder4.AddAttribute(213, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.AddContent(214, TranslateTxt("Delete"));
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            // Excel import is offered for new documents or documents with status
                            // 1. It also needs a destination that differs from the source and is
                            // non-zero. For example, SourceId 3 with DestinationId 0 hides it, and
                            // DestinationId 5 shows it. Imported lines go to FillList, with
                            // PODictionary passed along.
                            if (isNew || Header.DocumentStatusId == 1)
                            {
                                if (Header.DestinationId != Header.SourceId && Header.DestinationId != 0)
                                {
                                    __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ImportExcel.ImportTransfers>(215);
                                    __builder4.AddAttribute(216, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit));
                                    __builder4.AddAttribute(217, "NewExcelStockDetail", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(this, FillList));
                                    __builder4.AddAttribute(218, "PDictionary", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.Dictionary<System.String, System.String>>(PODictionary));
                                    __builder4.CloseComponent();
                                }
                            }
                            __builder4.CloseElement();
                        }
                        ));
                        // Stores the tooltip instance in ActionTooltip once it has rendered.
                        // Before the first render completes, the field has not been set by this
                        // capture.
                        __builder3.AddComponentReferenceCapture(219, (__value) => {
                            ActionTooltip = (Syncfusion.Blazor.Popups.SfTooltip)__value;
                        }
                        );
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(220, "\n\n\n                ");
                        // The lines grid is typed to TransferDetail and bound to
                        // Header.StockDetails. Edits made in the grid act on the objects in that
                        // list.
                        __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.DetailsGrid<global::EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(221);
                        __builder3.AddAttribute(222, "ScreenCode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ScreenCode));
                        __builder3.AddAttribute(223, "DocumentTypeId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(DocumentTypeId));
                        __builder3.AddAttribute(224, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(Header.StockDetails));
                        __builder3.AddAttribute(225, "Actions", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Actions")));
                        __builder3.AddAttribute(226, "OnDelete", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, DeleteSelectedRecords));
                        __builder3.AddAttribute(227, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridEditSettings>(228);
                            // These are grid-wide switches. Editing is allowed when details are
                            // editable or the document is unapproved, and deleting when details
                            // are editable or AllowDeleting is set. Adding and double-click
                            // editing need EnableDetailsEdit. Each column's own AllowEditing
                            // narrows this further.
                            __builder4.AddAttribute(229, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit || !IsApproved));
                            __builder4.AddAttribute(230, "AllowDeleting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit || AllowDeleting));
                            __builder4.AddAttribute(231, "AllowAdding", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit));
                            __builder4.AddAttribute(232, "AllowEditOnDblClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit));
                            __builder4.AddAttribute(233, "NewRowPosition", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.NewRowPosition>(Syncfusion.Blazor.Grids.NewRowPosition.Bottom));
                            __builder4.AddAttribute(234, "ShowConfirmDialog", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(235, "AllowNextRowEdit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            // Batch mode keeps edits in the grid until they are saved together.
                            // Edits and deletes raise no confirmation dialog, AllowNextRowEdit
                            // lets editing carry on into the next row, and new rows are added at
                            // the bottom.
                            __builder4.AddAttribute(236, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditMode>(Syncfusion.Blazor.Grids.EditMode.Batch));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(237, "\n\n                    ");
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<global::EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(238);
                            // RowDeleted handles batch deletes, ToolbarClickHandler handles
                            // toolbar buttons, and CheckHeaderFields runs before a batch add
                            // through BeforeBatchAddArgs. ClearFiltering runs once the grid has
                            // been created.
                            __builder4.AddAttribute(239, "OnBatchDelete", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.BeforeBatchDeleteArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(this, RowDeleted)));
                            __builder4.AddAttribute(240, "OnToolbarClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Navigations.ClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler)));
                            __builder4.AddAttribute(241, "OnBatchAdd", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.BeforeBatchAddArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.BeforeBatchAddArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(this, CheckHeaderFields)));
                            __builder4.AddAttribute(242, "Created", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Object>(this, ClearFiltering)));
                            __builder4.AddAttribute(243, "ContextMenuItemClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(this, async (Syncfusion.Blazor.Grids.ContextMenuClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail> e) =>
                            {
                                // Forwards context-menu clicks to GridComp, the DetailsGrid
                                // reference captured further down. The menu exists only after the
                                // grid has rendered, and the reference is captured at that point.
                                await GridComp.OnContextMenuClick(e);
                            })));
                            __builder4.AddAttribute(244, "RowSelected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.RowSelectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowSelectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(this, () =>
                            {
                                // Selecting and deselecting a row both call
                                // RefreshAfterRowSelection. The selected-lines count in the action
                                // panel is read from DetailsGrid when that panel renders.
                                RefreshAfterRowSelection();
                            })));
                            __builder4.AddAttribute(245, "RowDeselected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.RowDeselectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDeselectEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>>(this, () =>
                            {
                                RefreshAfterRowSelection();
                            })));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(246, "\n\n\n                    ");
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(247);
                            __builder4.AddAttribute(248, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(249);
                                __builder5.AddAttribute(250, "ShowInColumnChooser", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                // Rows are identified by the hidden TempKey primary-key column,
                                // not by Id. The line-number template also looks rows up by
                                // TempKey. Id is kept hidden and read-only, and both columns stay
                                // out of the column chooser.
                                __builder5.AddAttribute(251, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("TempKey"));
                                __builder5.AddAttribute(252, "IsPrimaryKey", true);
                                __builder5.AddAttribute(253, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(254, "\n                         ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(255);
                                __builder5.AddAttribute(256, "ShowInColumnChooser", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(257, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Id"));
                                __builder5.AddAttribute(258, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(259, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(260, "\n\n\n                         ");
                                __builder5.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(261);
                                // An unbound checkbox column lets users select rows. Those
                                // selections feed the panel count and the delete-selected action.
                                __builder5.AddAttribute(262, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ColumnType>(Syncfusion.Blazor.Grids.ColumnType.CheckBox));
                                __builder5.AddAttribute(263, "Width", "50");
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(264, "\n                         \n                         ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(265);
                                __builder5.AddAttribute(266, "HeaderText", "#");
                                __builder5.AddAttribute(267, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("LineNumber"));
                                __builder5.AddAttribute(268, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Left));
                                __builder5.AddAttribute(269, "AutoFit", true);
                                __builder5.AddAttribute(270, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(271, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("55"));
                                __builder5.AddAttribute(272, "MinWidth", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("55"));
                                // Every data column below wires Onkeydown in the same way: the
                                // keyboard event and the row's TransferDetail, cast from the
                                // column context, go to OnKeyDown.
                                __builder5.AddAttribute(273, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(274, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    // If the context is not a TransferDetail, a new empty one is
                                    // used, so the template still renders a cell.
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    // Computes the row's line number from its TempKey with
                                    // GetRowCounterPaging, reads the task's Result, and writes the
                                    // value into LineNumber during rendering. The span then shows
                                    // that number, so LineNumber on the detail changes each time
                                    // this cell renders.
                                    var count = GetRowCounterPaging(PODetail.TempKey);
                                    PODetail.LineNumber = count.Result;

                                    // The inactive-product warning shows only when
                                    // Products.Disabled is true. A missing Products object yields
                                    // false, which hides it.
                                    var disabled = PODetail?.Products?.Disabled ?? false;
                                    __builder6.OpenElement(275, "span");
                                    __builder6.AddContent(276, PODetail.LineNumber);
                                    __builder6.CloseElement();
                                    __builder6.AddMarkupContent(277, "\n\n                                ");
                                    __builder6.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.WarningToolTip>(278);
                                    __builder6.AddAttribute(279, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(disabled));
                                    __builder6.AddAttribute(280, "ToolTip", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("This product is inactive")));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(281, "\n\n\n                        \n                        ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(282);
                                __builder5.AddAttribute(283, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Product Code")));
                                __builder5.AddAttribute(284, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ProductCode"));
                                // Product code, product name and packing can be edited only while
                                // details are editable and the lines were not retrieved. Qty,
                                // further down, uses the opposite rule for retrieved lines.
                                __builder5.AddAttribute(285, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsRetrieved));
                                __builder5.AddAttribute(286, "AutoFit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder5.AddAttribute(287, "MinWidth", "150");
                                __builder5.AddAttribute(288, "AllowSorting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(289, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(290, "EditTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    // GetElementId builds a per-row element id. It is used both as
                                    // the text box ID and as the argument to FocusTextBox when the
                                    // box gains focus, so each row focuses its own input.
                                    var elementID = PODetail.GetElementId("ProductCode");
                                    __builder6.OpenElement(291, "div");
                                    __builder6.AddAttribute(292, "class", "d-inline-flex");
                                    __builder6.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(293);
                                    __builder6.AddAttribute(294, "ID", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(elementID));
                                    __builder6.AddAttribute(295, "OnFocus", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.FocusEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, () => FocusTextBox(elementID))));
                                    __builder6.AddAttribute(296, "Enabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                    __builder6.AddAttribute(297, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, async () =>
                                    {
                                        // On change, the code is trimmed and the page is marked as
                                        // changed, then AutoFill fills in the row from the code.
                                        // Trimming first means a code pasted with spaces is looked
                                        // up without them.
                                        PODetail.ProductCode = PODetail.ProductCode.Trim();
                                        IsChangesHappend = true;
                                        await AutoFill(PODetail);
                                    })));
                                    __builder6.AddAttribute(298, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(PODetail.ProductCode));
                                    __builder6.AddAttribute(299, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductCode = __value, PODetail.ProductCode))));
                                    __builder6.AddAttribute(300, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => PODetail.ProductCode));
                                    __builder6.CloseComponent();
                                    __builder6.CloseElement();
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(301, "\n\n\n                        \n                        ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(302);
                                __builder5.AddAttribute(303, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Product Name")));
                                __builder5.AddAttribute(304, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ProductName"));
                                __builder5.AddAttribute(305, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsRetrieved));
                                __builder5.AddAttribute(306, "AutoFit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder5.AddAttribute(307, "MinWidth", "200");
                                __builder5.AddAttribute(308, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(309, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    __builder6.OpenElement(310, "span");
                                    __builder6.AddAttribute(311, "title", PODetail.ProductName);
                                    __builder6.AddContent(312, PODetail.ProductName);
                                    __builder6.CloseElement();
                                }
                                ));
                                __builder5.AddAttribute(313, "EditTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    __builder6.OpenElement(314, "div");
                                    __builder6.AddAttribute(315, "class", "disc_div");
                                    __builder6.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox>(316);
                                    __builder6.AddAttribute(317, "OnProductSelect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList>(this, async (EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductComboBox.ProductComboBoxList e) =>
                                    {
                                        // The selected product's Sku and Id go to NameChosen with
                                        // this row. The null-conditional reads pass nulls when the
                                        // selection is empty.
                                        await NameChosen(e?.Sku, e?.Id, PODetail);
                                    })));
                                    __builder6.AddAttribute(318, "ProductId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(PODetail.ProductId));
                                    // ProductId is two-way bound, so the combo box's chosen id is
                                    // written straight onto the row as well as going to
                                    // NameChosen.
                                    __builder6.AddAttribute(319, "ProductIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductId = __value, PODetail.ProductId))));
                                    __builder6.CloseComponent();
                                    __builder6.AddMarkupContent(320, "\n\n                                        ");
                                    __builder6.OpenComponent<global::EldeLin.Blazor.Shared.Components.inputs.MdButton>(321);
                                    // TabIndex -1 keeps the small search button out of the tab
                                    // order, so tabbing through a row skips it. Clicking it calls
                                    // ShowProductSearchModel for this row.
                                    __builder6.AddAttribute(322, "TabIndex", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(-1));
                                    __builder6.AddAttribute(323, "Width", "25px");
                                    __builder6.AddAttribute(324, "Height", "25px");
                                    __builder6.AddAttribute(325, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => ShowProductSearchModel(PODetail))));
                                    __builder6.AddAttribute(326, "IconClass", "fa-solid fa-magnifying-glass");
                                    __builder6.CloseComponent();
                                    __builder6.CloseElement();
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(327, "\n\n                        \n\n                        ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(328);
                                __builder5.AddAttribute(329, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Category")));
                                __builder5.AddAttribute(330, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("CategoryName"));
                                // Category is read-only and hidden at first, but listed in the
                                // column chooser so users can show it. CategoryColumn renders it
                                // from the whole detail object.
                                __builder5.AddAttribute(331, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(332, "ShowInColumnChooser", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder5.AddAttribute(333, "AutoFit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder5.AddAttribute(334, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(335, "MinWidth", "200");
                                __builder5.AddAttribute(336, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(337, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    __builder6.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.CategoryColumn>(338);
                                    __builder6.AddAttribute(339, "Context", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(PODetail));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(340, "\n\n\n                        \n                        ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(341);
                                __builder5.AddAttribute(342, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Packing")));
                                __builder5.AddAttribute(343, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("UnitOfMeasuresId"));
                                __builder5.AddAttribute(344, "AutoFit", true);
                                __builder5.AddAttribute(345, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit && !IsRetrieved));
                                __builder5.AddAttribute(346, "Index", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(4));
                                __builder5.AddAttribute(347, "AllowSorting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                // Packing and Book Qty share ColumnWidth for both width and
                                // minimum width, so changing that one value resizes both columns.
                                __builder5.AddAttribute(348, "MinWidth", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ColumnWidth));
                                __builder5.AddAttribute(349, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ColumnWidth));
                                __builder5.AddAttribute(350, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(351, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail;
                                    // The unit control renders only after the row has a Products
                                    // entry. Rows without one show an empty Packing cell in both
                                    // display and edit mode.
                                    if (PODetail.Products != null)
                                    {
                                        __builder6.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(352);
                                        __builder6.AddAttribute(353, "ProductPO", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductPO>(PODetail.Products));
                                        // OnlyText is set in the display template, and the
                                        // OnChoseUnit callback is wired only in the edit template.
                                        __builder6.AddAttribute(354, "OnlyText", true);
                                        __builder6.AddAttribute(355, "ProductUnitId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(PODetail.ProductUnitId));
                                        // ProductUnitId, UnitOfMeasuresId, PackageUnitTypeId and
                                        // PackageUnitRatio are all two-way bound. One unit choice
                                        // can therefore update all four fields on the detail.
                                        __builder6.AddAttribute(356, "ProductUnitIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductUnitId = __value, PODetail.ProductUnitId))));
                                        __builder6.AddAttribute(357, "UoMId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(PODetail.UnitOfMeasuresId));
                                        __builder6.AddAttribute(358, "UoMIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.UnitOfMeasuresId = __value, PODetail.UnitOfMeasuresId))));
                                        __builder6.AddAttribute(359, "TypeId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(PODetail.PackageUnitTypeId));
                                        __builder6.AddAttribute(360, "TypeIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.PackageUnitTypeId = __value, PODetail.PackageUnitTypeId))));
                                        __builder6.AddAttribute(361, "Ratio", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Decimal>(PODetail.PackageUnitRatio));
                                        __builder6.AddAttribute(362, "RatioChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Decimal>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Decimal>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.PackageUnitRatio = __value, PODetail.PackageUnitRatio))));
                                        __builder6.CloseComponent();
                                    }
                                }
                                ));
                                __builder5.AddAttribute(363, "EditTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail;
                                    if (PODetail.Products != null)
                                    {
                                        __builder6.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.ProductUnitChooseComp>(364);
                                        __builder6.AddAttribute(365, "ProductPO", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductPO>(PODetail.Products));
                                        __builder6.AddAttribute(366, "OnChoseUnit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductUnitPO>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductUnitPO>(this, async () =>
                                        {
                                            // After a unit is chosen, the grid's current edit is
                                            // ended first, then IsChangesHappend is set so Save
                                            // and Discard appear.
                                            await DetailsGrid.EndEditAsync();
                                            IsChangesHappend = true;
                                        })));
                                        __builder6.AddAttribute(367, "ProductUnitId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(PODetail.ProductUnitId));
                                        __builder6.AddAttribute(368, "ProductUnitIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ProductUnitId = __value, PODetail.ProductUnitId))));
                                        __builder6.AddAttribute(369, "UoMId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(PODetail.UnitOfMeasuresId));
                                        __builder6.AddAttribute(370, "UoMIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.UnitOfMeasuresId = __value, PODetail.UnitOfMeasuresId))));
                                        __builder6.AddAttribute(371, "TypeId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(PODetail.PackageUnitTypeId));
                                        __builder6.AddAttribute(372, "TypeIdChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Byte>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.PackageUnitTypeId = __value, PODetail.PackageUnitTypeId))));
                                        __builder6.AddAttribute(373, "Ratio", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Decimal>(PODetail.PackageUnitRatio));
                                        __builder6.AddAttribute(374, "RatioChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Decimal>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Decimal>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.PackageUnitRatio = __value, PODetail.PackageUnitRatio))));
                                        __builder6.CloseComponent();
                                    }
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(375, "\n\n\n\n                        \n                        ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(376);
                                __builder5.AddAttribute(377, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Qty")));
                                __builder5.AddAttribute(378, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Qty"));
                                // Qty stays editable for retrieved lines even when
                                // EnableDetailsEdit is false. This lets quantities be adjusted on
                                // lines whose product columns are locked.
                                __builder5.AddAttribute(379, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(IsRetrieved || EnableDetailsEdit));
                                __builder5.AddAttribute(380, "MinWidth", "90");
                                __builder5.AddAttribute(381, "Width", "90");
                                __builder5.AddAttribute(382, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(383, "EditTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    var elementId = PODetail.GetElementId("Qty");
                                    // Builds an MdNumericTextBox<double> through TypeInference.
                                    // The box is enabled only when the row has a product, any
                                    // change marks the page as changed, and Qty is two-way bound
                                    // on the row.
                                    global::__Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.GrnDetails_Transfer.TypeInference.CreateMdNumericTextBox_0(__builder6, 384, 385, elementId, 386, PODetail.HasProduct, 387, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }), 388, PODetail.Qty, 389, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Double>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.Qty = __value, PODetail.Qty)));
                                }
                                ));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(390, "\n\n                        \n                        ");
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(391);
                                __builder5.AddAttribute(392, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Book Qty")));
                                __builder5.AddAttribute(393, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("StockQuantityConverted"));
                                __builder5.AddAttribute(394, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(395, "Index", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
                                __builder5.AddAttribute(396, "MinWidth", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ColumnWidth));
                                __builder5.AddAttribute(397, "Width", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ColumnWidth));
                                __builder5.AddAttribute(398, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(399, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    // Book quantity is formatted with NumberFormatString. A null
                                    // StockQuantityConverted is shown as a formatted 0 rather than
                                    // left blank.
                                    var bookQty = string.Format(NumberFormatString, PODetail.StockQuantityConverted ?? 0);
                                    __builder6.OpenElement(400, "span");
                                    __builder6.AddContent(401, bookQty);
                                    __builder6.CloseElement();
                                }
                                ));
                                __builder5.CloseComponent();
                                // Ordered Qty is added only when the header carries a
                                // DocumentRefNumber, which is the same condition that shows the
                                // read-only reference box in HeaderRight.
                                if (Header.DocumentRefNumber != null)
                                {
                                    __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(402);
                                    __builder5.AddAttribute(403, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Ordered Qty")));
                                    __builder5.AddAttribute(404, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("OrderedQty"));
                                    __builder5.AddAttribute(405, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                    __builder5.AddAttribute(406, "MinWidth", "90");
                                    __builder5.AddAttribute(407, "Width", "90");
                                    __builder5.AddAttribute(408, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                    {
                                        await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                    })));
                                    __builder5.CloseComponent();
                                }
                                // Exact Qty is hidden at first, and its column editing follows
                                // EnableDetailsEdit alone, not IsRetrieved.
                                __builder5.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn>(409);
                                __builder5.AddAttribute(410, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(EnableDetailsEdit));
                                __builder5.AddAttribute(411, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Exact Qty?")));
                                __builder5.AddAttribute(412, "DisplayAsCheckBox", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder5.AddAttribute(413, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Center));
                                __builder5.AddAttribute(414, "AllowSorting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(415, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder5.AddAttribute(416, "MinWidth", "95");
                                __builder5.AddAttribute(417, "Width", "95");
                                __builder5.AddAttribute(418, "Onkeydown", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdGridColumn.EventColumn>(this, async (e) =>
                                {
                                    await OnKeyDown(e.KeyboardEventArgs, (EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail)e.Context);
                                })));
                                __builder5.AddAttribute(419, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    // Both templates build an SfCheckBox<bool> that is disabled
                                    // when lines are retrieved or details cannot be edited.
                                    // Ticking it two-way sets ExactQty and marks the page as
                                    // changed.
                                    global::__Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.GrnDetails_Transfer.TypeInference.CreateSfCheckBox_1(__builder6, 420, 421, IsRetrieved || !EnableDetailsEdit, 422, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }), 423, PODetail.ExactQty, 424, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ExactQty = __value, PODetail.ExactQty)), 425, () => PODetail.ExactQty);
                                }
                                ));
                                __builder5.AddAttribute(426, "EditTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder6) => {
                                    var PODetail = context as EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail ?? new();
                                    // The edit template repeats the display checkbox through
                                    // CreateSfCheckBox_2 with its own sequence numbers, so the
                                    // cell behaves the same in edit mode.
                                    global::__Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.GrnDetails_Transfer.TypeInference.CreateSfCheckBox_2(__builder6, 427, 428, IsRetrieved || !EnableDetailsEdit, 429, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => { IsChangesHappend = true; }), 430, PODetail.ExactQty, 431, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PODetail.ExactQty = __value, PODetail.ExactQty)), 432, () => PODetail.ExactQty);
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.AddComponentReferenceCapture(433, (__value) => {
                            // Stores the DetailsGrid instance in GridComp. The context-menu
                            // handler above calls into this reference.
                            GridComp = (EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.DetailsGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction.TransferDetail>)__value;
                        }
                        );
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.AddAttribute(434, "FooterItems", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenElement(435, "div");
                        // The voucher footer shows only when VoucherRefId is non-zero. It passes
                        // both the id and Header.VoucherRefCode to VoucherDialogComp. Otherwise
                        // the footer is an empty div.
                        if (Header.VoucherRefId != 0)
                        {
                            __builder3.OpenComponent<global::EldeLin.Blazor.Shared.Components.Cards.GridItem>(436);
                            __builder3.AddAttribute(437, "SpanAll", true);
                            __builder3.AddAttribute(438, "Name", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TranslateTxt("Voucher Reference Number")));
                            __builder3.AddAttribute(439, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.VoucherDialogComp>(440);
                                __builder4.AddAttribute(441, "SelectedId", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(Header.VoucherRefId));
                                __builder4.AddAttribute(442, "VoucherRefCode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Header.VoucherRefCode));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(443, "\n\n\n");
            // The three dialogs sit outside Perm, so they render whether or not RenderPage is
            // true. Each is captured into a field after rendering.
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.SearchProductComponent>(444);
            // A product picked in the search dialog is passed to SaveSearchedProduct. SearchModal
            // holds the dialog instance.
            __builder.AddAttribute(445, "OnProductSelected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductForSearch>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ProductForSearch>(this, SaveSearchedProduct)));
            __builder.AddComponentReferenceCapture(446, (__value) => {
                SearchModal = (EldeLin.Blazor.Shared.Inventory_Pages.SearchProductComponent)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(447, "\n");
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.ExpiryProductBarcodeSelect>(448);
            __builder.AddAttribute(449, "BarcodeSelected", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, async (string e) =>
            {
                // A barcode chosen in ExpiryProductBarcodeSelect is passed to NewBarcodeAdded,
                // which is awaited.
                await NewBarcodeAdded(e);
            })));
            __builder.AddComponentReferenceCapture(450, (__value) => {
                this.ExpiryProductBarcodeSelect = (EldeLin.Blazor.Shared.Inventory_Pages.Transactions.ExpiryProductBarcodeSelect)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(451, "\n\n");
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts.CreateProductDialog>(452);
            // The SKU reported by CreateProductDialog after a product is added goes to
            // NewProRefAdded. CreateProductDialogRef holds the dialog instance.
            __builder.AddAttribute(453, "ProductAddedSku", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, NewProRefAdded)));
            __builder.AddComponentReferenceCapture(454, (__value) => {
                CreateProductDialogRef = (EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts.CreateProductDialog)__value;
            }
            );
            __builder.CloseComponent();
        }
        #pragma warning restore 1998

        /// <summary>
        /// The dependency-injection container sets this HttpClient when the component is created.
        /// The null! initializer only quiets the nullable warning.
        /// </summary>
        [Inject]
        HttpClient Http { get; set; } = null!;
    }
}
namespace __Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases.GrnDetails_Transfer
{
    /// <summary>
    /// Opens generic components from method calls so that TValue is inferred from the arguments: a
    /// double Qty yields MdNumericTextBox&lt;double&gt;, and a bool ExactQty yields
    /// SfCheckBox&lt;bool&gt;. Each helper takes the builder, the component's sequence number and
    /// one sequence number per attribute, all supplied by the call sites above.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Sets ID, Enabled, OnChange, Value and ValueChanged on the numeric box. Enabled arrives
        /// as object, so the row's HasProduct value is passed boxed.
        /// </summary>
        public static void CreateMdNumericTextBox_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4)
        {
            __builder.OpenComponent<global::EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<TValue>>(seq);
            __builder.AddAttribute(__seq0, "ID", __arg0);
            __builder.AddAttribute(__seq1, "Enabled", __arg1);
            __builder.AddAttribute(__seq2, "OnChange", __arg2);
            __builder.AddAttribute(__seq3, "Value", __arg3);
            __builder.AddAttribute(__seq4, "ValueChanged", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Disabled and ValueChange arrive as object, and ValueChange carries a boxed
        /// EventCallback&lt;ChangeEventArgs&gt;. Checked, CheckedChanged and CheckedExpression
        /// together form the two-way binding to ExactQty.
        /// </summary>
        public static void CreateSfCheckBox_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4)
        {
            __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TValue>>(seq);
            __builder.AddAttribute(__seq0, "Disabled", __arg0);
            __builder.AddAttribute(__seq1, "ValueChange", __arg1);
            __builder.AddAttribute(__seq2, "Checked", __arg2);
            __builder.AddAttribute(__seq3, "CheckedChanged", __arg3);
            __builder.AddAttribute(__seq4, "CheckedExpression", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Same body as CreateSfCheckBox_1. It is called from the Exact Qty edit template with
        /// sequence numbers 427 to 432, so each template keeps its own numbering.
        /// </summary>
        public static void CreateSfCheckBox_2<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4)
        {
            __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TValue>>(seq);
            __builder.AddAttribute(__seq0, "Disabled", __arg0);
            __builder.AddAttribute(__seq1, "ValueChange", __arg1);
            __builder.AddAttribute(__seq2, "Checked", __arg2);
            __builder.AddAttribute(__seq3, "CheckedChanged", __arg3);
            __builder.AddAttribute(__seq4, "CheckedExpression", __arg4);
            __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
