using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup.BarcodeSetup;


[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/BarcodeSetups")]
public partial class InventoryBarcodeSetup 
{

}
