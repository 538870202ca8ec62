/*
 * Renders the service type setup page: a heading, a screen explanation and a Syncfusion grid of
 * ServiceTypes, all inside a Perm component whose dictionary decides which edit actions are
 * offered. Nothing inside Perm is drawn until Render is true, and the explanation and grid also
 * wait until ServiceTypes is non-null, so the code that sets those two members controls when the
 * page appears. Rows are edited in a dialog whose body depends on the row's Id: a record with Id
 * zero or less gets a name textbox, while a record with a positive Id gets the account setup
 * component, which is captured into productAccount. Search text goes to OnInput, grid actions go
 * to ActionBeginHandler, and the grid instance is stored in ServiceTypeGrid.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using EldeLin.Blazor.Shared.Components.Utilities;
using System;

namespace EldeLin.Blazor.Shared.AccountingPages.ServicePages
{
	/// <summary>
	/// The page is reached at /ServiceTypes, drawn inside AccountsLayout, and marked as needing an
	/// authorized user.
	/// </summary>
	[Authorize]
	[Layout(typeof(AccountsLayout))]
	[Route("/ServiceTypes")]
	public class ServiceTypeSetup : ServiceTypeBase
	{





		///////////////////////Variable Declaration//////////////////////////////
		/// <summary>
		/// Injectable property of type NavigationManager, which allows to navigate between various URLs and control the navigation flow.
		/// </summary>
		[Inject] private NavigationManager NavigationManager { get; set; }
		/// <summary>
		/// Injectable property of type HttpClient, which configures the options for HTTP requests sent on its behalf.
		/// </summary>
		[Inject] private HttpClient Http { get; set; }

		/// <summary>
		/// Builds the service type page with its screen explanation, grid and edit dialog
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
            // The integer passed to each builder call is a render sequence number, which Blazor
            // uses to match output between renders, so each call site keeps its own fixed value.
            __builder.OpenComponent<Perm>(0);
            // The screen code is a fixed literal passed to Perm as given.
            __builder.AddAttribute(1, "ScreenCode", "RDRZP");
            // Perm calls this template with a string dictionary, named Perms here. Only the
            // presence of the EDIT, DELETE and ADD keys is checked further down; the values are
            // never read.
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Dictionary<string, string>>)((Perms) => (__builder2) => {
                // While Render is false, Perm gets empty content, so not even the heading is
                // shown.
                if (Render)
                {
                    __builder2.OpenElement(3, "div");
                    __builder2.AddAttribute(4, "style", "margin: 2rem;");
                    __builder2.AddAttribute(5, "b-wkwf3l47xl");
                    __builder2.OpenElement(6, "h3");
                    __builder2.AddAttribute(7, "b-wkwf3l47xl");
                    // Visible text is looked up in OPDictionary by a fixed phrase key, and every
                    // label in this page is read the same way.
                    __builder2.AddContent(8, OPDictionary["Services Types"]);
                    __builder2.CloseElement();
                    // The heading above is shown either way; only the explanation and the grid
                    // wait for ServiceTypes to be loaded.
                    if (ServiceTypes != null)
                    {
                        __builder2.OpenComponent<global::EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(9);
                        __builder2.AddAttribute(10, "Screenid", screenid);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(11, "\n\t\t\t\t");
						// Builds the grid bound to ServiceTypes, with three boolean grid options
						// set to true and a toolbar listing Add. The last argument stores the grid
						// instance in ServiceTypeGrid each time the reference is captured.
						__Blazor.EldeLin.Blazor.Shared.AccountingPages.ServicePages.ServiceTypeSetup.TypeInference.CreateSfGrid_0(__builder2, 12, 13, ServiceTypes, 14, true, 15, true, 16, true, 17, new List<string>() { "Add" }, 18, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<SfToolbar>(19);
                            __builder3.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<ToolbarItems>(21);
                                __builder4.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<ToolbarItem>(23);
                                    __builder5.AddAttribute(24, "Type", ItemType.Input);
                                    // A right-aligned toolbar item that holds a custom input
                                    // template instead of a built-in button.
                                    __builder5.AddAttribute(25, "Align", ItemAlign.Right);
                                    __builder5.AddAttribute(26, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        __builder6.OpenComponent<SfTextBox>(27);
                                        __builder6.AddAttribute(28, "Placeholder", OPDictionary["Search"]);
                                        // Typing in the search box raises Input, which is routed
                                        // to OnInput on this component.
                                        __builder6.AddAttribute(29, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, OnInput));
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
                            __builder3.AddMarkupContent(30, "\n\t\t\t\t\t\t");
                            __builder3.OpenComponent<GridEditSettings>(31);
                            // Edit, delete and add are each allowed only when the matching key
                            // exists in Perms, so a missing key turns that action off on the grid
                            // itself.
                            __builder3.AddAttribute(32, "AllowEditing", Perms.ContainsKey("EDIT"));
                            __builder3.AddAttribute(33, "AllowDeleting",  Perms.ContainsKey("DELETE"));
                            __builder3.AddAttribute(34, "AllowAdding",  Perms.ContainsKey("ADD"));
                            // Double-clicking a row opens the edit dialog, but only while
                            // AllowEditing is true.
                            __builder3.AddAttribute(35, "AllowEditOnDblClick", true);
                            __builder3.AddAttribute(36, "Mode", EditMode.Dialog);
                            __builder3.AddAttribute(37, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => ( __builder4)=>{
                                // A null context, or one that is not a ServiceType, is replaced by
                                // a new ServiceType, and its Id chooses the heading in the same
                                // way. For example, a record with Id 7 gets the account setup
                                // heading, and one with Id 0 gets the new service type heading.
                                if (((context as ServiceType) ?? new ServiceType()).Id > 0)
                                {
                                    __builder4.OpenElement(38,"span");
                                    __builder4.AddAttribute(39, "b-wkwf3l47xl");
                                    __builder4.AddContent(40,OPDictionary["Service Type Account Setup"]);
                                    __builder4.CloseElement();
                                }
                                else
                                {
                                    __builder4.OpenElement(41,"span");
                                    __builder4.AddAttribute(42, "b-wkwf3l47xl");
                                    __builder4.AddContent(43,OPDictionary["New Service Type"]);
                                    __builder4.CloseElement();
                                }
                            }
                            ));
                            __builder3.AddAttribute(44, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => ( __builder4)=>{
                                // The dialog body works on this instance; the textbox below writes
                                // straight onto it.
                                ServiceType servicetype = (context as ServiceType) ?? new ServiceType();
                                __builder4.OpenElement(45,"div");
                                __builder4.AddAttribute(46, "class", "flex-container");
                                __builder4.AddAttribute(47, "b-wkwf3l47xl");
                                __builder4.OpenElement(48,"div");
                                __builder4.AddAttribute(49, "class", "flex-item");
                                __builder4.AddAttribute(50, "b-wkwf3l47xl");
                                // The two Id checks cover every value with no overlap, so the
                                // dialog shows exactly one of its two bodies. A name can only be
                                // typed while Id is zero or less; a record with a positive Id
                                // shows its accounts instead.
                                if (servicetype.Id <= 0)
                                {
                                    __builder4.OpenElement(51,"div");
                                    __builder4.AddAttribute(52, "class", "flex-item-detail");
                                    __builder4.AddAttribute(53, "b-wkwf3l47xl");
                                    __builder4.OpenElement(54,"label");
                                    __builder4.AddAttribute(55, "class", "dialogheader");
                                    __builder4.AddAttribute(56, "b-wkwf3l47xl");
                                    __builder4.AddContent(57,OPDictionary["Service Type"]);
                                    __builder4.CloseElement();
                                    __builder4.AddMarkupContent(58,"\n\t\t\t\t\t\t\t\t\t\t\t");
                                    __builder4.OpenComponent<SfTextBox>(59);
                                    __builder4.AddAttribute(60, "ID", "ServiceTypeName");
                                    __builder4.AddAttribute(61, "Value", servicetype.ServiceTypeName);
                                    // Each change to the textbox sets ServiceTypeName on the
                                    // record shown in the dialog.
                                    __builder4.AddAttribute(62, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, __value => servicetype.ServiceTypeName = __value));
                                    // The expression names the bound property so that form
                                    // components can find the field for validation.
                                    __builder4.AddAttribute(63, "ValueExpression", (Expression<Func<string>>)( () => servicetype.ServiceTypeName ));
                                    __builder4.CloseComponent();
                                    __builder4.CloseElement();
                                }
                                if (servicetype.Id > 0)
                                {
                                    __builder4.OpenElement(64,"div");
                                    __builder4.AddAttribute(65, "col-6");
                                    __builder4.AddAttribute(66, "col-sm-4");
                                    __builder4.AddAttribute(67, "b-wkwf3l47xl");
                                    __builder4.OpenElement(68,"fieldset");
                                    __builder4.AddAttribute(69, "b-wkwf3l47xl");
                                    __builder4.OpenElement(70,"legend");
                                    __builder4.AddAttribute(71, "b-wkwf3l47xl");
                                    __builder4.OpenElement(72,"h3");
                                    __builder4.AddAttribute(73, "b-wkwf3l47xl");
                                    __builder4.AddContent(74,OPDictionary["Accounts"]);      
                                    __builder4.CloseElement();
                                    __builder4.CloseElement();
                                    __builder4.AddMarkupContent(75,"\n\t\t\t\t\t\t\t\t\t\t\t\t");
                                    // The account setup component is set up for services and given
                                    // this record's Id, so it is only built for records that
                                    // already have a positive Id.
                                    __builder4.OpenComponent<Pages.ProductAccountSetupsComp>(76);
                                    __builder4.AddAttribute(77, "IsServices", true);
                                    __builder4.AddAttribute(78, "ServiceTypeId", servicetype.Id);
                                    // productAccount holds whichever instance was rendered most
                                    // recently and is only assigned once a dialog with a positive
                                    // Id has been drawn.
                                    __builder4.AddComponentReferenceCapture(79, (__value) => {productAccount = (Pages.ProductAccountSetupsComp)__value;});
                                    __builder4.CloseComponent();
                                    __builder4.CloseElement();
                                    __builder4.CloseElement();
                                }   
                                __builder4.CloseElement();
                                __builder4.CloseElement();       
                            }
                          ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(80,"\n\t\t\t\t\t");
                            __builder3.OpenComponent<GridFilterSettings>(81);
                            // Columns use Excel-style filter menus.
                            __builder3.AddAttribute(82, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(83,"\n\t\t\t\t\t");
                            __builder3.OpenComponent<GridEvents<ServiceType>>(84);
                            // ActionBeginHandler receives each grid action, such as add, save or
                            // delete, before the grid carries it out.
                            __builder3.AddAttribute(85, "OnActionBegin", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.ServiceType>>(this, ActionBeginHandler));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(86, "\n\t\t\t\t\t");
                            __builder3.OpenComponent<GridColumns>(87);
                            __builder3.AddAttribute(88, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<GridColumn>(89);
                                // The column is bound by property name as a string, so renaming
                                // ServiceTypeName on ServiceType breaks this column without a
                                // compile error.
                                __builder4.AddAttribute(90, "Field", "ServiceTypeName");
                                __builder4.AddAttribute(91, "HeaderText", OPDictionary["Service Type"]);
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(92, "\n\t\t\t\t\t\t");
                                __builder4.OpenComponent<GridColumn>(93);
                                __builder4.AddAttribute(94, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                    __builder5.OpenComponent<GridCommandColumns>(95);
                                    __builder5.AddAttribute(96, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                        // The edit button appears under the same EDIT key check
                                        // that sets AllowEditing, so the button and dialog editing
                                        // stay in step. With no EDIT key, this command column
                                        // stays empty.
                                        if (Perms.ContainsKey("EDIT"))
                                        {
                                            __builder6.OpenComponent<GridCommandColumn>(97);
                                            __builder6.AddAttribute(98, "Type", CommandButtonType.Edit);
                                            // Uses the built-in edit icon on a flat button.
                                            __builder6.AddAttribute(99, "ButtonOption", new CommandButtonOptions() { IconCss = "e-icons e-edit", CssClass = "e-flat"});
                                            __builder6.CloseComponent();
                                        }
                                    }
                                    ));
                                    __builder5.CloseComponent();
                                }
                                ));
                                __builder4.CloseComponent();
                            }));
                            __builder3.CloseComponent();

                        }), 100, (__value) => {ServiceTypeGrid = __value;});
                    }
                    __builder2.CloseElement();
                }
            }  ));
            __builder.CloseComponent();
        }
        /////////////////////////////////////////////////////////////////////////////////////
    }
}
