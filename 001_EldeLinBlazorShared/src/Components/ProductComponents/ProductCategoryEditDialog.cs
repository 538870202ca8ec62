/*
 * A Blazor dialog for creating or editing a product category. OpenDialog must run first: it loads
 * the category list, the translation dictionary and the auto-code policy, then builds the category
 * being edited and opens the dialog. The upload handlers put the first chosen file into
 * Category.NewImage as base64 and toggle DisableSave while the upload runs. SaveCategory runs the
 * CheckSaveCategory rules against the loaded Categories list, then adds or updates through the
 * service and raises CategorySaved.
 */
#pragma warning disable BL0007 // Component parameters should be auto properties
#nullable disable
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Components.ProductComponents
{
    public partial class ProductCategoryEditDialog
    {
        
        /// <summary>
        /// Replaced by the cascaded instance when an ancestor supplies one; SaveCategory sends its
        /// exceptions here.
        /// </summary>
        [CascadingParameter]
        public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new EldeLin.Blazor.Shared.Shared.Error();
        [Parameter]
        public EventCallback<CategoriesDto> CategorySaved { get; set; }
        [Inject]
        public ICategoriesService CategoryService { get; set; }
        [Inject]
        public LanguageHelper languageHelper { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        /// <summary>
        /// Returns null for a key missing from CDictionary, and for every key before OpenDialog has
        /// loaded it.
        /// </summary>
        public string TranslateTxt(string Txt) => CDictionary.GetValueOrDefault(Txt);
        [Inject] public IToastService ToastService { get; set; }
        [Inject] public IAuthService authService { get; set; }
        public Dictionary<string, string> CDictionary { get; set; } = new Dictionary<string, string>();
        [Inject] public IPolicySetupService PolicyService { get; set; }
        public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Filled by OpenDialog; serves both the parent lookup for new children and the duplicate
        /// name and code checks.
        /// </summary>
        public List<SearchCategories> Categories { get; set; } = new List<SearchCategories>();
        public CategoriesDto Category { get; set; } = new CategoriesDto();
        public SfTooltip? CategoryNameTooltip { get; set; } = new SfTooltip();
        public SfTooltip? CategoryCodeTooltip { get; set; } = new SfTooltip();
        public string CategoryNameErrorMsg { get; set; } = string.Empty;
        public string CategoryCodeErrorMsg { get; set; } = string.Empty;
        public int? ParentCategory { get; set; }
        /// <summary>
        /// Taken from the policy value; when true, CheckSaveCategory skips every category-code
        /// check.
        /// </summary>
        public bool AutogenerateCode { get; set; }
        public string HeaderText { get; set; } = string.Empty;
        public bool DialogOpened { get; set; } = false;
        /// <summary>
        /// True while an image upload is in flight, so the category is not saved before NewImage is
        /// set.
        /// </summary>
        public bool DisableSave { get; set; } = false;

        /// <summary>
        /// An HTML attribute map that caps an input at 50 characters.
        /// </summary>
        public Dictionary<string, object> Max50Chars { get; set; } = new Dictionary<string, object>()
        {
            { "maxlength", "50" }
        };
        /// <summary>
        /// The loads run in order because the header text needs CDictionary. If any step throws, a
        /// warning toast is shown and DialogOpened stays unchanged.
        /// </summary>
        public async Task OpenDialog(CategoriesDto? category = null, int? parentId = null)
        {

            try
            {
                Categories = (await CategoryService.GetSearchCategories()).ToList();
                CDictionary = await Dictionary.GetDictionary(37);
                AutogenerateCode = (await PolicyService.getSinglePolicy(33)).PolicyValue;
            if (category == null)
            {
                ParentCategory = parentId;
                HeaderText = TranslateTxt("New Category");
                if (!parentId.HasValue)
                {
                    // A top-level category starts at level 1 with no parent.
                    Category = new CategoriesDto() { CategoryLevel = 1, ParentName = "None", StockMovementTypeId = 1, PricingMethodId = 1 };
                }
                else
                {
                    // First throws if parentId is not in Categories, which ends in the warning
                    // toast. Example: a parent at level 2 gives the new child level 3 and the
                    // parent's name.
                    var parent = Categories.First(c => c.Id == parentId);
                    Category = new CategoriesDto() { CategoryLevel = (byte)(parent.CategoryLevel + 1), ParentId = parent.Id, ParentName = parent.CategoryName, StockMovementTypeId = 1, PricingMethodId = 1 };
                }

            }
            else
            {
                HeaderText = TranslateTxt("Editing") + " [" + category.CategoryName + "]";
                Category = category;
                ParentCategory= category.ParentId;
            }
            Perms = await authService.GetUserScreenPerms("ICAT");

            DialogOpened = true;
            // Requests a re-render so the opened dialog shows the loaded values.
            StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowWarning(ex.Message);
            }
        }

        public void BeforeUploadHandler(BeforeUploadEventArgs args)
        {
            DisableSave = true;
        }
        public void ImageUploadFailed(FailureEventArgs args)
        {
            Console.WriteLine("Failed");
            // Re-enables saving after a failed upload; a successful one re-enables it in
            // CategoryImageUpload instead.
            DisableSave = false;
        }
        public void ImageUploadSuccess(SuccessEventArgs args)
        {
            Console.WriteLine("Success");
        }

        public void ImageRemoved(RemovingEventArgs args) => Category.NewImage = null;
        /// <summary>
        /// Because of the break, only the first file is read. A long.MaxValue limit means the
        /// stream's size limit never stops the read. Example: a 3-byte file becomes a 4-character
        /// base64 string.
        /// </summary>
        public async Task CategoryImageUpload(UploadChangeEventArgs args)
        {
            try
            {
                foreach (var file in args.Files)
                {
                    using var ms = new MemoryStream();
                    using (var fileStream = file.File.OpenReadStream(long.MaxValue))
                    {
                        await fileStream.CopyToAsync(ms);

                        var bytesForUpload = ms.ToArray();
                        Category.NewImage = Convert.ToBase64String(bytesForUpload);
                    }
                    break;
                }
                DisableSave = false;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// CheckSaveCategory returns true when a rule fails, and the save stops with its tooltip
        /// showing. Any exception goes to Error with the RTL flag, and the dialog stays open.
        /// </summary>
        public async Task SaveCategory()
        {
            try
            {
                if (await CheckSaveCategory()) return;

                Category.CategoryName = Category.CategoryName.RegexRemoveSpecialCharacters();
                // Only NewImage carries an uploaded image to the service; ImageBase64 is sent
                // empty.
                Category.ImageBase64 = string.Empty;

                // An Id of 0 marks a category not yet stored, so it is added; otherwise it is
                // updated by Id. The returned object replaces Category before the callback gets
                // it.
                if (Category.Id == 0)
                {
                    Category = await CategoryService.AddCategory(Category);
                    ToastService.ShowSuccess(Category.CategoryName + " " + TranslateTxt("Saved Successfully"));
                }
                else
                {
                    Category = await CategoryService.UpdateCategory(Category.Id, Category);
                    ToastService.ShowSuccess(Category.CategoryName + " " + TranslateTxt("Saved Successfully"));
                }
                
                await CategorySaved.InvokeAsync(Category);
                DialogOpened = false;
                
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex,languageHelper.IsRTL);
            }
            
        }         
        /// <summary>
        /// The checks run in a fixed order and the first failure wins. Each failure sets its
        /// message, opens its own tooltip and closes the other, so only one error shows at a time.
        /// </summary>
        public async Task<bool> CheckSaveCategory()
        {
            if (Category.CategoryName.Trim().Length == 0)
            {
                CategoryNameErrorMsg = TranslateTxt("Category Name is Required");
                await CategoryNameTooltip.OpenAsync();
                await CategoryCodeTooltip.CloseAsync();
                return true;
            }

            if (Category.CategoryCode.Trim().Length < 2 && !AutogenerateCode)
            {
                CategoryCodeErrorMsg = TranslateTxt("Category Code Must at least 2 characters");
                await CategoryCodeTooltip.OpenAsync();
                await CategoryNameTooltip.CloseAsync();
                return true;
            }

            // Names are compared case-insensitively after the same special-character removal that
            // SaveCategory applies. Skipping the category's own Id lets an edit keep its name.
            if (Categories.Any(c => c.CategoryName.RegexRemoveSpecialCharacters().ToLower() ==
                                    Category.CategoryName.RegexRemoveSpecialCharacters().ToLower() && c.Id != Category.Id))
            {
                CategoryNameErrorMsg = TranslateTxt("a category with this name already exists");
                await CategoryNameTooltip.OpenAsync();
                await CategoryCodeTooltip.CloseAsync();
                return true;
            }


            // Codes clash only with a sibling or with the parent itself, ignoring case. Example:
            // under parent 5, code "AB" clashes with category 5 coded "ab" or with any other child
            // of 5 coded "AB".
            if (!AutogenerateCode && Categories.Any(c => c.CategoryCode.ToLower() == Category.CategoryCode.ToLower() && c.Id != Category.Id && (c.ParentId == Category.ParentId || c.Id == Category.ParentId)))
            {
                CategoryCodeErrorMsg = TranslateTxt("a category with this code already exists under the same parent category") + " (" + Category.ParentName + ")";
                await CategoryCodeTooltip.OpenAsync();
                await CategoryNameTooltip.CloseAsync();
                return true;
            }
            if (!AutogenerateCode && !Category.CategoryCode.englishAndNumbersPattern())
            {
                CategoryCodeErrorMsg = TranslateTxt("English Letters and Numbers Only") ?? "";
                await CategoryCodeTooltip.OpenAsync();
                await CategoryNameTooltip.CloseAsync();
                return true;
            }

            // Every rule passed, so both tooltips are closed before saving continues.
            await CategoryCodeTooltip.CloseAsync();
            await CategoryNameTooltip.CloseAsync();
            return false;
        }

    }
}
