/*
 * Supplies the grid cell templates and tab animation settings for the goods-received detail rows
 * in this partial of GrnDetailsComponent. Each cell fragment casts the grid's row context to
 * GrnDetail and falls back to a new GrnDetail, so a null or other-typed row renders default values
 * instead of throwing. The fragments emit a name span, a CategoryColumn component, and an
 * ordered-quantity span. TabSlideTemplate sets both tab transitions to no animation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;

using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class GrnDetailsComponent : GrnDetailsBase
    {
        #region Grid Template
        private RenderFragment<object> ProductNamePart = (context) => (builder) =>
        {
            var details = context as GrnDetail ?? new GrnDetail();

            builder.OpenElement(567, "span");
            // The title attribute repeats the name as a hover tooltip.
            builder.AddAttribute(568, "title", details.ProductName);
            builder.AddContent(569, details.ProductName);

            builder.CloseElement();
        };

        private RenderFragment<object> CategoryPart = (context) => (builder) =>
        {

            var details = context as GrnDetail ?? new GrnDetail();

            builder.OpenComponent<CategoryColumn>(595);
            // Passes the whole row object to CategoryColumn, which does its own rendering.
            builder.AddAttribute(596, "Context", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(details));
            builder.CloseComponent();
        };

        private RenderFragment<object> RequiredPart = (context) => (builder) =>
        {
            var details = context as GrnDetail ?? new GrnDetail();

            builder.OpenElement(687, "span");

            builder.AddContent(688, details.OrderedQty);
            builder.CloseElement();
        };
        #endregion

        private void TabSlideTemplate(RenderTreeBuilder __builder6)
        {
            __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationPrevious>(996);
            #region Animation
            // With Effect None on both the previous and next animations, tab switches happen
            // without a slide.
            __builder6.AddAttribute(997, "Effect", Syncfusion.Blazor.AnimationEffect.None);
            #endregion
            __builder6.CloseComponent();
            // Whitespace markup separating the two animation components.
            __builder6.AddMarkupContent(998, "\n                            ");
            __builder6.OpenComponent<Syncfusion.Blazor.Navigations.TabAnimationNext>(999);
            __builder6.AddAttribute(1000, "Effect", Syncfusion.Blazor.AnimationEffect.None);
            __builder6.CloseComponent();
        }

    }
}
