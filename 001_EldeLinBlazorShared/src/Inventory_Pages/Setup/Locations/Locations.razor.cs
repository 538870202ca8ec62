/*
 * Renders the inventory Locations setup screen as one permission-gated page: a Perm component with
 * screen code ILOC hands its child content a Dictionary<string, string> of permissions, and that
 * content builds a heading and an SfGrid of LocationViewModel rows from locationDtos. Labels are
 * looked up in OPDictionary by their English phrase. The data lists, dialog settings, button text
 * and handlers such as Save, Cancel, ChangeInType, OnInput and the grid event handlers all live in
 * LocationsBase, so this markup only wires them together. Adding and editing go through a dialog
 * whose form binds two-way to one LocationViewModel, and the ADD, EDIT, ViewReport and DELETE keys
 * decide which toolbar items and row buttons appear. A style block is emitted after the Perm
 * component on every render.
 */
#pragma warning disable 1591
namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations
{
    using Microsoft.AspNetCore.Components;
    using System.Net.Http;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using EldeLin.Blazor.Shared;
    using EldeLin.Blazor.Shared.Components;
    using EldeLin.Blazor.Shared.Components.Utilities;
    using Microsoft.AspNetCore.Authorization;
    using EldeLin.Blazor.Shared.ViewModels;
    using Syncfusion.Blazor.RichTextEditor;
    using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
    using EldeLin.Blazor.Shared.ViewModels.Accounting;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Notifications;
    using Microsoft.Extensions.Configuration;
    using Syncfusion.Blazor.Data;
    using Blazored.LocalStorage;
    using Newtonsoft.Json;
    using EldeLin.Blazor.Shared.helper;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using System;
    using PSC.Blazor.Components.BrowserDetect;
    using System.IO;
    using Syncfusion.Blazor.Popups;
    using EldeLin.Blazor.Shared.Components.inputs;

    /// <summary>
    /// The attribute marks the page as needing an authorized user. The finer rules, such as who may
    /// add, edit, delete or open reports, come from the Perms dictionary inside the markup and not
    /// from this attribute.
    /// </summary>
    [global::Microsoft.AspNetCore.Authorization.Authorize]
    public class Locations : LocationsBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// The whole page is produced here on each render. The integer first argument of every
        /// builder call is a sequence number that the renderer uses to match frames between
        /// renders. Each number must therefore stay fixed and unique within this method, and must
        /// rise in source order, or diffing will mismatch elements and lose input state.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Everything on the page except the trailing style block sits inside Perm. It is
            // handed the screen code ILOC and a child fragment typed over Dictionary<string,
            // string>, so the grid and form exist only when Perm invokes that fragment, and only
            // with the dictionary Perm passes in as Perms.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
            __builder.AddAttribute(1, "ScreenCode", "ILOC");
            // The fragment runs again each time Perm renders it. Every Perms.ContainsKey check
            // below is therefore re-evaluated then, and a change in the dictionary Perm supplies
            // can add or remove buttons without any other code running.
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<string, string>>)((Perms) => (__builder2) => {
                // Toolbar is replaced on every render in which Perms holds ADD. Without ADD it
                // keeps whatever list it already had, so the grid toolbar then depends on
                // Toolbar's starting value in the base class. Because the assignment runs inside
                // the fragment, the grid further down reads the updated list in the same render
                // pass.
                if (Perms.ContainsKey("ADD"))
                {
                    Toolbar = new() { "Add", "ColumnChooser" };
                }
                // Render is a member of the base class. While it is false the fragment outputs
                // nothing, but the Toolbar assignment above still runs and the style block after
                // Perm is still emitted.
                if (Render)
                {
                    __builder2.OpenElement(3, "div");
                    __builder2.AddAttribute(4, "style", "margin: 2rem;");
                    __builder2.AddAttribute(5, "b-e5uyrum82e");
                    __builder2.OpenElement(6, "h3");
                    __builder2.AddAttribute(7, "b-e5uyrum82e");
                    // The heading text is the OPDictionary entry for the key Locations. The same
                    // lookup pattern supplies every visible label, placeholder and column header
                    // on the page, so translating the page means editing entries in that
                    // dictionary, not this markup.
                    __builder2.AddContent(8, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Locations"));
                    __builder2.CloseElement();
                    // A null locationDtos skips the whole grid. For example, while the data has
                    // not arrived the page shows only the h3 heading inside the margin div. An
                    // empty but non-null list still renders the grid with its toolbar and columns.
                    if (locationDtos != null)
                    {
                        // The grid is created through a type-inference helper that receives
                        // alternating sequence numbers and values: the ID-like string Locations,
                        // the row source locationDtos, three boolean options, the Toolbar list,
                        // the child content built below, and finally a callback that captures the
                        // grid instance.
                        __Blazor.EldeLin.Blazor.Shared.Inventory_Pages.Setup.Locations.Locations.TypeInference.CreateSfGrid_0(__builder2, 9, 10, "Locations", 11, locationDtos, 12, true, 13, true, 14, true, 15, Toolbar, 16, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            // The grid's child content begins with an SfToolbar. It holds a single
                            // item of type Input aligned to the right, whose template is a search
                            // box.
                            __builder3.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(17);
                            __builder3.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(19);
                                __builder4.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(21);
                                    __builder5.AddAttribute(22, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                    __builder5.AddAttribute(23, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                                    __builder5.AddAttribute(24, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        // The search box is not bound to any field. Each keystroke
                                        // raises Input, and OnInput receives the InputEventArgs,
                                        // so any filtering of the grid happens in that handler.
                                        // The placeholder is the localized Search entry.
                                        __builder6.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(25);
                                        __builder6.AddAttribute(26, "Placeholder", (object)EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Search"));
                                        __builder6.AddAttribute(27, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(28, "\n                     ");
                            // The grid's editing settings. Mode Dialog makes add and edit open a
                            // popup whose header, footer and body come from the three templates
                            // below, rather than editing cells inline.
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(29);
                            __builder3.AddAttribute(30, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
                            // Adding is always enabled in these settings. Whether an Add button is
                            // visible is decided separately, by whether Toolbar contains Add,
                            // which depends on the ADD permission above.
                            __builder3.AddAttribute(31, "AllowAdding", true);
                            // Editing is allowed only when Perms holds EDIT, and the same key
                            // controls whether the edit command button is rendered in each row.
                            // Without EDIT both routes to the edit dialog are closed.
                            __builder3.AddAttribute(32, "AllowEditing", Perms.ContainsKey("EDIT"));
                            // Deleting is enabled here, and ShowDeleteConfirmDialog makes the grid
                            // ask for confirmation before removing a row. The delete button itself
                            // only appears in rows when Perms holds DELETE.
                            __builder3.AddAttribute(33, "AllowDeleting", true);
                            __builder3.AddAttribute(34, "ShowDeleteConfirmDialog", true);
                            // DialogParams is passed as the grid's dialog options. Its contents,
                            // such as size or position, are set in the base class.
                            __builder3.AddAttribute(35, "Dialog", DialogParams);
                            __builder3.AddAttribute(36, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                __builder4.OpenElement(37, "span");
                                __builder4.AddAttribute(38, "b-e5uyrum82e");
                                // The header template casts the dialog context to
                                // LocationViewModel. The ?? new() fallback means GetHeaderText
                                // never receives null: when the context is not a
                                // LocationViewModel, it is given an empty model with default field
                                // values.
                                __builder4.AddContent(39, GetHeaderText(context as LocationViewModel ?? new()));
                                __builder4.CloseElement();
                            }
                            ));
                            __builder3.AddAttribute(40, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                // The footer makes its own cast of the dialog context into test,
                                // falling back to an empty model. The Save lambda captures test
                                // when the footer renders, so a click passes that object, not one
                                // looked up at click time.
                                var test = context as LocationViewModel ?? new();
                                __builder4.OpenElement(41, "div");
                                // The Save and Cancel buttons sit in a flex row aligned to the end
                                // with a gap between them, so Save appears to the left of Cancel.
                                __builder4.AddAttribute(42, "class", "d-flex gap-3 justify-content-end");
                                __builder4.AddAttribute(43, "b-e5uyrum82e");
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(44);
                                // Clicking Save calls the base class's Save with the captured
                                // model. Persisting it, validating it and closing the dialog are
                                // all left to that method; the footer adds no checks of its own.
                                __builder4.AddAttribute(45, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => Save(test)));
                                __builder4.AddAttribute(46, "Color", EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.Blue);
                                __builder4.AddAttribute(47, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    // The Save button label is SaveButtonText from the base class
                                    // and not an OPDictionary lookup, so it can differ between
                                    // adding and editing if the base class sets it that way.
                                    __builder5.AddContent(48, SaveButtonText);
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(49, "\n                        ");
                                __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(50);
                                // Cancel is handed to the base class's Cancel handler without
                                // arguments. Only the base class decides how the dialog closes and
                                // whether the edits are kept or dropped.
                                __builder4.AddAttribute(51, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Cancel));
                                __builder4.AddAttribute(52, "Color", EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.White);
                                __builder4.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.AddContent(54, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Cancel"));
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                            }
                            ));
                            __builder3.AddAttribute(55, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) => {
                                // The dialog body casts its context to LocationViewModel and binds
                                // every input to that object. If the context is not a
                                // LocationViewModel, the form binds to a new empty model, and
                                // typed values land on an object that no other code here holds.
                                var locations = context as LocationViewModel ?? new();
                                __builder4.OpenElement(56, "div");
                                // The form is a Bootstrap-style row. Most fields take col-4 (three
                                // per line), the address, notes, storage capacity and parent
                                // location take col-6 (two per line), and the cost center takes
                                // col-12, the full width.
                                __builder4.AddAttribute(57, "class", "row");
                                __builder4.AddAttribute(58, "b-e5uyrum82e");
                                __builder4.OpenElement(59, "div");
                                __builder4.AddAttribute(60, "class", "col-4");
                                __builder4.AddAttribute(61, "b-e5uyrum82e");
                                __builder4.OpenElement(62, "label");
                                __builder4.AddAttribute(63, "class", "dialogheader");
                                __builder4.AddAttribute(64, "b-e5uyrum82e");
                                __builder4.AddContent(65, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Location Name"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(66, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(67);
                                // The text inputs receive one of three dictionaries, MaxChars200,
                                // MaxChars50 or MaxChars20, as extra HTML attributes. Name,
                                // address and notes use the 200 set, email and website the 50 set,
                                // and phone and storage capacity the 20 set.
                                __builder4.AddAttribute(68, "HtmlAttributes", MaxChars200);
                                __builder4.AddAttribute(69, "ID", "LocationName");
                                __builder4.AddAttribute(70, "Value", locations.LocationName);
                                // Value, ValueChanged and ValueExpression form a two-way binding.
                                // Value shows the current LocationName, ValueChanged writes the
                                // new text back onto the same locations object, and
                                // ValueExpression names the bound property for form validation
                                // messages. Each input below repeats this three-part pattern for
                                // its own field.
                                __builder4.AddAttribute(71, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.LocationName = __value, locations.LocationName));
                                __builder4.AddAttribute(72, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.LocationName));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(73, "\n                                ");
                                __builder4.OpenElement(74, "div");
                                __builder4.AddAttribute(75, "class", "col-4");
                                __builder4.AddAttribute(76, "b-e5uyrum82e");
                                // The shop keeper combo box is typed on int?, so a location
                                // without an employee keeps EmployeeId as null.
                                // ComboBoxFieldSettings shows each EmployeeViewModel's
                                // EmployeeName and stores its Id, and Autofill with AllowFiltering
                                // lets the user type to narrow employeeViewModels.
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<System.Nullable<int>, EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel>>(77);
                                __builder4.AddAttribute(78, "DataSource", employeeViewModels);
                                __builder4.AddAttribute(79, "Autofill", true);
                                __builder4.AddAttribute(80, "AllowFiltering", true);
                                __builder4.AddAttribute(81, "Placeholder", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Shop Keeper"));
                                __builder4.AddAttribute(82, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                __builder4.AddAttribute(83, "Value", locations.EmployeeId);
                                __builder4.AddAttribute(84, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.EmployeeId = __value, locations.EmployeeId));
                                __builder4.AddAttribute(85, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>)(() => locations.EmployeeId));
                                __builder4.AddAttribute(86, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(87);
                                    __builder5.AddAttribute(88, "Text", "EmployeeName");
                                    __builder5.AddAttribute(89, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                // Each time the dialog body renders, the SfComboBox instance is
                                // stored in Employee. The Shop Keeper column's EditTemplate
                                // further down writes to the same field, so Employee refers to
                                // whichever of the two rendered most recently.
                                __builder4.AddComponentReferenceCapture(90, (__value) => {
                                    Employee = (Syncfusion.Blazor.DropDowns.SfComboBox<System.Nullable<int>, EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel>)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(91, "\n                                ");
                                __builder4.OpenElement(92, "div");
                                __builder4.AddAttribute(93, "class", "col-4");
                                __builder4.AddAttribute(94, "b-e5uyrum82e");
                                __builder4.OpenElement(95, "label");
                                __builder4.AddAttribute(96, "class", "dialogheader");
                                __builder4.AddAttribute(97, "b-e5uyrum82e");
                                __builder4.AddContent(98, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Location Type"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(99, "\n                                    ");
                                // The location type list is keyed by byte to match LocationTypeId.
                                // Each LocationTypeDto shows its TypeName and stores its Id, and
                                // locationTypeDtos is the same list the grid's Location Type
                                // column uses to turn ids into names.
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationTypeDto>>(100);
                                __builder4.AddAttribute(101, "DataSource", locationTypeDtos);
                                __builder4.AddAttribute(102, "Value", locations.LocationTypeId);
                                __builder4.AddAttribute(103, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.LocationTypeId = __value, locations.LocationTypeId));
                                __builder4.AddAttribute(104, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Byte>>)(() => locations.LocationTypeId));
                                __builder4.AddAttribute(105, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationTypeDto>>(106);
                                    // Besides the two-way binding, a DropDownListEvents child
                                    // sends every value change to ChangeInType together with the
                                    // Id of the location being edited. The lambda reads
                                    // locations.Id when the event fires, so a new row passes
                                    // whatever Id its model holds at that moment.
                                    __builder5.AddAttribute(107, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationTypeDto>>(this, (e) => {
                                        ChangeInType(e, locations.Id);
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                    __builder5.AddMarkupContent(108, "\n                                    ");
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(109);
                                    __builder5.AddAttribute(110, "Text", "TypeName");
                                    __builder5.AddAttribute(111, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(112, "\n                                ");
                                __builder4.OpenElement(113, "div");
                                __builder4.AddAttribute(114, "class", "col-4");
                                __builder4.AddAttribute(115, "b-e5uyrum82e");
                                __builder4.OpenElement(116, "label");
                                __builder4.AddAttribute(117, "class", "dialogheader");
                                __builder4.AddAttribute(118, "b-e5uyrum82e");
                                __builder4.AddContent(119, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Incoming Shipping Policy"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(120, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ShipmentMethodDto>>(121);
                                __builder4.AddAttribute(122, "DataSource", IncomingShipmentMethods);
                                // Enabled is computed from IsItOffice on each render. When the
                                // model is marked as an office, the incoming policy, outgoing
                                // policy, pricing group and parent location inputs are disabled,
                                // while the name, contacts, shop keeper, type and cost center stay
                                // editable. A change to IsItOffice only shows once the dialog body
                                // renders again.
                                __builder4.AddAttribute(123, "Enabled", !locations.IsItOffice);
                                // IncomingPolicy is a byte. Each entry in IncomingShipmentMethods
                                // shows its ShipmentPolicy text and stores its Id, so the selected
                                // method's Id is written straight into the model.
                                __builder4.AddAttribute(124, "Value", locations.IncomingPolicy);
                                __builder4.AddAttribute(125, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.IncomingPolicy = __value, locations.IncomingPolicy));
                                __builder4.AddAttribute(126, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Byte>>)(() => locations.IncomingPolicy));
                                __builder4.AddAttribute(127, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(128);
                                    __builder5.AddAttribute(129, "Text", "ShipmentPolicy");
                                    __builder5.AddAttribute(130, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(131, "\n                                ");
                                __builder4.OpenElement(132, "div");
                                __builder4.AddAttribute(133, "class", "col-4");
                                __builder4.AddAttribute(134, "b-e5uyrum82e");
                                __builder4.OpenElement(135, "label");
                                __builder4.AddAttribute(136, "class", "dialogheader");
                                __builder4.AddAttribute(137, "b-e5uyrum82e");
                                __builder4.AddContent(138, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Outgoing Shipping Policy"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(139, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Byte, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.ShipmentMethodDto>>(140);
                                // The outgoing policy draws on a separate list,
                                // OutgoingShipmentMethods, but uses the same ShipmentMethodDto
                                // type and the same ShipmentPolicy and Id mapping. The two lists
                                // can therefore offer different choices while both store a byte
                                // Id.
                                __builder4.AddAttribute(141, "DataSource", OutgoingShipmentMethods);
                                __builder4.AddAttribute(142, "Enabled", !locations.IsItOffice);
                                __builder4.AddAttribute(143, "Value", locations.OutgoingPolicy);
                                __builder4.AddAttribute(144, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.OutgoingPolicy = __value, locations.OutgoingPolicy));
                                __builder4.AddAttribute(145, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Byte>>)(() => locations.OutgoingPolicy));
                                __builder4.AddAttribute(146, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(147);
                                    __builder5.AddAttribute(148, "Text", "ShipmentPolicy");
                                    __builder5.AddAttribute(149, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(150, "\n                                ");
                                __builder4.OpenElement(151, "div");
                                __builder4.AddAttribute(152, "class", "col-4");
                                __builder4.AddAttribute(153, "b-e5uyrum82e");
                                // The pricing group combo box is typed on int? to match
                                // PriceGroupId, so no selection leaves it null. Each PriceGroups
                                // item in PriceGroupDto shows PriceGroupName and stores Id, and
                                // filtering lets the user type part of a name.
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<System.Nullable<int>, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PriceGroups>>(154);
                                __builder4.AddAttribute(155, "DataSource", PriceGroupDto);
                                __builder4.AddAttribute(156, "Autofill", true);
                                __builder4.AddAttribute(157, "AllowFiltering", true);
                                __builder4.AddAttribute(158, "Placeholder", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Pricing Group"));
                                __builder4.AddAttribute(159, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                __builder4.AddAttribute(160, "Enabled", !locations.IsItOffice);
                                __builder4.AddAttribute(161, "Value", locations.PriceGroupId);
                                __builder4.AddAttribute(162, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.PriceGroupId = __value, locations.PriceGroupId));
                                __builder4.AddAttribute(163, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>)(() => locations.PriceGroupId));
                                __builder4.AddAttribute(164, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(165);
                                    __builder5.AddAttribute(166, "Text", "PriceGroupName");
                                    __builder5.AddAttribute(167, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                // The pricing group SfComboBox instance is kept in PriceGroup
                                // after each render of the dialog body, so the base class can
                                // reach the component directly, for example to read or reset it.
                                __builder4.AddComponentReferenceCapture(168, (__value) => {
                                    PriceGroup = (Syncfusion.Blazor.DropDowns.SfComboBox<System.Nullable<int>, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.PriceGroups>)__value;
                                }
                                );
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(169, "\n                                ");
                                __builder4.OpenElement(170, "div");
                                __builder4.AddAttribute(171, "class", "col-4");
                                __builder4.AddAttribute(172, "b-e5uyrum82e");
                                __builder4.OpenElement(173, "label");
                                __builder4.AddAttribute(174, "class", "dialogheader");
                                __builder4.AddAttribute(175, "b-e5uyrum82e");
                                __builder4.AddContent(176, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Phone Number"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(177, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(178);
                                // The phone number is bound as free text with the 20-character
                                // attribute set. No format check takes place in this markup; any
                                // validation of phone, email or website has to come from the model
                                // or from Save.
                                __builder4.AddAttribute(179, "HtmlAttributes", MaxChars20);
                                __builder4.AddAttribute(180, "ID", "Phone");
                                __builder4.AddAttribute(181, "Value", locations.PhoneNumber);
                                __builder4.AddAttribute(182, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.PhoneNumber = __value, locations.PhoneNumber));
                                __builder4.AddAttribute(183, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.PhoneNumber));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(184, "\n                                ");
                                __builder4.OpenElement(185, "div");
                                __builder4.AddAttribute(186, "class", "col-4");
                                __builder4.AddAttribute(187, "b-e5uyrum82e");
                                __builder4.OpenElement(188, "label");
                                __builder4.AddAttribute(189, "class", "dialogheader");
                                __builder4.AddAttribute(190, "b-e5uyrum82e");
                                __builder4.AddContent(191, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Email"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(192, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(193);
                                __builder4.AddAttribute(194, "HtmlAttributes", MaxChars50);
                                __builder4.AddAttribute(195, "ID", "EmailAddress");
                                __builder4.AddAttribute(196, "Value", locations.EmailAddress);
                                __builder4.AddAttribute(197, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.EmailAddress = __value, locations.EmailAddress));
                                __builder4.AddAttribute(198, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.EmailAddress));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(199, "\n                                ");
                                __builder4.OpenElement(200, "div");
                                __builder4.AddAttribute(201, "class", "col-4");
                                __builder4.AddAttribute(202, "b-e5uyrum82e");
                                __builder4.OpenElement(203, "label");
                                __builder4.AddAttribute(204, "class", "dialogheader");
                                __builder4.AddAttribute(205, "b-e5uyrum82e");
                                __builder4.AddContent(206, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Website"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(207, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(208);
                                __builder4.AddAttribute(209, "HtmlAttributes", MaxChars50);
                                __builder4.AddAttribute(210, "ID", "Website");
                                __builder4.AddAttribute(211, "Value", locations.Website);
                                __builder4.AddAttribute(212, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.Website = __value, locations.Website));
                                __builder4.AddAttribute(213, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.Website));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(214, "\n                                ");
                                __builder4.OpenElement(215, "div");
                                __builder4.AddAttribute(216, "class", "col-6");
                                __builder4.AddAttribute(217, "b-e5uyrum82e");
                                __builder4.OpenElement(218, "label");
                                __builder4.AddAttribute(219, "class", "dialogheader");
                                __builder4.AddAttribute(220, "b-e5uyrum82e");
                                __builder4.AddContent(221, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Address"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(222, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(223);
                                __builder4.AddAttribute(224, "HtmlAttributes", MaxChars200);
                                __builder4.AddAttribute(225, "ID", "Mobile");
                                __builder4.AddAttribute(226, "Value", locations.Address);
                                __builder4.AddAttribute(227, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.Address = __value, locations.Address));
                                __builder4.AddAttribute(228, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.Address));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(229, "\n                                ");
                                __builder4.OpenElement(230, "div");
                                __builder4.AddAttribute(231, "class", "col-6");
                                __builder4.AddAttribute(232, "b-e5uyrum82e");
                                __builder4.OpenElement(233, "label");
                                __builder4.AddAttribute(234, "class", "dialogheader");
                                __builder4.AddAttribute(235, "b-e5uyrum82e");
                                __builder4.AddContent(236, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Notes"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(237, "\n                                    ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(238);
                                __builder4.AddAttribute(239, "HtmlAttributes", MaxChars200);
                                __builder4.AddAttribute(240, "ID", "Notes");
                                __builder4.AddAttribute(241, "Value", locations.Notes);
                                __builder4.AddAttribute(242, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.Notes = __value, locations.Notes));
                                __builder4.AddAttribute(243, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.Notes));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(244, " \n                                ");
                                __builder4.OpenElement(245, "div");
                                __builder4.AddAttribute(246, "class", "col-6");
                                __builder4.AddAttribute(247, "b-e5uyrum82e");
                                __builder4.OpenElement(248, "label");
                                __builder4.AddAttribute(249, "class", "dialogheader");
                                __builder4.AddAttribute(250, "b-e5uyrum82e");
                                __builder4.AddContent(251, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Storage capacity"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(252, "\n                                     ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(253);
                                __builder4.AddAttribute(254, "HtmlAttributes", MaxChars20);
                                __builder4.AddAttribute(255, "ID", "StorageCapacity");
                                // StorageCapacity is bound as a string, not a number, so whatever
                                // the user types within the 20-character attribute set is stored
                                // as text, and any numeric meaning is left to other code.
                                __builder4.AddAttribute(256, "Value", locations.StorageCapacity);
                                __builder4.AddAttribute(257, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.StorageCapacity = __value, locations.StorageCapacity));
                                __builder4.AddAttribute(258, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => locations.StorageCapacity));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(259, "\n                                ");
                                __builder4.OpenElement(260, "div");
                                __builder4.AddAttribute(261, "class", "col-6");
                                __builder4.AddAttribute(262, "b-e5uyrum82e");
                                __builder4.OpenElement(263, "label");
                                __builder4.AddAttribute(264, "class", "dialogheader");
                                __builder4.AddAttribute(265, "b-e5uyrum82e");
                                __builder4.AddContent(266, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Parent Location"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(267, "\n                                    ");
                                // MainLocationId is a short?, so the list is typed on
                                // Nullable<short> with LocationViewModel items. Entries from
                                // LocationsDropdown show LocationName and store Id, which ties a
                                // location to a parent by that parent's Id.
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int16>, EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel>>(268);
                                __builder4.AddAttribute(269, "Placeholder", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Leave empty if this is the parent location"));
                                __builder4.AddAttribute(270, "DataSource", LocationsDropdown);
                                // ShowClearButton lets the user reset MainLocationId to null,
                                // which is what the placeholder asks for when the location being
                                // edited is itself a parent.
                                __builder4.AddAttribute(271, "ShowClearButton", true);
                                __builder4.AddAttribute(272, "Enabled", !locations.IsItOffice);
                                __builder4.AddAttribute(273, "Value", locations.MainLocationId);
                                __builder4.AddAttribute(274, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.MainLocationId = __value, locations.MainLocationId));
                                __builder4.AddAttribute(275, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int16>>>)(() => locations.MainLocationId));
                                __builder4.AddAttribute(276, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(277);
                                    __builder5.AddAttribute(278, "Text", "LocationName");
                                    __builder5.AddAttribute(279, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(280, "   \n                                ");
                                __builder4.OpenElement(281, "div");
                                __builder4.AddAttribute(282, "class", "col-12");
                                __builder4.AddAttribute(283, "b-e5uyrum82e");
                                __builder4.OpenElement(284, "label");
                                __builder4.AddAttribute(285, "class", "dialogheader");
                                __builder4.AddAttribute(286, "b-e5uyrum82e");
                                __builder4.AddContent(287, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Cost Center"));
                                __builder4.CloseElement();
                                __builder4.AddMarkupContent(288, "\n                                    ");
                                // The cost center binds CostCentreId as an int? from
                                // CostCenterView items in CostCenterList, showing CostCentreName
                                // and storing Id. It can be cleared back to null, and unlike the
                                // policy and parent fields it stays enabled for office locations.
                                __builder4.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Nullable<System.Int32>, EldeLin.Blazor.Shared.ViewModels.Accounting.CostCenterView>>(289);
                                __builder4.AddAttribute(290, "DataSource", CostCenterList);
                                __builder4.AddAttribute(291, "ShowClearButton", true);
                                __builder4.AddAttribute(292, "Value", locations.CostCentreId);
                                __builder4.AddAttribute(293, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.CostCentreId = __value, locations.CostCentreId));
                                __builder4.AddAttribute(294, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>)(() => locations.CostCentreId));
                                __builder4.AddAttribute(295, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(296);
                                    __builder5.AddAttribute(297, "Text", "CostCentreName");
                                    __builder5.AddAttribute(298, "Value", "Id");
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.CloseElement();
                                __builder4.CloseElement();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(299, "\n\n\n                        ");
                            // FilterType.Menu gives each column header a filter icon that opens a
                            // menu of conditions. The .e-grid .e-filtered::before rule in the
                            // style block colors that icon once a column is filtered.
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(300);
                            __builder3.AddAttribute(301, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(302, "\n\n\n                    ");
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel>>(303);
                            // OnActionBegin sends each grid action to ActionBeginHandler before
                            // the grid carries it out, such as adding, saving, deleting, searching
                            // or filtering. That handler can therefore inspect or cancel the
                            // action, and is the likely place where dialog saves and deletes are
                            // processed.
                            __builder3.AddAttribute(304, "OnActionBegin", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel>>(this, ActionBeginHandler));
                            // CommandClicked receives clicks on the row buttons. Edit and Delete
                            // have built-in types, but the Reports button has type None and no
                            // built-in action, so whatever it does is decided entirely in
                            // OnCommandClicked.
                            __builder3.AddAttribute(305, "CommandClicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.CommandClickEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel>>(this, OnCommandClicked));
                            // RowDataBound calls RowDataBoundHandler once for each row as it is
                            // bound, which lets the base class adjust a row's look or attributes
                            // based on its LocationViewModel.
                            __builder3.AddAttribute(306, "RowDataBound", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDataBoundEventArgs<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel>>(this, RowDataBoundHandler));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(307, "\n\n\n                        ");
                            __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(308);
                            __builder3.AddAttribute(309, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(310);
                                // LocationCode is shown only as a grid column. The dialog form has
                                // no input for it, so its value must come from the data or the
                                // base class and not from the user.
                                __builder4.AddAttribute(311, "Field", "LocationCode");
                                __builder4.AddAttribute(312, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Location Code"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(313, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(314);
                                __builder4.AddAttribute(315, "Field", "LocationName");
                                __builder4.AddAttribute(316, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Location Name"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(317, "\n                        ");
                                // The Location Type column stores LocationTypeId but shows a name.
                                // For example, a row whose LocationTypeId is 2 displays the
                                // TypeName of the locationTypeDtos entry whose Id is 2; if no
                                // entry matches, no type name can be shown.
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridForeignColumn<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationTypeDto>>(318);
                                __builder4.AddAttribute(319, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Location Type"));
                                __builder4.AddAttribute(320, "ForeignDataSource", locationTypeDtos);
                                __builder4.AddAttribute(321, "ForeignKeyField", "Id");
                                __builder4.AddAttribute(322, "ForeignKeyValue", "TypeName");
                                __builder4.AddAttribute(323, "Field", "LocationTypeId");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(324, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(325);
                                __builder4.AddAttribute(326, "Field", "Address");
                                __builder4.AddAttribute(327, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Address"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(328, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(329);
                                __builder4.AddAttribute(330, "Field", "PhoneNumber");
                                __builder4.AddAttribute(331, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Phone Number"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(332, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(333);
                                __builder4.AddAttribute(334, "Field", "EmailAddress");
                                __builder4.AddAttribute(335, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Email"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(336, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(337);
                                __builder4.AddAttribute(338, "Field", "Website");
                                __builder4.AddAttribute(339, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Website"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(340, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(341);
                                __builder4.AddAttribute(342, "Field", "Notes");
                                __builder4.AddAttribute(343, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Notes"));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(344, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(345);
                                // The Shop Keeper column displays the row's EmployeeName text but
                                // edits EmployeeId through its own template, so the shown name
                                // comes from the row data and not from a lookup into
                                // employeeViewModels.
                                __builder4.AddAttribute(346, "Field", "EmployeeName");
                                __builder4.AddAttribute(347, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Shop Keeper"));
                                // The edit template casts its context to LocationViewModel, with
                                // the same empty-model fallback as the dialog, and binds a combo
                                // box over employeeViewModels to EmployeeId using the same
                                // EmployeeName and Id mapping.
                                __builder4.AddAttribute(348, "EditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                    var locations = context as LocationViewModel ?? new();
                                    __builder5.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<System.Nullable<int>, EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel>>(349);
                                    __builder5.AddAttribute(350, "DataSource", employeeViewModels);
                                    __builder5.AddAttribute(351, "Placeholder", "EmployeeName");
                                    __builder5.AddAttribute(352, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                                    __builder5.AddAttribute(353, "Value", locations.EmployeeId);
                                    __builder5.AddAttribute(354, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => locations.EmployeeId = __value, locations.EmployeeId));
                                    __builder5.AddAttribute(355, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>)(() => locations.EmployeeId));
                                    __builder5.AddAttribute(356, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(357);
                                        __builder6.AddAttribute(358, "Text", "EmployeeName");
                                        __builder6.AddAttribute(359, "Value", "Id");
                                        __builder6.CloseComponent();
                                    }
                                    ));
                                    // This capture overwrites Employee, the same field the
                                    // dialog's shop keeper combo box sets, so code that uses
                                    // Employee works with the instance rendered last.
                                    __builder5.AddComponentReferenceCapture(360, (__value) => {
                                        Employee = (Syncfusion.Blazor.DropDowns.SfComboBox<System.Nullable<int>, EldeLin.Blazor.Shared.ViewModels.EmployeeViewModel>)__value;
                                    }
                                    );
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(361, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(362);
                                __builder4.AddAttribute(363, "Field", "IsActive");
                                __builder4.AddAttribute(364, "HeaderText", EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Status"));
                                __builder4.AddAttribute(365, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                __builder4.AddAttribute(366, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) => {
                                    var data = context as LocationViewModel ?? new();
                                    // IsActive is a bool?, and null is treated as inactive. For
                                    // example, true shows the localized Active label in an
                                    // activelocation span, while false and null both show Not
                                    // Active in a notactivelocation span.
                                    if (data.IsActive==null? false:(bool)data.IsActive)
                                    {
                                        __builder5.OpenElement(367, "span");
                                        __builder5.AddAttribute(368, "class", "activelocation");
                                        __builder5.AddAttribute(369, "b-e5uyrum82e");
                                        __builder5.AddContent(370, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Active"));
                                        __builder5.CloseElement();
                                    }
                                    else
                                    {
                                        __builder5.OpenElement(371, "span");
                                        __builder5.AddAttribute(372, "class", "notactivelocation");
                                        __builder5.AddAttribute(373, "b-e5uyrum82e");
                                        __builder5.AddContent(374, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(OPDictionary, "Not Active"));
                                        __builder5.CloseElement();
                                    }
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(375, "\n                        ");
                                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(376);
                                // The command column is hidden from the column chooser, so users
                                // cannot switch off the row buttons. Its buttons are added one by
                                // one, each behind its own permission key.
                                __builder4.AddAttribute(377, "ShowInColumnChooser", false);
                                __builder4.AddAttribute(378, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(379);
                                    __builder5.AddAttribute(380, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        // The edit button appears only with EDIT, matching
                                        // AllowEditing above. It uses the built-in Edit type, so
                                        // clicking it opens the dialog described by the edit
                                        // settings.
                                        if (Perms.ContainsKey("EDIT"))
                                        {
                                            __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(381);
                                            __builder6.AddAttribute(382, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Edit);
                                            __builder6.AddAttribute(383, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat" });
                                            __builder6.CloseComponent();
                                        }
                                        // The reports button appears only with ViewReport. Its
                                        // Title gives the hover text Go to Reports, its ID btn
                                        // lets OnCommandClicked tell it apart, and its type None
                                        // means the grid itself does nothing when it is clicked.
                                        if (Perms.ContainsKey("ViewReport"))
                                        {
                                            __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(384);
                                            __builder6.AddAttribute(385, "Title", "Go to Reports");
                                            __builder6.AddAttribute(386, "ID", "btn");
                                            __builder6.AddAttribute(387, "Type", Syncfusion.Blazor.Grids.CommandButtonType.None);
                                            __builder6.AddAttribute(388, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-paste-match-destination", CssClass = "e-flat" });
                                            __builder6.CloseComponent();
                                        }
                                        // The delete button appears only with DELETE. Its built-in
                                        // Delete type triggers the confirmation dialog enabled in
                                        // the edit settings before the row is removed.
                                        if (Perms.ContainsKey("DELETE"))
                                        {
                                            __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(389);
                                            __builder6.AddAttribute(390, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                                            __builder6.AddAttribute(391, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat" });
                                            __builder6.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ), 392, (System.Action<Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.LocationViewModel>>)((__value) => {
                            // The grid instance is stored in LocationGrid whenever the component
                            // reference is captured, so the base class can refresh, search or
                            // close dialogs on the same grid.
                            LocationGrid = __value;
                        }
                        ));
                    }
                    // This closes the margin div opened when Render is true. The heading and the
                    // grid both live inside it, so the two share the same 2rem margin.
                    __builder2.CloseElement();
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(393, "\n");
            // The style block follows Perm and sits outside every condition, so it is added even
            // when Render is false or locationDtos is null. Its rules target grid, dialog, toast
            // and layout classes and carry the same marker attribute as the elements above.
            __builder.AddMarkupContent(394, "<style b-e5uyrum82e>\n\n    .e-btn.e-primary {\n        padding: 1rem;\n    }\n\n    .e-dialog .e-btn.e-flat, .e-css.e-btn.e-flat {\n        background-color: transparent;\n        border-color: transparent;\n        color: blue;\n    }\n\n    .e-dlg-overlay {\n        display: flex;\n        flex-direction: row;\n        justify-content: space-around;\n        align-items: baseline;\n        align-content: space-between;\n        flex-wrap: wrap;\n        gap: 12px;\n        background: #FFFFFF 0% 0% no-repeat padding-box;\n        box-shadow: 0px 3px 6px #00000029;\n        border: 2px solid #BCE0FD;\n        border-radius: 11px;\n        opacity: 0.6;\n    }\n\n    .form-row {\n        display: flex;\n        gap: 12px;\n    }\n\n    #unable .e-toast-content {\n        background-color: #d4b0b0;\n    }\n\n    .e-grid .e-filtered::before {\n        color: red;\n     /*   set the color to filtered icon font-size: medium;\n        set the font-size to filtered icon*/\n    }\n\n    .flex-container {\n        display: flex;\n        flex-direction: row;\n    }\n\n    .flex-item {\n        display: flex;\n        flex-direction: column;\n    }\n\n    .flex-item-detail {\n        flex-grow: 6;\n        margin: 5px;\n    }\n\n    .e-toast-content {\n        background-color: #46aa5a91;\n    }\n\n    .Address {\n        height: 200px;\n    }\n</style>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The HttpClient is supplied by dependency injection through property injection. Blazor
        /// sets it after constructing the component and before its initialization methods run.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private System.Net.Http.HttpClient Http { get; set; }
    }
}
#pragma warning restore 1591
