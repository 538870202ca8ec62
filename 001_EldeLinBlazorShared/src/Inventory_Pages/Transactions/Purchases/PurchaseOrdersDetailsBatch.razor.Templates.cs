/*
 * Supplies the purchase order details batch page with its grid cell templates, its payment
 * schedule tab, a handler that recalculates a line when a quantity cell loses focus, and a reader
 * for a preference kept in browser local storage. The cell templates take the grid's untyped row
 * context and cast it to PurchaseOrderDetail, and they tolerate a context of any other type. The
 * grid component hands itself to CaptureDetailsGridReference, which keeps it in GridComp for the
 * page's later calls. UserPreferences builds a fresh store wrapper around the injected
 * LocalStorage on every access.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.Purchases
{
    public partial class PurchaseOrdersDetailsBatch
    {
        /// <summary>
        /// Browser local storage, reached only through the UserPreferences wrapper.
        /// </summary>
        [Inject] private ILocalStorageService LocalStorage { get; set; }

        /// <summary>
        /// Whether the unit of a saved line may still be changed; off unless turned on.
        /// </summary>
        public bool AllowProductUnitChange { get; set; }

        /// <summary>
        /// The user's own settings kept in the browser's local storage.
        /// </summary>
        private UserPreferenceStore UserPreferences => new(LocalStorage);

        /// <summary>
        /// Holds nothing but the storage reference, so creating a new one for each access loses no
        /// state.
        /// </summary>
        private sealed class UserPreferenceStore
        {
            private readonly ILocalStorageService storage;
            /// <summary>
            /// GetConvertUnits checks that the key exists before reading it, so an absent key gives
            /// null rather than a stored false.
            /// </summary>
            public UserPreferenceStore(ILocalStorageService storage) => this.storage = storage;

            /// <summary>Whether quantities are entered in converted units; null when never set.</summary>
            public async Task<bool?> GetConvertUnits() =>
                await storage.ContainKeyAsync("ConvertUnits") ? await storage.GetItemAsync<bool?>("ConvertUnits") : null;
        }

        /// <summary>
        /// Leaving a quantity cell recalculates its line and marks the document as changed.
        /// </summary>
        private void PODetail_OnBlur(FocusEventArgs e, PurchaseOrderDetail detail)
        {
            // The line is recalculated first and the document is then flagged as changed, on every
            // blur, even when the value did not change.
            CalculateValues(detail);
            IsChangesHappend = true;
        }

        private void CaptureDetailsGridReference(object value)
        {
            // The cast throws InvalidCastException if the captured component is not a DetailsGrid
            // of PurchaseOrderDetail.
            GridComp = (DetailsGrid<PurchaseOrderDetail>)value;
        }

        private RenderFragment ProductCodeTemplate(object context) => builder =>
        {
            // A context of another type gives a null code, but the span is still rendered with
            // whatever class ValidateProductCode returns for null.
            var productCode = (context as PurchaseOrderDetail)?.ProductCode;
            // Sequence numbers are fixed literals per frame, which the render tree diff relies on
            // to match frames between renders.
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", ValidateProductCode(productCode));
            builder.AddContent(2, productCode);
            builder.CloseElement();
        };

        private RenderFragment ProductNameTemplate(object context) => builder =>
        {
            // Falling back to an empty detail renders an empty span instead of throwing on a
            // context of the wrong type.
            var detail = context as PurchaseOrderDetail ?? new PurchaseOrderDetail();
            builder.OpenElement(0, "span");
            // The title attribute repeats the name as a tooltip.
            builder.AddAttribute(1, "title", detail.ProductName);
            builder.AddContent(2, detail.ProductName);
            builder.CloseElement();
        };

        private void BuildPaymentScheduleTabHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "span");
            builder.AddContent(1, TranslateTxt("Payment Schedule"));
            builder.CloseElement();
        }

        /// <summary>
        /// The payment terms of the order: each term's share and period.
        /// </summary>
        private void BuildPaymentScheduleTabContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-sm");
            builder.OpenElement(2, "thead");
            builder.OpenElement(3, "tr");
            builder.OpenElement(4, "th"); builder.AddContent(5, TranslateTxt("Payment Term")); builder.CloseElement();
            builder.OpenElement(6, "th"); builder.AddContent(7, "%"); builder.CloseElement();
            builder.OpenElement(8, "th"); builder.AddContent(9, TranslateTxt("Period")); builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(10, "tbody");
            // A null Header or a null PaymentTerms list renders the headings with an empty body.
            foreach (var term in Header?.PaymentTerms ?? new List<ViewModels.PaymentTermView>())
            {
                // Every row reuses sequence numbers 11 to 17, and no key is set, so rows are
                // diffed by their position in the list.
                builder.OpenElement(11, "tr");
                // The name is shown only when the description is null; an empty description is
                // shown as it is.
                builder.OpenElement(12, "td"); builder.AddContent(13, term.PaymentTermDescription ?? term.PaymentTermName); builder.CloseElement();
                builder.OpenElement(14, "td"); builder.AddContent(15, term.PaymentPercent); builder.CloseElement();
                builder.OpenElement(16, "td"); builder.AddContent(17, term.PaymentTermPeriod); builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
