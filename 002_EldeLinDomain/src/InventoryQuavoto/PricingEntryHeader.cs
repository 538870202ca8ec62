using EldeLin.Domain.Entities;
using EldeLin.Domain.InventoryQuavoto.Product;
using EldeLin.Domain.Shared.Common;
using System;

namespace EldeLin.Domain.InventoryQuavoto
{
    /// <summary>
    /// Pricing document header; its status is a plain public byte with none of the audit logic of
    /// DocumentHeader.
    /// </summary>
    public  class PricingEntryHeader :TransactionHeader
    {
        public byte PricingTypeId { get; set; }
        public byte PriceRetrieveMethodId { get; set; }
        public byte StatusId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Null leaves the location check unspecified.
        /// </summary>
        public bool? CheckProductLocation { get; set; }
        public virtual PricingType PricingType { get; set; }

    }
}
