/*
 * Prepares a new batch product variant for editing and checks whether a chosen set of attribute
 * values matches an existing variant. AddVariant fills EditingVariant from VariantBaseUnit and
 * SelectedAttributesList, then opens the edit dialog; DuplicateVariant compares attribute value
 * ids against ExistingVariants without regard to order.
 */
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Products;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.CreateProducts
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/CreateBatchProducts")]
    public partial class ProductsBatchCreation
    {
        public void AddVariant(int itemcount, string Name)
        {
            // Id is one past the given count, so itemcount 3 gives Id 4; the base unit is fixed at
            // one pack unit and cannot be changed.
            EditingVariant = new BatchProductVM()
            {
                Id = itemcount + 1,
                ProductName = Name,
                ProductUnits = new List<BatchProductUnitVm>() { new BatchProductUnitVm() { UnitOfMeasureId = VariantBaseUnit.UnitOfMeasureId, UoMName = VariantBaseUnit.UoMName, PackUnits = 1, AllowChanging = false } },
                ProductAttributeVariants = SelectedAttributesList.Select(a => new ProductVariantsDto() { AttributeId = a.Id, ParentAttributeName = a.DisplayName }).ToList(),
            };

            // Raised only after EditingVariant is fully built, so the dialog opens on a complete
            // variant.
            ShowEditVariantDialog = true;
        }

        public bool DuplicateVariant(List<ProductVariantsDto> Attributes)
        {
            var attributeids = Attributes.Select(v => v.AttributesVariantId).ToList();
            var isDuplicate = false;
            foreach (var item in ExistingVariants)
            {
                // Sorting both sides ignores order, so ids [5, 2] match [2, 5]; SequenceEqual
                // still requires equal lengths and equal repeat counts.
                isDuplicate = attributeids.OrderBy(t => t).SequenceEqual(item.OrderBy(t => t));
                if (isDuplicate)
                {
                    break;
                }
            }

            // Stays false when ExistingVariants is empty.
            return isDuplicate;
        }
    }
}
