/*
 * Presents a multi-select of statuses, fetching the status list from AccDashboardService.GetStatus
 * each time parameters are set. Selected status Ids are kept in the Status parameter and their
 * names in StatusDisplay. Select and remove events change these lists in place, then raise
 * StatusChanged, StatusRefresh and, for names, LocationsDisplayChanged, in that order. Clearing
 * swaps in new empty lists and raises all three callbacks. The enable parameter can disable the
 * control, and the placeholder is localized through an Arabic Lang table.
 */
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class StatusMultiSelection : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfMultiSelect<List<byte>, StatusView>>(0);
        builder.AddAttribute(1, "Enabled", enable.Value);
        builder.AddAttribute(2, "Placeholder", Translate("Select a Status"));
        // DataSource is the list loaded in OnParametersSetAsync. Until that load completes, the
        // dropdown shows whatever TotalStatus held before, which is empty on the first render.
        builder.AddAttribute(3, "DataSource", TotalStatus);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MultiSelectFieldSettings>(5);
            // StatusName is the shown text and the byte Id is the value added to Status.
            content.AddAttribute(6, "Text", "StatusName");
            content.AddAttribute(7, "Value", "Id");
            content.CloseComponent();

            content.OpenComponent<MultiSelectEvents<List<byte>, StatusView>>(9);
            content.AddAttribute(10, "OnValueRemove", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.RemoveEventArgs<StatusView>>(this, HandleRemoveSelect));
            content.AddAttribute(11, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<StatusView>>(this, HandleSelect));
            content.AddAttribute(12, "Cleared", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cleared));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    public List<StatusView> TotalStatus { get; set; } = new List<StatusView> { };
    [Parameter]
    public bool? enable { get; set; } = true;

    [Parameter]
    public List<byte> Status { get; set; } = new List<byte> { };
    [Parameter]
    public List<string> StatusDisplay { get; set; } = new List<string> { };
    [Parameter]
    public EventCallback<List<byte>> StatusChanged { get; set; }


    [Parameter]
    public EventCallback<List<byte>> StatusRefresh { get; set; }

    [Parameter]
    public EventCallback<List<string>> LocationsDisplayChanged { get; set; }
    [Inject]
    public AccDashboardService AccDashboardService { get; set; }

    /// <summary>
    /// This runs on every parameter update, so each time the parent sets parameters the statuses
    /// are fetched again and TotalStatus is replaced.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        TotalStatus = await AccDashboardService.GetStatus();
    }


    public async Task HandleRemoveSelect(Syncfusion.Blazor.DropDowns.RemoveEventArgs<StatusView> args)
    {
        // This removes the first matching Id from the list instance the parent passed in, so the
        // parent's list has already changed before the callbacks run.
        Status.Remove(args.ItemData.Id);
        await StatusChanged.InvokeAsync(Status);
        // StatusRefresh receives the same list right after StatusChanged, so the parent can react
        // to the new selection apart from updating its bound value.
        await StatusRefresh.InvokeAsync(Status);
        if (StatusDisplay != null)
        {
            StatusDisplay.Remove(args.ItemData.StatusName);
            // Name changes go out through LocationsDisplayChanged, because this component has no
            // separate callback for StatusDisplay.
            await LocationsDisplayChanged.InvokeAsync(StatusDisplay);
        }
    }

    public async Task HandleSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<StatusView> args)
    {
        Status.Add(args.ItemData.Id);
        await StatusChanged.InvokeAsync(Status);
        await StatusRefresh.InvokeAsync(Status);
        if (StatusDisplay != null)
        {
            StatusDisplay.Add(args.ItemData.StatusName);
            await LocationsDisplayChanged.InvokeAsync(StatusDisplay);
        }
    }

    private async Task Cleared()
    {
        // New lists are assigned instead of clearing the old ones, so lists the parent still holds
        // keep their contents until the callbacks deliver the empty ones.
        Status = new List<byte>();
        StatusDisplay = new List<string>();
        await StatusChanged.InvokeAsync(Status);
        await StatusRefresh.InvokeAsync(Status);
        await LocationsDisplayChanged.InvokeAsync(StatusDisplay);
    }
    /// <summary>
    /// Gives the Arabic text from Lang for Arabic language codes and the key unchanged otherwise; a
    /// key missing from Lang gives null.
    /// </summary>
    private string Translate(string key)
    {
        if (languageHelper.LangCode.ToLower() == "ar")
        {
            return Lang.GetValueOrDefault(key);
        }
        return key;
    }

    [Inject] private LanguageHelper languageHelper { get; set; }

    public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>()
    {
        { "Select a Status", "اختر الحاله" },
    };
}
