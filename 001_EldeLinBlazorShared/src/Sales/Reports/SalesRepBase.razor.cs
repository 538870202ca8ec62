/*
 * Base for a sales report page. On init it loads dictionary 3391 into Lang and sets Render, and
 * Filter turns ReportParameters into a query string kept in Parameter.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Web;

using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;

using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Sales.Reports
{
    public class SalesRepresentativeReportBase : ComponentBase
    {
        public bool Render { get; set; }
        [Inject] public IDictionaryService Dictionary { get; set; }
        public Dictionary<string, string> Lang { get; set; } = new();
        protected override async Task OnInitializedAsync()
        {
            Lang = await Dictionary.GetDictionary(3391);
            Render = true;
        }


        public string Parameter { get; set; } = string.Empty;
        public InventoryReportParameters ReportParameters { get; set; } = new InventoryReportParameters();

        /// <summary>
        /// Walks every public property by reflection and appends name=value, escaping each value
        /// with EscapeDataString; a null value gives an empty value. Example: A=5 and B="x y" give
        /// "?A=5&amp;B=x%20y", and an object with no properties gives "".
        /// </summary>
        string getParameters(object ObjectParameter)
        {
            string parameter = string.Empty;

            foreach (var prop in ObjectParameter.GetType().GetProperties())
            {
                if (parameter == string.Empty)
                {
                    parameter += "?";
                }
                else
                {
                    parameter += "&";
                }
                parameter += $"{prop.Name}={Uri.EscapeDataString(Convert.ToString(prop.GetValue(ObjectParameter, null)) ?? string.Empty)}";
            }
            return parameter;
        }

        /// <summary>
        /// Only rebuilds Parameter, so it must run after ReportParameters changes for the string to
        /// match.
        /// </summary>
        public void Filter()
        {
            Parameter = getParameters(ReportParameters);
        }
    }
}
