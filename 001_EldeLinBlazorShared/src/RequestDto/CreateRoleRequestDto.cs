/*
 * Role creation request; RoleName is required by validation, DepartmentId is not.
 */
using System.ComponentModel.DataAnnotations;

namespace EldeLin.Blazor.Shared.RequestDto
{
    public class CreateRoleRequestDto
    {
        [Required]
        public string RoleName { get; set; }
        public int DepartmentId { get; set; }
    }
}
