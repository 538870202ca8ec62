/*
 * Loads the current POS shift for an accounting route and shows it through the shared Shift
 * component, or shows a centred, localized notice when no shift comes back. OnInitializedAsync
 * fills the three properties that BuildRenderTree branches on. The first render runs before those
 * awaits finish, so it emits nothing until the data arrives and the component renders again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.PointofSales.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;

namespace EldeLin.Blazor.Shared.AccountingPages.Point_of_sale
{
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/Acc/Shifts")]
    public class AccLocationShift : ComponentBase
    {
        [Inject]
        public PosShiftService PosShiftService { get; set; }

        [Inject]
        public IDictionaryService dictionaryService { get; set; }

        public Dictionary<string, string> DashboardlangDictionary { get; set; }

        public ShiftView posShift { get; set; }

        public bool ShiftsExsists { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Both awaits share one try, so if either throws, ShiftsExsists stays false and
            // neither branch of BuildRenderTree renders anything.
            try
            {
                DashboardlangDictionary = await dictionaryService.GetDictionary(267);
                posShift = await PosShiftService.GetShifts();
                // This is set only after both loads succeed, so true means the data arrived even
                // when GetShifts returned null.
                ShiftsExsists = true;
            }
            catch (Exception)
            {
                ShiftsExsists = false;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A non-null shift takes priority over the notice. Only its Id is passed on, together
            // with Module "Acc".
            if (posShift != null)
            {
                builder.OpenComponent<Shift>(0);
                builder.AddAttribute(1, "Id", posShift.Id);
                builder.AddAttribute(2, "Module", "Acc");
                builder.CloseComponent();

                builder.OpenComponent<ScreenExplantionComp>(3);
                builder.AddAttribute(4, "Screenid", 243);
                builder.AddAttribute(5, "Customid", (int?)109);
                builder.AddAttribute(6, "CallerId", 1);
                builder.CloseComponent();
            }
            else if (ShiftsExsists && DashboardlangDictionary != null)
            {
                // This branch is reached when loading succeeded but no shift came back. The
                // heading is looked up with the dictionary indexer under its English key, so
                // dictionary 267 must contain "No Active Shift Found!" or the lookup throws.
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "container-fluid d-flex justify-content-center align-items-center");
                builder.AddAttribute(9, "style", "overflow:hidden;");
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row text-center d-flex align-items-center");
                builder.AddAttribute(12, "style", "overflow:hidden; width:50vw; height:50vh;");
                builder.OpenElement(13, "h2");
                builder.AddContent(14, DashboardlangDictionary["No Active Shift Found!"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
