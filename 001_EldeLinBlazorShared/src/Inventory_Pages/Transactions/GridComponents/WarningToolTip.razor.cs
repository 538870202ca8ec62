/*
 * Parameters for a tooltip component: its text, empty by default, and a visibility flag that
 * defaults to shown.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Charts;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
public partial class WarningToolTip
{

    [Parameter]
    public string ToolTip { get; set; } = string.Empty;

    [Parameter]
    public bool Visible { get; set; } = true;

  
}
