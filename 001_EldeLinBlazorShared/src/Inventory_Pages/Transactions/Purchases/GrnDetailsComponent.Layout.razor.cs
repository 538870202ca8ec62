using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using System.Linq.Expressions;
using System.Web;
using EldeLin.Blazor.Shared.Components.Cards;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases;

[Layout(typeof(InventoryLayout))]
public partial class GrnDetailsComponent : GrnDetailsBase
{
}
