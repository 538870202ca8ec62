/*
 * Takes the tooltip text, which defaults to a required-field message, and child content as
 * parameters. Callers can open or close the tooltip on demand, and both calls pass straight to the
 * SfTooltip held in RefTooltip.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components
{
    public partial class WarningTooltip : ComponentBase
    {
        public SfTooltip RefTooltip { get; set; } = new SfTooltip();
        [Parameter]
        public string TooltipContent { get; set; } = "This Field Is Required";
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        public async Task OpenTooltip()
        {
            await RefTooltip.OpenAsync(null);
        }
        public async Task CloseTooltip()
        {
            await RefTooltip.CloseAsync();
        }
    }
}
