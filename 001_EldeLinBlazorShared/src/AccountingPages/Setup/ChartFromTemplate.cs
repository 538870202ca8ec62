/*
 * Lets a user pick a chart-of-accounts template, preview its accounts as a tree, and create a
 * company's chart from it. OnInitializedAsync loads a localized string dictionary, the active
 * company and the template types, then sets Cdic so the rendered UI appears. Picking a template in
 * the dropdown runs GetChartByTemplate, which fills ChartTemplate and records TemplateChosen. The
 * Save button in the tree grid toolbar then runs SaveChart, which sends that id and the resolved
 * company id to the service and keeps the returned message in msg. Outside edit-company mode, a
 * dialog shows progress and the result, and its Refresh button asks the cascading AccountsTreeView
 * parent to refresh.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.TreeGrid;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components.Web;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    /// <summary>
    /// The UI is built by hand in BuildRenderTree rather than from markup, so the sequence numbers
    /// passed to the builder must stay fixed for the renderer to diff frames correctly.
    /// </summary>
    public class ChartFromTemplate : ComponentBase
    {
        [Inject]
        private LanguageHelper _languageHelper { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        internal IChartOfAccountsService ChartOfAccountsService { get; set; }

        [Inject]
        private SharedAuthService _SharedAuthService { get; set; }

        /// <summary>
        /// When left at zero, SaveChart falls back to the active company's id; any other value
        /// targets that company instead.
        /// </summary>
        [Parameter] public byte CompId { get; set; }

        /// <summary>
        /// Cascaded from an enclosing AccountsTreeView; CloseDialog calls its RefreshState, so it
        /// must be supplied wherever the dialog can be shown.
        /// </summary>
        [CascadingParameter]
        public AccountsTreeView _Parent { get; set; }

        /// <summary>
        /// Starts empty so the dropdown has a non-null DataSource before OnInitializedAsync
        /// finishes.
        /// </summary>
        private List<ChartTemplateType> ChartTemplateTypes { get; set; } = new List<ChartTemplateType>();

        /// <summary>
        /// Starts empty so the Any() check in BuildRenderTree shows the "no chart" message until a
        /// template with rows is loaded.
        /// </summary>
        private List<AccountChartTemplateVm> ChartTemplate { get; set; } = new List<AccountChartTemplateVm>();

        /// <summary>
        /// True when the UI language matches the company's language; the account column then shows
        /// AccountName, otherwise AccountName2.
        /// </summary>
        public bool CurrentLangISDefault { get; set; }

        [Inject] public IToastService toastService { get; set; }

        /// <summary>
        /// The default instance is used only when no Error is cascaded in; every catch block routes
        /// exceptions through ProcessError.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new Error { IsError = false };

        /// <summary>
        /// True only while GetChartByTemplate is waiting on the service; it is cleared on both the
        /// success and the failure path.
        /// </summary>
        public bool SpinnerVisible { get; set; }

        public string SaveContent { get; set; }

        /// <summary>
        /// Text shown in the progress dialog; ValueHandler and ProgressCompletedHandler replace it
        /// as saving proceeds.
        /// </summary>
        public string DialogContent { get; set; }

        /// <summary>
        /// Bound to the dialog's Visible; SaveChart sets it before calling the service, and a
        /// failed call or CloseDialog clears it.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// When true, no dialog is rendered and SaveChart reports through toasts and a page reload
        /// instead.
        /// </summary>
        [Parameter] public bool InEditcompany { get; set; }

        [Inject] public IDictionaryService DictionaryService { get; set; }

        public Dictionary<string, string> CDictionary { get; set; }

        /// <summary>
        /// Captured once at initialization and used when CompId is zero.
        /// </summary>
        public byte CurrentCompanyID { get; set; }

        /// <summary>
        /// Resolved again on every save from CompId or CurrentCompanyID.
        /// </summary>
        public byte CompanyId { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Later lines look labels up by their English text; a missing key throws
                // KeyNotFoundException, which the catch below passes to Error.
                CDictionary = await DictionaryService.GetDictionary(64);

                CurrentCompanyID = _SharedAuthService.ActiveCompany.Id;

                ChartTemplateTypes = (await ChartOfAccountsService.GetChartTemplateTypes()).ToList();

                // Only the company's code is lowercased, so the match depends on LangCode already
                // being lowercase.
                CurrentLangISDefault = _SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;

                // Set after the service calls above succeed, so renders before then draw only the
                // style block, and a failure in those calls keeps the UI hidden.
                Cdic = true;

                SaveContent = CDictionary["Save Chart"];
                DialogContent = CDictionary["Saving Chart.. Please wait!"];
            }
            catch (Exception ex)
            {
                // Passes IsRTL so the error can be shown in the current text direction.
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// The Save button is rendered only once ChartTemplate has rows, and that list is filled by
        /// the same GetChartByTemplate call that sets this id.
        /// </summary>
        public byte TemplateChosen { get; set; }

        /// <summary>
        /// Fired by the dropdown's ValueChange; args.Value is the chosen ChartTemplateType's Id,
        /// since the field settings map Value to "Id".
        /// </summary>
        public async Task GetChartByTemplate(ChangeEventArgs<byte, ChartTemplateType> args)
        {
            SpinnerVisible = true;

            try
            {
                ChartTemplate = (await ChartOfAccountsService.GetChartTemplate(args.Value)).ToList();
            }
            catch (Exception ex)
            {
                // The spinner has to be cleared here because the return skips the reset further
                // down.
                SpinnerVisible = false;
                await Error.ProcessError(ex, _languageHelper.IsRTL);
                return;
            }

            SpinnerVisible = false;

            // Assigned only after a successful load, so a failed load keeps the previous preview
            // and the previous template id together.
            TemplateChosen = args.Value;
        }

        #region dialogTemplate data
        /// <summary>
        /// Bound to the progress bar's Value; its range is 0 to 100.
        /// </summary>
        public double ProgressValue { get; set; }

        /// <summary>
        /// Saves the chart for TemplateChosen. The dialog is opened before the service call, and
        /// the result in msg drives either toasts (edit mode) or the dialog text
        /// (ProgressCompletedHandler).
        /// </summary>
        private async Task SaveChart()
        {
           

           
            // For example, CompId 0 with active company 3 saves to company 3, while CompId 5 saves
            // to company 5.
            if (CompId == 0)
            {
                  CompanyId = CurrentCompanyID;
            }
            else
            {
                CompanyId = CompId;
            }


            // In edit mode the dialog is not rendered, so this flag then has no visible effect.
            IsVisible = true;

               
            // Marks the save as under way; the bar is indeterminate, so this value is not shown as
            // an exact fraction.
            ProgressValue = 30;

            try
            {
                // A null result counts as failure, both in the toasts below and in
                // ProgressCompletedHandler.
                msg = await ChartOfAccountsService.CreateChartFromTemplate(TemplateChosen, CompanyId);
            }
            catch (Exception ex)
            {
                // Hides the dialog so it does not stay open over an error.
                IsVisible = false;
                await Error.ProcessError(ex, _languageHelper.IsRTL);
                return;
            }

            // Only edit mode reports here; otherwise the outcome appears as dialog text when the
            // progress bar completes.
            if (InEditcompany)
            {
                if (msg == null)
                {
                    toastService.ShowError(CDictionary["Something Went Wrong. Please try again.."]);
                }
                else
                {
                    toastService.ShowSuccess(CDictionary["The chart of accounts has been Added successfully"]);

                    // forceLoad true makes the browser reload the company setup page from the
                    // server rather than route on the client.
                    NavigationManager.NavigateTo("/CompanySetup" + "/" + CompanyId, true);
                }
            }


            // Moves the bar to its configured Maximum; this line runs in both modes once the
            // service call returns.
            ProgressValue = 100;

        }
        /// <summary>
        /// Runs on every value change the bar reports and switches the dialog text to the inserting
        /// message; args is not read.
        /// </summary>
        public void ValueHandler(ProgressValueEventArgs args)
        {
            DialogContent = CDictionary["Inserting Data ....."];
        }

        /// <summary>
        /// Holds the service result from SaveChart for ProgressCompletedHandler; null means the
        /// save did not succeed.
        /// </summary>
        private string? msg;
        public void ProgressCompletedHandler(ProgressValueEventArgs args)
        {
            // With msg null the dialog shows the localized "Something Went Wrong" text, otherwise
            // it shows the service's message as is.
            DialogContent = msg ?? CDictionary["Something Went Wrong. Please try again.."];
        }

        /// <summary>
        /// Filled by the component reference capture whenever the dialog is rendered.
        /// </summary>
        private SfDialog? sfDialog;

        /// <summary>
        /// Stays false until the dialog's Opened event, so the progress bar is created only after
        /// the dialog has opened; nothing here resets it.
        /// </summary>
        public bool ShowProgressIndicator { get; set; }
        public void DialogOpened(object args)
        {
            ShowProgressIndicator = true;
        }
        /// <summary>
        /// Hides the dialog only after the parent's RefreshState completes, so the tree behind it
        /// is refreshed first.
        /// </summary>
        private async Task CloseDialog()
        {
            await _Parent.RefreshState();

            IsVisible = false;
        }
        /// <summary>
        /// Gates all rendering except the style block; OnInitializedAsync sets it after the
        /// dictionary and template types have loaded.
        /// </summary>
        public bool Cdic;

        #endregion dialogTemplate data

        /// <summary>
        /// Group rows with no parent get "main-Ledger" and nested group rows get "sub-ledger";
        /// non-group rows get no class. Both classes are styled by the style block at the end of
        /// BuildRenderTree.
        /// </summary>
        internal void OnRowDataBound(RowDataBoundEventArgs<AccountChartTemplateVm> args)
        {
            if (args.Data.IsGroup)
            {
                if (!args.Data.ParentId.HasValue)
                {
                    args.Row.AddClass(new string[] { "main-Ledger" });

                }
                else
                {
                    args.Row.AddClass(new string[] { "sub-ledger" });
                }
            }



        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Every branch below reads CDictionary, so nothing is built until initialization has
            // filled it.
            if (Cdic)
            {
                builder.OpenElement(0, "div");
                builder.OpenComponent<SfSpinner>(1);
                builder.AddAttribute(2, "Label", CDictionary["Loading Data...."]);
                builder.AddAttribute(3, "Type", SpinnerType.Bootstrap4);
                builder.AddAttribute(4, "Visible", SpinnerVisible);
                // Keeps SpinnerVisible in step when the spinner changes its own visibility.
                builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { SpinnerVisible = value; }));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "grid");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "col-5");
                builder.OpenComponent<SfDropDownList<byte, ChartTemplateType>>(13);
                builder.AddAttribute(14, "DataSource", ChartTemplateTypes);
                builder.AddAttribute(15, "Placeholder", CDictionary["Choose template"]);
                builder.AddAttribute(16, "FloatLabelType", FloatLabelType.Always);
                builder.AddAttribute(17, "ChildContent", (RenderFragment)(dropDownBuilder =>
                {
                    dropDownBuilder.OpenComponent<DropDownListFieldSettings>(18);
                    // Shows TemplateName and binds the byte value to Id, which matches the
                    // dropdown's TValue of byte.
                    dropDownBuilder.AddAttribute(19, "Text", "TemplateName");
                    dropDownBuilder.AddAttribute(20, "Value", "Id");
                    dropDownBuilder.CloseComponent();

                    dropDownBuilder.OpenComponent<DropDownListEvents<byte, ChartTemplateType>>(22);
                    dropDownBuilder.AddAttribute(23, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<byte, ChartTemplateType>>(this, GetChartByTemplate));
                    dropDownBuilder.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "row");
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "class", "col-5");

                // An empty list, either before any pick or from a template with no accounts, shows
                // the "no chart yet" message instead of the grid.
                if (ChartTemplate.Any())
                {
                    builder.OpenComponent<SfTreeGrid<AccountChartTemplateVm>>(29);
                    builder.AddAttribute(30, "DataSource", ChartTemplate);
                    // Id and ParentId build the hierarchy, and IsGroup marks rows that can have
                    // children.
                    builder.AddAttribute(31, "IdMapping", "Id");
                    builder.AddAttribute(32, "ParentIdMapping", "ParentId");
                    builder.AddAttribute(33, "HasChildMapping", "IsGroup");
                    // Index 1 places the expander on the account column, because column 0 is the
                    // hidden Id key.
                    builder.AddAttribute(34, "TreeColumnIndex", 1);
                    builder.AddAttribute(35, "EnableCollapseAll", true);
                    builder.AddAttribute(36, "EnableRtl", _languageHelper.IsRTL);
                    builder.AddAttribute(37, "ChildContent", (RenderFragment)(gridBuilder =>
                    {
                        gridBuilder.OpenComponent<TreeGridEvents<AccountChartTemplateVm>>(38);
                        gridBuilder.AddAttribute(39, "RowDataBound", EventCallback.Factory.Create<RowDataBoundEventArgs<AccountChartTemplateVm>>(this, OnRowDataBound));
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<TreeGridColumns>(41);
                        gridBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(columnsBuilder =>
                        {
                            columnsBuilder.OpenComponent<TreeGridColumn>(43);
                            columnsBuilder.AddAttribute(44, "Field", "Id");
                            columnsBuilder.AddAttribute(45, "IsPrimaryKey", true);
                            columnsBuilder.AddAttribute(46, "Visible", false);
                            columnsBuilder.CloseComponent();

                            columnsBuilder.OpenComponent<TreeGridColumn>(48);
                            columnsBuilder.AddAttribute(49, "Field", "AccountName");
                            columnsBuilder.AddAttribute(50, "HeaderText", CDictionary["Account"]);
                            columnsBuilder.AddAttribute(51, "MinWidth", "50");
                            columnsBuilder.AddAttribute(52, "Width", "70");
                            columnsBuilder.AddAttribute(53, "Template", (RenderFragment<object>)(context => templateBuilder =>
                            {
                                // Writes CodeAndName onto the row object itself; for example, code
                                // "110" and name "Cash" render as "110 - Cash". A context of
                                // another type gets an empty instance and renders just " - ".
                                var account = context as AccountChartTemplateVm ?? new AccountChartTemplateVm();
                                if (!CurrentLangISDefault)
                                {
                                    account.CodeAndName = account.AccountCode + " - " + account.AccountName2;
                                }
                                else
                                {
                                    account.CodeAndName = account.AccountCode + " - " + account.AccountName;
                                }
                                templateBuilder.OpenElement(54, "span");
                                templateBuilder.AddAttribute(55, "class", "treeName");
                                templateBuilder.AddContent(56, account.CodeAndName);
                                templateBuilder.CloseElement();
                            }));
                            columnsBuilder.CloseComponent();
                        }));
                        gridBuilder.CloseComponent();

                        gridBuilder.OpenComponent<SfToolbar>(58);
                        gridBuilder.AddAttribute(59, "ChildContent", (RenderFragment)(toolbarBuilder =>
                        {
                            toolbarBuilder.OpenComponent<ToolbarItems>(60);
                            toolbarBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(itemsBuilder =>
                            {
                                itemsBuilder.OpenComponent<ToolbarItem>(62);
                                itemsBuilder.AddAttribute(63, "Type", ItemType.Button);
                                itemsBuilder.AddAttribute(64, "Align", ItemAlign.Left);
                                itemsBuilder.AddAttribute(65, "Template", (RenderFragment)(itemBuilder =>
                                {
                                    itemBuilder.OpenComponent<SfButton>(66);
                                    itemBuilder.AddAttribute(67, "IsPrimary", true);
                                    itemBuilder.AddAttribute(68, "Content", SaveContent);
                                    // The button exists only while ChartTemplate has rows, so
                                    // TemplateChosen has already been set when SaveChart runs.
                                    itemBuilder.AddAttribute(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveChart));
                                    itemBuilder.CloseComponent();
                                }));
                                itemsBuilder.CloseComponent();
                            }));
                            toolbarBuilder.CloseComponent();
                        }));
                        gridBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();

                    // In edit-company mode, SaveChart reports through toasts, so the progress
                    // dialog is left out.
                    if (!InEditcompany)
                    {
                        builder.OpenComponent<SfDialog>(70);
                        builder.AddAttribute(71, "Width", "450px");
                        builder.AddAttribute(72, "Height", "200px");
                        builder.AddAttribute(73, "AllowDragging", true);
                        builder.AddAttribute(74, "Visible", IsVisible);
                        builder.AddAttribute(75, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsVisible = value; }));
                        builder.AddAttribute(76, "ChildContent", (RenderFragment)(dialogBuilder =>
                        {
                            dialogBuilder.OpenComponent<DialogTemplates>(77);
                            dialogBuilder.AddAttribute(78, "Content", (RenderFragment)(contentBuilder =>
                            {
                                if (ShowProgressIndicator)
                                {
                                    contentBuilder.OpenComponent<SfProgressBar>(79);
                                    contentBuilder.AddAttribute(80, "Type", ProgressType.Linear);
                                    contentBuilder.AddAttribute(81, "Value", ProgressValue);
                                    contentBuilder.AddAttribute(82, "Height", "60");
                                    contentBuilder.AddAttribute(83, "Minimum", 0d);
                                    contentBuilder.AddAttribute(84, "Maximum", 100d);
                                    // Indeterminate mode keeps the bar animating while the service
                                    // call is in progress, whatever Value holds.
                                    contentBuilder.AddAttribute(85, "IsIndeterminate", true);
                                    contentBuilder.AddAttribute(86, "ChildContent", (RenderFragment)(progressBuilder =>
                                    {
                                        progressBuilder.OpenComponent<ProgressBarEvents>(87);
                                        progressBuilder.AddAttribute(88, "ValueChanged", EventCallback.Factory.Create<ProgressValueEventArgs>(this, ValueHandler));
                                        progressBuilder.AddAttribute(89, "ProgressCompleted", EventCallback.Factory.Create<ProgressValueEventArgs>(this, ProgressCompletedHandler));
                                        progressBuilder.CloseComponent();
                                    }));
                                    contentBuilder.CloseComponent();
                                }
                                contentBuilder.OpenElement(90, "div");
                                contentBuilder.AddAttribute(91, "id", "container");
                                contentBuilder.AddContent(92, DialogContent);
                                contentBuilder.CloseElement();
                            }));
                            dialogBuilder.AddAttribute(93, "FooterTemplate", (RenderFragment)(footerBuilder =>
                            {
                                footerBuilder.OpenComponent<DialogButtons>(94);
                                footerBuilder.AddAttribute(95, "ChildContent", (RenderFragment)(buttonsBuilder =>
                                {
                                    buttonsBuilder.OpenComponent<DialogButton>(96);
                                    buttonsBuilder.AddAttribute(97, "ChildContent", (RenderFragment)(buttonBuilder =>
                                    {
                                        buttonBuilder.OpenComponent<SfButton>(98);
                                        buttonBuilder.AddAttribute(99, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseDialog));
                                        buttonBuilder.AddAttribute(100, "IsPrimary", true);
                                        // This label is a fixed string and is not looked up in
                                        // CDictionary.
                                        buttonBuilder.AddAttribute(101, "Content", "Refresh");
                                        buttonBuilder.CloseComponent();
                                    }));
                                    buttonsBuilder.CloseComponent();
                                }));
                                footerBuilder.CloseComponent();
                            }));
                            dialogBuilder.CloseComponent();

                            dialogBuilder.OpenComponent<DialogEvents>(103);
                            // Opening the dialog sets ShowProgressIndicator, which adds the
                            // progress bar to the content on the next render.
                            dialogBuilder.AddAttribute(104, "Opened", EventCallback.Factory.Create<OpenEventArgs>(this, DialogOpened));
                            dialogBuilder.CloseComponent();
                        }));
                        builder.AddComponentReferenceCapture(105, value => sfDialog = (SfDialog)value);
                        builder.CloseComponent();
                    }
                }
                else
                {
                    builder.OpenElement(106, "span");
                    builder.AddContent(107, CDictionary["This Template has no chart yet."]);
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Emitted even when Cdic is false; these rules style the row classes added by
            // OnRowDataBound.
            builder.AddMarkupContent(108, "<style>\n    tr.e-row.main-Ledger {\n        background-color: #dbf0ff !important;\n        font-weight: bold;\n    }\n\n    .sub-ledger {\n        font-weight: bold;\n    }\n</style>");
        }
    }
}
