using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
public partial class PosProfile
{
}
