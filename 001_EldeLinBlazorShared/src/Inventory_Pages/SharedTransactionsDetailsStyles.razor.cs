using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public partial class SharedTransactionsDetailsStyles
    {
    }
}
