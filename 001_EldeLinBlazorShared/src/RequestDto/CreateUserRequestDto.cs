using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.RequestDto
{
    public class CreateUserRequestDto
    {
        public byte CompanyId { get; set; }
        public string Email { get; set; }
        public EmployeeViewModel Employee { get; set; }
        public bool IsPosUser { get; set; }
        public int? RoleId { get; set; }
        public string UserName { get; set; }
    }
}
