/*
 * Builds a price cell as an h4 element holding the product price, formatted with CurrencyFormat's
 * decimal-places string, followed by a space and the currency name.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Web;
using System.Text.Json;
using Microsoft.JSInterop;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.RichTextEditor;


namespace EldeLin.Blazor.Shared.PointofSales
{
    public partial class PosAddDownloads : PosAddDownloadsBase
    {
        public PosAddDownloads()
        {

        }

        private RenderFragment PriceTemplate(object context) => builder =>
        {
            // A context that is not a PosProduct gives null here, so the price text is skipped but
            // the space and currency name still render.
            var product = context as PosProduct;
            // Sequence numbers are fixed constants so Blazor's render diffing can match these
            // frames between renders.
            builder.OpenElement(0, "h4");
            builder.AddAttribute(1, "style", "font-weight: normal;font-weight: normal; font-size: 1.4rem; margin: 0;");
            builder.AddContent(2, product != null ? product.Price.ToString(CurrencyFormat.DecimalPlacesString) : null);
            builder.AddContent(3, " ");
            builder.AddContent(4, CurrencyFormat.CurrencyName);
            builder.CloseElement();
        };
    }
}
