/*
 * Code-behind for a Blazor component that lets a user pick a unit of measure for a product and
 * passes the choice back to its parent through bindable parameters. OnValueSelect copies the
 * chosen product unit's pack units, unit id and unit type id into the parameters, raises the
 * matching Changed callbacks, and re-renders.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class UoMChooseCompV2
    {
        [Parameter]
        public bool OnlyText { get; set; }
        [Parameter]
        public byte UoMId { get; set; }

        [Parameter]
        public decimal Ratio { get; set; }
        [Parameter]
        public byte TypeId { get; set; }
        public void OnValueSelect(ProductUnitPO productUnitPO)
        {
            Ratio = productUnitPO.PackUnits;
            Ratio = productUnitPO.PackUnits;
            UoMId = productUnitPO.UnitOfMeasureId;
            TypeId = productUnitPO.UnitOfMeasure.UnitTypeId;
            UoMIdChanged.InvokeAsync(UoMId);
            RatioChanged.InvokeAsync(Ratio);
            TypeIdChanged.InvokeAsync(TypeId);
            StateHasChanged();
            StateHasChanged();
        }
        [Parameter]
        public ProductPO productPO {get;set;}
        [Parameter]
        public EventCallback<UnitOfMeasureDto> UoMChoosen { get; set; }
        [Parameter]
        public EventCallback<byte> UoMIdChanged { get; set; }
        [Parameter]
        public EventCallback<decimal> RatioChanged { get; set; }
        [Parameter]
        public EventCallback<byte> TypeIdChanged { get; set; }
    }
}
