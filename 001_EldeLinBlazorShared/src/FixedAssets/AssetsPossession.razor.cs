/*
 * Routed page that shows an asset search and an employee search side by side, above a field set
 * titled with the chosen asset's name and holding an AssetsPossessionsComponent. Choosing an asset
 * or an employee raises a callback on this page, which passes the id to the captured child so the
 * child reloads its possession list. The child reference is set only once the field set has
 * rendered its content, so both handlers depend on that first render having happened.
 */
using EldeLin.Blazor.Shared.AccountingPages;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.FixedAssets
{
    [Authorize]
    [Layout(typeof(FixedAssetsLayout))]
    [Route("/AssetPossessions")]
    public class AssetsPossession : ComponentBase
    {
        public VoucherAsset Asset { get; set; }

        private AssetsPossessionsComponent  AssetsPossessionsComponent { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor can match frames between renders; keep
        /// each one unique and unchanged when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "display: flex; gap: 10px;");
            builder.OpenComponent<SearchAssets>(2);
            // Creating the callback with this page as receiver makes Blazor re-render the page
            // after the handler finishes, which is how the field set title picks up the new asset
            // name.
            builder.AddAttribute(3, "AssetChosen", EventCallback.Factory.Create<VoucherAsset>(this, AssetChanged));
            builder.CloseComponent();
            builder.OpenComponent<SearchEmployee>(4);
            builder.AddAttribute(5, "EmployeeChosen", EventCallback.Factory.Create<EmployeeViewModel>(this, EmpChanged));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.OpenComponent<MdFieldSet>(7);
            // The title stays null until an asset has been chosen, because Asset starts unset.
            builder.AddAttribute(8, "Title", Asset?.AssetName);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(fieldSetBuilder =>
            {
                fieldSetBuilder.OpenComponent<AssetsPossessionsComponent>(10);
                // The capture runs on each render and overwrites the field with the current child
                // instance.
                fieldSetBuilder.AddComponentReferenceCapture(11, value => AssetsPossessionsComponent = (AssetsPossessionsComponent)value);
                fieldSetBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        async Task AssetChanged(VoucherAsset asset)
        {
            // Asset is assigned before the await so the re-render that follows the callback shows
            // the new name.
            Asset = asset;
            await AssetsPossessionsComponent.ShowByAsset(asset.Id);
        }
        async Task EmpChanged(EmployeeViewModel emp)
        {
            // A null employee Id is passed on as 0.
            await AssetsPossessionsComponent.ShowByEmployee(emp.Id ?? 0);
        }
    }
}
