using System.ComponentModel.DataAnnotations;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.RequestDto
{
    public class CreateUserRequestDto
    {
        [Required]
        public byte? CompanyId { get; set; }
        [Required]
        [EmailAddress]
        public string Email { get; set; }
        public EmployeeViewModel Employee { get; set; }
        public bool IsPosUser { get; set; }
        /// <summary>
        /// The locations the new user may work in, picked from the chosen company's locations.
        /// </summary>
        public List<short> Locations { get; set; } = new();
        [Required]
        public string Password { get; set; }
        public int? RoleId { get; set; }
        [Required]
        public string UserName { get; set; }
    }
}
