/*
 * Pairs a user id with a byte company id; the row has no Id of its own.
 */
namespace EldeLin.Domain.SeenCRM.Entities;
public class UserCompanyView
{
    public int UserId { get; set; }
    public byte CompanyId { get; set; }
}
