/*
 * Lets a user pick one of a product's units and pushes that choice back to the parent.
 * OnInitialized finds the unit whose Id equals ProductUnitId and reports its name. OnParametersSet
 * recomputes BaseUnit from the product's units. ValueChange handles a Syncfusion dropdown change:
 * it writes the unit id, unit-of-measure id, ratio, type id and name into local properties and
 * raises each matching Changed callback, so two-way bindings follow. It then raises both
 * chose-unit callbacks and finally records the new unit in CurrentChosenUnit.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.UOM;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class ProductUnitChooseComp : ComponentBase
    {
        /// <summary>
        /// Pairs the unit held before a change with the one just chosen. PrevChosenUnit can be null
        /// when no unit matched at initialization.
        /// </summary>
        public class UOMChooseArgs
        {
            public ProductUnitPO PrevChosenUnit { get; set; } = default!;
            public ProductUnitPO ChosenUnit { get; set; } = new ProductUnitPO();
        }
        
        [Parameter]
        public string UnitName { get; set; } = string.Empty;

        [Parameter]
        public bool OnlyText { get; set; }
      
        [Parameter]
        public ProductPO ProductPO { get; set; } = default!;

        [Parameter]
        public int? ProductUnitId { get; set; }

        [Parameter]
        public EventCallback<int?> ProductUnitIdChanged { get; set; }

        [Parameter]
        public byte UoMId { get; set; }

        [Parameter]
        public EventCallback<byte> UoMIdChanged { get; set; }

        [Parameter]
        public EventCallback<string> UnitNameChanged { get; set; } 

        [Parameter]
        public decimal Ratio { get; set; }

        [Parameter]
        public EventCallback<decimal> RatioChanged { get; set; }

        [Parameter]
        public byte TypeId { get; set; }

        [Parameter]
        public EventCallback<byte> TypeIdChanged { get; set; }

        public ProductUnitPO? CurrentChosenUnit { get; set; }

        public UnitOfMeasureDto? BaseUnit { get; set; }

        [Parameter]
        public EventCallback<ProductUnitPO> OnChoseUnit { get; set; }

        [Parameter]
        public EventCallback<UOMChooseArgs> OnChoseUnitWithArgs { get; set; }

        protected override void OnInitialized()
        {
            try
            {
                var units=ProductPO.ProductUnits.ToList();
                // If no unit's Id equals ProductUnitId, CurrentChosenUnit is null and the name
                // becomes an empty string, which is still sent to the parent.
                CurrentChosenUnit = units.FirstOrDefault(x => x.Id == ProductUnitId);
                UnitName=CurrentChosenUnit?.UnitOfMeasure.UnitName??string.Empty;
                UnitNameChanged.InvokeAsync(UnitName);
            }
            catch (Exception ex)
            {
                // Any exception, such as a null ProductPO, is only logged, so the component still
                // renders with no chosen unit.
                Console.WriteLine("--------------------------------------");
                Console.WriteLine($"Error in Method OnInitialized");
                Console.WriteLine($"Error message : " + ex.Message);
                Console.WriteLine($"Inner Exception : {ex.InnerException}");
                Console.WriteLine("--------------------------------------");
            }
        }
        protected override void OnParametersSet()
        {
            try
            {
                var unitOfMeasures=ProductPO.ProductUnits.ToList().Select(a=>a.UnitOfMeasure);
                // This runs on every parameter set, so a new ProductPO refreshes BaseUnit. It is
                // the first unit of measure with UnitTypeId 1, or null if there is none.
                BaseUnit = unitOfMeasures.FirstOrDefault(a=>a.UnitTypeId==1);
            }
            catch (Exception ex)
            {
                Console.WriteLine("--------------------------------------");
                Console.WriteLine($"Error in Method OnParametersSet");
                Console.WriteLine($"Error message : " + ex.Message);
                Console.WriteLine($"Inner Exception : {ex.InnerException}");
                Console.WriteLine("--------------------------------------");
            }
        }

        public void ValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?,ProductUnitPO> e)
        {
            // Reselecting the current id returns here, so no callbacks fire and CurrentChosenUnit
            // is kept.
            if (e.Value==ProductUnitId)
                return;
            
            
            // Each value is set locally and then sent through its callback without awaiting, so
            // the component shows the new value before the parent re-renders.
            ProductUnitId = e.Value;
            ProductUnitIdChanged.InvokeAsync(e.Value);


            UoMId = e.ItemData.UnitOfMeasureId;
            UoMIdChanged.InvokeAsync(e.ItemData.UnitOfMeasureId);

            Ratio = e.ItemData.PackUnits;
            RatioChanged.InvokeAsync(e.ItemData.PackUnits);

            TypeId = e.ItemData.UnitOfMeasure.UnitTypeId;
            TypeIdChanged.InvokeAsync(e.ItemData.UnitOfMeasure.UnitTypeId);

            UnitName = e.ItemData.UnitOfMeasure.UnitName;
            UnitNameChanged.InvokeAsync(e.ItemData.UnitOfMeasure.UnitName);

            OnChoseUnit.InvokeAsync(e.ItemData);

            // The args are built before CurrentChosenUnit is overwritten on the next line.
            // Swapping these two lines would make PrevChosenUnit and ChosenUnit the same item.
            OnChoseUnitWithArgs.InvokeAsync(new UOMChooseArgs{ChosenUnit=e.ItemData,PrevChosenUnit=CurrentChosenUnit!});
            CurrentChosenUnit=e.ItemData;            
        }
    }
}
