/*
 * Provides an authorized page for maintaining equity statement template lines. They are held by
 * the injected EquitySt view model and shown in a Syncfusion grid with search, dialog editing and
 * a delete confirmation. OnInitializedAsync reads the active company, sets the view model's
 * language flag, loads the translation dictionary, then loads line types, accounts, statements and
 * document types in that order. While a row is edited, the account and document-type multiselects
 * change that row's child collections directly through the select and remove handlers. Saving goes
 * through ActionBeginHandler to the view model's add or edit call, followed by a reload. Deleting
 * is cancelled in the grid and completed by the confirmation dialog's OK button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Reports;

namespace EldeLin.Blazor.Shared.AccountingPages.Reports
{
    /// <summary>
    /// Only authenticated users can reach the page; it renders inside AccountsLayout at the
    /// /EquityTemplate route.
    /// </summary>
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/EquityTemplate")]
    public class EquityStatementTemplate : ComponentBase
    {
        /// <summary>
        /// Builds the page markup. The first integer in each builder call is the frame's sequence
        /// number, which Blazor uses to match frames between renders, so each number must stay
        /// fixed for its position. Every text label is looked up in Translate, which stays an empty
        /// dictionary until OnInitializedAsync has loaded it.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "h3");
            // Page heading text, looked up in Translate with the same helper the other labels use.
            __builder.AddContent(1, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(Translate, "Equity Statement"));
            __builder.CloseElement();
            __builder.AddMarkupContent(2, "\n");
            // Explanation component for this screen, passed fixed screen, custom and caller ids.
            __builder.OpenComponent<EldeLin.Blazor.Shared.Components.ScreenExplantionComp>(3);
            __builder.AddAttribute(4, "Screenid", 164);
            __builder.AddAttribute(5, "Customid", (int?)141);
            __builder.AddAttribute(6, "CallerId", 1);
            __builder.CloseComponent();
            // The grid, its toolbar, the edit dialog template and its columns render only once the
            // view model's statement list is non-null. Until then CashFlowGrid still holds the
            // placeholder instance set at its declaration.
            if (EquitySt.EquityStatements != null) { 
            // Creates the grid over EquityStatements. It passes the toolbar items Add and Cancel,
            // a 100% width, the right-to-left flag from _languageHelper, a true flag, the child
            // content built below, and a callback that captures the grid reference.
            __Blazor.EldeLin.Blazor.Shared.AccountingPages.Reports.EquityStatementTemplate.TypeInference.CreateSfGrid_0(__builder, 7, 8, 
                                   EquitySt.EquityStatements
            , 9, 
                                   new List<string> { "Add", "Cancel" }
            , 10, 
                                   "100%"
            , 11, 
                                   _languageHelper.IsRTL
            , 12, 
                                   true
            , 13, (childBuilder2) =>
            {
                // Custom toolbar content: a search text box in the centre and a button on the left
                // that opens the statement report.
                childBuilder2.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(14);
                childBuilder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                    builder55.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(16);
                    builder55.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder56) => {
                        builder56.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(18);
                        builder56.AddAttribute(19, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                        builder56.AddAttribute(20, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Center);
                        builder56.AddAttribute(21, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((builder57) => {
                            builder57.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(22);
                            builder57.AddAttribute(23, "Placeholder", (
                                                            Translate.GetValueOrDefault("Search")
                            ));
                            // Each input event on the search box calls OnInput, which searches the
                            // grid with the current text.
                            builder57.AddAttribute(24, "Input", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, 
                                                                                          OnInput
            ));
                            builder57.CloseComponent();
                        }
                        ));
                        builder56.CloseComponent();
                        builder56.AddMarkupContent(25, "\n             ");
                        builder56.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(26);
                        builder56.AddAttribute(27, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                        builder56.AddAttribute(28, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Left);
                        builder56.AddAttribute(29, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((builder57) => {
                            builder57.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(30);
                            builder57.AddAttribute(31, "IsPrimary", (
                           true
            ));
                            // The button navigates to the report page through ShowReport; the
                            // label comes from the "Statement" translation.
                            builder57.AddAttribute(32, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                                      ShowReport
            ));
                            builder57.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder58) => {
                                builder58.AddContent(34, 
                                                                                                                                                           Translate.GetValueOrDefault("Statement")
                );
                            }
                            ));
                            builder57.CloseComponent();
                        }
                        ));
                        builder56.CloseComponent();
                    }
                    ));
                    builder55.CloseComponent();
                }
                ));
                childBuilder2.CloseComponent();
                childBuilder2.AddMarkupContent(35, "\n\n         ");
                // Edit settings: dialog-mode editing with add, edit and delete allowed, sized by
                // DialogParams.
                childBuilder2.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(36);
                childBuilder2.AddAttribute(37, "Dialog",
                     DialogParams
                );
                childBuilder2.AddAttribute(38, "AllowAdding", true);
                childBuilder2.AddAttribute(39, "AllowEditing", true);
                childBuilder2.AddAttribute(40, "AllowDeleting", true);
                childBuilder2.AddAttribute(41, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
                // Template for the edit dialog body. It renders once for each row opened in the
                // dialog, and every binding below writes straight into that row object.
                childBuilder2.AddAttribute(42, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (builder54) => {
                    
                      // When the context is not an EquityStatement, a fresh instance is used so
                      // the bindings have a target.
                      var equity = context as EquityStatement ?? new EquityStatement();
                // The multiselect values are rebuilt from the row's links on every render of the
                // template. For example, a row linked to accounts 5 and 9 gives SelectedAccounts =
                // [5, 9]. Both arrays are page-level properties that only one open dialog can use
                // at a time.
                SelectedAccounts = equity.EquityStatementAccounts.Select(x => x.AccountId).ToArray();
                SelectedDocuments = equity.EquityStatmentDocTypes.Select(x => x.DocumentTypeId).ToArray();

                    builder54.OpenElement(43, "h4");
                    builder54.AddContent(44, 
                     Translate.GetValueOrDefault("Description")
                    );
                    builder54.CloseElement();
                    builder54.AddMarkupContent(45, "\n                ");
                    builder54.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(46);
                    builder54.AddAttribute(47, "Enabled", 
                         true
                    );
                    builder54.AddAttribute(48, "Placeholder", (
                           Translate.GetValueOrDefault("Description")
                    ));
                    builder54.AddAttribute(49, "ID", (
                           "EquityDescription"
                    ));
                    builder54.AddAttribute(50, "Value", (
                     equity.EquityDescription
                    ));
                    // Two-way binding: a typed description is assigned to equity.EquityDescription
                    // on the row being edited.
                    builder54.AddAttribute(51, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => equity.EquityDescription = __value, equity.EquityDescription)));
                    builder54.AddAttribute(52, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => equity.EquityDescription));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(53, " <br>\n                ");
                    builder54.OpenElement(54, "h4");
                    builder54.AddContent(55, 
                     Translate.GetValueOrDefault("Foreign Description")
                    );
                    builder54.CloseElement();
                    builder54.AddMarkupContent(56, "\n                ");
                    builder54.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(57);
                    builder54.AddAttribute(58, "Enabled", 
                         true
                    );
                    builder54.AddAttribute(59, "Placeholder", (
                           Translate.GetValueOrDefault("Foreign Description")
                    ));
                    builder54.AddAttribute(60, "ID", (
                           "EquityDescriptionForeign"
                    ));
                    builder54.AddAttribute(61, "Value", (
                     equity.EquityDescriptionForeign
                    ));
                    // Same two-way binding for the foreign-language description.
                    builder54.AddAttribute(62, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => equity.EquityDescriptionForeign = __value, equity.EquityDescriptionForeign)));
                    builder54.AddAttribute(63, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => equity.EquityDescriptionForeign));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(64, " <br>\n\n                ");
                    builder54.OpenElement(65, "h4");
                    builder54.AddContent(66, 
                     Translate.GetValueOrDefault("Type")
                    );
                    builder54.CloseElement();
                    builder54.AddMarkupContent(67, "\n                ");
                    // Drop-down for the line type. Its value type byte? matches EquityLineTypeId,
                    // items come from EquitySt.EquityLineTypes, and each item shows
                    // LineTypeDescription and stores Id.
                    builder54.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<byte?, EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.EquityLineType>>(68);
                    builder54.AddAttribute(69, "Enabled", 
                         true
                    );
                    builder54.AddAttribute(70, "DataSource", (
                                EquitySt.EquityLineTypes
                    ));
                    builder54.AddAttribute(71, "Value", (
                     equity.EquityLineTypeId
                    ));
                    // Choosing an item writes its Id into the row's EquityLineTypeId.
                    builder54.AddAttribute(72, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => equity.EquityLineTypeId = __value, equity.EquityLineTypeId)));
                    builder54.AddAttribute(73, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<byte?>>)(() => equity.EquityLineTypeId));
                    builder54.AddAttribute(74, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                        builder55.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(75);
                        builder55.AddAttribute(76, "Text", "LineTypeDescription");
                        builder55.AddAttribute(77, "Value", "Id");
                        builder55.CloseComponent();
                    }
                    ));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(78, "\n\n\n                ");
                    builder54.OpenElement(79, "h4");
                    builder54.AddContent(80, 
                     Translate.GetValueOrDefault("Accounts")
                    );
                    builder54.CloseElement();
                    builder54.AddMarkupContent(81, "\n                ");
                    // Multiselect of accounts whose value is an int[] of account Ids. Items show
                    // AccountName and store Id, and filtering matches any part of the name.
                    builder54.OpenComponent<Syncfusion.Blazor.DropDowns.SfMultiSelect<int[], EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.AccountCombo>>(82);
                    builder54.AddAttribute(83, "ID", "default");
                    builder54.AddAttribute(84, "Mode", Syncfusion.Blazor.DropDowns.VisualMode.Box);
                    builder54.AddAttribute(85, "Placeholder", (
                           Translate.GetValueOrDefault("Select Accounts")
                    ));
                    builder54.AddAttribute(86, "DataSource", (
                                 EquitySt.Accounts
                    ));
                    builder54.AddAttribute(87, "AllowFiltering", 
                             true
                    );
                    builder54.AddAttribute(88, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    builder54.AddAttribute(89, "ShowDropDownIcon", 
                                   true
                    );
                    builder54.AddAttribute(90, "Value", (
                     SelectedAccounts
                    ));
                    // This binding updates only SelectedAccounts. The row's saved links are
                    // changed by the select and remove events below, not by this array.
                    builder54.AddAttribute(91, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int[]>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SelectedAccounts = __value, SelectedAccounts)));
                    builder54.AddAttribute(92, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<int[]>>)(() => SelectedAccounts));
                    builder54.AddAttribute(93, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                        builder55.OpenComponent<Syncfusion.Blazor.DropDowns.MultiSelectEvents<int[], EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.AccountCombo>>(94);
                        // The lambda captures the row being edited, so the handler adds the chosen
                        // account to that row's EquityStatementAccounts.
                        builder55.AddAttribute(95, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.AccountCombo>>(this, 
                                                         e => OnValueSelecthandler(e,equity)
                        ));
                        // Removing a chip drops the matching account link from the same captured
                        // row.
                        builder55.AddAttribute(96, "OnValueRemove", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.RemoveEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.AccountCombo>>(this, 
                                                         e => OnValueRemovehandler(e,equity)
                        ));
                        builder55.CloseComponent();
                        builder55.AddMarkupContent(97, "\n                 ");
                        builder55.OpenComponent<Syncfusion.Blazor.DropDowns.MultiSelectFieldSettings>(98);
                        builder55.AddAttribute(99, "Text", "AccountName");
                        builder55.AddAttribute(100, "Value", "Id");
                        builder55.CloseComponent();
                    }
                    ));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(101, " <br>\n             ");
                    builder54.OpenElement(102, "h4");
                    builder54.AddContent(103, 
                     Translate.GetValueOrDefault("Document Types")
                    );
                    builder54.CloseElement();
                    builder54.AddMarkupContent(104, "\n             ");
                    // Multiselect of document types whose value is a byte[] of ids. Items show
                    // DocumentName and store Id.
                    builder54.OpenComponent<Syncfusion.Blazor.DropDowns.SfMultiSelect<byte[], EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.DocumentCombo>>(105);
                    builder54.AddAttribute(106, "ID", "docs");
                    builder54.AddAttribute(107, "Mode", Syncfusion.Blazor.DropDowns.VisualMode.Box);
                    builder54.AddAttribute(108, "Placeholder", (
                           Translate.GetValueOrDefault("Select Document types")
                    ));
                    builder54.AddAttribute(109, "DataSource", (
                                 EquitySt.DocumentTypes
                    ));
                    builder54.AddAttribute(110, "AllowFiltering", 
                             true
                    );
                    builder54.AddAttribute(111, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    builder54.AddAttribute(112, "ShowDropDownIcon", 
                                   true
                    );
                    builder54.AddAttribute(113, "Value", (
                     SelectedDocuments
                    ));
                    // Like SelectedAccounts, this array only drives what the control shows; the
                    // row's links change through the events below.
                    builder54.AddAttribute(114, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<byte[]>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SelectedDocuments = __value, SelectedDocuments)));
                    builder54.AddAttribute(115, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<byte[]>>)(() => SelectedDocuments));
                    builder54.AddAttribute(116, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                        builder55.OpenComponent<Syncfusion.Blazor.DropDowns.MultiSelectEvents<byte[], EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.DocumentCombo>>(117);
                        // Selecting or removing a document type changes the captured row's
                        // EquityStatmentDocTypes list.
                        builder55.AddAttribute(118, "OnValueSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.DocumentCombo>>(this, 
                                                         e => OnDocSelecthandler(e,equity)
                        ));
                        builder55.AddAttribute(119, "OnValueRemove", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.RemoveEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.DocumentCombo>>(this, 
                                                         e => OnDocRemovehandler(e,equity)
                        ));
                        builder55.CloseComponent();
                        builder55.AddMarkupContent(120, "\n                 ");
                        builder55.OpenComponent<Syncfusion.Blazor.DropDowns.MultiSelectFieldSettings>(121);
                        builder55.AddAttribute(122, "Text", "DocumentName");
                        builder55.AddAttribute(123, "Value", "Id");
                        builder55.CloseComponent();
                    }
                    ));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(124, " <br>\n\n             ");
                    // Checkbox bound to the row's IsHeader flag. Rows with this flag get the
                    // group-account style in OnRowDataBound.
                    __Blazor.EldeLin.Blazor.Shared.AccountingPages.Reports.EquityStatementTemplate.TypeInference.CreateSfCheckBox_1(builder54, 125, 126, 
                                    equity.IsHeader
                    , 127, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => equity.IsHeader = __value, equity.IsHeader)), 128, 
                                                                      () => equity.IsHeader
                    , 129, (childBuilder4) => {
                        childBuilder4.AddContent(130, 
                                                                                                                                         Translate.GetValueOrDefault("Header")
                        );
                    }
                    );
                    builder54.AddMarkupContent(131, " <br>\n\n             ");
                    // Checkbox bound to the row's IsColumn flag.
                    __Blazor.EldeLin.Blazor.Shared.AccountingPages.Reports.EquityStatementTemplate.TypeInference.CreateSfCheckBox_2(builder54, 132, 133, 
                                    equity.IsColumn
                    , 134, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => equity.IsColumn = __value, equity.IsColumn)), 135, 
                                                                      () => equity.IsColumn
                    , 136, (childBuilder4) => {
                        childBuilder4.AddContent(137, 
                                                                                                                                   Translate.GetValueOrDefault("Column")
                        );
                    }
                    );
                    builder54.AddMarkupContent(138, " <br>");
                }
                ));
                // Dialog footer. Save commits the edit, which raises the grid's Save action and so
                // reaches ActionBeginHandler. Cancel closes the dialog without committing.
                childBuilder2.AddAttribute(139, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (builder54) => {
                    builder54.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(140);
                    builder54.AddAttribute(141, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Save));
                    builder54.AddAttribute(142, "IsPrimary", true);
                    builder54.AddAttribute(143, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                        builder55.AddContent(144, 
                      Translate.GetValueOrDefault("Save")
                        );
                    }
                    ));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(145, "\n             ");
                    builder54.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(146);
                    builder54.AddAttribute(147, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                    builder54.AddAttribute(148, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                        builder55.AddContent(149, 
                      Translate.GetValueOrDefault("Cancel")
                        );
                    }
                    ));
                    builder54.CloseComponent();
                }
                ));
                childBuilder2.CloseComponent();
                childBuilder2.AddMarkupContent(150, "\n\n     ");
                // Grid events: ActionBeginHandler handles save and delete requests, and
                // OnRowDataBound styles header rows.
                childBuilder2.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.EquityStatement>>(151);
                childBuilder2.AddAttribute(152, "OnActionBegin", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.EquityStatement>>(this, ActionBeginHandler));
                childBuilder2.AddAttribute(153, "RowDataBound", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RowDataBoundEventArgs<EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.EquityStatement>>(this, OnRowDataBound));
                childBuilder2.CloseComponent();
                childBuilder2.AddMarkupContent(154, "\n\n     ");
                // Visible columns: description, line type, two flag checkboxes and a command
                // column.
                childBuilder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(155);
                childBuilder2.AddAttribute(156, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder54) => {
                    builder54.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(157);
                    builder54.AddAttribute(158, "Field", "EquityDescription");
                    builder54.AddAttribute(159, "HeaderText", (
                              Translate.GetValueOrDefault("Description")
                    ));
                    // The description field is required, so the grid rejects an empty description
                    // before the save request reaches ActionBeginHandler.
                    builder54.AddAttribute(160, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules() { Required = true });
                    // The cell template picks the description for the current language instead of
                    // always showing the EquityDescription field.
                    builder54.AddAttribute(161, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (builder55) => {
                        
                          var e = context as EquityStatement ?? new EquityStatement();

                             // The company-language flag set in OnInitializedAsync picks the text:
                             // true shows EquityDescription, and any other value shows
                             // EquityDescriptionForeign.
                             if (EquitySt.CurrentLangISDefault == true)
                            {
                            builder55.OpenElement(162, "span");
                            builder55.AddContent(163, 
                                                              e.EquityDescription
                            );
                            builder55.CloseElement();
                        }
                        else
                        {
                            builder55.OpenElement(164, "span");
                            builder55.AddContent(165, 
                                                              e.EquityDescriptionForeign
                            );
                            builder55.CloseElement();
                        }
                    }
                    ));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(166, "\n            ");
                    builder54.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(167);
                    // Line type column bound to the row's LineTypeDescription field, not to the id
                    // edited in the dialog.
                    builder54.AddAttribute(168, "Field", "LineTypeDescription");
                    builder54.AddAttribute(169, "HeaderText", (
                              Translate.GetValueOrDefault("Line Type")
                    ));
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(170, "\n            ");
                    builder54.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(171);
                    // Flag columns render their boolean values as checkboxes rather than text.
                    builder54.AddAttribute(172, "Field", "IsHeader");
                    builder54.AddAttribute(173, "HeaderText", (
                              Translate.GetValueOrDefault("Header")
                    ));
                    builder54.AddAttribute(174, "DisplayAsCheckBox", true);
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(175, "\n             ");
                    builder54.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(176);
                    builder54.AddAttribute(177, "Field", "IsColumn");
                    builder54.AddAttribute(178, "HeaderText", (
                              Translate.GetValueOrDefault("Column")
                    ));
                    builder54.AddAttribute(179, "DisplayAsCheckBox", true);
                    builder54.CloseComponent();
                    builder54.AddMarkupContent(180, "\n\n             ");
                    // Command column, 150 wide, with Edit, Delete, Save and Cancel buttons. Delete
                    // raises a grid Delete request that ActionBeginHandler cancels and routes to
                    // the confirmation dialog.
                    builder54.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(181);
                    builder54.AddAttribute(182, "Width", "150");
                    builder54.AddAttribute(183, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                        builder55.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(184);
                        builder55.AddAttribute(185, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder56) => {
                            builder56.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(186);
                            builder56.AddAttribute(187, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Edit);
                            builder56.AddAttribute(188, "ButtonOption",
                                     new CommandButtonOptions() { IconCss = "e-icons e-edit", CssClass = "e-flat e-primary" }
                            );
                            builder56.CloseComponent();
                            builder56.AddMarkupContent(189, "\n                     ");
                            builder56.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(190);
                            builder56.AddAttribute(191, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Delete);
                            builder56.AddAttribute(192, "ButtonOption",
                                     new CommandButtonOptions() { IconCss = "e-icons e-delete colorRed", CssClass = "e-flat e-danger" }
                            );
                            builder56.CloseComponent();
                            builder56.AddMarkupContent(193, "\n                     ");
                            builder56.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(194);
                            builder56.AddAttribute(195, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Save);
                            builder56.AddAttribute(196, "ButtonOption",
                                     new CommandButtonOptions() { IconCss = "e-icons e-save", CssClass = "e-flat e-primary" }
                            );
                            builder56.CloseComponent();
                            builder56.AddMarkupContent(197, "\n                     ");
                            builder56.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(198);
                            builder56.AddAttribute(199, "Type", Syncfusion.Blazor.Grids.CommandButtonType.Cancel);
                            builder56.AddAttribute(200, "ButtonOption",
                                     new CommandButtonOptions() { IconCss = "e-icons e-cancel-icon colorRed", CssClass = "e-flat e-danger" }
                            );
                            builder56.CloseComponent();
                        }
                        ));
                        builder55.CloseComponent();
                    }
                    ));
                    builder54.CloseComponent();
                }
                ));
                childBuilder2.CloseComponent();
            }
            , 201, (__value) => {
          // Stores the rendered grid in CashFlowGrid, replacing the placeholder. Search, refresh
          // and end or close edit calls all go to this instance.
          CashFlowGrid = __value;
            });
            // Modal delete confirmation, hidden at first. ActionBeginHandler shows it, and OkClick
            // or CancelClick hides it.
            __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(202);
            __builder.AddAttribute(203, "Width", "250px");
            __builder.AddAttribute(204, "Visible", 
                  false
            );
            __builder.AddAttribute(205, "ShowCloseIcon", 
                        true
            );
            __builder.AddAttribute(206, "IsModal", 
                       true
            );
            __builder.AddAttribute(207, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder54) => {
                builder54.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(208);
                builder54.AddAttribute(209, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                    builder55.AddContent(210, 
                         Translate.GetValueOrDefault("Delete Record")
                    );
                }
                ));
                builder54.AddAttribute(211, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                    builder55.AddContent(212, 
                          Translate.GetValueOrDefault("Are you sure you want to delete the record ?")
                    );
                }
                ));
                builder54.CloseComponent();
                builder54.AddMarkupContent(213, "\n        ");
                builder54.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(214);
                builder54.AddAttribute(215, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder55) => {
                    builder55.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(216);
                    // OK runs OkClick, which deletes StatementSelected.
                    builder55.AddAttribute(217, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OkClick));
                    builder55.AddAttribute(218, "Content", (
                                   Translate.GetValueOrDefault("OK")
                    ));
                    builder55.AddAttribute(219, "IsPrimary", true);
                    builder55.CloseComponent();
                    builder55.AddMarkupContent(220, "\n            ");
                    builder55.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(221);
                    // Cancel only hides the dialog and leaves the record in place.
                    builder55.AddAttribute(222, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CancelClick));
                    builder55.AddAttribute(223, "Content", (
                                       Translate.GetValueOrDefault("Cancel")
                    ));
                    builder55.CloseComponent();
                }
                ));
                builder54.CloseComponent();
            }
            ));
            // Keeps the dialog instance in Dialog so the handlers can show and hide it.
            __builder.AddComponentReferenceCapture(224, (__value) => {
                   Dialog = (Syncfusion.Blazor.Popups.SfDialog)__value;
            }
            );
            __builder.CloseComponent();
}
            // Style for the group-account class that OnRowDataBound adds to header rows;
            // !important lets it override the grid's own row background.
            __builder.AddMarkupContent(225, "<style>\n    .group-account {\n        background-color: #dbf0ff !important;\n        font-weight: bold;\n    }\n\n</style>");
        }

        /// <summary>
        /// Confirmation dialog reference, set by the reference capture in BuildRenderTree.
        /// </summary>
        public Syncfusion.Blazor.Popups.SfDialog Dialog { get; set; }

        /// <summary>
        /// Service that returns the translation dictionary loaded into Translate.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        public EldeLin.Blazor.Shared.Services.Contracts.IDictionaryService Dictionary { get; set; }

        /// <summary>
        /// Loads everything the page needs, one awaited step at a time. If any step throws, the
        /// later steps are skipped and the exception goes to Error.ProcessError with the current
        /// right-to-left flag.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The active company is read first because its language decides which description
                // the grid shows.
                CompaniesView companyInfo = await SharedAuthService.GetActiveUserCompany();

                // Sets the flag to true only when the UI language code equals the company language
                // code in lower case. For example, LangCode "en" and company code "EN" give "en"
                // == "en", so the flag is true. LangCode itself is not lower-cased before the
                // comparison.
                EquitySt.CurrentLangISDefault
                    = (_languageHelper.LangCode == companyInfo.LanguageCode.ToLower()) 
                    ? true : false;

                // Replaces the empty Translate dictionary with the loaded one, so later renders
                // show translated labels.
                Translate = await Dictionary.GetDictionary(164);

                // Lookup lists and the statements are loaded into the view model in this order.
                // The grid's drop-downs and multiselects read these lists directly.
                await EquitySt.GetLineTypes();
                await EquitySt.GetAccounts();
                await EquitySt.GetEquityStatements();
                await EquitySt.GetDocumentTypes();

            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Runs for each row the grid binds and marks header rows.
        /// </summary>
        internal void OnRowDataBound(RowDataBoundEventArgs<EquityStatement> args)
        {
            args.PreventRender = true;

            // Rows with IsHeader set get the group-account class defined in the page's style
            // block, which gives them a coloured, bold row.
            if (args.Data.IsHeader)
            {
                args.Row.AddClass(new[] { "group-account" });
            }
        }

        /// <summary>
        /// Error handler cascaded from a parent component. If none is cascaded, a new local
        /// instance is used so the catch blocks still have a target.
        /// </summary>
        [CascadingParameter]
        public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new Shared.Error();

        /// <summary>
        /// Searches the grid for the typed text on every input event.
        /// </summary>
        public async void OnInput(InputEventArgs args)
        {
            await CashFlowGrid.SearchAsync(args.Value);
        }


        /// <summary>
        /// Placeholder grid instance, replaced by the rendered grid when the reference capture
        /// runs.
        /// </summary>
        public SfGrid<EquityStatement> CashFlowGrid { get; set; } = 
            new SfGrid<EquityStatement>();

        /// <summary>
        /// Size of the add and edit dialog: 450px wide and 550px high.
        /// </summary>
        private DialogSettings DialogParams = new DialogSettings()
            { Width = "450px", Height = "550px" };
        /// <summary>
        /// Translation lookup used by every label. It is empty until OnInitializedAsync replaces
        /// it.
        /// </summary>
        public Dictionary<string, string> Translate { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Row waiting for delete confirmation. ActionBeginHandler sets it and OkClick reads it.
        /// </summary>
        public EquityStatement StatementSelected { get; set; } = new EquityStatement();
        public List<EquityStatement> HeaderStatements { get; set; } 
            = new List<EquityStatement>();

        /// <summary>
        /// Account ids shown by the accounts multiselect. The edit template resets them from the
        /// row on each render.
        /// </summary>
        public int[] SelectedAccounts { get; set; } = new int[0];

        /// <summary>
        /// Adds a link for the selected account to the row being edited, copying the combo item's
        /// Id and AccountName. The entry is appended without checking for an existing link.
        /// </summary>
        public async System.Threading.Tasks.Task OnValueSelecthandler(SelectEventArgs<AccountCombo> args,
                   EquityStatement EquityStatement)
        {
            try
            {
                EquityStatement.EquityStatementAccounts.Add(new EquityStatementAccount()
                {
                    AccountId = args.ItemData.Id,
                    AccountName = args.ItemData.AccountName
                });
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Removes the first link whose AccountId equals the removed item's Id. For example, links
        /// [3, 7] become [3] after removing 7. A null list or no match leaves the row unchanged.
        /// </summary>
        public async System.Threading.Tasks.Task OnValueRemovehandler(RemoveEventArgs<AccountCombo> args,
            EquityStatement EquityStatement)
        {
            try
            {
                var accounts = EquityStatement.EquityStatementAccounts;
                // The null-conditional operators turn a missing list or a missing item into a null
                // result instead of an exception.
                var removed = accounts?.FirstOrDefault(x => x.AccountId == args.ItemData?.Id);
                if (removed != null)
                {
                    accounts.Remove(removed);
                }
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Document-type ids shown by the document multiselect. The edit template resets them from
        /// the row on each render.
        /// </summary>
        public byte[] SelectedDocuments { get; set; } = new byte[0];

        /// <summary>
        /// Adds a document-type link to the row being edited, copying the combo item's Id and
        /// DocumentName.
        /// </summary>
        public async System.Threading.Tasks.Task OnDocSelecthandler(SelectEventArgs<DocumentCombo> args,
                  EquityStatement EquityStatement)
        {
            try
            {
                EquityStatement.EquityStatmentDocTypes.Add(new EquityStatmentDocType()
                {
                    DocumentTypeId = args.ItemData.Id,
                    DocumentName = args.ItemData.DocumentName
                });
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Removes the first document-type link whose DocumentTypeId equals the removed item's Id;
        /// a null list or no match changes nothing.
        /// </summary>
        public async System.Threading.Tasks.Task OnDocRemovehandler(RemoveEventArgs<DocumentCombo> args,
            EquityStatement EquityStatement)
        {
            try
            {
                var docTypes = EquityStatement.EquityStatmentDocTypes;
                var removed = docTypes?.FirstOrDefault(x => x.DocumentTypeId == args.ItemData?.Id);
                if (removed != null)
                {
                    docTypes.Remove(removed);
                }
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Closes the edit dialog without raising a save. Changes already written into the row by
        /// the bindings and handlers stay on that object.
        /// </summary>
        public async Task Cancel()
        {
            await CashFlowGrid.CloseEditAsync();
        }

        /// <summary>
        /// Commits the dialog edit. The grid then raises a Save action that ActionBeginHandler
        /// sends to the view model.
        /// </summary>
        public async Task Save()
        {
            await CashFlowGrid.EndEditAsync();
        }

        /// <summary>
        /// Handles grid actions: sends saves to the view model and turns delete requests into a
        /// confirmation step. Any exception is passed to Error.ProcessError.
        /// </summary>
        public async void ActionBeginHandler(ActionEventArgs<EquityStatement> Args)
        {
            try
            {
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
                {
                    // Args.Action tells a new row ("Add") from an edited one. Any other value is
                    // treated as an edit.
                    if (Args.Action == "Add")
                    {
                        // Sends the new row, including the links added by the multiselect
                        // handlers, and shows the returned text as a success toast.
                        string result = await EquitySt.AddSatatment(Args.Data);
                        Toasting.ShowSuccess(result);
                    }
                    else
                    {
                        string response = await EquitySt.EditStatement(Args.Data);
                        Toasting.ShowSuccess(response);
                    }

                    // After either save, the list is reloaded and the grid refreshed, so the grid
                    // shows the stored data rather than the edited object.
                    await EquitySt.GetEquityStatements();
                    await CashFlowGrid.Refresh();
                }

                // Delete requests never remove the row directly.
                if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
                {
                    // Cancelling stops the grid from removing the row. The row is kept in
                    // StatementSelected and the user is asked to confirm.
                    Args.Cancel = true;
                    StatementSelected = Args.Data;
                    await Dialog.ShowAsync();
                }
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Completes a confirmed delete. If the delete call throws, the local list, grid and dialog
        /// are left as they are and the error is reported.
        /// </summary>
        public async void OkClick()
        {
            try
            {
            // Deletes by the row's Id and keeps the returned text for the toast.
            string response = await EquitySt.DeleteSatatment(StatementSelected.Id);
            // Removes the same object from the loaded list, so no reload is needed before the grid
            // refresh.
            EquitySt.EquityStatements.Remove(StatementSelected);
            await CashFlowGrid.Refresh();
            // The dialog is hidden only after the delete and refresh have succeeded, then the
            // success message is shown.
            await Dialog.HideAsync();
            Toasting.ShowSuccess(response);
            }
            catch (Exception ex) { await Error.ProcessError(ex, _languageHelper.IsRTL); }
        }

        /// <summary>
        /// Hides the confirmation dialog and leaves StatementSelected set; the next delete request
        /// overwrites it.
        /// </summary>
        public async void CancelClick()
        {
            await Dialog.HideAsync();
        }

        /// <summary>
        /// Supplies the active user's company, whose language code sets the description language.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private EldeLin.Blazor.Shared.AuthProvider.SharedAuthService SharedAuthService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]

        private Blazored.Toast.Services.IToastService Toasting { get; set; }

        /// <summary>
        /// View model shared by the page. It holds the statement list, the lookup lists and the
        /// language flag, and carries out loading, adding, editing and deleting.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private EldeLin.Blazor.Shared.ViewModels.Accounting.Reports.EquityVm EquitySt { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Opens the equity statement report. replace: false adds a history entry, and forceLoad:
        /// false navigates inside the app without reloading the page.
        /// </summary>
        private void ShowReport()
        {
            NavigationManager.NavigateTo("EquityStatement",replace:false,forceLoad:false);
        }
    }
}
