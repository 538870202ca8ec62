/*
 * Displays an inventory status by handing its id and name to the Status component under module
 * code "INV". Each time parameters are set, it fetches the status list from
 * InventoryStatusesService and looks up the name by id. Until that fetch finishes, the name
 * renders empty.
 */
using EldeLin.Blazor.Shared.Services.InventoryServices.Transaction;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Linq;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class InventoryStatus : ComponentBase
    {
        string StatusName { get; set; } = string.Empty;

        [Parameter] public byte StatusId { get; set; }

        [Inject]
        private InventoryStatusesService InventoryStatusesService { get; set; }

        public List<DocumentStatus> documentStatuses { get; set; } = new List<DocumentStatus>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Status>(0);
            builder.AddAttribute(1, "ModuleCode", "INV");
            builder.AddAttribute(2, "StatusId", StatusId);
            builder.AddAttribute(3, "StatusName", StatusName);
            builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            documentStatuses = await InventoryStatusesService.GetStatuses();

            // An id that is not in the list gives an empty name instead of null.
            StatusName = documentStatuses.FirstOrDefault(x => x.Id == StatusId)?.StatusName ?? "";
        }
    }
}
