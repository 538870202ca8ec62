/*
 * Guards the CRM layout by loading the current user's module map on initialization and redirecting
 * when that map has no "CRM" key. IsLoading brackets the fetch and the redirect checks. Any
 * exception is rethrown, so the component's caller sees the failure.
 */
using EldeLin.Blazor.Shared.CustomerRelationships;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.AuthProvider;
using Syncfusion.Blazor.Navigations;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.ViewModels;
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Charts;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.CustomerRelationships;

public partial class CRLayout
{
    #region DI

    [Inject]
    private IJSRuntime jsRunTime { get; set; }

    #endregion

    #region Properties

    /// <summary>
    /// Starts true and is not changed in this code.
    /// </summary>
    public bool SpinnerVisible { get; set; } = true;
    public Dictionary<string, Module> Modules;
    public bool IsLoading { get; set; }

    #endregion

    #region Methods

    protected override async Task OnInitializedAsync()
    {
        try
        {
            IsLoading = true;
            // Users whose modules lack the "CRM" key go to the first module's key. An empty set
            // goes to the app root.
            Modules = await authService.GetUserModules();
            // The Count check means FirstOrDefault always finds a real entry here. Which entry
            // comes first depends on the dictionary's enumeration order.
            if (!Modules.ContainsKey("CRM") && Modules.Count != 0)
                NavManager.NavigateTo(Modules.FirstOrDefault().Key);
            if (Modules.Count == 0)
                NavManager.NavigateTo("");
            // Reached only when no exception occurs; on failure IsLoading stays true.
            IsLoading = false;
        }
        catch (Exception EX)
        {
            // A bare throw keeps the original stack trace.
            throw;
        }
    }

    #endregion
}
