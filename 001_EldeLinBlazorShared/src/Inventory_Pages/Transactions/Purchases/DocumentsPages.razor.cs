/*
 * Declares the routable Blazor pages for fixed-asset purchase orders and receipts, each in the
 * fixed-assets layout and each requiring an authorized user. Every page only forwards a fixed
 * DocumentTypeId, ScreenCode and BaseRoute to a shared list or details component, sometimes
 * followed by a ScreenExplantionComp keyed by Screenid, Customid and CallerId. List and details
 * pages of one document kind share the same DocumentTypeId and BaseRoute. Each details page is
 * reached either by an integer id or by /New, where POId keeps its default 0.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.FixedAssets;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Inventory;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    
    /// <summary>
    /// List page for asset purchase orders; its DocumentTypeId 2 and BaseRoute "AssetsPO" match
    /// those passed by AssetsPODetails, so both pages address one document kind under one route
    /// prefix.
    /// </summary>
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsPO")]
    [Authorize]
    public class AssetsPO : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetDocHeaders>(0);
            // Blazor assigns component parameters without numeric conversion, so this byte cast,
            // like the int? casts below, fixes the runtime type handed to the child.
            builder.AddAttribute(1, "DocumentTypeId", (byte)2);
            builder.AddAttribute(2, "ScreenCode", "RSRJQ");
            builder.AddAttribute(3, "BaseRoute", "AssetsPO");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 143);
            builder.AddAttribute(7, "Customid", (int?)267);
            builder.AddAttribute(8, "CallerId", 6);
            builder.CloseComponent();
        }
    }

    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsPO/{POId:int}")]
    [Route("/AssetsPO/New")]
    public class AssetsPODetails : ComponentBase
    {
        /// <summary>
        /// Bound from the {POId:int} segment; /AssetsPO/New has no such segment, so POId stays 0
        /// there, which the branch below treats as a new document.
        /// </summary>
        [Parameter]
        public int POId { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetsPOBatch>(0);
            builder.AddAttribute(1, "POId", POId);
            builder.AddAttribute(2, "BaseRoute", "AssetsPO");
            builder.AddAttribute(3, "DocumentTypeId", (byte)2);
            builder.AddAttribute(4, "ScreenCode", "KZODT");
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n");
            builder.OpenComponent<ScreenExplantionComp>(6);
            builder.AddAttribute(7, "Screenid", 136);
            builder.AddAttribute(8, "Customid", (int?)268);
            builder.AddAttribute(9, "CallerId", 6);
            builder.CloseComponent();

            // Each branch uses its own sequence numbers (10–13 versus 14–17), so when POId moves
            // from 0 to an id the renderer's diff removes one component and inserts the other
            // instead of updating it in place.
            if (POId == 0)
            {
                builder.OpenComponent<ScreenExplantionComp>(10);
                builder.AddAttribute(11, "Screenid", 136);
                builder.AddAttribute(12, "Customid", (int?)268);
                builder.AddAttribute(13, "CallerId", 6);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<ScreenExplantionComp>(14);
                builder.AddAttribute(15, "Screenid", 136);
                // Existing documents get Customid 1360 instead of 268; Screenid and CallerId are
                // the same in both branches.
                builder.AddAttribute(16, "Customid", (int?)1360);
                builder.AddAttribute(17, "CallerId", 6);
                builder.CloseComponent();
            }
        }
    }


    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsReceipts/{POId:int}")]
    [Route("/AssetsReceipts/New")]
    public class AssetsGrnDetailsPage : ComponentBase
    {

        [Parameter]
        public int POId { get; set; }
        [Parameter]
        public bool IsModal { get; set; }
        private bool ShowModal { get; set; } = false;
        [Parameter]
        [SupplyParameterFromQuery]
        public string RetrieveReferenceNumber { get; set; }
        /// <summary>
        /// Setting POId and ShowModal does not itself request a re-render; the new id reaches
        /// AssetsGrnDetails only when this component next renders.
        /// </summary>
        public void OpenAsModal(int entryId)
        {
            POId = entryId;    
            ShowModal = true;        
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetsGrnDetails>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)3);
            builder.AddAttribute(2, "POId", POId);
            builder.AddAttribute(3, "ScreenCode", "PGRN");
            builder.AddAttribute(4, "BaseRoute", "AssetsReceipts");
            builder.CloseComponent();
        }
    }
    /// <summary>
    /// Receipt list page; it shares DocumentTypeId 3 and BaseRoute "AssetsReceipts" with
    /// AssetsGrnDetailsPage but passes a different ScreenCode.
    /// </summary>
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetsReceipts")]
    public class AssetsGrns : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AssetStockHeaderV2>(0);
            builder.AddAttribute(1, "DocumentTypeId", (byte)3);
            builder.AddAttribute(2, "ScreenCode", "TFRHO");
            builder.AddAttribute(3, "BaseRoute", "AssetsReceipts");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\n");
            builder.OpenComponent<ScreenExplantionComp>(5);
            builder.AddAttribute(6, "Screenid", 137);
            builder.AddAttribute(7, "Customid", (int?)1359);
            builder.AddAttribute(8, "CallerId", 6);
            builder.CloseComponent();
        }
    }
}
