/*
 * Drives a stock movement report whose grid is fed through a query string built from
 * ReportParameters. OnInitializedAsync loads the company's date format and date range, the
 * translation dictionary and a page size, then fills the dropdown option lists, applies default
 * selections and builds the first query string. UpdateGrouping and DontReder stop the grid from
 * re-rendering while options change. Filter then rebuilds Grouping and Parameter and refreshes
 * Grid. Reference numbers are added to or removed from ReportParameters.grnId, and only reach the
 * query on the next Filter.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports.ReportComponets
{
    public partial class StockMovementReportComponent : ComponentBase
    {
        [Inject]
        public LanguageHelper languageHelper { get; set; } = default;
        /// <summary>
        /// Looks Txt up in PDictionary and returns the type's default when the key is absent, so
        /// PDictionary must already be loaded, as OnInitializedAsync does before building any
        /// labelled list.
        /// </summary>
        public string TranslateTxt(string Txt) => PDictionary.GetValueOrDefault(Txt);
        [Inject]
        public IPolicySetupService policyService { get; set; } = default!;
        [Inject]
        public IToastService toastService { get; set; } = default!;
        [Inject]
        public IDictionaryService DictionaryService { get; set; } = default!;
        [Inject]
        public SharedAuthService SharedAuthService { get; set; } = default!;
        /// <summary>
        /// Set to true only as the last step of a successful OnInitializedAsync, so any exception
        /// there leaves it false.
        /// </summary>
        public  bool Render { set; get; } = false;
        /// <summary>
        /// Written by UpdateGrouping and read by Filter, so the grouping choice takes effect only
        /// if UpdateGrouping ran after the last GroupBy change.
        /// </summary>
        public  bool groupingFlag { set; get; } = false;
        public bool C { set; get; } = false;
        public bool Q { set; get; } = false;
        public bool P { set; get; } = false;
        public bool L { set; get; } = false;
        public bool PL { set; get; } = false;
        //GrnId
        public async Task ReRetrieveData(string refNumber)
        {
            // Stored first because RetrieveData reads RetrieveReferenceNumber rather than taking a
            // parameter.
            RetrieveReferenceNumber = refNumber;
            RetrieveData();
            // Going through InvokeAsync lets this be called from outside the component's render
            // context.
            await InvokeAsync(() => StateHasChanged());

        }

        public void RetrieveData()
        {
            // Only changes ReportParameters; Parameter is not rebuilt here, so the grid sees the
            // new number after Filter runs.
            ReportParameters.grnId.Add(RetrieveReferenceNumber);
        }
        public void RemoveData(string refNumber)
        {
            // Like RetrieveData, this leaves Parameter unchanged until Filter rebuilds it.
            ReportParameters.grnId.Remove(refNumber);
            RetrieveReferenceNumber = string.Empty;
            StateHasChanged();

        }


        protected override async Task OnInitializedAsync()
        {
            try
            {
                DateFormat = SharedAuthService.ActiveCompany.DateFormat;
                // Loaded before any option list because TranslateTxt reads PDictionary for every
                // label below.
                PDictionary = await DictionaryService.GetDictionary(2374);
                ReportParameters.DateFrom = SharedAuthService.ActiveCompany.StartDate;
                ReportParameters.DateTo = SharedAuthService.ActiveCompany.EndDate;
                Policy policy = await policyService.getSinglePolicyV2(5);
                // Falls back to 10 rows when the policy has no BatchSize.
                PageSize = policy.BatchSize ?? 10;

                // Each option list starts with an Id 0 entry with an empty label. The other Ids
                // are the numbers stored in the matching ReportParameters properties, e.g.
                // ReportType 1 is "Quantities".
                ReportTypes = new()
                {
                    new Operator() { Id=0,Type=string.Empty },
                    new Operator() { Id=1,Type=TranslateTxt("Quantities") },
                    new Operator() { Id=2,Type=TranslateTxt("Quantities and Costs") },
                    new Operator() { Id=3,Type=TranslateTxt("Costs") }
                };
                CostCalculations = new()
                {
                    new Operator() { Id=0,Type=string.Empty },
                    new Operator() { Id=1,Type=TranslateTxt("Latest supply price") },
                    new Operator() { Id=2,Type=TranslateTxt("Average cost") }

                };
                GroupByList = new()
                {
                    new Operator() { Id=0,Type=string.Empty },
                    new Operator() { Id=1,Type=TranslateTxt("Products") },
                    new Operator() { Id=2,Type=TranslateTxt("Products and Categories") },
                    new Operator() { Id=3,Type=TranslateTxt("Products, Locations & Categories") },
                    new Operator() { Id=4,Type=TranslateTxt("Products and Locations") },
                    new Operator() { Id=5,Type=TranslateTxt("Categories") },
                    new Operator() { Id=6,Type=TranslateTxt("Locations") },
                    new Operator() { Id=7,Type=TranslateTxt("Parent Locations") }

                };
                ViewReport = new()
                {
                      new Operator() { Id=0,Type="" },
                      new Operator() { Id=1,Type=TranslateTxt("Details") },
                      new Operator() { Id=2,Type=TranslateTxt("Totals") }

                };
                Units = new()
                {
                    new Operator() { Id=0,Type="" },
                    new Operator() { Id=1,Type=TranslateTxt("Base Unit") },
                    new Operator() { Id=2,Type=TranslateTxt("Largest Packing Unit") }
                };
                FilterByMovement = new()
                {   new Operator() { Id=0,Type="" },
                    new Operator() { Id=1,Type=TranslateTxt("Have Movement") },
                    new Operator() { Id=2,Type=TranslateTxt("Not Sold & No Opening Balance") },
                    new Operator() { Id=3,Type=TranslateTxt("Not Sold & Have Opening Balance") },
                    new Operator() { Id=4,Type=TranslateTxt("Opening Balance & No Movement") },
                    new Operator() { Id=5,Type=TranslateTxt("No Opening Balance & Have Movement") },
                    new Operator() { Id=6,Type=TranslateTxt("Opening Balance & Have Movement") }

                };
                // The query string is built after the default selections below are applied,
                // so the first fetch matches the displayed dropdowns.
                ReportParameters.GroupBy = 1;
                ReportParameters.ReportType = 1;
                ReportParameters.ViewReport = 2;
                ReportParameters.FilterByMovement = 1;
                ReportParameters.Unit = 1;
                ReportParameters.CostCalculation = 2;
                Parameter = getParameters(ReportParameters);




                // Reached only after every step above succeeds.
                Render = true;
            }
            catch (Exception e)
            {
                // Failures are only written to the console, and the component stays with Render
                // false.
                Console.WriteLine(e.ToString());
            }





        }


        public async Task Filter()
        {
            // Grouping is only recalculated when UpdateGrouping last set the flag for GroupBy 2, 3
            // or 4. For other choices the Grouping is cleared.
            if (groupingFlag)
            {
                getgrouping();
            }
            else
            {
                Grouping = new string[] { };
            }
            StateHasChanged();
            // Rebuilt after Grouping so the current dropdown values and grnId entries are in the
            // query that Grid.Refresh fetches with.
            Parameter = getParameters(ReportParameters);
            StateHasChanged();
            await Grid.Refresh();
            StateHasChanged();

        }
        private string getParameters(object ObjectParameter)
        {
            // Builds the query string from every public property of the object, in reflection
            // order: the first gets "?" and the rest "&", e.g. "?DateFrom=...&GroupBy=1". Values
            // are URL-encoded, and a collection property is written once per item.
            var retVal = string.Empty;
            var properties = ObjectParameter.GetType().GetProperties();
            foreach (var prop in properties)
            {
                var value = prop.GetValue(ObjectParameter, null);
                // Strings are excluded because a string is itself IEnumerable and would otherwise
                // be written once per character. For grnId holding "A" and "B" this adds
                // "&grnId=A&grnId=B", and an empty collection adds nothing.
                if (value is System.Collections.IEnumerable items && !(value is string))
                {
                    foreach (var item in items)
                    {
                        retVal += (retVal == string.Empty ? "?" : "&") + $"{prop.Name}={Uri.EscapeDataString(item?.ToString() ?? string.Empty)}";
                    }
                    continue;
                }
                // A null scalar value still produces "Name=" with an empty value.
                if (retVal == string.Empty) retVal += "?";
                else retVal += "&";
                retVal += $"{prop.Name}={Uri.EscapeDataString(value?.ToString() ?? string.Empty)}";
            }
            return retVal;
        }
        public void DontReder(ChangeEventArgs<byte,EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> args)
        {
            // The selected value is not used; this only stops the grid re-rendering on a dropdown
            // change until Filter refreshes it.
            Grid.PreventRender(true);
        }
        public void UpdateGrouping()
        {
            // GroupBy 2, 3 and 4 are the choices getgrouping maps to grid group columns; every
            // other value clears the flag.
            if(ReportParameters.GroupBy == 2 || ReportParameters.GroupBy == 3 || ReportParameters.GroupBy == 4)
            {
                groupingFlag = true;
            }
            else
            {
                groupingFlag = false;
            }
            // Grid rendering is suppressed here too, so the grouping shows only when Filter
            // refreshes the grid.
            Grid.PreventRender(true);
        }

        public void getgrouping()
        {
            // GroupBy 2 groups by category, 3 by location then category, and 4 by location. Other
            // values leave Grouping unchanged, but Filter only calls this when groupingFlag is
            // set.
            if (ReportParameters.GroupBy == 2)
                Grouping = new string[] { "CategoryName" };
            else if (ReportParameters.GroupBy == 3)
                Grouping = new string[] { "LocationName", "CategoryName" };
            else if (ReportParameters.GroupBy == 4)
                Grouping = new string[] { "LocationName" };


        }

    }
}
