namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets;
