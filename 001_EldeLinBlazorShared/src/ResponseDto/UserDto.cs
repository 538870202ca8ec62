/*
 * Describes one user: id, user name, display name, email, phone number and department name, plus
 * the Active, Approved, HasTransaction, IsPosUser and Selected flags.
 */
namespace EldeLin.Blazor.Shared.ResponseDto
{
    public class UserDto
    {
        public bool Active { get; set; }
        public bool Approved { get; set; }
        public string DepartmentName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public bool HasTransaction { get; set; }
        public int Id { get; set; }
        public bool IsPosUser { get; set; }
        public string PhoneNumber { get; set; }
        public bool Selected { get; set; }
        public string UserName { get; set; }
    }
}
