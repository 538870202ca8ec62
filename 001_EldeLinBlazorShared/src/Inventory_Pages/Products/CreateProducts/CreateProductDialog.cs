/*
 * Holds the state for a component that creates a product: the product being built with its
 * supplier reference, units, price groups and variants; lookup lists for product types, unit
 * categories, units and manufacturers; references to Syncfusion inputs, tooltips and child
 * dialogs; and the error strings shown beside those tooltips. Three parent parameters control
 * navigation after creation: a details-page flag, a caller identifier and a redirect route. Every
 * collection and reference starts as a new instance, so reads before any data arrives see empty
 * values rather than null.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.ProductComponents;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Categories;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using PSC.Blazor.Components.BrowserDetect;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;


public partial class CreateProductDialog
{
    public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
    public ProductDetailDto CreatedProduct { get; set; } = new ProductDetailDto();
    public SupplierReferenceDto ProductSupplierReference { get; set; } = new SupplierReferenceDto();
    public List<ProductUnitsDto> ProductUnits { get; set; } = new List<ProductUnitsDto>();
    public PriceGroups ProductPriceGroups { get; set; } = new PriceGroups();
    public bool AllowSupplierChange { get; set; } = true;
    public List<ProductTypeDto> ProductTypes { get; set; } = new List<ProductTypeDto>();
    public List<UnitCategoryDto> UOMCategorylist { get; set; } = new List<UnitCategoryDto>();
    public List<UnitOfMeasureDto> UnitsList { get; set; } = new List<UnitOfMeasureDto>();
    public List<ManufacturersDto> Manufacturerlist { get; set; } = new List<ManufacturersDto>();
    public string ErrorMessage { get; set; } = string.Empty;
    /// <summary>
    /// The units, variants and attributes tooltips each pair with an error-message string of the
    /// same prefix, while the reference and barcode tooltips have no message property here.
    /// </summary>
    public SfTooltip UnitsTooltip { get; set; } = new SfTooltip();
    public string UnitsErrorMessage { get; set; } = string.Empty;
    public SfTooltip RefTooltip { get; set; } = new SfTooltip();
    public SfTooltip BarcodeTooltip { get; set; } = new SfTooltip();
    public SfTooltip VariantsTooltip { get; set; } = new SfTooltip();
    public string VariantsErrorMessage { get; set; } = string.Empty;
    public SfTooltip AttributesTooltip { get; set; } = new SfTooltip();
    public string AttributesErrorMessage { get; set; } = string.Empty;
    private string cssclass1 { get; set; } = "e-custom2";
    private string cssclass2 { get; set; } = "e-custom";
    public SearchProductsByReference? ProductRefModal { get; set; } = new SearchProductsByReference();
    /// <summary>
    /// The value type is byte, so a selected unit id must fit in 0 to 255.
    /// </summary>
    public SfDropDownList<byte, UnitOfMeasureDto> UnitOfMeasure { get; set; } = new SfDropDownList<byte, UnitOfMeasureDto>();
    /// <summary>
    /// Selections come back as a byte array of attribute ids, the same shape as AttributesIds.
    /// </summary>
    public SfMultiSelect<byte[], ProductAttributeDto> AttributesMultiSelect { get; set; } = new SfMultiSelect<byte[], ProductAttributeDto>();
    public CategorySelection? categorySelectionComp { get; set; } = new CategorySelection();
    /// <summary>
    /// Declared as a public field rather than a property; its selected value is an int category id.
    /// </summary>
    public SfComboBox<int, SearchCategories> CategoryComboBox = new SfComboBox<int, SearchCategories>();
    /// <summary>
    /// These dictionaries can be splatted onto inputs as HTML attributes, capping typed text at 30
    /// and 20 characters respectively.
    /// </summary>
    public Dictionary<string, object> htmlattribute = new Dictionary<string, object>() { { "maxlength", "30" } };
    public Dictionary<string, object> Max20Chars = new Dictionary<string, object>() { { "maxlength", "20" } };
    /// <summary>
    /// When an ancestor cascades an Error, that instance replaces this default.
    /// </summary>
    [CascadingParameter] public Error? Error { get; set; } = new Error();
    public List<ProductAttributeVariantsDto> AttributeVariantslist { get; set; } = new List<ProductAttributeVariantsDto>();
    [Parameter] public bool NavigateToDetailsPage { get; set; } = true;
    /// <summary>
    /// Nullable, and left at 2 when the parent passes no value.
    /// </summary>
    [Parameter] public int? ScreenExpCAllerID { get; set; } = 2;
    [Parameter] public string RedirectRoute { get; set; } = "/Products";
    private List<ProductAttributeDto> SelectedAttributesList { get; set; } = new List<ProductAttributeDto>();
    /// <summary>
    /// Starts as an empty array, so nothing is preselected in the attribute multi-select.
    /// </summary>
    public byte[] AttributesIds { get; set; } = new byte[0];
    private List<ProductVariant> ProductVariants { get; set; } = new List<ProductVariant>();
    public ProductVariant EditingVariant { get; set; } = new ProductVariant();
    public CreateProductAttributeDialog? ProductAttributeDialog { get; set; } = new CreateProductAttributeDialog();
}
