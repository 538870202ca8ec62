using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Inventory_Pages;

namespace EldeLin.Blazor.Shared.Inventory_Pages
{
    public partial class AssetsProductHistoryComponent<TItem> : AssetsProductHistoryComponentBase<TItem>
    {
    }
}
