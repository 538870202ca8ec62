/*
 * Stores one address for a POS customer as optional free-text parts plus a required
 * EcomLocationId. EComLocation is typed non-nullable but has no initializer, so it is null on a
 * new instance until assigned or loaded.
 */
using EldeLin.Domain.ECommerce;

namespace EldeLin.Domain.POSQuavoto.PosCustomers;
public class PosCustomersAddresses
{
    public int Id { get; set; }
    public int PosCustomersId { get; set; }
    public string? Building { get; set; }
    public string? Apartment { get; set; }
    public string? Road { get; set; }
    public string? Block { get; set; }
    public string? Notes { get; set; }
    public string? AdditionalDirections { get; set; }
    public string? Area { get; set; }
    public int EcomLocationId { get; set; }
    public EComLocation EComLocation { get; set; }
}
