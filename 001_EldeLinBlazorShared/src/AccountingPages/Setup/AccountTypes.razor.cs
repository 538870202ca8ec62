/*
 * Renders the account-type setup page as a grid inside a permission wrapper, and renders nothing
 * until AccountTypesViewModel is set and pdic is true. Members not declared here come from
 * AccountTypesBase: the view model, ToolbarItems, ATDictionary, screenid, _languageHelper, OnInput
 * and ActionBeginHandler. The Perm component (screen code "AAT") hands its child template a Perms
 * dictionary, and the keys in that dictionary decide whether a command column appears and which
 * buttons it holds. The search box and grid actions call back into the base-class handlers. The
 * rendered grid instance is stored in AccountTypesGrid so that base-class code can work with it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup;
/// <summary>
/// Only authorized users can reach this component. It is routed at /AccountTypes and renders inside
/// UserMLayout.
/// </summary>
[Authorize]
[Layout(typeof(UserMLayout))]
[Route("/AccountTypes")]
public class AccountTypes : AccountTypesBase
{
    /// <summary>
    /// Both services are injected when the component is created. Being private, they are visible
    /// only inside this class.
    /// </summary>
    [Inject] private HttpClient Http { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Runs on every render. The integer first argument of each builder call is a sequence number
    /// the renderer uses to match output between renders, so each position keeps its own constant.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // While either condition fails, the method emits no markup at all, not even a placeholder.
        // A later re-render after both hold shows the whole page.
        if(AccountTypesViewModel is not null && pdic == true)
        {
#pragma warning disable 1591
            // Perm receives the screen code and a template of type
            // RenderFragment<Dictionary<string,string>>. Whatever dictionary Perm passes in
            // becomes Perms, and Perms is tested further down to decide which grid buttons to
            // render.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
            __builder.AddAttribute(1, "ScreenCode", "AAT");
            __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<string, string>>)((Perms) => (__builder2) => {
                __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
                // The screen id from the base class is passed to the explanation component and
                // type-checked as an int.
                __builder2.AddAttribute(4, "Screenid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(screenid));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(5, "\n\t");
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "m-4");
                __builder2.AddAttribute(8, "b-7zu1im7skj");
                // Builds an SfGrid of AccountTypesView from sequence/value pairs: the text
                // "AccountType", the view-model data, ToolbarItems, the RTL flag from the language
                // helper, and the child content below. The pair at sequence 61 captures the grid
                // reference.
                __Blazor.EldeLin.Blazor.Shared.AccountingPages.Setup.AccountTypes.TypeInference.CreateSfGrid_0<EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView>(__builder2, 9, 10, "AccountType", 11, AccountTypesViewModel, 12, ToolbarItems, 13, _languageHelper.IsRTL, 14, (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // The toolbar holds a single Input-type item aligned right, and its template
                    // is a search text box.
                    __builder3.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(15);
                    __builder3.AddAttribute(16, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(17);
                        __builder4.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(19);
                            __builder5.AddAttribute(20, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemType>(Syncfusion.Blazor.Navigations.ItemType.Input));
                            __builder5.AddAttribute(21, "Align", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Navigations.ItemAlign>(Syncfusion.Blazor.Navigations.ItemAlign.Right));
                            __builder5.AddAttribute(22, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(23);
                                // The placeholder is the localized text that ATDictionary returns
                                // for the key "Search"; the column headers further down are looked
                                // up the same way.
                                __builder6.AddAttribute(24, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ATDictionary["Search"]));
                                // OnInput runs on each input event. Because the callback is
                                // created with this as its receiver, the component re-renders
                                // after the handler returns.
                                __builder6.AddAttribute(25, "Input", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Inputs.InputEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, new System.Action<Syncfusion.Blazor.Inputs.InputEventArgs>(OnInput))));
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
                    __builder3.AddMarkupContent(26, "\n\t\n        ");
                    // Adding, editing and deleting are enabled on the grid regardless of Perms.
                    // Permissions only decide which command buttons are rendered in the column
                    // further down.
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(27);
                    __builder3.AddAttribute(28, "AllowAdding", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddAttribute(29, "AllowEditing", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddAttribute(30, "AllowDeleting", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(31, "\n\t\t");
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView>>(32);
                    // ActionBeginHandler receives the grid's ActionEventArgs for an action before
                    // the grid carries that action out.
                    __builder3.AddAttribute(33, "OnActionBegin", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView>>(this, new System.Action<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView>>(ActionBeginHandler))));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(34, "\n\t\t");
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(35);
                    __builder3.AddAttribute(36, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(37);
                        // TypeName carries a Required validation rule, so a row cannot be saved
                        // with it empty. TypeName2 has no rule and may be left blank.
                        __builder4.AddAttribute(38, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TypeName"));
                        __builder4.AddAttribute(39, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ATDictionary["Type Name"]));
                        __builder4.AddAttribute(40, "ValidationRules", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ValidationRules>(new Syncfusion.Blazor.Grids.ValidationRules { Required = true }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(41, "\n\t\t\t\t\t");
                        __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(42);
                        __builder4.AddAttribute(43, "Field", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("TypeName2"));
                        __builder4.AddAttribute(44, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ATDictionary["Foreign Type Name"]));
                        __builder4.CloseComponent();
                        // The command column exists only if Perms has EDIT or DELETE. With neither
                        // key, for example Perms holding only "VIEW", the grid shows just the two
                        // name columns and has no Save or Cancel buttons either.
                        if (Perms.ContainsKey("EDIT") || Perms.ContainsKey("DELETE"))
                        {
                            __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(45);
                            __builder4.AddAttribute(46, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ATDictionary["Manage Records"]));
                            __builder4.AddAttribute(47, "Width", "150");
                            __builder4.AddAttribute(48, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(49);
                                __builder5.AddAttribute(50, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    // The Edit button needs the EDIT key itself, and the Delete
                                    // button needs the DELETE key.
                                    if (Perms.ContainsKey("EDIT"))
                                    {
                                        __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(51);
                                        __builder6.AddAttribute(52, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonType>(Syncfusion.Blazor.Grids.CommandButtonType.Edit));
                                        __builder6.AddAttribute(53, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-edit", CssClass = "e-flat" }));
                                        __builder6.CloseComponent();
                                    }
                                    if (Perms.ContainsKey("DELETE"))
                                    {
                                        __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(62);
                                        __builder6.AddAttribute(63, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonType>(Syncfusion.Blazor.Grids.CommandButtonType.Delete));
                                        __builder6.AddAttribute(64, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-delete", CssClass = "e-flat" }));
                                        __builder6.CloseComponent();
                                    }
                                    // Save and Cancel are added whenever the column exists,
                                    // whichever key caused it to appear. With only DELETE present,
                                    // the column shows Delete, Save and Cancel.
                                    __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(54);
                                    __builder6.AddAttribute(55, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonType>(Syncfusion.Blazor.Grids.CommandButtonType.Save));
                                    __builder6.AddAttribute(56, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-save", CssClass = "e-flat" }));
                                    __builder6.CloseComponent();
                                    __builder6.AddMarkupContent(57, "\n\t\t\t\t\t\t\t\t");
                                    __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(58);
                                    __builder6.AddAttribute(59, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonType>(Syncfusion.Blazor.Grids.CommandButtonType.Cancel));
                                    __builder6.AddAttribute(60, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions() { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" }));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ), 61, (Action<global::Syncfusion.Blazor.Grids.SfGrid<global::EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView>>)((global::Syncfusion.Blazor.Grids.SfGrid<global::EldeLin.Blazor.Shared.ViewModels.Accounting.AccountTypesView> __value) => {
                    // The grid instance is assigned after it renders. AccountTypesGrid therefore
                    // stays null until the condition at the top of the method first holds and the
                    // grid has rendered.
                    AccountTypesGrid = __value;
                }
                ));
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
#pragma warning restore 1591
        }
    }
}
