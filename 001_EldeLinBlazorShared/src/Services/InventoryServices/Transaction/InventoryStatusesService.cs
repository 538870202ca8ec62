/*
 * Keeps the document statuses from api/Dashboard/GetStatus in a public list and fetches them only
 * while that list is empty.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.InventoryServices.Transaction
{
    public class InventoryStatusesService
    {
        private readonly HttpClientHelper httpClientHelper;

        public List<DocumentStatus> documentStatuses { get; set; } = new List<DocumentStatus>();

        public InventoryStatusesService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }

        public async Task<List<DocumentStatus>> GetStatuses()
        {
            // The list's emptiness is the cache marker. An empty reply leaves it empty, so the
            // next call asks the server again, and assigning documentStatuses from outside
            // replaces or clears the cache.
            if (documentStatuses.Count == 0)
            {
                documentStatuses = await httpClientHelper.Get<List<DocumentStatus>>("api/Dashboard/GetStatus");
            }

            return documentStatuses;
        }
    }
}
