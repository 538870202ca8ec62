/*
 * Configures a POS profile for one location: header and footer text, replacement and refund
 * periods, quantity and discount limits, a delivery switch, a connection check interval, print
 * count and a default opening balance. Policies and products are linked through join rows whose
 * sets start empty, while the delivery settings hang off a single optional reference.
 */
using EldeLin.Domain.Entities;
using System.Collections.Generic;

namespace EldeLin.Domain.POSQuavoto.Profiles;
public class PosProfile
{
    public PosProfile()
    {
        PosProfilePolicies = new HashSet<PosProfilePolicy>();
        PosProfileProducts = new HashSet<PosProfileProduct>();
    }
    public short Id { get; set; }
    public string? Header { get; set; }
    public string? Footer { get; set; }
    public short LocationId { get; set; }
    public short ReplacementExpiryPeriod { get; set; }
    public short RefundExpiryPeriod { get; set; }
    public short MaximumQtyPermissible { get; set; }
    /// <summary>
    /// A short, so the largest storable limit is 32767.
    /// </summary>
    public short MaxDiscountPermissible { get; set; }
    public bool EnableDelivery { get; set; }
    public int PosConnectionChecksIntervarl { get; set; }
    public int? NumberOfPrints { get; set; }
    public double DefaultOpeningBalance { get; set; }
    public virtual Location? Location { get; set; }
    public virtual ICollection<PosProfilePolicy> PosProfilePolicies { get; set; }
    public virtual PosDeliveryProfile? PosDeliveryPolicies { get; set; }
    public virtual ICollection<PosProfileProduct> PosProfileProducts { get; set; }
    /// <summary>
    /// Unlike the policy and product sets, this collection and OpeningBalanceBydenomination are not
    /// created in the constructor, so they are null on a new profile until assigned or loaded.
    /// </summary>
    public virtual ICollection<CustomerServiceDevice> CustomerServiceDevices { get; set; }
    public virtual ICollection<PosOpeningBalanceByDenomination> OpeningBalanceBydenomination { get; set; }

}
