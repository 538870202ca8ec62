/*
 * Shows a fixed-asset depreciation report as a Blazor component whose render tree is built by hand
 * instead of from markup. On initialization it loads a translation dictionary and the report rows
 * from the asset service, then sets RenderPage so the page content appears; a failure goes to the
 * cascading Error handler and leaves the page empty. The toolbar button runs DepreciateAssets,
 * which asks the service to recalculate and then fetches the rows the grid binds to again. Several
 * grid cells are computed per row on the page: whole months elapsed, a depreciation amount at a
 * fixed 20% yearly rate, and values multiplied by quantity.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using static EldeLin.Blazor.Shared.AuthProvider.SharedAuthService;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.FixedAssets.AssetsInformation
{
    /// <summary>
    /// Only authenticated users reach the page at /DepreciationReport, and it renders inside
    /// FixedAssetsLayout. Page data lives in the properties declared at the bottom of the class.
    /// </summary>
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/DepreciationReport")]
    public class DepreciationReport : ComponentBase
    {
        /// <summary>
        /// Supplies the translation dictionary loaded in OnInitializedAsync; Translate reads from
        /// the copy stored in ADictionary, not from this service.
        /// </summary>
        [Inject] public IDictionaryService _DictionaryService { get; set; } = default!;
        [Inject] public IAssetService AssetService { get; set; } = default!;
        [Inject] public LanguageHelper _languageHelper { get; set; } = default!;
        /// <summary>
        /// Receives the handler that every catch block here passes exceptions to, together with the
        /// current right-to-left flag.
        /// </summary>
        [CascadingParameter] public Error? Error { get; set; } = default!;
        /// <summary>
        /// Looks the key up in ADictionary; a missing key, or any call before the dictionary has
        /// loaded, yields null, so the heading, button label or column header renders empty rather
        /// than throwing.
        /// </summary>
        public string Translate(string key)
        {
            return ADictionary.GetValueOrDefault(key);
        }
        /// <summary>
        /// Stays false until both loads in OnInitializedAsync succeed.
        /// </summary>
        public bool RenderPage { get; set; }
        /// <summary>
        /// Provides the active company, whose DecimalPlaces drives NumberFormat.
        /// </summary>
        [Inject] SharedAuthService SharedAuthService { get; set; } = default!;
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The dictionary is loaded before the rows so every label can be translated once
                // RenderPage turns true. If either call throws, RenderPage is never set and the
                // page stays blank after the error is reported.
                ADictionary = await _DictionaryService.GetDictionary(134);
                Assets = (await AssetService.GetDepreciationReport()).ToList();
                RenderPage = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Errors go to the cascading Error handler with the current text direction. Assets is
        /// reloaded after the calculation.
        /// </summary>
        public async Task DepreciateAssets()
        {
            try
            {

                // Recalculation has to finish before the report is fetched, otherwise the grid
                // would show the figures from before the run. Assigning a new list gives the grid
                // a new DataSource reference on the re-render that follows the button's
                // EventCallback.
                await AssetService.CalculateDepreciation();
                Assets = (await AssetService.GetDepreciationReport()).ToList();
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex , _languageHelper.IsRTL);
            }
        }
        /// <summary>
        /// Builds a composite format string with one zero after the decimal point per decimal
        /// place: 2 gives {0:0,0.00}, while 0 leaves the dot with nothing after it, giving
        /// {0:0,0.}. The grid templates here format through NumberFormat instead.
        /// </summary>
        public string GetFormatString(byte decimalPlaces)
        {
            string f = "{0:0,0.";
            for (int i = 1; i <= decimalPlaces; i++)
            {
                f += "0";
            }
            f += "}";
            return f;
        }

        /// <summary>
        /// Standard numeric format with group separators and the company's decimal places, e.g.
        /// DecimalPlaces 2 gives N2, so 1234.567 shows as 1,234.57 with separators taken from the
        /// current culture. It is read on each access, so it follows the active company at render
        /// time.
        /// </summary>
        private string NumberFormat => $"N{SharedAuthService.ActiveCompany.DecimalPlaces}";

        /// <summary>
        /// Counts whole 30-day blocks from StartDepreciationDate up to LastDepreciationDate, or up
        /// to the current time when LastDepreciationDate is null. For a 104-day span: 104 / 30 =
        /// 3.47, floored to 3. Without a start date the result is 0. If the last date precedes the
        /// start the span is negative and Math.Floor rounds away from zero, so -10 days gives -1.
        /// </summary>
        private static decimal GetElapsedMonths(AssetDepreciationReportView asset)
        {
            TimeSpan? elapsed = asset.StartDepreciationDate.HasValue
                ? (asset.LastDepreciationDate ?? DateTime.Now) - asset.StartDepreciationDate.Value
                : null;
            return elapsed.HasValue ? Math.Floor((decimal)elapsed.Value.Days / 30) : 0;
        }

        /// <summary>
        /// Applies a fixed 20% yearly rate spread over 12 months to one unit's value, for the
        /// months counted by GetElapsedMonths; a missing AssetValue counts as 0. Example: 12000 ×
        /// 0.2 / 12 = 200 per month, times 3 months = 600. Neither Qty nor IsLinearDepreciation
        /// enters this figure.
        /// </summary>
        private static double GetDepreciationAmount(AssetDepreciationReportView asset)
        {
            return (asset.AssetValue ?? 0) * 0.2 / 12d * (double)GetElapsedMonths(asset);
        }

        /// <summary>
        /// Sequence numbers must stay literal constants tied to each call site so the renderer can
        /// match frames between renders; a new column needs its own unused numbers, not computed
        /// ones. The Perm wrapper receives the screen code and a child fragment that takes a
        /// dictionary of permissions.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "WYPDZ");
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(Perms => page =>
            {
                // Returning here leaves Perm with empty child content, so no header shows
                // untranslated while loading or after a failed load.
                if (!RenderPage)
                {
                    return;
                }
                page.OpenComponent<PageTemplate>(3);
                page.AddAttribute(4, "TopLeft", (RenderFragment)(top =>
                {
                    top.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(5);
                    // Passing this as the receiver makes Blazor re-render the component after
                    // DepreciateAssets completes, which is what shows the reloaded Assets.
                    top.AddAttribute(6, "OnClick", EventCallback.Factory.Create(this, DepreciateAssets));
                    top.AddAttribute(7, "ChildContent", (RenderFragment)(label => label.AddContent(8, Translate("Depreciate Assets"))));
                    top.CloseComponent();
                }));
                page.AddAttribute(9, "TopCenter", (RenderFragment)(top =>
                {
                    top.OpenElement(10, "h3");
                    top.AddContent(11, Translate("Depreciation Report"));
                    top.CloseElement();
                }));
                page.AddAttribute(12, "TopRight", (RenderFragment)(top => { }));
                page.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<SfGrid<AssetDepreciationReportView>>(14);
                    // The grid binds to the current Assets reference; DepreciateAssets swaps in a
                    // new list rather than editing this one.
                    content.AddAttribute(15, "DataSource", Assets);
                    content.AddAttribute(16, "AllowResizing", true);
                    content.AddAttribute(17, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<GridColumns>(18);
                        grid.AddAttribute(19, "ChildContent", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(20);
                            // The hidden Id column serves only as the grid's primary key.
                            columns.AddAttribute(21, "Field", "Id");
                            columns.AddAttribute(22, "IsPrimaryKey", true);
                            columns.AddAttribute(23, "Visible", false);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(25);
                            columns.AddAttribute(26, "Field", "CategoryName");
                            columns.AddAttribute(27, "HeaderText", Translate("Category Name"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(29);
                            columns.AddAttribute(30, "Field", "SubCategoryName");
                            columns.AddAttribute(31, "HeaderText", Translate("SubCategory Name"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(33);
                            columns.AddAttribute(34, "Field", "AssetName");
                            columns.AddAttribute(35, "HeaderText", Translate("Asset Name"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(37);
                            columns.AddAttribute(38, "Field", "Qty");
                            columns.AddAttribute(39, "HeaderText", Translate("Qty"));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(41);
                            columns.AddAttribute(42, "Field", "AssetValue");
                            columns.AddAttribute(43, "HeaderText", Translate("Unit Price"));
                            // Template cells receive the row as object. A row that is not an
                            // AssetDepreciationReportView falls back to a blank instance, so its
                            // null values render as an empty span instead of throwing; a null
                            // AssetValue makes the null-conditional ToString yield null and leaves
                            // the cell empty.
                            columns.AddAttribute(44, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                cell.OpenElement(45, "span");
                                cell.AddContent(46, asset.AssetValue?.ToString(NumberFormat));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(48);
                            columns.AddAttribute(49, "HeaderText", Translate("Opening Balance"));
                            columns.AddAttribute(50, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                // Opening balance is unit value times quantity, e.g. 250 × 4 =
                                // 1000, and stays null, leaving the cell empty, when AssetValue is
                                // missing.
                                double? openingBalance = asset.AssetValue * asset.Qty;
                                cell.OpenElement(51, "span");
                                cell.AddContent(52, openingBalance?.ToString(NumberFormat));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(54);
                            columns.AddAttribute(55, "Field", "StartDepreciationDate");
                            columns.AddAttribute(56, "HeaderText", Translate("Start Dep. Date"));
                            columns.AddAttribute(57, "Format", "d");
                            columns.AddAttribute(58, "Type", ColumnType.Date);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(60);
                            columns.AddAttribute(61, "Field", "LastDepreciationDate");
                            columns.AddAttribute(62, "HeaderText", Translate("Last Dep. Date"));
                            columns.AddAttribute(63, "Format", "d");
                            columns.AddAttribute(64, "Type", ColumnType.Date);
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(66);
                            columns.AddAttribute(67, "HeaderText", Translate("Months"));
                            columns.AddAttribute(68, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                // Months is shown as the raw whole-number decimal, not passed
                                // through NumberFormat.
                                decimal months = GetElapsedMonths(asset);
                                cell.OpenElement(69, "span");
                                cell.AddContent(70, months);
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(72);
                            columns.AddAttribute(73, "HeaderText", Translate("Dep. Amount"));
                            columns.AddAttribute(74, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                // Computed on the page from the 20% formula rather than read from
                                // the stored DepreciationAmount, and per unit rather than
                                // multiplied by Qty.
                                double depreciation = GetDepreciationAmount(asset);
                                cell.OpenElement(75, "span");
                                cell.AddContent(76, depreciation.ToString(NumberFormat));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(78);
                            columns.AddAttribute(79, "HeaderText", Translate("NBV"));
                            columns.AddAttribute(80, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                double depreciation = GetDepreciationAmount(asset);
                                // Net book value per unit: AssetValue minus the computed
                                // depreciation, e.g. 12000 - 600 = 11400; null when AssetValue is
                                // missing, even though the depreciation then counts it as 0.
                                double? netBookValue = asset.AssetValue - depreciation;
                                cell.OpenElement(81, "span");
                                cell.AddContent(82, netBookValue?.ToString(NumberFormat));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(84);
                            columns.AddAttribute(85, "HeaderText", Translate("Total Dep. Amount"));
                            columns.AddAttribute(86, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                // Uses the stored DepreciationAmount, treating a missing one as 0,
                                // times Qty: 150 × 4 = 600.
                                double totalDepreciation = (double)(asset.DepreciationAmount ?? 0) * asset.Qty;
                                cell.OpenElement(87, "span");
                                cell.AddContent(88, totalDepreciation.ToString(NumberFormat));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(90);
                            columns.AddAttribute(91, "HeaderText", Translate("Book Value"));
                            columns.AddAttribute(92, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                // Book value from stored figures for the whole quantity: (1000 -
                                // 150) × 4 = 3400. Missing values count as 0 here, so unlike NBV
                                // this cell always shows a number.
                                double bookValue = ((asset.AssetValue ?? 0) - (double)(asset.DepreciationAmount ?? 0)) * asset.Qty;
                                cell.OpenElement(93, "span");
                                cell.AddContent(94, bookValue.ToString(NumberFormat));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(96);
                            columns.AddAttribute(97, "Field", "IsLinearDepreciation");
                            columns.AddAttribute(98, "HeaderText", Translate("Dep. Method"));
                            columns.AddAttribute(99, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                cell.OpenElement(100, "span");
                                // Field binds the column to the flag, while the template decides
                                // what is shown: true picks the Linear translation key, false
                                // picks Degressive.
                                cell.AddContent(101, asset.IsLinearDepreciation ? Translate("Linear") : Translate("Degressive"));
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();

                            columns.OpenComponent<GridColumn>(103);
                            columns.AddAttribute(104, "Field", "DepreciationTypeName");
                            columns.AddAttribute(105, "HeaderText", Translate("Dep. Type"));
                            columns.AddAttribute(106, "Template", (RenderFragment<object>)(context => cell =>
                            {
                                var asset = context as AssetDepreciationReportView ?? new AssetDepreciationReportView();
                                // An Arabic UI gets the Arabic type name; every other language
                                // code gets DepreciationTypeName.
                                string typeName = _languageHelper.LangCode == "ar" ? asset.DepreciationTypeNameArabic : asset.DepreciationTypeName;
                                cell.OpenElement(107, "span");
                                cell.AddContent(108, typeName);
                                cell.CloseElement();
                            }));
                            columns.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }));
                    // Replaces the placeholder from the AssetsGrid initializer with the grid
                    // instance actually rendered. It has to come after every attribute of the grid
                    // and before CloseComponent, because the builder rejects attributes added
                    // after a reference capture.
                    content.AddComponentReferenceCapture(109, value => AssetsGrid = (SfGrid<AssetDepreciationReportView>)value);
                    content.CloseComponent();
                }));
                page.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Starts empty, so Translate returns null until OnInitializedAsync fills it.
        /// </summary>
        public Dictionary<string, string> ADictionary { get; set; } = new Dictionary<string, string>();
        public List<AssetDepreciationReportView> Assets { get; set; } = new List<AssetDepreciationReportView>();
        /// <summary>
        /// The initializer is only a placeholder; the rendered instance is assigned by the
        /// reference capture once the grid renders.
        /// </summary>
        public SfGrid<AssetDepreciationReportView> AssetsGrid { get; set; } = new SfGrid<AssetDepreciationReportView>();
    }
}
