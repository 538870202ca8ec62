/*
 * Drop-down component that binds a nullable byte price-retrieve method id with a two-way change
 * callback and takes its list of methods from the parent. Labels are translated by looking up text
 * in a dictionary that the parent also supplies.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public partial class PriceRetrieveMethodDropDown : ComponentBase
    {
        [Parameter] public bool Enabled { get; set; }
        [Parameter] public List<PriceRetrieveMethod> AllPriceRetrieveMethodList { get; set; } = new();
        private List<PriceRetrieveMethod> PriceRetrieveMethodList { get; set; } = new();
        [Parameter] public byte? PriceRetrieveMethodId { get; set; }
        [Parameter] public EventCallback<byte?> PriceRetrieveMethodIdChanged { get; set; }

        [Parameter] public Dictionary<string, string> PODictionary { get; set; } = new();

        private string TranslateTxt(string Txt)
        {
            // The lookup is delegated to the shared helper using the parent's dictionary.
            return DictionaryExtension.GetValueOrDefault(PODictionary, Txt);
        }
    }
}
