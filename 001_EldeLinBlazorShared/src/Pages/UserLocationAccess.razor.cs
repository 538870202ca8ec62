/*
 * Loads the current user's location access list when the component initializes, tells the parent
 * which location is the default through OnLocationSet, and renders it as a Syncfusion grid with
 * one radio button per row. Picking a radio calls SetDefalutLocation, which asks the service to
 * store that location as the default and then fully reloads the app at the root. Errors from
 * loading or from setting the default are written to the console and are not rethrown. The markup
 * is built by hand in BuildRenderTree, and the grid instance is captured into LocationsAccessGrid.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.ViewModels;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.helper;
using System.Net.Http.Json;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.Json;


namespace EldeLin.Blazor.Shared.Pages
{
    public class UserLocationAccess :ComponentBase
    {
        [Inject] NavigationManager NavigationManager { get; set; } = null!;
        [Inject] HttpClient Http { get; set; } = null!;
     	[Inject] LanguageHelper lang { get; set; } = null!;
         
        public int UserId { get; set; }

        public List<UserLocationAccessView> userLocationAccessViews { get; set; } = new List<UserLocationAccessView>();

        public SfGrid<UserLocationAccessView>? LocationsAccessGrid { get; set; }

        [Inject] public IUserLocationAccessService UserLocationAccessService { get; set; } = null!;
        [Parameter]
        public EventCallback<string>  OnLocationSet { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // ToList gives one in-memory list, which the default-location lookup here and the
                // grid's DataSource both use.
                userLocationAccessViews = (await UserLocationAccessService.GetUserLocations(false)).ToList();

                // Takes the first entry with IsDefault set. With A (not default) and B (default)
                // the result is "B". If no entry is default, the result is an empty string and the
                // callback below is skipped, so the parent never receives a blank name.
                var currentLocation = userLocationAccessViews.FirstOrDefault(l => l.IsDefault)?.LocationName ?? string.Empty;
                if (!string.IsNullOrEmpty(currentLocation))
                {
                    await OnLocationSet.InvokeAsync(currentLocation);
                }
            }
            catch (System.Exception e)
            {
                // Only the message is logged. The list keeps its empty initial value, or the
                // loaded result if the failure came from the callback, and the grid renders
                // whatever it holds.
                System.Console.WriteLine(e.Message);
            }
        }

        public async Task SetDefalutLocation(ChangeArgs<bool> args, UserLocationAccessView location)
        {
            try
            {
                await UserLocationAccessService.SetDefaultLocation(location.LocationId);
                // Navigation runs only after the service call succeeds. forceLoad true makes the
                // browser reload the app, so state is rebuilt on the next initialization.
                NavigationManager.NavigateTo("/", true);
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Blazor diffs render output by these sequence numbers, so each must stay unique and
            // fixed.
            builder.OpenElement(0, "div");
            builder.OpenComponent<SfGrid<UserLocationAccessView>>(1);
            builder.AddAttribute(2, "DataSource", userLocationAccessViews);
            builder.AddAttribute(3, "RowHeight", 30d);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridColumns>(5);
                gridBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(7);
                    // The column's Field value depends on lang.IsRTL.
                    columnsBuilder.AddAttribute(8, "Field", lang.IsRTL ? "الفرع" : "Location");
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(9, "\n\t\t");
                gridBuilder.OpenComponent<GridTemplates>(10);
                gridBuilder.AddAttribute(11, "RowTemplate", (RenderFragment<object>)(context => rowBuilder =>
                {
                    // If the row context is not a UserLocationAccessView, an empty view is used so
                    // the row still renders.
                    var location = context as UserLocationAccessView ?? new UserLocationAccessView();
                    rowBuilder.OpenElement(12, "div");
                    rowBuilder.AddAttribute(13, "style", "padding: 4px");
                    rowBuilder.OpenComponent<SfRadioButton<bool>>(14);
                    // The lambda captures this row's location, so each radio sends its own
                    // LocationId.
                    rowBuilder.AddAttribute(15, "ValueChange", EventCallback.Factory.Create<ChangeArgs<bool>>(this, args => SetDefalutLocation(args, location)));
                    rowBuilder.AddAttribute(16, "LabelPosition", LabelPosition.After);
                    rowBuilder.AddAttribute(17, "Checked", location.IsDefault);
                    rowBuilder.AddAttribute(18, "Label", location.LocationName);
                    // Every radio shares one Name, which groups them so only one shows as checked.
                    rowBuilder.AddAttribute(19, "Name", "Location Access");
                    rowBuilder.AddAttribute(20, "Value", "true");
                    rowBuilder.CloseComponent();
                    rowBuilder.CloseElement();
                }));
                gridBuilder.CloseComponent();
            }));
            // The reference is assigned during rendering, so LocationsAccessGrid is null before
            // the first render.
            builder.AddComponentReferenceCapture(21, grid => LocationsAccessGrid = (SfGrid<UserLocationAccessView>)grid);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
