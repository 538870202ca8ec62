/*
 * Serves an authorized page that imports product categories from a spreadsheet. It hands a fixed
 * column layout to a generic Excel import component and saves whatever rows that component
 * returns. Initialization loads a translation dictionary and builds the column list, and only then
 * sets RenderPage so the tree is built. If either step throws, the page stays blank and the
 * exception goes to the cascaded Error handler. The import component calls SaveItems through
 * OnSave, which sends the rows to the imports service, reports the outcome as a toast and, on
 * success, refreshes the captured component instance.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Http;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading.Tasks;
using Timer = System.Timers.Timer;
using Blazored.Toast.Services;
using BlazorInputFile;

using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using
 Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.InventoryImports;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Inventory_Pages.Products;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.DataImport.ExcelImportComponents;

namespace EldeLin.Blazor.Shared.Inventory_Pages.DataImport
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/CategoriesFromExcel")]

    public class CategoriesFromExcelV2 : ComponentBase
    {

        #region Injects
        [Inject]
        public IDictionaryService DictionarySrv { get; set; }
        [Inject]
        public Blazored.Toast.Services.IToastService ToastService { get; set; }

        [Inject]
        public EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IInventoryImportsService ImportsService { get; set; }

        #endregion

        #region Props
        /// <summary>
        /// Looks the key up in the loaded dictionary. A missing key, or any key before
        /// OnInitializedAsync has filled the dictionary, gives null rather than the key text.
        /// </summary>
        public string Translate(string key) { return Dictionary.GetValueOrDefault(key); }
        [CascadingParameter]
        public Shared.Error Error { get; set; } = new Shared.Error();
        public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Describes the spreadsheet columns the import component maps onto ExcelCategoryVM fields;
        /// it is filled once, during initialization.
        /// </summary>
        public List<ExcelDataField> ColumnsList { get; set; } = new List<ExcelDataField>();
        public List<ExcelCategoryVM> ImportRequest { get; set; } = new List<ExcelCategoryVM>();
        /// <summary>
        /// Gates BuildRenderTree: it stays false until initialization finishes, so the import
        /// component is never built with an empty column list or an untranslated title.
        /// </summary>
        public bool RenderPage { get; set; } = false;
        /// <summary>
        /// Holds a placeholder instance until the reference capture in BuildRenderTree swaps in the
        /// rendered component. OnSave can only fire after rendering, so the Refresh call in
        /// SaveItems reaches the captured instance.
        /// </summary>
        public ExcelImportComponents.InventoryExcelImport<ExcelCategoryVM> ImportComponent { get; set; } = new ExcelImportComponents.InventoryExcelImport<ExcelCategoryVM>();

        #endregion

        #region Init
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Dictionary = await DictionarySrv.GetDictionary(293);
                ColumnsList = new List<ExcelDataField>()
                {
                    new ExcelDataField()
                        {
                            // Only this column sets IsRequired and Index; the other three keep the
                            // ExcelDataField defaults for both.
                            Field = "CategoryName",
                            HeaderText = "Category Name",
                            HeaderTextAR = "اسم الفئة",
                            IsRequired = true,
                            Index=0
                        },
                    new ExcelDataField()
                        {
                            Field = "CategoryForeignName",
                            HeaderText = "Category Foreign Name",
                            HeaderTextAR = "اسم الفئة الأجنبي"
                        },
                    new ExcelDataField()
                        {
                            Field = "ParentCategory",
                            HeaderText = "Parent Category",
                            HeaderTextAR = "الفئة الرئيسية"
                        },
                    new ExcelDataField()
                        {
                            Field = "CategoryCode",
                            HeaderText = "Category Code",
                            HeaderTextAR = "رمز الفئة"
                        },
                };
                // Set last, so a failure in either step above leaves the page unrendered.
                RenderPage = true;
            }
            catch (Exception e)
            {
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }

        }
        #endregion

        #region Submit
        public async Task SaveItems(List<ExcelCategoryVM> CategoriesList)
        {
            try
            {
                // Sends the whole list in one call. The result's Status chooses between the
                // success toast and showing the service's own Message text.
                var res = await ImportsService.CreateCategories(CategoriesList);
                if (res.Status == ImportingErrors.Success)
                {
                    ToastService.ShowSuccess(Translate("Categories Created Successfully"));
                    // Refresh runs only on Success; any other status leaves the import component
                    // as it is.
                    ImportComponent.Refresh();
                }
                else
                {
                    ToastService.ShowInfo(res.Message);
                    return;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the service call go to the shared error handler with the current
                // text direction instead of escaping the event callback.
                await Error.ProcessError(e, _languageHelper.IsRTL);
            }


        }
        #endregion

        #region Render
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (RenderPage)
            {
                builder.OpenComponent<Perm>(0);
                builder.AddAttribute(1, "RedirectRoute", "/Products");
                builder.AddAttribute(2, "ScreenCode", "EXCAT");
                // Perm takes a templated child, so the page layout and import component are built
                // inside the fragment it invokes.
                builder.AddAttribute(3, "ChildContent", new RenderFragment<Dictionary<string, string>>(perms => pageBuilder =>
                {
                    pageBuilder.OpenComponent<ProductPagesLayout>(4);
                    pageBuilder.AddAttribute(5, "PageTitle", Translate("Categories From Excel"));
                    pageBuilder.AddAttribute(6, "ChildContent", new RenderFragment(layoutBuilder =>
                    {
                        layoutBuilder.OpenComponent<ExcelImportComponents.InventoryExcelImport<ExcelCategoryVM>>(7);
                        layoutBuilder.AddAttribute(8, "ColumnsList", ColumnsList);
                        // Because the callback is created with this as receiver, Blazor re-renders
                        // this page after SaveItems completes.
                        layoutBuilder.AddAttribute(9, "OnSave", EventCallback.Factory.Create<List<ExcelCategoryVM>>(this, SaveItems));
                        // Runs on each render of the import component and replaces the placeholder
                        // instance from the property initializer with the live one.
                        layoutBuilder.AddComponentReferenceCapture(10, value => ImportComponent = (ExcelImportComponents.InventoryExcelImport<ExcelCategoryVM>)value);
                        layoutBuilder.CloseComponent();
                    }));
                    pageBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }
        #endregion
    }
}
