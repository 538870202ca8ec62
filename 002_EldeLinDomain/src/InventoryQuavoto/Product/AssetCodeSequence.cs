/*
 * Pairs a Code with the current number kept for it.
 */
namespace EldeLin.Domain.InventoryQuavoto.Product
{
     public class AssetCodeSequence
     {
          public string Code { get; set; }
          public int CurrentNo { get; set; }
     }
}
