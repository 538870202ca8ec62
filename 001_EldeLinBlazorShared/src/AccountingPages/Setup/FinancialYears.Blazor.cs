/*
 * Renders an authorised accounting page that lists financial years in a grid and, under each
 * expanded year, its financial months in a nested grid. Everything sits inside a permission
 * wrapper that hands back a dictionary of claims, and each key it contains switches on one action:
 * adding a year, deleting one, locking a year or locking a month. Row events, the year and month
 * lock handlers, the default dates for a new row and the `Render` flag all belong to
 * `FinancialPeriodsBase`. That base class receives the grid and modal references once they are
 * captured during rendering.
 */
using Microsoft.AspNetCore.Authorization;
using System.Collections.Generic;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;


using EldeLin.Blazor.Shared.ViewModels.Accounting;


namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    /// <summary>
    /// Only authenticated users can reach the page. The route is /FinancialPeriods even though the
    /// class is called FinancialYears, so links must use the route.
    /// </summary>
    [Authorize]
    [Route("/FinancialPeriods")]
    [Layout(typeof(AccountsLayout))]
    public class FinancialYears: FinancialPeriodsBase
    {
        /// <summary>
        /// The tree is built by hand with `RenderTreeBuilder`, and each integer passed to it is a
        /// sequence number that Blazor's diffing uses to match nodes between renders. Keep the
        /// numbers constant and increasing in source order when adding or moving nodes, or updates
        /// will rebuild or mismatch parts of the page.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // `Render` comes from the base class. While it is false, only the spinner at the
            // bottom is shown and no grid or reference capture happens, so `FinancialYearsGrid`
            // and `DraftDocumentsModal` stay unset until it turns true.
            if (Render)
            {
                // `Perm` takes the screen code and supplies `Claims` to the child content. Further
                // down, the checks use only `ContainsKey`, so a claim's value is never read and a
                // present key is enough to show its control.
                __builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
                __builder.AddAttribute(1, "ScreenCode", "AFP");
                // `Claims` is captured by every nested fragment below, including the column
                // templates, so all permission checks for one render use the same dictionary.
                __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<System.Collections.Generic.Dictionary<string, string>>)((Claims) => (__builder2) => {
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.PageTemplate>(3);
                    __builder2.AddAttribute(4, "TopLeft", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => {
            // The Add button exists only for users holding the "ADD" claim. The same claim also
            // gates the Save and Cancel command buttons further down.
            if (Claims.ContainsKey("ADD"))
            {
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(5);
                __builder3.AddAttribute(6, "IconClass", "fa-solid fa-plus");
                __builder3.AddAttribute(7, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, 
        async () => {
            // `FinancialYearsGrid` is assigned by the reference capture after the grid renders.
            // The button can only be clicked after that render, and the click opens the grid's
            // new-row editor.
            await FinancialYearsGrid.AddRecordAsync();
        }
    ));
                __builder3.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 => {
                    // `Translate` is applied to every visible label on the page, including header
                    // texts and status words, so the labels read here are lookup keys.
                    __builder4.AddContent(9, Translate("Add"));
                }
                ));
                __builder3.CloseComponent();
            }
        }
                        ));
                    __builder2.AddAttribute(10, "TopCenter", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>  {
                        __builder3.OpenElement(11, "h3");
                        __builder3.AddAttribute(12, "b-zye7vptgmr");
                        __builder3.AddContent(13, Translate("Financial Years"));
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => {
            // The outer grid is created through a generic helper that infers the row type from
            // `FinancialYears`, the base-class collection used as its data source. The three
            // `true` values are passed positionally to that helper. The child content fragment
            // defines the grid's settings, events, columns and detail template, and the trailing
            // callback stores the grid instance.
            __Blazor.EldeLin.Blazor.Shared.AccountingPages.Setup.FinancialYears.TypeInference.CreateSfGrid_0(__builder3, 15, 16, 
FinancialYears, 17, 
true, 18, 
true, 19, 
true, 20, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                // Inline editing is turned off while adding and deleting stay on. An existing year
                // therefore cannot be edited in the grid, and the only edit form is for a new row.
                // Every delete goes through a confirmation dialog first.
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(21);
                __builder4.AddAttribute(22, "AllowAdding", true);
                __builder4.AddAttribute(23, "AllowEditing", false);
                __builder4.AddAttribute(24, "AllowDeleting", true);
                __builder4.AddAttribute(25, "ShowDeleteConfirmDialog", true);
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(26, "\n                    ");
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<FinancialYearsView>>(27);
                // Toolbar clicks and each grid action's begin and complete stages go to handlers
                // in the base class. Any add or delete logic beyond the grid itself lives there.
                __builder4.AddAttribute(28, "OnToolbarClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, OnClicked));
                __builder4.AddAttribute(29, "OnActionBegin", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<FinancialYearsView>>(this, ActionBeginHandler));
                __builder4.AddAttribute(30, "OnActionComplete", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<FinancialYearsView>>(this, ActionCompleteHandler));
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(31, "\n\n                    ");
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(32);
                __builder4.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder5 => {
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(34);
                    // The Id column is hidden but still part of the grid's data, so it remains
                    // available to the base handlers through `FinancialYearsView`.
                    __builder5.AddAttribute(35, "Field", "Id");
                    __builder5.AddAttribute(36, "HeaderText", Translate("Id"));
                    __builder5.AddAttribute(37, "Visible", false);
                    __builder5.CloseComponent();
                    __builder5.AddMarkupContent(38, "\n                        ");
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(39);
                    __builder5.AddAttribute(40, "Field", "PeriodName");
                    __builder5.AddAttribute(41, "HeaderText", Translate("Period Name"));
                    // The period name can be neither entered nor changed in the grid, so a new row
                    // gets its name from the action handlers or the data source rather than from
                    // the user.
                    __builder5.AddAttribute(42, "AllowAdding", false);
                    __builder5.AddAttribute(43, "AllowEditing", false);
                    __builder5.CloseComponent();
                    __builder5.AddMarkupContent(44, "\n                        ");
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(45);
                    __builder5.AddAttribute(46, "HeaderText", Translate("Start Date"));
                    __builder5.AddAttribute(47, "Field", "StartDate");
                    __builder5.AddAttribute(48, "Format", "d");
                    // `startDate` and `endDate` from the base class fill in the date pickers of a
                    // new row. They are read at render time, so changing them takes effect on the
                    // next render.
                    __builder5.AddAttribute(49, "DefaultValue", startDate);
                    __builder5.AddAttribute(50, "EditType", Syncfusion.Blazor.Grids.EditType.DatePickerEdit);
                    // Only the start date carries a Required rule, so the grid will not save a new
                    // row with an empty start date. The end date column has no validation rule
                    // here.
                    __builder5.AddAttribute(51, "ValidationRules", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ValidationRules>(new Syncfusion.Blazor.Grids.ValidationRules { Required = true }));
                    __builder5.CloseComponent();
                    __builder5.AddMarkupContent(52, "\n                        ");
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(53);
                    __builder5.AddAttribute(54, "HeaderText", Translate("End Date"));
                    __builder5.AddAttribute(55, "Field", "EndDate");
                    __builder5.AddAttribute(56, "Format", "d");
                    __builder5.AddAttribute(57, "DefaultValue", endDate);
                    __builder5.AddAttribute(58, "EditType", Syncfusion.Blazor.Grids.EditType.DatePickerEdit);
                    __builder5.CloseComponent();
                    __builder5.AddMarkupContent(59, "\n                        ");
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(60);
                    __builder5.AddAttribute(61, "HeaderText", Translate("Status"));
                    // The template receives the row as `object` and casts it to
                    // `FinancialYearsView`. A row with `IsClosed` false shows "Open" with class
                    // "open", and any other row shows "Closed" with class "closed".
                    __builder5.AddAttribute(62, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) => {
            if (!(context as FinancialYearsView).IsClosed)
            {
                __builder6.OpenElement(63, "span");
                __builder6.AddAttribute(64, "class", "open");
                __builder6.AddAttribute(65, "b-zye7vptgmr");
                __builder6.AddContent(66, Translate("Open"));
                __builder6.CloseElement();
            }
            else
            {
                __builder6.OpenElement(67, "span");
                __builder6.AddAttribute(68, "class", "closed");
                __builder6.AddAttribute(69, "b-zye7vptgmr");
                __builder6.AddContent(70, Translate("Closed"));
                __builder6.CloseElement();
            }
        }
                    ));
                    __builder5.CloseComponent();
                    __builder5.AddMarkupContent(71, "\n                        ");
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(72);
                    __builder5.AddAttribute(73, "HeaderText", Translate("Manage"));
                    __builder5.AddAttribute(74, "Width", "150");
                    // The template parameter is named `IsClosed`, but it holds the whole row
                    // object, which is then cast to `FinancialYearsView`.
                    __builder5.AddAttribute(75, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((IsClosed) => (__builder6) => {
            var financialYear = IsClosed as FinancialYearsView;
            // Only users with the "CloseYear" claim see the lock button, and otherwise the cell is
            // empty.
            if (Claims.ContainsKey("CloseYear"))
            {
                __builder6.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(76);
                // The same `CloseYear` method is bound whatever state the row is in, so it has to
                // work out from the row whether to lock or unlock.
                __builder6.AddAttribute(77, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                () => CloseYear(financialYear)
                ));
                __builder6.AddAttribute(78, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder7 => {
                    __builder7.OpenElement(79, "i");
                    // The icon and label follow the row's current state. An open year gets class
                    // "fa-solid fa-lock" with the label "Lock", and a closed year gets "fa-solid
                    // fa-lock-open" with the label "Unlock".
                    __builder7.AddAttribute(80, "class", "fa-solid fa-lock" + (financialYear.IsClosed ? "-open" : ""));
                    __builder7.AddAttribute(81, "b-zye7vptgmr");
                    __builder7.CloseElement();
                    __builder7.AddContent(82, " ");
                    __builder7.AddContent(83, Translate(financialYear.IsClosed ? "Unlock" : "Lock"));
                }
                ));
                __builder6.CloseComponent();
            }
        }
                    ));
                    __builder5.CloseComponent();
                    __builder5.AddMarkupContent(84, "\n                        ");
                    __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(85);
                    __builder5.AddAttribute(86, "HeaderText", Translate("Manage"));
                    __builder5.AddAttribute(87, "Width", "150");
                    __builder5.AddAttribute(88, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder6 => {
            // The command column appears in every row, but its buttons depend on claims. "DELETE"
            // adds the delete command, which goes through the confirmation dialog enabled above.
            // "ADD" adds Save and Cancel, which take effect on the new-row form since inline
            // editing is off.
            __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(89);
            __builder6.AddAttribute(90, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder7 => {
                if (Claims.ContainsKey("DELETE"))
                {
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(91);
                    __builder7.AddAttribute(92, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                    __builder7.AddAttribute(93, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions { IconCss = "e-icons e-delete", CssClass = "e-flat" }));
                    __builder7.CloseComponent();
                }
                if (Claims.ContainsKey("ADD"))
                {
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(94);
                    __builder7.AddAttribute(95, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Save);
                    __builder7.AddAttribute(96, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions { IconCss = "e-icons e-save", CssClass = "e-flat" }));
                    __builder7.CloseComponent();
                    __builder7.AddMarkupContent(97, "\n                                    ");
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(98);
                    __builder7.AddAttribute(99, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Cancel);
                    __builder7.AddAttribute(100, "ButtonOption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions { IconCss = "e-icons e-cancel-icon", CssClass = "e-flat" }));
                    __builder7.CloseComponent();
                }
            }
            ));
            __builder6.CloseComponent();
        }
    ));
                    __builder5.CloseComponent();
                }
                ));
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(101, "\n                    ");
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridTemplates>(102);
                // Expanding a year renders a nested months grid bound to that year's
                // `FinancialMonths` collection. The query keeps only months whose
                // `FinancialYearId` equals the year's `Id`, so a month listed under the wrong year
                // is filtered out of the view.
                __builder4.AddAttribute(103, "DetailTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)(context => (__builder5) => {
            __builder5.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<FinancialMonthsView>>(104);
            __builder5.AddAttribute(105, "ID", "FinancialMonths");
            __builder5.AddAttribute(106, "DataSource", (context as FinancialYearsView).FinancialMonths);
            __builder5.AddAttribute(107, "Query", new Query().Where("FinancialYearId", "equal", (context as FinancialYearsView).Id));
            __builder5.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder6 => {
                __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(109);
                // The nested grid shows eight months per page, so a twelve-month year spreads over
                // two pages of eight and four.
                __builder6.AddAttribute(110, "PageSize", 8);
                __builder6.CloseComponent();
                __builder6.AddMarkupContent(111, "\n                                    ");
                __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(112);
                __builder6.AddAttribute(113, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder7 => {
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(114);
                    __builder7.AddAttribute(115, "AllowGrouping", false);
                    __builder7.AddAttribute(116, "Field", "Id");
                    // Marking `Id` as the primary key lets the months grid identify rows for its
                    // own operations, even though the column is hidden.
                    __builder7.AddAttribute(117, "IsPrimaryKey", true);
                    __builder7.AddAttribute(118, "HeaderText", Translate("Id"));
                    __builder7.AddAttribute(119, "Visible", false);
                    __builder7.CloseComponent();
                    __builder7.AddMarkupContent(120, "\n                                        ");
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(121);
                    __builder7.AddAttribute(122, "AllowGrouping", false);
                    __builder7.AddAttribute(123, "Field", "FinancialMonthName");
                    __builder7.AddAttribute(124, "HeaderText", Translate("Financial Month Name"));
                    __builder7.CloseComponent();
                    __builder7.AddMarkupContent(125, "\n                                        ");
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(126);
                    __builder7.AddAttribute(127, "AllowGrouping", false);
                    __builder7.AddAttribute(128, "Field", "StartDate");
                    __builder7.AddAttribute(129, "Format", "d");
                    __builder7.AddAttribute(130, "HeaderText", Translate("Start Date"));
                    __builder7.CloseComponent();
                    __builder7.AddMarkupContent(131, "\n                                        ");
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(132);
                    __builder7.AddAttribute(133, "AllowGrouping", false);
                    __builder7.AddAttribute(134, "Field", "EndDate");
                    __builder7.AddAttribute(135, "Format", "d");
                    __builder7.AddAttribute(136, "HeaderText", Translate("End Date"));
                    __builder7.CloseComponent();
                    __builder7.AddMarkupContent(137, "\n                                        ");
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(138);
                    __builder7.AddAttribute(139, "AllowGrouping", false);
                    __builder7.AddAttribute(140, "Field", "IsClosed");
                    __builder7.AddAttribute(141, "HeaderText", Translate("Status"));
                    // This template works the same way as the year status column, but it casts the
                    // row to `FinancialMonthsView`. The `Field` set on this column binds the value
                    // without changing what the template shows.
                    __builder7.AddAttribute(142, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((IsClosed) => (__builder8) => {
            if (!(IsClosed as FinancialMonthsView).IsClosed)
            {
                __builder8.OpenElement(143, "span");
                __builder8.AddAttribute(144, "class", "open");
                __builder8.AddAttribute(145, "b-zye7vptgmr");
                __builder8.AddContent(146, Translate("Open"));
                __builder8.CloseElement();
            }
            else
            {
                __builder8.OpenElement(147, "span");
                __builder8.AddAttribute(148, "class", "closed");
                __builder8.AddAttribute(149, "b-zye7vptgmr");
                __builder8.AddContent(150, Translate("Closed"));
                __builder8.CloseElement();
            }
        }
                        ));
                    __builder7.CloseComponent();
                    __builder7.AddMarkupContent(151, "\n                                        ");
                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(152);
                    __builder7.AddAttribute(153, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    __builder7.AddAttribute(154, "HeaderText", "");
                    // The column has an empty header and right-aligned content, and it holds only
                    // the month lock button.
                    __builder7.AddAttribute(155, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((IsClosed) => (__builder8) => {
            var financialMonths = IsClosed as FinancialMonthsView;
            // The month lock button appears only for users holding the "CloseMonth" claim, which
            // is separate from "CloseYear". A user can therefore be allowed to lock months without
            // being allowed to lock years, or the other way round.
            if (Claims.ContainsKey("CloseMonth"))
            {
                __builder8.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(156);
                // `CloseMonth` receives the month row and is bound whatever its state, mirroring
                // the year button. The icon and label below switch between "Lock" and "Unlock"
                // from `IsClosed` in the same way.
                __builder8.AddAttribute(157, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                () => CloseMonth(financialMonths)
                ));
                __builder8.AddAttribute(158, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder9 => {
                    __builder9.OpenElement(159, "i");
                    __builder9.AddAttribute(160, "class", "fa-solid fa-lock" + (financialMonths.IsClosed ? "-open" : ""));
                    __builder9.AddAttribute(161, "b-zye7vptgmr");
                    __builder9.CloseElement();
                    __builder9.AddContent(162, " ");
                    __builder9.AddContent(163, Translate(financialMonths.IsClosed ? "Unlock" : "Lock"));
                }
                ));
                __builder8.CloseComponent();
            }
        }
                        ));
                    __builder7.CloseComponent();
                }
                ));
                __builder6.CloseComponent();
            }
        ));
            // Every expanded year's detail grid writes to the same `FinancialMonthsGrid` field.
            // With several years expanded, the field holds whichever months grid was captured
            // last.
            __builder5.AddComponentReferenceCapture(164, (__value) => {
                FinancialMonthsGrid = (Syncfusion.Blazor.Grids.SfGrid<EldeLin.Blazor.Shared.ViewModels.Accounting.FinancialMonthsView>)__value;
            }
            );
            __builder5.CloseComponent();
        }
    ));
                __builder4.CloseComponent();
            }
    ), 165, (__value) => {
                // The captured outer grid instance is stored for the Add button and the base-class
                // handlers. It stays null while `Render` is false.
                FinancialYearsGrid = __value;
            }
            );
            __builder3.AddMarkupContent(166, "\n\n                ");
            // The modal is placed once, beside the grid and inside the permission wrapper, and it
            // has no parameters. Its reference is captured so base-class code can open it.
            __builder3.OpenComponent<DraftDocumentsModal>(167);
            __builder3.AddComponentReferenceCapture(168, (__value) => {
                DraftDocumentsModal = (DraftDocumentsModal)__value;
            }
            );
            __builder3.CloseComponent();
        }
    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(169, "\n\n        ");
                    // The explanation component receives a fixed screen identifier and is rendered
                    // under the page template for every user who passes `Perm`, whatever claims
                    // they hold.
                    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(170);
                    __builder2.AddAttribute(171, "Screenid", 71);
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
            }
            else
            {
                // Until the base class sets `Render` to true, this spinner is the only thing on
                // the page.
                __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(172);
                __builder.CloseComponent();
            }
        }
    }
}
