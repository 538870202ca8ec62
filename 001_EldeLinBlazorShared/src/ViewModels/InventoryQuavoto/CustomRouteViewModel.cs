/*
 * Describes a custom route and its stops: each CustomRouteStopViewModel links a FirstStop to a
 * SecondStop and points back to its route through CustomRoutesId, whose byte type matches the
 * route's Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class CustomRouteViewModel
    {
        // CRUD
        public byte Id { get; set; }
        public string RouteName { get; set; }
        public byte CompanyId { get; set; } = 1;
        public byte StopsNo { get; set; } 
        public bool AllowAddition { get; set; } = true;
    }

    public class CustomRouteStopViewModel
    {
        // CRUD
        public short Id { get; set; }
        public short FirstStop { get; set; }
        public short SecondStop { get; set; }
        public bool? IsFinalStop { get; set; }
        public byte CustomRoutesId { get; set; }
        public string Description { get; set; }
     
    }
}
