/*
 * Builds the price list screen by hand on the Blazor render tree, with no markup. A Perm component
 * for screen code "IPG" passes in a permission dictionary. That dictionary decides whether the Add
 * button, the grid's edit, delete and add settings, and the Edit and Delete row buttons appear.
 * Inside a PageTemplate, a Syncfusion grid bound to PriceLists shows name, description, a hidden
 * Id key, minimum amount, discount, the date-restricted flag and start and end dates. Grid actions
 * and cell selection go to the inherited ActionBeginHandler and CellSelectHandler, and a
 * DeleteConfirmModal reports the user's choice to Confirmdelete. References to the grid and the
 * modal are captured into PageGrid and DeleteConfirmation so that the inherited members can drive
 * them.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.SignalR.Client;
using IHttpClientFactory = System.Net.Http.IHttpClientFactory;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Text.Json;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Inventory_Pages.PriceGroup
{
    public class PriceList : PriceListPageBase
    {
        [Inject] NavigationManager NavigationManager { get; set; }
        [Inject] private HttpClient Http { get; set; }


        public PriceList()
        {

        }

        /// <summary>
        /// Each OpenComponent, OpenElement and AddAttribute call takes a literal sequence number
        /// that Blazor uses to match frames between renders, so these must stay fixed constants,
        /// unique and rising within each builder; gaps in the numbering are harmless, but reusing
        /// or reordering numbers makes diffing replace content instead of updating it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "IPG");
            // Perm renders this fragment with the permission map for the screen; only key presence
            // is tested below ("ADD", "EDIT", "DELETE"), never the values.
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perm => permBuilder =>
            {
                // Stored on every render before any nested fragment runs, so the top bar, the grid
                // settings and the command column all read the same permission set.
                Perms = perm;
                permBuilder.OpenComponent<PageTemplate>(3);
                permBuilder.AddAttribute(4, "TopCenter", (RenderFragment)(topCenter =>
                {
                    topCenter.OpenElement(5, "h3");
                    topCenter.AddContent(6, TranslateTxt("Price Lists"));
                    topCenter.CloseElement();
                }));
                permBuilder.AddAttribute(7, "TopRight", (RenderFragment)(topRight =>
                {
                    // Without the "ADD" key the top-right slot renders nothing at all.
                    if (Perms.ContainsKey("ADD"))
                    {
                        topRight.OpenComponent<MdButton>(8);
                        topRight.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(async () =>
                        {
                            // Goes through PageGrid, which is filled by the reference capture on
                            // the grid further down, so the button starts the grid's own add-row
                            // flow.
                            await PageGrid.AddRecordAsync();
                        })));
                        topRight.AddAttribute(10, "IconClass", "fa-solid fa-plus");
                        topRight.AddAttribute(11, "ChildContent", (RenderFragment)(buttonContent =>
                        {
                            // This label, the command column header and the modal message are
                            // looked up in PGDictionary; every other caption goes through
                            // TranslateTxt.
                            buttonContent.AddContent(12, DictionaryExtension.GetValueOrDefault(PGDictionary, "Add New Price List"));
                        }));
                        topRight.CloseComponent();
                    }
                }));
                permBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfGrid<PriceListView>>(14);
                    content.AddAttribute(15, "ID", "PriceLists");
                    // The grid displays whatever collection PriceLists holds at render time.
                    content.AddAttribute(16, "DataSource", PriceLists);
                    content.AddAttribute(17, "AllowPaging", true);
                    content.AddAttribute(18, "AllowSorting", true);
                    content.AddAttribute(19, "Height", "100%");
                    // Toolbar items come from the inherited buttons value.
                    content.AddAttribute(20, "Toolbar", buttons);
                    content.AddAttribute(21, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridEditSettings>(22);
                        // Editing, deleting and adding are allowed only when the matching
                        // permission key exists, so without "EDIT" the grid refuses edits even if
                        // triggered another way.
                        grid.AddAttribute(23, "AllowEditing", Perms.ContainsKey("EDIT"));
                        grid.AddAttribute(24, "AllowDeleting", Perms.ContainsKey("DELETE"));
                        grid.AddAttribute(25, "AllowAdding", Perms.ContainsKey("ADD"));
                        // Double-click editing is turned off, so a row enters inline (Normal mode)
                        // editing only through the Edit command button or a grid call.
                        grid.AddAttribute(26, "AllowEditOnDblClick", false);
                        grid.AddAttribute(27, "Mode", EditMode.Normal);
                        grid.CloseComponent();

                        grid.OpenComponent<GridEvents<PriceListView>>(29);
                        // Grid actions such as save or delete are routed to the inherited handler
                        // before the grid completes them.
                        grid.AddAttribute(30, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<PriceListView>>(this, ActionBeginHandler));
                        grid.AddAttribute(31, "CellSelected", EventCallback.Factory.Create<CellSelectEventArgs<PriceListView>>(this, CellSelectHandler));
                        grid.CloseComponent();

                        grid.OpenComponent<GridSearchSettings>(33);
                        // Search checks the fields in InitSearch with a case-insensitive substring
                        // match, so "gold" finds "Gold Tier".
                        grid.AddAttribute(34, "Fields", InitSearch);
                        grid.AddAttribute(35, "Operator", Operator.Contains);
                        grid.AddAttribute(36, "IgnoreCase", true);
                        grid.CloseComponent();

                        grid.OpenComponent<GridColumns>(38);
                        grid.AddAttribute(39, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(40);
                            columns.AddAttribute(41, "Field", "PriceListName");
                            columns.AddAttribute(42, "HeaderText", TranslateTxt("Price List Name"));
                            // The grid blocks saving a row whose name is empty.
                            columns.AddAttribute(43, "ValidationRules", new ValidationRules { Required = true });
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(45);
                            columns.AddAttribute(46, "Field", "Description");
                            columns.AddAttribute(47, "HeaderText", TranslateTxt("Description"));
                            columns.CloseComponent();

                            // Id is hidden and kept out of the column chooser, but as the primary
                            // key it is what the grid uses to tell rows apart when editing or
                            // deleting.
                            columns.OpenComponent<GridColumn>(49);
                            columns.AddAttribute(50, "Field", "Id");
                            columns.AddAttribute(51, "HeaderText", "ID");
                            columns.AddAttribute(52, "ShowInColumnChooser", false);
                            columns.AddAttribute(53, "Visible", false);
                            columns.AddAttribute(54, "IsPrimaryKey", true);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(55);
                            columns.AddAttribute(56, "Field", "MinAmount");
                            columns.AddAttribute(57, "HeaderText", TranslateTxt("Minimum Amount"));
                            columns.AddAttribute(58, "TextAlign", TextAlign.Center);
                            // Negative minimum amounts fail validation; there is no upper bound.
                            columns.AddAttribute(59, "ValidationRules", new ValidationRules { Min = 0 });
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(61);
                            columns.AddAttribute(62, "Field", "DiscountPercentage");
                            columns.AddAttribute(63, "HeaderText", TranslateTxt("Discount"));
                            columns.AddAttribute(64, "TextAlign", TextAlign.Center);
                            // Discount must lie between 0 and 100; the template renders a value of
                            // 15 as "15 %" and leaves the cell empty when the value is null.
                            columns.AddAttribute(65, "ValidationRules", new ValidationRules { Min = 0, Max = 100 });
                            columns.AddAttribute(66, "Template", (RenderFragment<object>)(context => template =>
                            {
                                if (context is PriceListView priceListView && priceListView.DiscountPercentage.HasValue)
                                {
                                    template.OpenElement(67, "div");
                                    template.AddContent(68, priceListView.DiscountPercentage);
                                    template.AddContent(69, " %");
                                    template.CloseElement();
                                }
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(71);
                            // The field string must match the property name exactly as spelled, or
                            // the column shows nothing; the value renders as a checkbox.
                            columns.AddAttribute(72, "Field", "DateRistricted");
                            columns.AddAttribute(73, "HeaderText", TranslateTxt("Date Restricted"));
                            columns.AddAttribute(74, "DisplayAsCheckBox", true);
                            columns.AddAttribute(75, "TextAlign", TextAlign.Center);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(77);
                            columns.AddAttribute(78, "Field", "StartDate");
                            columns.AddAttribute(79, "HeaderText", TranslateTxt("Start Date"));
                            // Uses the inherited GetDateFormat for display; the DateOnly type
                            // drops the time part.
                            columns.AddAttribute(80, "Format", GetDateFormat());
                            columns.AddAttribute(81, "Type", ColumnType.DateOnly);
                            columns.AddAttribute(82, "EditTemplate", (RenderFragment<object>)(context => editor =>
                            {
                                // If the context is not a PriceListView, a blank instance stands
                                // in so the picker still renders, but anything picked is written
                                // to that throwaway object and lost.
                                PriceListView pricelist = context as PriceListView ?? new PriceListView();
                                Dictionary<string, object> attributes = new Dictionary<string, object>();
                                // When the row is not date restricted the picker is disabled, and
                                // the title attribute gives the user a hover tooltip explaining
                                // why.
                                if (!pricelist.DateRistricted)
                                {
                                    attributes.Add("title", TranslateTxt("Date columns are disabled if the Price List is not date restricted"));
                                }
                                editor.OpenComponent<SfDatePicker<DateTime?>>(83);
                                editor.AddAttribute(84, "Enabled", pricelist.DateRistricted);
                                editor.AddAttribute(85, "HtmlAttributes", attributes);
                                editor.AddAttribute(86, "Value", pricelist.StartDate);
                                // The picked value is written straight onto the row object being
                                // edited; ValueExpression tells the picker which property it is
                                // bound to.
                                editor.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => pricelist.StartDate = value));
                                editor.AddAttribute(88, "ValueExpression", (Expression<Func<DateTime?>>)(() => pricelist.StartDate));
                                editor.CloseComponent();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(90);
                            columns.AddAttribute(91, "Field", "EndDate");
                            columns.AddAttribute(92, "HeaderText", TranslateTxt("End Date"));
                            columns.AddAttribute(93, "Format", GetDateFormat());
                            columns.AddAttribute(94, "Type", ColumnType.DateOnly);
                            // Mirrors the Start Date editor, but reads and writes EndDate; nothing
                            // here checks that the end date falls after the start date.
                            columns.AddAttribute(95, "EditTemplate", (RenderFragment<object>)(context => editor =>
                            {
                                PriceListView pricelist = context as PriceListView ?? new PriceListView();
                                Dictionary<string, object> attributes = new Dictionary<string, object>();
                                if (!pricelist.DateRistricted)
                                {
                                    attributes.Add("title", TranslateTxt("Date columns are disabled if the Price List is not date restricted"));
                                }
                                editor.OpenComponent<SfDatePicker<DateTime?>>(96);
                                editor.AddAttribute(97, "Enabled", pricelist.DateRistricted);
                                editor.AddAttribute(98, "HtmlAttributes", attributes);
                                editor.AddAttribute(99, "Value", pricelist.EndDate);
                                editor.AddAttribute(100, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => pricelist.EndDate = value));
                                editor.AddAttribute(101, "ValueExpression", (Expression<Func<DateTime?>>)(() => pricelist.EndDate));
                                editor.CloseComponent();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(103);
                            // Column with no Field; it holds only row command buttons and takes a
                            // tenth of the grid width.
                            columns.AddAttribute(104, "HeaderText", DictionaryExtension.GetValueOrDefault(PGDictionary, "Manage Records"));
                            columns.AddAttribute(105, "Width", "10%");
                            columns.AddAttribute(106, "ChildContent", (RenderFragment)(commandColumn =>
                            {
                                commandColumn.OpenComponent<GridCommandColumns>(107);
                                commandColumn.AddAttribute(108, "ChildContent", (RenderFragment)(commands =>
                                {
                                    // Edit and Delete buttons appear only with the matching
                                    // permission, while Save and Cancel are added regardless,
                                    // since those apply to a row already in edit mode.
                                    if (Perms.ContainsKey("EDIT"))
                                    {
                                        commands.OpenComponent<GridCommandColumn>(109);
                                        commands.AddAttribute(110, "Type", CommandButtonType.Edit);
                                        commands.AddAttribute(111, "ButtonOption", new CommandButtonOptions { Content = TranslateTxt("Edit"), IconCss = "e-icons e-edit colorBlue", CssClass = "e-flat e-primary" });
                                        commands.CloseComponent();
                                    }
                                    if (Perms.ContainsKey("DELETE"))
                                    {
                                        commands.OpenComponent<GridCommandColumn>(112);
                                        commands.AddAttribute(113, "Type", CommandButtonType.Delete);
                                        commands.AddAttribute(114, "ButtonOption", new CommandButtonOptions { Content = TranslateTxt("Delete"), IconCss = "e-icons e-delete colorRed", CssClass = "e-flat e-danger" });
                                        commands.CloseComponent();
                                    }
                                    commands.OpenComponent<GridCommandColumn>(115);
                                    commands.AddAttribute(116, "Type", CommandButtonType.Save);
                                    commands.AddAttribute(117, "ButtonOption", new CommandButtonOptions { Content = TranslateTxt("Save"), IconCss = "e-icons e-save colorBlue", CssClass = "e-flat e-primary" });
                                    commands.CloseComponent();

                                    commands.OpenComponent<GridCommandColumn>(119);
                                    commands.AddAttribute(120, "Type", CommandButtonType.Cancel);
                                    commands.AddAttribute(121, "ButtonOption", new CommandButtonOptions { Content = TranslateTxt("Cancel"), IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat e-danger" });
                                    commands.CloseComponent();
                                }));
                                commandColumn.CloseComponent();
                            }));
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    // Runs on each render, so PageGrid always points at the live grid instance
                    // used by the Add button and the inherited members.
                    content.AddComponentReferenceCapture(122, value => PageGrid = (SfGrid<PriceListView>)value);
                    content.CloseComponent();
                }));
                permBuilder.CloseComponent();

                // The modal sits beside the PageTemplate inside the Perm content, so it renders
                // only once permissions are available.
                permBuilder.OpenComponent<DeleteConfirmModal>(124);
                permBuilder.AddAttribute(125, "Confirmation", true);
                // The modal's bool result is passed to the inherited Confirmdelete, which decides
                // whether the pending delete goes ahead.
                permBuilder.AddAttribute(126, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
                permBuilder.AddAttribute(127, "ConfirmationMessage", DictionaryExtension.GetValueOrDefault(PGDictionary, "Are you sure you want to proceed"));
                // The captured DeleteConfirmation reference lets inherited code open the modal,
                // for example from the grid's delete action.
                permBuilder.AddComponentReferenceCapture(128, value => DeleteConfirmation = (DeleteConfirmModal)value);
                permBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
