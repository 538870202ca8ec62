/*
 * Defines the location form model and its lookups. LocationViewModel keeps each related company,
 * location type and employee as an id, a display name and a nested object, all preset so a new
 * instance has no null nested object. Two flags are derived from LocationTypeId, and CompanyDto,
 * LocationTypeDto and ShipmentMethodDto are plain lookup shapes.
 */
using EldeLin.Application.Shared.Helpers;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto
{
    public class LocationViewModel
    {
        public string LocationCode { get; set; } = string.Empty;
        /// <summary>
        /// Checked only when DataAnnotations validation runs on the model; LocationCode has no such
        /// rule.
        /// </summary>
        [MinLength(3, ErrorMessage = "length must be at least 3 characters")]
        public string LocationName { get; set; } = string.Empty;
        public byte CompanyId { get; set; } = 1;
        public string CompanyName { get; set; } = string.Empty;
        public CompanyDto CompanyDto { get; set; } = new CompanyDto();
        /// <summary>
        /// Defaults to 1, so a new location reads IsItOffice true and IsShop false until the type
        /// changes.
        /// </summary>
        public byte LocationTypeId { get; set; } = 1;
        public string LocationTypeName { get; set; } = string.Empty;
        public LocationTypeDto LocationTypeDto { get; set; } = new LocationTypeDto();
        public string PhoneNumber { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string EmailAddress { get; set; } = string.Empty;
        public bool? IsActive { get; set; } = true;
        public short Id { get; set; }
        public string Notes { get; set; }
        public byte IncomingPolicy { get; set; }
        public string IncomingPolicyName { get; set; } = string.Empty;
        public byte OutgoingPolicy { get; set; }
        public string OutgoingPolicyName { get; set; } = string.Empty;
        /// <summary>
        /// Preset to 1 like CompanyId, while the nested EmployeeViewModel starts as a fresh object
        /// not tied to that id.
        /// </summary>
        public int? EmployeeId { get; set; } = 1;
        public string EmployeeName { get; set; } = string.Empty;
        public EmployeeViewModel EmployeeViewModel { get; set; } = new EmployeeViewModel();

        public string Website { get; set; } = string.Empty;
        /// <summary>
        /// Both flags follow LocationTypeId alone (3 for shop, 1 for office) and drop assigned
        /// values, so a type of 2 makes both false.
        /// </summary>
        public bool IsShop { get => LocationTypeId == 3; set { } }
        public bool IsItOffice { get => LocationTypeId == 1; set { } }
        public int? PriceGroupId { get; set; }
        public short? BarcodeStickerSettingsId { get; set; }
        public string StorageCapacity { get; set; }
        public int? CostCentreId { get; set; }
        public short? MainLocationId { get; set; }

    }

    public class LocationTypeDto
    {
        public byte Id { get; set; }
        public string TypeName { get; set; }
    }
    public class CompanyDto
    {
        /// <summary>
        /// An int here, while LocationViewModel.CompanyId is a byte.
        /// </summary>
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string LogoLink { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Website { get; set; }
        public bool? Vatapplicable { get; set; }
        public bool? MultiStore { get; set; }
        public int? MainCurrencyId { get; set; }
        public string DateFormat { get; set; }
        public byte? PurchaseTaxId { get; set; }
        public byte? SalesTaxId { get; set; }
        public string RegistrationNumber { get; set; }

    }


    public class ShipmentMethodDto
    {
        public byte Id { get; set; }
        public string ShipmentPolicy { get; set; } = string.Empty;
    }

}
