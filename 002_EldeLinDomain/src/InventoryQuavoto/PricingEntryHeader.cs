using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Product;
using System;

namespace EldeLin.Domain.InventoryQuavoto
{
    /// <summary>
    /// Pricing document header; its status is the plain public byte of TransactionHeader, and the
    /// status methods of the other part record an audit row beside it.
    /// </summary>
    public partial class PricingEntryHeader :TransactionHeader
    {
        public byte PriceRetrieveMethodId { get; set; }
        public byte StatusId { get; set; }

        /// <summary>
        /// Null leaves the location check unspecified.
        /// </summary>
        public bool? CheckProductLocation { get; set; }

    }
}
