/*
 * Serves both as a reorder-level record and as a client for the api/ProductReorder route: listing,
 * reading, adding, updating and deleting all go through the HttpClientHelper given to the
 * constructor, and results come back typed as this same class.
 */
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products
{
    /// <summary>
    /// A product's reorder levels at a location. The reorder screen also injects it to read and
    /// store the settings through api/ProductReorder.
    /// </summary>
    public class ProductReorderView
    {
        /// <summary>
        /// Stays null for instances built with the parameterless constructor, so calling any API
        /// method on such an instance throws a NullReferenceException.
        /// </summary>
        private readonly HttpClientHelper httpClientHelper;

        public ProductReorderView()
        {
        }

        public ProductReorderView(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public byte CompanyId { get; set; }
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public bool IsAuto { get; set; }
        public short LocationId { get; set; }
        /// <summary>
        /// MaxQty may be null, while MinQty always has a value, 0 when unset.
        /// </summary>
        public int? MaxQty { get; set; }
        public int MinQty { get; set; }
        public int ProductId { get; set; }
        public int ProductUnitId { get; set; }
        public int? SupplierId { get; set; }
        public string ProductName { get; set; }
        public string ProductName2 { get; set; }
        public string SupplierName { get; set; }
        public string Tempkey { get; set; }
        public string UoMName { get; set; }

        public async Task<IEnumerable<ProductReorderView>> Get()
        {
            return await httpClientHelper.Get<IEnumerable<ProductReorderView>>("api/ProductReorder", true);
        }

        /// <summary>
        /// Reads one record from the route with the given id appended.
        /// </summary>
        public async Task<ProductReorderView> GetProductReorder(int Id)
        {
            return await httpClientHelper.Get<ProductReorderView>($"api/ProductReorder/{Id}", true);
        }

        public async Task<ProductReorderView> Add(ProductReorderView reorder)
        {
            return await httpClientHelper.Add<ProductReorderView>("api/ProductReorder", reorder, true);
        }

        /// <summary>
        /// The route is built from the Id argument, so reorder.Id does not decide which record is
        /// addressed.
        /// </summary>
        public async Task<ProductReorderView> Update(int Id, ProductReorderView reorder)
        {
            return await httpClientHelper.Update<ProductReorderView>($"api/ProductReorder/{Id}", reorder, true);
        }

        /// <summary>
        /// Returns nothing, so the caller learns only that the call finished.
        /// </summary>
        public async Task Delete(int Id)
        {
            await httpClientHelper.Delete($"api/ProductReorder/{Id}", true);
        }
    }
}
