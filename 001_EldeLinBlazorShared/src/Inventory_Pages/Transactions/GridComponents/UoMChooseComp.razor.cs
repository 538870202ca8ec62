/*
 * Holds only parameters: a ProductPO, a UoMId paired with UoMIdChanged so a parent can bind it two
 * ways, a UoMChoosen callback carrying a UnitOfMeasureDto, and an OnlyText flag.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class UoMChooseComp : ComponentBase
    {
        [Parameter]
        public bool OnlyText { get; set; }
        [Parameter]
        public byte UoMId { get; set; }

        [Parameter]
        public ProductPO productPO { get; set; } = default!;

        [Parameter]
        public EventCallback<UnitOfMeasureDto> UoMChoosen { get; set; }

        [Parameter]
        public EventCallback<byte> UoMIdChanged { get; set; }
    }
}
