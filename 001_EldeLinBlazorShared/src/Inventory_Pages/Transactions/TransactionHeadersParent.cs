/*
 * Renders a transaction-header list page inside InventoryLayout, drawing everything except a
 * trailing style block only when the inherited Render flag is true. A PageTemplate receives four
 * fragments: a top-left toolbar with permission-gated Add and Quick Transfer buttons, a centered
 * title looked up from DocumentsTypes by DocumentTypeId, a top-right search bar with an optional
 * print control, and a body produced by GridDiv(Perms). State such as Perms, CallerId, IsCustomer,
 * StockDictionary and the handlers AddNewHeader and OnSearch comes from the base component, so
 * this class only wires them into markup.
 */
using System.Linq;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
    [Microsoft.AspNetCore.Components.Layout(typeof(InventoryLayout))]
    public class TransactionHeadersParent : EldeLin.Blazor.Shared.Inventory_Pages.Transactions.TransactionHeadersParentComponentBase
    {
        /// <summary>
        /// The integer first argument of each builder call is a fixed sequence number the renderer
        /// uses to diff one render against the next; numbers must stay unique and follow source
        /// order, so new markup needs new numbers rather than reused ones.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // When Render is false the whole PageTemplate is skipped, but the style block at the
            // end is still emitted.
            if (Render)
            {
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.PageTemplate>(0);
                __builder.AddAttribute(1, "TopLeft", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenElement(2, "div");
                    __builder2.AddAttribute(3, "class", "d-flex gap-2 align-items-center");

                    // Add New appears only when Perms has an ADD key and CallerId is neither 3 nor
                    // 4; for example, CallerId 3 hides the button even when ADD is present.
                    if (Perms.ContainsKey("ADD") && CallerId != 3 && CallerId != 4)
                    {
                        __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(4);
                        __builder2.AddAttribute(5, "CssClass", "add-button");
                        __builder2.AddAttribute(6, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddNewHeader)));
                        __builder2.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddMarkupContent(8, "<i class=\"fa-solid fa-plus\"></i>    ");
                            __builder3.AddContent(9, StockDictionary["Add New"]);
                            }
                        ));
                        __builder2.CloseComponent();
                    }

                    if ((AllowQuickTransfer))
                    {
                        __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(10);
                        __builder2.AddAttribute(11, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.White));
                        // Clicking leaves this page for the QuickTransfer route with
                        // OpenOnNew=true in the query string instead of acting on the current
                        // list.
                        __builder2.AddAttribute(12, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => { NavigationManager.NavigateTo("/QuickTransfer?OpenOnNew=true");; })));
                        __builder2.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            // This label goes through TranslateTxt, while the Add New label and
                            // search placeholders are read from StockDictionary.
                            __builder3.AddContent(14, TranslateTxt("Quick Transfer"));
                            }
                        ));
                        __builder2.CloseComponent();

                    }
                    __builder2.CloseElement();
                }
                ));
                __builder.AddAttribute(15, "TopCenter", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(16);
                    __builder2.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // FirstOrDefault with the null-conditional leaves the title empty when no
                        // entry in DocumentsTypes has an Id equal to DocumentTypeId, instead of
                        // throwing.
                        __builder3.AddContent(18, DocumentsTypes.FirstOrDefault(x => x.Id == DocumentTypeId)?.DocumentName);
                        }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.AddAttribute(19, "TopRight", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenElement(20, "div");
                    __builder2.AddAttribute(21, "style", "display:flex; gap:1rem;");
                     // IsCustomer picks which placeholder key is looked up, so the hint names
                     // either Customer or Supplier as the searchable party.
                     string placeHolder = (IsCustomer ? StockDictionary["Search by: Ref#, Customer, Location."] : StockDictionary["Search by: Ref#, Supplier, Location."]);
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.SearchBar2>(22);
                    __builder2.AddAttribute(23, "PlaceHolder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(placeHolder));
                    // Each change of the search text is handed as a string to the base class's
                    // OnSearch.
                    __builder2.AddAttribute(24, "OnChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, OnSearch)));
                    __builder2.CloseComponent();
                    // The print control is added only when DocumentTypeId is 11; other document
                    // types get the search bar alone.
                    if (DocumentTypeId == 11)
                    {
                        __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.PrintReportList<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.TransactionHeaderParentView>>(25);
                        __builder2.AddAttribute(26, "URL", "api/Grn/ListDocumentHeaders");
                        // GetGrid receives a lambda, so GrnGrid is read whenever the print control
                        // calls it rather than when this fragment renders, which lets it see a
                        // grid reference assigned after the first render.
                        __builder2.AddAttribute(27, "GetGrid", () => GrnGrid);
                        // Inside this branch DocumentTypeId is always 11, so the byte cast yields
                        // DocTypeId = 11 in the object passed alongside the
                        // api/Grn/ListDocumentHeaders URL.
                        __builder2.AddAttribute(28, "ObjectPatameter", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(new { DocTypeId = (byte)DocumentTypeId }));
                        __builder2.CloseComponent();
                    }
                    __builder2.CloseElement();
                }
                ));
                __builder.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    // The body is whatever GridDiv builds from the current Perms, so the grid is
                    // rebuilt from permissions on each render.
                    __builder2.AddContent(30, GridDiv(Perms));
                }
                ));
                __builder.CloseComponent();
            }
            // Because this block sits outside the Render check, its rules, including hiding Delete
            // buttons inside rows marked e-removeDeletecommand, are emitted on every render.
            __builder.AddMarkupContent(31, "<style>\r\n\t.search-bar {\r\n\t\twidth: 23rem;\r\n\t}\r\n\r\n\t.e-input-group, .e-input-group.e-control-wrapper {\r\n\t\tposition: relative;\r\n\t\theight: 32px;\r\n\t\tmargin-left: auto;\r\n\t\tmargin-right: 0;\r\n\t\tborder-color: #BCE0FD;\r\n\t}\r\n\r\n\t\t.e-input-group:not(.e-success):not(.e-warning):not(.e-error), .e-input-group.e-control-wrapper:not(.e-success):not(.e-warning):not(.e-error) {\r\n\t\t\tborder-color: #BCE0FD;\r\n\t\t}\r\n\r\n\r\n\t.e-toast-content {\r\n\t\tbackground-color: #aa46466e;\r\n\t}\r\n\r\n\t.add-button {\r\n\t\tbackground-color: #2699FB;\r\n\t\tcolor: white;\r\n\t\twidth: 9rem;\r\n\t\tborder: none;\r\n\t\tfont-size: 1.2rem;\r\n\t\tpadding: 0.8rem 0.8rem;\r\n\t\tbox-shadow: 0px 3px 6px #00000029;\r\n\t\tborder-radius: 0.6rem;\r\n\t\tfont-weight: bold;\r\n\t}\r\n\r\n\t\t.add-button:hover {\r\n\t\t\tbackground-color: #007FEB;\r\n\t\t}\r\n\r\n\t.e-removeDeletecommand .e-unboundcell .e-unboundcelldiv button.e-Deletebutton {\r\n\t\tdisplay: none;\r\n\t}\r\n\r\n</style>");
        }

        /// <summary>
        /// Filled in by the framework's dependency injection and used by the Quick Transfer click
        /// handler to change route.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private System.Net.Http.HttpClient Http { get; set; }
    }
}
