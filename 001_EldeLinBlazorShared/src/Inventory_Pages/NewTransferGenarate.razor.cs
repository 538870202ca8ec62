/*
 * Renders a page at /NewAddNew where a user starts an inventory transfer in one of two ways: along
 * a custom route, or from an existing delivery order reference. OnInitializedAsync loads policies,
 * routes, route stops, the user's locations and a dictionary of display texts. From these it sets
 * the first source list, destination, mode and button state; until the dictionary arrives, only
 * the style block is rendered. In route mode, RouteSelected rebuilds the sources, LocationSelected
 * narrows the destinations and ShowAddButton enables creation, after which CreateNewTransfer
 * passes an unsaved header to the parent. In delivery-order mode, CreateNewTransferFromDO copies
 * the order's lines with current stock figures, saves the transfer and navigates to it.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    /// <summary>
    /// Routable component whose UI state lives in the public fields and properties below; render
    /// and the event handlers read and write that same state, and Blazor re-renders after each
    /// bound change or handler call.
    /// </summary>
    [Route("/NewAddNew")]
    public class NewAddNewTransfer : ComponentBase
    {
        /// <summary>
        /// Builds the markup by hand. The first argument of each builder call is a fixed sequence
        /// number that Blazor uses to diff renders, so each call site must keep its own constant
        /// number even inside branches.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // INTDictionary is null until OnInitializedAsync has awaited GetDictionary, so the
            // first render before loading finishes shows nothing but the style block below.
            if (INTDictionary != null)
            {
                __builder.OpenElement(0, "div");
                // Every visible text is looked up by its English key in INTDictionary; a key
                // missing from the returned dictionary makes the indexer throw during render.
                __builder.AddContent(1, INTDictionary["Create a new Transfer"]);
                __builder.CloseElement();

                __builder.OpenElement(2, "table");

                __builder.OpenElement(3, "tr");


                __builder.OpenElement(4, "td");


                __builder.OpenElement(5, "span");

                __builder.AddAttribute(6, "class", "spanlable");
                __builder.AddContent(7, INTDictionary["Transfer Method:"]);

                __builder.CloseElement();




                __builder.CloseElement();

                // The custom-route radio button only appears when the policy read into
                // usecustomroute allows it; otherwise only the delivery-order option is offered
                // and OnInitializedAsync has already selected it.
                if (usecustomroute)
                {
                    __builder.OpenElement(8, "td");


                    // Both radio buttons share the group name SearchType and write their value
                    // into the SearchType property, which picks the panel in the switch below;
                    // SearchType starts at 0, so neither panel shows until a choice is made or
                    // initialisation sets 2.
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<int>>(9);
                    __builder.AddAttribute(10, "Name", "SearchType");
                    __builder.AddAttribute(11, "Value", "1");
                    __builder.AddAttribute(12, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(INTDictionary["Using Custom Route"]));
                    __builder.AddAttribute(13, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(SearchType));
                    __builder.AddAttribute(14, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => SearchType = __value, SearchType))));
                    __builder.AddAttribute(15, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<int>>>(() => SearchType));
                    __builder.CloseComponent();

                    __builder.CloseElement();

                }

                __builder.CloseElement();


                __builder.AddMarkupContent(16, "\n        ");

                __builder.OpenElement(17, "tr");

                __builder.AddMarkupContent(18, "<td></td>\n            ");


                __builder.OpenElement(19, "td");


                // Delivery-order option; choosing it sets SearchType to 2 and switches the lower
                // panel to the reference-number form.
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<int>>(20);
                __builder.AddAttribute(21, "Name", "SearchType");
                __builder.AddAttribute(22, "Value", "2");
                __builder.AddAttribute(23, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(INTDictionary["From Delivery Order"]));
                __builder.AddAttribute(24, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(SearchType));
                __builder.AddAttribute(25, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => SearchType = __value, SearchType))));
                __builder.AddAttribute(26, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<int>>>(() => SearchType));
                __builder.CloseComponent();

                __builder.CloseElement();

                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(27, "\n    ");


                // Container for the mode-specific panel; with SearchType 0 the switch matches no
                // case and the div stays empty.
                __builder.OpenElement(28, "div");


                // Case 1 shows the route, source and destination pickers with the create button;
                // case 2 shows the delivery order reference box with its own button.
                switch (SearchType)
                {
                    case 1:

                        __builder.AddMarkupContent(29, "<br>\n                <br>\n                ");


                        __builder.OpenElement(30, "span");

                        __builder.AddAttribute(31, "class", "spanlable");
                        __builder.AddContent(32, INTDictionary["Custom Route:"]);

                        __builder.CloseElement();


                        __builder.AddMarkupContent(33, "\n                ");

                        __builder.OpenElement(34, "div");

                        // Route picker bound two-way to customroute, showing RouteName and storing
                        // the route Id; the list comes from routes loaded with
                        // GetAllCustomRoutes(1).
                        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte, CustomRouteViewModel>>(35);
                        __builder.AddAttribute(36, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<CustomRouteViewModel>>(CustomRoutes));
                        __builder.AddAttribute(37, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<byte>(customroute));
                        __builder.AddAttribute(38, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<byte>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<byte>(this, __value => customroute = __value, customroute))));
                        __builder.AddAttribute(39, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<byte>>>(() => customroute));
                        // The inner events component calls RouteSelected on each value change,
                        // after the binding has already written the new id into customroute, so
                        // RouteSelected filters stops by the new route.
                        __builder.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                        {
                            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.CustomRouteViewModel>>(41);
                            __builder2.AddAttribute(42, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.CustomRouteViewModel>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.CustomRouteViewModel>>(this, RouteSelected)));
                            __builder2.CloseComponent();

                            __builder2.AddMarkupContent(43, "\n                        ");
                            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(44);
                            __builder2.AddAttribute(45, "Text", "RouteName");
                            __builder2.AddAttribute(46, "Value", "Id");
                            __builder2.CloseComponent();
                        }));
                        __builder.CloseComponent();


                        __builder.CloseElement();


                        __builder.AddMarkupContent(47, "\n                <br>\n                <br>");

                        __builder.OpenElement(48, "div");
                        // Source picker over FirstLocations, bound to FirstLocation; changing it
                        // runs LocationSelected, which rebuilds the destination list from the
                        // chosen stop onward.
                        if (ShowLocations)
                        {


                            __builder.OpenElement(49, "span");

                            __builder.AddAttribute(50, "class", "spanlable");
                            __builder.AddContent(51, INTDictionary["Source:"]);

                            __builder.CloseElement();


                            __builder.AddMarkupContent(52, "\n                        ");

                            __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<short, UserLocationAccessView>>(53);
                            __builder.AddAttribute(54, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<UserLocationAccessView>>(FirstLocations));
                            __builder.AddAttribute(55, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<short>(FirstLocation));
                            __builder.AddAttribute(56, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<short>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<short>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<short>(this, __value => FirstLocation = __value, FirstLocation))));
                            __builder.AddAttribute(57, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<short>>>(() => FirstLocation));
                            __builder.AddAttribute(58, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                            {
                                __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(59);
                                __builder2.AddAttribute(60, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(this, LocationSelected)));
                                __builder2.CloseComponent();

                                __builder2.AddMarkupContent(61, "\n                            ");
                                __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(62);
                                __builder2.AddAttribute(63, "Text", "LocationName");
                                __builder2.AddAttribute(64, "Value", "LocationId");
                                __builder2.CloseComponent();

                            }));
                            __builder.CloseComponent();

                        }


                        __builder.AddMarkupContent(65, "<br>\n                    <br>");

                        // The inner if is the body of this if, so the destination picker shows
                        // only when destinations exist and the policy in fullroute is false; with
                        // fullroute true the route's last stop set in initialisation is used
                        // without asking.
                        if (ShowLastLocations && EndLocations != null)

                            if (fullroute == false)
                            {


                                __builder.OpenElement(66, "span");

                                __builder.AddAttribute(67, "class", "spanlable");
                                __builder.AddContent(68, INTDictionary["Final Destination:"]);

                                __builder.CloseElement();


                                __builder.AddMarkupContent(69, "\n                        <br>\n                        ");

                                __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<short, UserLocationAccessView>>(70);
                                __builder.AddAttribute(71, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<UserLocationAccessView>>(EndLocations));
                                __builder.AddAttribute(72, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<short>(EndLocation));
                                __builder.AddAttribute(73, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<short>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<short>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<short>(this, __value => EndLocation = __value, EndLocation))));
                                __builder.AddAttribute(74, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<short>>>(() => EndLocation));
                                __builder.AddAttribute(75, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                                {
                                    __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(76);
                                    // Choosing a destination only enables the create button
                                    // through ShowAddButton; the chosen value itself reaches
                                    // EndLocation through the two-way binding.
                                    __builder2.AddAttribute(77, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<short, EldeLin.Blazor.Shared.ViewModels.UserLocationAccessView>>(this, ShowAddButton)));
                                    __builder2.CloseComponent();

                                    __builder2.AddMarkupContent(78, "\n                            ");
                                    __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(79);
                                    __builder2.AddAttribute(80, "Text", "LocationName");
                                    __builder2.AddAttribute(81, "Value", "LocationId");
                                    __builder2.CloseComponent();

                                }));
                                __builder.CloseComponent();

                            }


                        __builder.AddMarkupContent(82, "<br>\n                    <br>");

                        __builder.CloseElement();

                        __builder.AddMarkupContent(83, "<br>\n                <br>\n                ");


                        __builder.OpenElement(84, "div");


                        __builder.OpenElement(85, "button");

                        __builder.AddAttribute(86, "class", "Add-Button");
                        // The button stays disabled until ShowCustomRouteAdd is set, either at
                        // start when fullroute is true or after a destination is chosen.
                        __builder.AddAttribute(87, "disabled", !ShowCustomRouteAdd);
                        // CreateNewTransfer returns void, so the click handler fires it without
                        // awaiting its completion.
                        __builder.AddAttribute(88, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CreateNewTransfer));
                        __builder.AddContent(89, INTDictionary["Create Transfer"]);

                        __builder.CloseElement();

                        __builder.CloseElement();


                        break;
                    case 2:

                        // Delivery-order panel: the user types a reference number and creates a
                        // transfer copied from that order.
                        __builder.OpenElement(90, "div");


                        __builder.AddMarkupContent(91, "<br>\n                    <br>\n                    ");


                        __builder.OpenElement(92, "h4");

                        __builder.AddAttribute(93, "style", "font-weight:600");
                        __builder.AddContent(94, INTDictionary["Delivery Order Reference number:"]);

                        __builder.CloseElement();


                        __builder.AddMarkupContent(95, "\n                    ");

                        // Text box bound two-way to DOReference, which CreateNewTransferFromDO
                        // uses to look up the order.
                        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(96);
                        __builder.AddAttribute(97, "Width", "240px");
                        __builder.AddAttribute(98, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DOReference));
                        __builder.AddAttribute(99, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => DOReference = __value, DOReference))));
                        __builder.AddAttribute(100, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => DOReference));
                        __builder.CloseComponent();


                        __builder.AddMarkupContent(101, "\n                    <br>\n                    <br>\n                    <br>\n\n                    ");


                        __builder.OpenElement(102, "button");

                        __builder.AddAttribute(103, "class", "Add-Button");
                        // Disabled only while DOReference is null; it starts null, so the button
                        // stays off until the text box first reports a value.
                        __builder.AddAttribute(104, "disabled", DOReference == null);
                        __builder.AddAttribute(105, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CreateNewTransferFromDO));
                        __builder.AddContent(106, INTDictionary["Create Transfer"]);

                        __builder.CloseElement();


                        __builder.AddMarkupContent(107, "\n                    <br>");

                        __builder.CloseElement();


                        break;
                }

                __builder.CloseElement();
            }

            // The style block is emitted on every render, including the early one before the
            // dictionary loads, so the classes used above are always defined.
            __builder.AddMarkupContent(108, "<style>\n\n    .radio-btns {\n        margin-left: 1.8em\n    }\n\n    .spanlable {\n        font-weight: 600;\n        width: 11em;\n        display: inline-block\n    }\n\n    .Add-Button {\n        float: right;\n        background-color: #2699FB;\n        color: white;\n        border: none;\n        font-size: 1.4rem;\n        padding: 0.6rem 0.8rem;\n        box-shadow: 0px 5px 8px #00000029;\n        border-radius: 0.5rem;\n        font-weight: bold;\n    }\n\n        .Add-Button:disabled {\n            opacity: 0.5;\n            box-shadow: none\n        }\n\n    .content-grid {\n        display: inline-grid;\n        grid-gap: 10px;\n        margin: 10px;\n    }\n\n</style>");
        }
        /// <summary>
        /// Receives the header built by CreateNewTransfer; the parent decides what to do with it,
        /// since that path does not save anything itself.
        /// </summary>
        [Parameter]
        public EventCallback<GrnHeader> NewTransferAdded { get; set; }
        /// <summary>
        /// Set to true by OpenDialog.
        /// </summary>
        private bool IsVisible { get; set; }
        [Inject]
        public HttpClientHelper httpClientHelper { get; set; }
        [Inject]
        public ICustomRouteService CustomRouteService { get; set; }
        [Inject]
        public IGrnService GrnService { get; set; }
        [Inject]
        public IPurchaseOrderService PurchaseOrderService { get; set; }
        [Inject]
        public IUserLocationAccessService UserLocationAccessService { get; set; }
        [Inject]
        public IPolicySetupService PolicySetupService { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Policy groups from PolicySetupService; OnInitializedAsync reads the values of entries 11
        /// and 12 in the group with Id 7.
        /// </summary>
        public List<PolicySetupViewModel> policiesViewModel { get; set; }

        /// <summary>
        /// Routes offered in the route picker; the first one becomes the default customroute.
        /// </summary>
        public List<CustomRouteViewModel> CustomRoutes = new List<CustomRouteViewModel>();

        /// <summary>
        /// All stops of all routes; each stop links FirstStop to SecondStop and belongs to a route
        /// through CustomRoutesId, and the handlers filter it by customroute.
        /// </summary>
        public List<CustomRouteStopViewModel> CustomRouteStops = new List<CustomRouteStopViewModel>();
        public List<UserLocationAccessView> UserLocations { get; set; }

        /// <summary>
        /// Destinations for the final-destination picker; initialised to all user locations and
        /// later narrowed by LocationSelected.
        /// </summary>
        public List<UserLocationAccessView> EndLocations { get; set; }
        /// <summary>
        /// Sources for the current route: user locations that appear as a stop's FirstStop, in stop
        /// order; stays null when none match.
        /// </summary>
        public List<UserLocationAccessView> FirstLocations { get; set; }

        /// <summary>
        /// Enables the route-mode create button; true from the start when fullroute is true,
        /// otherwise set by ShowAddButton and cleared by LocationSelected when the destination
        /// falls out of range.
        /// </summary>
        public bool ShowCustomRouteAdd { get; set; } = false;

        /// <summary>
        /// Selected mode: 1 for custom route, 2 for delivery order, 0 for neither.
        /// </summary>
        public int SearchType { get; set; }

        /// <summary>
        /// Display texts keyed by their English wording; also acts as the loaded flag for
        /// rendering.
        /// </summary>
        public Dictionary<string, string> INTDictionary { get; set; }
        public bool ShowLocations { get; set; } = true;
        public bool ShowLastLocations { get; set; } = true;

        public short EndLocation { get; set; }

        public short FirstLocation { get; set; }

        /// <summary>
        /// Policy value: when true the transfer runs to the route's last stop, the destination
        /// picker is hidden and the create button is enabled immediately.
        /// </summary>
        public bool? fullroute = false;

        /// <summary>
        /// Policy value: when false the custom-route option is hidden and SearchType is forced to
        /// 2.
        /// </summary>
        public bool usecustomroute = true;
        public string DOReference { get; set; }

        /// <summary>
        /// Selected route id; the default of 1 stays if the route list is empty.
        /// </summary>
        public byte customroute { get; set; } = 1;

        /// <summary>
        /// The loads run one after another because later steps depend on earlier results:
        /// customroute needs CustomRoutes, and the source list needs both UserLocations and
        /// CustomRouteStops.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            // ToList materialises the results so the lookups below can run over them more than
            // once.
            policiesViewModel = (await PolicySetupService.GetAllPolicies()).ToList();
            CustomRoutes = (await CustomRouteService.GetAllCustomRoutes(1)).ToList();

            // If no route is returned for type 1, customroute keeps its default.
            customroute = CustomRoutes.FirstOrDefault()?.Id ?? customroute;


            // After this assignment the render tree can show content, though the remaining lists
            // are still loading until this method finishes.
            INTDictionary = await GrnService.GetDictionary(35);
            UserLocations = (await UserLocationAccessService.GetUserLocations(true)).ToList();
            CustomRouteStops = (await CustomRouteService.GetAllStops()).ToList();

            // Both names now refer to the same list object until LocationSelected assigns a new
            // one.
            EndLocations = UserLocations;
            // x marks whether FirstLocations has been created, so the list is only allocated once
            // a stop actually matches a user location.
            int x = 0;
            // Walks the selected route's stops in list order and collects the user location
            // matching each stop's FirstStop. For stops A→B, B→C and C→D where the user has A and
            // C, FirstLocations becomes [A, C]; a repeated FirstStop is added again.
            foreach (CustomRouteStopViewModel customRouteStop in CustomRouteStops.Where(b => b.CustomRoutesId == customroute))
            {
                if (customRouteStop != null)
                {

                    var firstStop = UserLocations.Where(b => b.LocationId == customRouteStop.FirstStop).FirstOrDefault();





                    if (firstStop != null)
                    {
                        if (x == 0)
                        {
                            FirstLocations = new();
                            x++;
                            FirstLocations.Add(firstStop);
                        }
                        else

                            FirstLocations.Add(firstStop);

                    }


                }
                ShowLocations = true;


            }

            // Both lookups use FirstOrDefault on the group with Id 7 and its entries 12 and 11,
            // dereferencing the result directly, so these entries must exist in the loaded
            // policies.
            fullroute = policiesViewModel.FirstOrDefault(b => b.Id == 7).Policies.FirstOrDefault(b => b.Id == 12).PolicyValue;
            usecustomroute = policiesViewModel.FirstOrDefault(b => b.Id == 7).Policies.FirstOrDefault(b => b.Id == 11).PolicyValue;

            // Without the custom-route option, the delivery-order panel is selected so the page
            // does not open with no panel.
            if (!usecustomroute)
            {
                SearchType = 2;
            }


            // With full-route transfers no destination choice is needed, so the create button
            // starts enabled.
            if (fullroute == true)
            {
                ShowCustomRouteAdd = true;
            }

            // The default destination is the SecondStop of the route's last stop in list order;
            // for A→B, B→C, C→D it is D. With no stops, EndLocation keeps its current value of 0.
            EndLocation = CustomRouteStops.Where(b => b.CustomRoutesId == customroute).LastOrDefault()?.SecondStop ?? EndLocation;








        }
        /// <summary>
        /// Marks the component visible and forces a re-render, since a call from outside an event
        /// handler does not trigger one by itself.
        /// </summary>
        public void OpenDialog()
        {

            IsVisible = true;

            StateHasChanged();
        }


        /// <summary>
        /// This rebuilds the source list for the newly chosen route using the same rule as
        /// initialisation. It clears FirstLocation and EndLocations from the previous route and
        /// resets EndLocation to that route's last stop.
        /// </summary>
        public void RouteSelected()
        {
            FirstLocations = null;
            FirstLocation = 0;
            EndLocations = UserLocations;
            // Same first-match allocation as in OnInitializedAsync; because FirstLocations was set
            // to null above, a route whose stops match no user location leaves it null and the
            // source picker empty.
            int x = 0;
            // customroute already holds the new route here because the dropdown binding updates it
            // before the ValueChange event runs.
            foreach (CustomRouteStopViewModel customRouteStop in CustomRouteStops.Where(b => b.CustomRoutesId == customroute))
            {
                if (customRouteStop != null)
                {
                    var firstStop = UserLocations.Where(b => b.LocationId == customRouteStop.FirstStop).FirstOrDefault();




                    if (firstStop != null)
                    {

                        if (x == 0)
                        {
                            FirstLocations = new();
                            x++;
                            FirstLocations.Add(firstStop);
                        }
                        else

                            FirstLocations.Add(firstStop);

                    }



                }
                // ShowLocations is only ever set to true, so the source block stays visible once
                // any stop has been seen.
                ShowLocations = true;

            }




            // A route with no stops leaves no destination chosen.
            EndLocation = CustomRouteStops.Where(b => b.CustomRoutesId == customroute).LastOrDefault()?.SecondStop ?? 0;

        }


        /// <summary>
        /// Builds a transfer header from the route-mode selections and passes it to the parent
        /// instead of saving it.
        /// </summary>
        public async void CreateNewTransfer()
        {

            // The header takes the chosen source as TargetLocationId, the destination as
            // SupplierId and the route id in CurrencyId, with SourceType true marking route mode;
            // DocumentDate is local time.
            GrnHeader newTransferHeader = new GrnHeader
            {

                DocumentTypeId = 11,
                TargetLocationId = FirstLocation,
                SourceType = true,
                SupplierId = EndLocation,
                ReferenceId = 0,
                CurrencyId = customroute,
                DocumentDate = DateTime.Now


            };

            // If no parent has bound NewTransferAdded, invoking the empty callback just completes.
            await NewTransferAdded.InvokeAsync(newTransferHeader);





        }

        /// <summary>
        /// Looks up the delivery order by DOReference, turns it into a saved transfer with one
        /// stock line per order line, then opens the new transfer's page.
        /// </summary>
        public async Task CreateNewTransferFromDO()
        {


            // An HttpRequestException from any service call ends the method quietly, so the page
            // stays as it is with no navigation; any other exception is rethrown.
            try
            {
                // The order's locations are used swapped below: its SupplierId becomes the
                // transfer's TargetLocationId and its TargetLocationId becomes the SupplierId, and
                // SourceType false marks this path.
                PurchaseOrderHeader DO = await PurchaseOrderService.getDocumentByRefNumber(DOReference);


                GrnHeader NewTransfer = new GrnHeader
                {


                    DocumentTypeId = 11,
                    TargetLocationId = (short)DO.SupplierId,
                    SourceType = false,
                    SupplierId = DO.TargetLocationId,

                    CurrencyId = DO.CurrencyId,
                    DocumentDate = DateTime.Now,
                    DocumentRefNumber = DO.ReferenceNumber
                };

                // Stock Details
                foreach (PurchaseOrderDetail detail in DO.DocumentDetails)
                {


                    // Copies quantities, prices, tax, discount and totals from the order line;
                    // OrderedQty and Qty both start at the ordered quantity, and LocationId is the
                    // order's SupplierId.
                    GrnDetail stockDetail = new GrnDetail
                    {
                        ProductId = detail.ProductId,
                        UnitOfMeasuresId = detail.UnitOfMeasuresId,
                        OrderedQty = detail.Qty,
                        Qty = detail.Qty,
                        UnitCost = detail.UnitCost,
                        FreeOfCost = detail.FreeOfCost,
                        ProductCode = detail.ProductCode,
                        ProductName = detail.ProductName,
                        TaxAmount = detail.TaxAmount,
                        TaxPercentage = detail.TaxPercentage,
                        DiscountAmount = detail.DiscountAmount,
                        DiscountPercentage = detail.DiscountPercentage,
                        Amount = detail.Amount,
                        FxNet = detail.FxNet,
                        Net = detail.Net,

                        CurrencyRate = detail.CurrencyRate,
                        LocationId = (short)DO.SupplierId,

                    };

                    // The latest stock detail for the product at the order's SupplierId location
                    // supplies the current stock and cost; it replaces the unit cost copied from
                    // the order, and with no history both are set to 0.
                    GrnDetail Lastgrndetail = await GrnService.GetLatestStockDetail(detail.ProductId, (short)DO.SupplierId);

                    if (Lastgrndetail != null)
                    {

                        stockDetail.StockQuantity = Lastgrndetail.StockQuantity;
                        stockDetail.UnitCost = Lastgrndetail.UnitCost;
                    }
                    else
                    {
                        stockDetail.StockQuantity = 0;
                        stockDetail.UnitCost = 0;
                    }



                    stockDetail.Products = detail.Products;
                    // First throws when no product unit matches the line's unit of measure, which
                    // reaches the general catch and is rethrown, so the transfer is not saved.
                    ProductUnitPO Productunit = detail.Products.ProductUnits.First(x => x.UnitOfMeasure.Id == detail.UnitOfMeasuresId);
                    stockDetail.PackageUnitRatio = Productunit.UnitOfMeasure.UnitRatio;
                    stockDetail.PackageUnitTypeId = Productunit.UnitOfMeasure.UnitTypeId;
                    NewTransfer.StockDetails.Add(stockDetail);

                }
                // The header is reassigned to what CreateGrnHeader returns, because that result
                // carries the Id used for navigation.
                NewTransfer = await GrnService.CreateGrnHeader(NewTransfer);

                // Navigation happens only after a successful save, leaving this page for the new
                // transfer's detail route.
                NavigationManager.NavigateTo($"/Transfers/{NewTransfer.Id}");


            }
            catch (HttpRequestException)
            {

            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Rebuilds the destination list after a source is picked, keeping only stops from the
        /// chosen one onward, and clears the destination if it is no longer reachable.
        /// </summary>
        public void LocationSelected()
        {

            // Id of the first stop of the current route whose FirstStop is the chosen source;
            // later stops are found by comparing Ids, so stop Ids must rise along the route.
            var endLocationIndex = CustomRouteStops.Where(b => b.FirstStop == FirstLocation && b.CustomRoutesId == customroute).FirstOrDefault().Id;
            int x = 0;
            foreach (CustomRouteStopViewModel customRouteStop in CustomRouteStops.Where(b => b.CustomRoutesId == customroute))
            {
                if (customRouteStop != null)
                {
                    // For each stop with Id at or after that index, takes the user location
                    // matching its SecondStop. With stops 5 A→B, 6 B→C and 7 C→D and source B, the
                    // index is 6 and the list becomes [C, D]. The local variable shares the
                    // property's name, so the property is reached through this.
                    var EndLocations = UserLocations.Where(b => b.LocationId == customRouteStop.SecondStop && customRouteStop.Id >= endLocationIndex).FirstOrDefault();




                    if (EndLocations != null)
                    {
                        // The list is replaced only once a match is found; if nothing matches,
                        // EndLocations keeps its previous contents.
                        if (x == 0)
                        {
                            this.EndLocations = new();
                            x++;
                            this.EndLocations.Add(EndLocations);
                            ShowLastLocations = true;

                        }
                        else

                            this.EndLocations.Add(EndLocations);

                    }


                }
                ShowLocations = true;
                ShowLastLocations = true;
            }
            // In full-route mode the destination is fixed by initialisation, so it is not checked;
            // otherwise a destination missing from the new list is cleared and the create button
            // disabled until another is chosen.
            if (fullroute == false && !this.EndLocations.Any(b => b.LocationId == EndLocation))
            {
                EndLocation = 0;
                ShowCustomRouteAdd = false;
            }
        }

        /// <summary>
        /// Enables the create button whenever a destination value changes, without checking which
        /// destination was picked.
        /// </summary>
        public void ShowAddButton()
        {

            ShowCustomRouteAdd = true;
        }

    }


}
