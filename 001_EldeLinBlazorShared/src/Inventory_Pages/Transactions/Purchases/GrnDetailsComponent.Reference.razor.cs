/*
 * Renders the reference area of the document details form into a Blazor render tree. It offers a
 * lookup for copying from another transaction, a read-only view of an existing reference, or
 * neither. The choice depends on state the component holds: isNew, Header, Perms, CallerId and
 * HeadersUseReference. The markup writes back only RetrieveReferenceNumber, through binding, and
 * ShowReturns, through a button. Retrieval and dialog handling are left to ReRetrieveData,
 * RetrieveButtonClicked and OpenReferencedTransactionDialog, which are only wired up here as
 * callbacks.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Application.Shared.Extensions;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Grids;
using System;
using System.Linq;
using System.Security.Claims;
using Syncfusion.Blazor.Inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using Newtonsoft.Json.Linq;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Sales;
using Blazored.Toast.Configuration;
using Syncfusion.Blazor.Notifications;
using Blazored.Toast.Services;
using ISO3166;
using Newtonsoft.Json;
using EldeLin.Blazor.Shared.Inventory_Pages;
using System.IO;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Services;
using System.Net.Http;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class GrnDetailsComponent : GrnDetailsBase
    {



        /// <summary>
        /// Writes straight into the caller's builder, so everything emitted becomes a child of
        /// whatever element the caller has open; every Open call here is paired with a Close before
        /// the method returns.
        /// </summary>
        private void RenderReferenceArea(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
        {
            // The lookup appears only for an unsaved document with no reference yet, when the
            // permission map has an ADD key and CallerId is not 2. For example, a new document
            // opened with CallerId 2 and no reference matches neither branch and gets no reference
            // block at all.
            if (isNew && Header.DocumentRefNumber.IsNullOrEmpty() && Perms.ContainsKey("ADD") && CallerId != 2)
            {
                // The integers are render-tree sequence numbers that Blazor uses to diff renders,
                // so each must stay fixed and distinct across branches: 123–140 in this branch and
                // 141–155 in the next.
                __builder3.OpenElement(123, "div");
                __builder3.AddAttribute(124, "class", "retreive-div");
                __builder3.OpenElement(125, "span");
                __builder3.AddContent(126, TranslateTxt("Retrieve from reference"));
                __builder3.CloseElement();
                __builder3.AddMarkupContent(127, "\n                        ");
                __builder3.OpenElement(128, "span");
                __builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(129);
                // Value, ValueChanged and ValueExpression together make a two-way binding, so each
                // committed edit is stored in RetrieveReferenceNumber and re-rendered from there.
                __builder3.AddAttribute(130, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(RetrieveReferenceNumber));
                __builder3.AddAttribute(131, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => RetrieveReferenceNumber = __value, RetrieveReferenceNumber))));
                __builder3.AddAttribute(132, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => RetrieveReferenceNumber));
                __builder3.CloseComponent();
                __builder3.CloseElement();
                __builder3.AddMarkupContent(133, "\n                        ");
                // The browse picker gets the header's document type id and hands a chosen
                // reference number back through ReRetrieveData.
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.TransactionListBrowse>(134);
                __builder3.AddAttribute(135, "ReferenceNumberChoosen", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, ReRetrieveData)));
                __builder3.AddAttribute(136, "DocumentTypeId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(Header.DocumentTypeId));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(137, "\n                        ");
                // The download button is a second route to retrieval, separate from the picker,
                // and runs RetrieveButtonClicked without passing any argument.
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(138);
                __builder3.AddAttribute(139, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                                RetrieveButtonClicked
                )));
                __builder3.AddAttribute(140, "IconClass", "fa fa-download");
                __builder3.CloseComponent();
                __builder3.CloseElement();
            }
            else if (!Header.DocumentRefNumber.IsNullOrEmpty())
            {
                // Any document that already carries a reference, whether new or saved, lands here,
                // so the lookup and the read-only view never show together.
                __builder3.OpenElement(141, "div");
                __builder3.AddAttribute(142, "class", "retreive-div");
                __builder3.OpenElement(143, "span");
                __builder3.AddContent(144, TranslateTxt("Document Reference Number"));
                __builder3.CloseElement();
                __builder3.AddMarkupContent(145, "\n                        ");
                __builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(146);
                __builder3.AddAttribute(147, "Width", "fit-content");
                // Disabling the box keeps the reference read-only on screen, even though the
                // ValueChanged binding below still points back at Header.DocumentRefNumber.
                __builder3.AddAttribute(148, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                __builder3.AddAttribute(149, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Header.DocumentRefNumber));
                __builder3.AddAttribute(150, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Header.DocumentRefNumber = __value, Header.DocumentRefNumber))));
                __builder3.AddAttribute(151, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Header.DocumentRefNumber));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(152, "\n                        ");
                // The eye button opens the referenced transaction through
                // OpenReferencedTransactionDialog and passes no argument itself.
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(153);
                __builder3.AddAttribute(154, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                          OpenReferencedTransactionDialog
                )));
                __builder3.AddAttribute(155, "IconClass", "fa-regular fa-eye");
                __builder3.CloseComponent();
                __builder3.CloseElement();
            }
            // This check is independent of the branches above. Whenever HeadersUseReference is
            // non-empty, a Returns button is added, and clicking it only sets ShowReturns to true.
            if (!HeadersUseReference.IsNullOrEmpty())
            {
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(156);
                __builder3.AddAttribute(157, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
                                                  () => ShowReturns = true
                )));
                // The button label is a child fragment so that the translated text is rendered
                // inside MdButton rather than passed as an attribute.
                __builder3.AddAttribute(158, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddContent(159, TranslateTxt("Returns"));
                }
                ));
                __builder3.CloseComponent();
            }
            // Saved documents also get a status badge driven by Header.DocumentStatusId. New
            // documents skip it, having no stored status to show.
            if (!isNew)
            {
                __builder3.OpenElement(160, "div");
                __builder3.AddAttribute(161, "class", "users-manage");
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.InventoryStatus>(162);
                __builder3.AddAttribute(163, "StatusId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Byte>(Header.DocumentStatusId));
                __builder3.CloseComponent();
                __builder3.CloseElement();
            }
        }
    }
}
