/*
 * Code-behind for an authorized page that shows and edits one product master and its variants.
 * OnInitializedAsync loads the translation dictionary, the e-commerce flag and the
 * default-language flag. OnParametersSetAsync then resolves the master id, loads ProductMaster,
 * picks the active company's tax row and works out which variant is selected. The edit actions
 * (save, deactivate, delete, add variant) call ProductsService. After a successful call they
 * either reload ProductMaster or navigate away. ProductMaster, ProductTax and EditState are shared
 * by all of these handlers, and shouldRender can switch rendering off while a delete navigates
 * away.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.Products;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetailsComponents
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/ProductDetails/{ProductMasterId:int}")]
    [Route("/ProductDetails/{ProductMasterId:int}/{ProductId:int}")]
    public partial class MasterProductDetailsPage
    {
		[Parameter] public bool ShowSidebar { get; set; } = true;
		[Parameter] public bool ShowToolbar { get; set; } = true;
		[Parameter] public int ScreenExpCAllerID { get; set; } = 2;
		[Parameter] public int ProductMasterId { get; set; }
		[Parameter] public int ProductId { get; set; }
		[Parameter] public string RedirectRoute { get; set; } = "/Products";
		[CascadingParameter] public string ApiAddress { get; set; } = string.Empty;
		[CascadingParameter] public Error Error { get; set; } = new();
		[Inject] public IDictionaryService DictionaryService { get; set; }
		[Inject] public SharedAuthService SharedAuthService { get; set; }
		[Inject] public LanguageHelper _languageHelper { get; set; }
		[Inject] public NavigationManager NavigationManager { get; set; }
		[Inject] public IToastService ToastService { get; set; }
		[Inject] public IProductsService ProductsService { get; set; }
		[Inject] public ICompanyService CompanyService { get; set; }

		public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
		public ProductDetailDto ProductMaster { get; set; } = new ProductDetailDto();
		public ProductTaxesVM ProductTax { get; set; } = new ProductTaxesVM();
		/// <summary>
		/// Returns null for a missing key through GetValueOrDefault. The direct PDictionary[...]
		/// lookups elsewhere in this class throw KeyNotFoundException instead.
		/// </summary>
		public string Translate(string key) => PDictionary.GetValueOrDefault(key);
		public EventCallback<ProductDetailDto> ProductMasterChanged { get; set; }
		public SfComboBox<int, SearchCategories> CategoriesComboBox { get; set; } = new SfComboBox<int, SearchCategories>();
		/// <summary>
		/// Syncfusion data query that requests only CategoryName, caps results at 20 rows and asks
		/// the data source for the total count.
		/// </summary>
		public Query CategoriesQuery { get; set; } = new Query().Select(new List<string>() { "CategoryName" }).Take(20).RequiresCount();
		public bool Renderpage { get; set; }
		public bool InformationFetched { get; set; }
		public bool EditState { get; set; }
		public bool ShowEcommerceDescription { get; set; }
		public int SelectedVariant { get; set; }

		public bool CurrentLangISDefault { get; set; }
		public List<ToolbarItemModel> DescriptionEditingTools = new List<ToolbarItemModel>()
		{
			new ToolbarItemModel() { Command = ToolbarCommand.Bold},
			new ToolbarItemModel() { Command = ToolbarCommand.Italic},
			new ToolbarItemModel() { Command = ToolbarCommand.Underline },
			new ToolbarItemModel() { Command = ToolbarCommand.StrikeThrough },
			new ToolbarItemModel() { Command = ToolbarCommand.SubScript},
			new ToolbarItemModel() { Command = ToolbarCommand.SuperScript },
			new ToolbarItemModel() { Command = ToolbarCommand.Separator},
			new ToolbarItemModel() { Command = ToolbarCommand.NumberFormatList},
			new ToolbarItemModel() { Command = ToolbarCommand.BulletFormatList},
			new ToolbarItemModel() { Command = ToolbarCommand.Separator},
			new ToolbarItemModel() { Command = ToolbarCommand.Alignments},
			new ToolbarItemModel() { Command = ToolbarCommand.Separator},
			new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList},
			new ToolbarItemModel() { Command = ToolbarCommand.OrderedList},
			new ToolbarItemModel() { Command = ToolbarCommand.Outdent},
			new ToolbarItemModel() { Command = ToolbarCommand.Indent},
			new ToolbarItemModel() { Command = ToolbarCommand.Separator},
			new ToolbarItemModel() { Command = ToolbarCommand.Undo},
			new ToolbarItemModel() { Command = ToolbarCommand.Redo},
		};
		public ProductDetails.ProductTags ProductTagsComp { get; set; } = new ProductDetails.ProductTags();
		public CreateProductDialog CreateProductDialog { get; set; } = new CreateProductDialog();
		public ProductDetailsComponent DetailsComp { get; set; }
		public bool shouldRender { get; set; } = true;

		/// <summary>
		/// Rendering is skipped whenever shouldRender is false; ConfirmDeleteProduct sets it before
		/// deleting.
		/// </summary>
		protected override bool ShouldRender() => shouldRender;

		protected override async Task OnInitializedAsync()
		{
			try
			{
				PDictionary = await DictionaryService.GetDictionary(38);
				ShowEcommerceDescription = await CompanyService.HasEcommerce();

				// True when the active company's language code, lowercased, equals the helper's
				// current language code.
				CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
				Renderpage = true;
			}
			catch (Exception)
			{

				throw;
			}
		}
		protected override async Task OnParametersSetAsync()
		{
			try
			{
                // A zero master id, as in /ProductDetails/0/15, is resolved from the variant id
                // before any details are loaded.
                if (ProductMasterId == 0)
                {
					ProductMasterId = await ProductsService.GetProductMasterId(ProductId);

				}
				try
				{
					// On failure an info toast is shown and the browser is redirected, replacing
					// the history entry. The early return leaves InformationFetched false.
					ProductMaster = await ProductsService.GetProductsDetails(ProductMasterId);

				}
				catch (Exception)
				{
					ToastService.ShowInfo(_languageHelper.IsRTL ? "الصنف غير موجود" : "Product Not Found");
					NavigationManager.NavigateTo(RedirectRoute, false, true);
					return;
				}
				// Uses the tax row whose CompanyId matches the active company, or an empty
				// ProductTaxesVM when the list is null or has no match.
				ProductTax = ProductMaster.ProductTaxes?.FirstOrDefault(p => p.CompanyId == SharedAuthService.ActiveCompany.Id) ?? new ProductTaxesVM();



				if (ProductId != 0)
				{
					// Finds the position of the requested variant. Example: variant ids [5, 9, 12]
					// and ProductId 9 give i = 1, and SelectedVariant becomes 2 when
					// ShowEcommerceDescription is true. First throws when no variant has that id,
					// and the outer catch rethrows. A null Products list gives 0.
					var i = ProductMaster.Products?.ToList().IndexOf(ProductMaster.Products.First(p => p.Id == ProductId)) ?? 0;
					SelectedVariant = ShowEcommerceDescription ? i + 1 : i;
				}
				InformationFetched = true;
			}
			catch (Exception)
			{

				throw;
			}
		}
		public string DeactivateMessage { get; set; } = string.Empty;
		public DeleteConfirmModal DeactivateConfirmation { get; set; } = new DeleteConfirmModal();
		public void OpenDeactivateConfirmation()
		{
			// Throws if the dictionary has no "Deactivate" key.
			DeactivateMessage = $"{PDictionary["Deactivate"]} {ProductMaster.ProductTitle} ?";
			DeactivateConfirmation.Show();
		}

		/// <summary>
		/// Callback from the confirmation modal; nothing happens unless the user confirmed.
		/// </summary>
		public async Task DeactivateProduct(bool deletConfirmed)
		{
			if (deletConfirmed)
			{
				await UpdateProductState(true);
			}
		}

		public async Task Reactivate()
		{
			await UpdateProductState(false);
		}
		/// <summary>
		/// The service call runs first, so the local Disabled flag and EditState change only when
		/// it succeeds. Exceptions reach the caller.
		/// </summary>
		private async Task UpdateProductState(bool IsDisabled)
		{
			try
			{
				await ProductsService.ProductActiveState(ProductMaster.Id, IsDisabled);
				ProductMaster.Disabled = IsDisabled;
				EditState = false;
				StateHasChanged();
			}
			catch { throw; }
		}

		public async void AddProduct()
		{
			await CreateProductDialog.OpenDialog();
		}

		public async Task Duplicate()
		{
			try
			{
				// Errors are passed to the cascading Error component rather than thrown.
				await CreateProductDialog.CreateDuplicate(ProductMaster.Id);
			}
			catch (Exception exp)
			{
				await Error.ProcessError(exp, _languageHelper.IsRTL);
			}
		}

		public SfDialog AddVariantDialog { get; set; }
		public bool ShowAddVariantDialog { get; set; }
		public List<ProductVariantsDto> NewProductAttributes { get; set; } = new List<ProductVariantsDto>();

		/// <summary>
		/// Builds one blank entry per attribute of the first variant, copying only AttributeId and
		/// ParentAttributeName; the values are chosen in the dialog. Entries are appended to
		/// NewProductAttributes, and DialogClosing replaces the list. Nothing opens when the master
		/// has no variants.
		/// </summary>
		public async void AddNewVariant(MouseEventArgs args)
		{
			if (ProductMaster.Products != null && ProductMaster.Products.Any())
			{
				foreach (var AttributesVariant in ProductMaster.Products.FirstOrDefault().ProductAttributeVariants)
				{
					ProductVariantsDto NewProductAttribute = new()
					{
						AttributeId = AttributesVariant.AttributeId,
						ParentAttributeName = AttributesVariant.ParentAttributeName,
					};
					NewProductAttributes.Add(NewProductAttribute);
				}

				await AddVariantDialog.ShowAsync();
			}
		}

		public string VariantsErrorMessage { get; set; } = string.Empty;

		public async Task SaveNewVariant()
		{
			try
			{
				// An AttributesVariantId of 0 means no value was picked for that attribute.
				if (NewProductAttributes.Any(a => a.AttributesVariantId == 0))
				{
					VariantsErrorMessage = PDictionary["You must select a value for all attributes"];
					StateHasChanged();
					return;
				}

				var SelectedVariantIds = NewProductAttributes.Select(v => v.AttributesVariantId).ToList();
				var DuplicateProductVariant = false;

				foreach (var Product in ProductMaster.Products!)
				{
					var ExistingVariantIds = Product.ProductAttributeVariants?.Select(p => p.AttributesVariantId) ?? new List<short>();

					// Both id lists are sorted before comparing, so order is ignored: selected [7,
					// 3] matches existing [3, 7]. The break keeps the flag true once a match is
					// found.
					DuplicateProductVariant = SelectedVariantIds.OrderBy(t => t).SequenceEqual(ExistingVariantIds.OrderBy(t => t));

					if (DuplicateProductVariant)
					{
						VariantsErrorMessage = PDictionary["Product Variant already exists"];
						StateHasChanged();
						break;
					}
				}

				List<ProductUnitsDto> ProductUnits = new();

				if (!DuplicateProductVariant)
				{
					VariantsErrorMessage = string.Empty;

					// The break after the inner loop means units are copied from the first variant
					// only, each with PackGrade 1.
					foreach (var Product in ProductMaster.Products!)
					{
						foreach (var Unit in Product.ProductUnits)
						{
							ProductUnits.Add(new ProductUnitsDto() { PackUnits = Unit.PackUnits, UnitOfMeasureId = Convert.ToByte(Unit.UnitOfMeasureId), PackGrade = 1 });
						}
						break;
					}

					// Example: attribute names "Red" and "Large" with title "Shirt" produce the
					// name "Red Large Shirt".
					string VariantName = string.Join(" ", NewProductAttributes.Select(a => a.AttributeName));
					ProductMaster.Products.Add(new NewProductDto()
					{
						ProductName = VariantName + " " + ProductMaster.ProductTitle,
						DateCreated = DateTime.Now,
						DateLastModified = DateTime.Now,
						IsDiscontinued = false,
						ProductMasterId = ProductMaster.Id,
						CreatedByName = "",
						UpdatedByName = "",
						ProductUnits = ProductUnits,
						ProductAttributeVariants = NewProductAttributes,
					});

					// The whole master, including the new variant, is sent. After that the page is
					// force-reloaded at RedirectRoute/ProductMasterId so the new variant comes
					// from the server.
					await ProductsService.UpdateProductDetails(ProductMasterId, ProductMaster);
					await InvokeAsync(StateHasChanged);
					ToastService.ShowSuccess(PDictionary["Product data has been updated successfully."]);
					NavigationManager.NavigateTo($"{RedirectRoute}/{ProductMasterId}", true);
				}
			}
			catch (Exception ex)
			{
				await Error.ProcessError(ex, _languageHelper.IsRTL);
			}
		}

		/// <summary>
		/// Runs when the add-variant dialog closes. It discards the pending attribute selections so
		/// the next AddNewVariant starts from an empty list.
		/// </summary>
		public void DialogClosing()
		{
			ToastService.ShowWarning(PDictionary["Product was not saved"]);
			NewProductAttributes = new List<ProductVariantsDto>();
			ShowAddVariantDialog = false;
		}

		public bool IsSaving { get; set; }

		public async Task SaveChanges()
		{
			try
			{
				IsSaving = true;
				// Stops the save when the details component reports failure and resets IsSaving.
				// When DetailsComp is null this check is skipped.
				if (!(DetailsComp is null) && !await DetailsComp.SaveChanges()) { IsSaving = false; return; };

				ProductTagsComp.CloseEditMode();
				// The details are saved and then reloaded, so the page shows what the service
				// returns. The tax row is picked again from the reloaded data.
				await ProductsService.UpdateProductDetails(ProductMasterId, ProductMaster);
				ProductMaster = await ProductsService.GetProductsDetails(ProductMasterId);
				ProductTax = ProductMaster.ProductTaxes?.FirstOrDefault(p => p.CompanyId == SharedAuthService.ActiveCompany.Id) ?? new ProductTaxesVM();
				EditState = false;
				IsSaving = false;
				ToastService.ShowSuccess(Translate("Product data has been updated successfully."));

			}
			catch (Exception e)
			{
				// IsSaving is cleared on failure as well, so the saving state does not stay on.
				IsSaving = false;
				await Error.ProcessError(e, _languageHelper.IsRTL);
			}

		}

		public string DeleteMessage { get; set; } = string.Empty;
		public DeleteConfirmModal DeleteConfirmation { get; set; } =  new DeleteConfirmModal();
		public void Delete()
		{
			// Translate returns null for missing keys, which interpolates as empty text instead of
			// throwing.
			DeleteMessage = $"{Translate("Are you sure you want to delete the")} {ProductMaster.ProductTitle} {Translate("from the product list?")}";
			DeleteConfirmation.Show();
		}

		public async Task ConfirmDeleteProduct(bool deletConfirmed)
		{
			try
			{
				if (deletConfirmed)
				{
					// Rendering is turned off before the delete so the page does not redraw the
					// removed product while navigating away.
					shouldRender = false;
					await ProductsService.DeleteProductMaster(ProductMasterId);
					NavigationManager.NavigateTo(RedirectRoute, false, true);
				}
			}
			catch (Exception exp)
			{
				await Error.ProcessError(exp, _languageHelper.IsRTL);

			}
		}

		public async Task EndEdit()
		{

			// Leaving edit mode discards local changes by reloading the master from the service.
			ProductMaster = await ProductsService.GetProductsDetails(ProductMasterId);
			ProductTax = ProductMaster.ProductTaxes?.FirstOrDefault(p => p.CompanyId == SharedAuthService.ActiveCompany.Id) ?? new ProductTaxesVM();
			EditState = false;
			StateHasChanged();
		}

		/// <summary>
		/// Only swipe-triggered selections are cancelled; other selections pass through unchanged.
		/// </summary>
		public void Select(SelectingEventArgs args)
		{
			//used to stop horizental swiping
			if (args.IsSwiped)
			{
				args.Cancel = true;
			}
		}
	}
}
