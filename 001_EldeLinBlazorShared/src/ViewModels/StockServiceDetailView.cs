/*
 * Extends ServiceDetailParent only with a way to copy a line.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Transaction;

namespace EldeLin.Blazor.Shared.ViewModels
{
    public class StockServiceDetailView : ServiceDetailParent
    {
        /// <summary>
        /// Shallow copy: any reference-typed members inherited from ServiceDetailParent stay shared
        /// with the original.
        /// </summary>
        public StockServiceDetailView GetClone() => (StockServiceDetailView)MemberwiseClone();
    }
}
