/*
 * A group of accounts that holds its sub-groups in Children, so groups nest into a tree of any
 * depth.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class AccountGroups
    {
        public string AccountName { get; set; }
        public string AccountName2 { get; set; }
        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        public List<AccountGroups> Children { get; set; } = new();
        public int Id { get; set; }
    }
}
