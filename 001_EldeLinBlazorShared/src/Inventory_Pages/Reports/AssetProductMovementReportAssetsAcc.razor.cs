/*
 * Routable page at /AssetProductMovementReportAcc, shown inside AccountsLayout, that takes an
 * asset, a location and a date range from the query string and hands them unchanged to
 * AssetProductMovementReport. It keeps no state of its own, and each render rebuilds the child
 * from the current query values.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Reports
{
    [Authorize]
    [Route("/AssetProductMovementReportAcc")]
    [Layout(typeof(AccountsLayout))]
    public class AssetProductMovementReportAssetsAcc : ComponentBase
    {

        [Parameter]
        [SupplyParameterFromQuery]
        public int? AssetId { get; set; }

        [Parameter]
        [SupplyParameterFromQuery]
        public string LocationId { get; set; }



        /// <summary>
        /// Not nullable, so a URL without dateFrom leaves DateTime.MinValue here, and the child
        /// gets that value.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public DateTime DateFrom { get; set; }



        [Parameter]
        [SupplyParameterFromQuery]
        public DateTime DateTo { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetProductMovementReport>(0);
            builder.AddAttribute(1, "AssetId", AssetId);
            builder.AddAttribute(2, "DateFrom", DateFrom);
            builder.AddAttribute(3, "DateTo", DateTo);
            builder.AddAttribute(4, "LocationId", LocationId);
            builder.CloseComponent();
        }
    }
}
