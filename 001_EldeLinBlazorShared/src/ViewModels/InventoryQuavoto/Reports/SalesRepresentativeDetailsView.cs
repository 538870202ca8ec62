/*
 * One document in a sales representative's details list: reference, date, client, total amount and
 * a status string.
 */
using System;

namespace EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports
{
    public class SalesRepresentativeDetailsView
    {
        public string ReferenceNumber { get; set; }
        public DateTime Date { get; set; }
        public string ClientName { get; set; }
        public double TotalAmount { get; set; }
        public string Status { get; set; }
    }
}
