/*
 * Holds the state of a page that creates products in batches. It keeps Syncfusion grid references
 * for products, their units, variant masters and variants, with the lists those grids show. It
 * also keeps tooltips, a delete-confirmation modal, a product-reference search modal and message
 * strings. The reference modal's save and cancel actions both go to one command handler, which
 * tells them apart by a single-character code.
 */
using System.Collections.Generic;
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Newtonsoft.Json;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.PivotView;
using Syncfusion.Blazor.Popups;
using Toolbelt.Blazor.HttpClientInterceptor;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.Components.ProductComponents;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    public partial class ProductsBatchCreation : ComponentBase
    {
        /// <summary>
        /// Starts as a new Error instance, so the property is not null even before any cascading
        /// value is supplied.
        /// </summary>
        [CascadingParameter]
        public Error? Error { get; set; } = new Error();

        public List<UnitCategoryDto> UoMCategoriesList { get; set; } = new List<UnitCategoryDto>();

        /// <summary>
        /// The grids, tooltips and modals are created at declaration, so reading these properties
        /// never returns null before they are reassigned.
        /// </summary>
        public SfGrid<BatchProductVM> ProductsGrid { get; set; } = new SfGrid<BatchProductVM>();
        public SfGrid<BatchProductUnitVm> ProductUnitsGrid { get; set; } = new SfGrid<BatchProductUnitVm>();

        public SearchProductsByReference ProductRefModal { get; set; } = new SearchProductsByReference();

        public SfTooltip RefTooltip { get; set; } = new SfTooltip();
        public SfTooltip AddTooltip { get; set; } = new SfTooltip();
        public DeleteConfirmModal DeleteConfirm { get; set; } = new DeleteConfirmModal();
        public List<BatchProductVM> ProductsList { get; set; } = new List<BatchProductVM>();

        public List<UnitOfMeasureDto> AvaliableUnits { get; set; } = new List<UnitOfMeasureDto>();
        public List<UnitOfMeasureDto> Units { get; set; } = new List<UnitOfMeasureDto>();

        public string ProductReference { get; set; } = string.Empty;
        public string DeleteMessage { get; set; } = string.Empty;
        public string CannotAddTooltipMsg { get; set; } = string.Empty;
        /// <summary>
        /// A plain string-to-string map that starts empty.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();
        public List<BatchProductMasterVM> VariantProductsList { get; set; } = new List<BatchProductMasterVM>();
        public SfGrid<BatchProductMasterVM> VariantProductsGrid { get; set; } = new SfGrid<BatchProductMasterVM>();
        public SfGrid<BatchProductVM> VariantsGrid { get; set; } = new SfGrid<BatchProductVM>();
        /// <summary>
        /// Starts as a blank view model rather than null, so its members can be read before a real
        /// variant is assigned.
        /// </summary>
        public BatchProductVM EditingVariant { get; set; } = new BatchProductVM();
        public BatchProductUnitVm VariantBaseUnit { get; set; } = new BatchProductUnitVm();
        public List<ProductAttributeDto> SelectedAttributesList { get; set; } = new List<ProductAttributeDto>();
        public List<ProductAttributeVariantsDto> AttributeVariantslist { get; set; } = new List<ProductAttributeVariantsDto>();
        /// <summary>
        /// A list of lists of short values that starts empty.
        /// </summary>
        public List<List<short>> ExistingVariants { get; set; } = new List<List<short>>();


        /// <summary>
        /// Starts as a zero-length array rather than null, so length checks and loops over it work
        /// before it is filled.
        /// </summary>
        public byte[] AttributesIds { get; set; } = new byte[0];
        public SfTooltip VaraintTooltip { get; set; } = new SfTooltip();

        #region CommandButtons Code

        //reference Modal


        void SaveReference() => CommandButtonsActions('s');
        /// <summary>
        /// Differs from SaveReference only in the code it passes to CommandButtonsActions: 'c' here
        /// and 's' there.
        /// </summary>
        void CancelReference() => CommandButtonsActions('c');




        #endregion


    }
}
