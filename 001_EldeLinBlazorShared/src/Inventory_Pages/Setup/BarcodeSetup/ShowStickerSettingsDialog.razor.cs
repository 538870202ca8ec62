/*
 * Holds the parameters and visibility state for a routable sticker settings dialog component,
 * where OpenDialog shows it and VisibleChanged records visibility changes.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup;

[Route("/StickerSettingsDialog")]

public partial class ShowStickerSettingsDialog
{
    [Parameter]
    public short LocationId { get; set; } = 0;
    public bool IsVisible { get; set; }
    public void OpenDialog()
    {
        IsVisible = true;
        // Re-renders explicitly, because a call from outside this component's own event handlers
        // does not trigger rendering.
        StateHasChanged();
    }

    public void VisibleChanged(bool args)
    {
        IsVisible = args;
    }
    [Parameter]
    public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
    [Parameter]
    public string HeaderTitle { get; set; } = string.Empty;
}
