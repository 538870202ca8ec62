/*
 * Builds the policy-settings part of the POS profile editor as Blazor render fragments written
 * directly against RenderTreeBuilder. PolicySettingsSection opens one section element. It fills it
 * with three batch-editable grids that split posProfile.PosProfilePolicies by the Configration,
 * NoShow and InvoiceDesigner sets, then a run of cards whose bodies come from other fragment
 * methods. AddPolicyGrid and AddActiveCheckBox wrap their output in regions so callers can place
 * them with a single sequence number. Checkbox edits write straight into the view objects and also
 * raise ChangeHasOccured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Grids;

namespace EldeLin.Blazor.Shared.PointofSales
{
    public partial class PosProfile : PosProfileBase
    {
        #region HTML

        #region body
        private RenderFragment PolicySettingsSection(Dictionary<string, bool> Perms, bool IsDisabled) => __builder3 =>
        {
            // Only the presence of the "EDIT" key counts; its bool value is never read, so an
            // entry mapped to false still grants editing.
            bool EDIT = Perms.ContainsKey("EDIT");
            int decimalPlaces = CurrencyFormat.DecimalPlaces;
            // Builds the numeric format passed to the card contents, e.g. 3 decimal places gives
            // "#0.000", while 0 or a negative count gives "#0".
            string decimalPlacesString = decimalPlaces > 0 ? "#0." + new string('0', decimalPlaces) : "#0";

            __builder3.OpenElement(0, "section");
            // Without EDIT the whole section only gets the disabled-container CSS class; the
            // checkboxes themselves follow IsDisabled, not EDIT.
            __builder3.AddAttribute(1, "class", "container-fuid d-flex flex-column gap-5 " + (EDIT ? "" : "disabled-container"));
            __builder3.AddAttribute(2, "style", "margin-bottom: 4rem;");

            // General policies are those in none of the three sets; NoShow only removes items from
            // this grid, so a NoShow policy that is also in Configration or InvoiceDesigner still
            // appears below.
            AddPolicyGrid(__builder3, 3,
                posProfile.PosProfilePolicies
                    .Where(v => !Configration.Contains(v.PolicyId)
                                && !NoShow.Contains(v.PolicyId)
                                && !InvoiceDesigner.Contains(v.PolicyId))
                    .OrderBy(v => v.PolicyName),
                Dictionary["Polices"], EDIT, IsDisabled);

            // A policy in both Configration and InvoiceDesigner is listed in this grid and the
            // next one, bound to the same view object.
            AddPolicyGrid(__builder3, 4,
                posProfile.PosProfilePolicies
                    .Where(v => Configration.Contains(v.PolicyId))
                    .OrderBy(v => v.PolicyName),
                Dictionary["Technical Configuration Settings for the Point of Sale Layout"], EDIT, IsDisabled);

            AddPolicyGrid(__builder3, 5,
                posProfile.PosProfilePolicies
                    .Where(v => InvoiceDesigner.Contains(v.PolicyId))
                    .OrderBy(v => v.PolicyName),
                DictionaryExtension.GetValueOrDefault(Dictionary, "Invoice Designer"), EDIT, IsDisabled);

            // Sequence numbers 3 to 5 were consumed by the grid regions, so the cards continue
            // from 6 to keep each position's number fixed across renders.
            __builder3.OpenComponent<SfCard>(6);
            __builder3.AddAttribute(7, "ID", "BasicCard");
            __builder3.AddAttribute(8, "CssClass", "tech-settings");
            __builder3.AddAttribute(9, "ChildContent", (RenderFragment)(__builder4 =>
            {
                // The shift card builds its header and content inline here, while the later cards
                // take a whole ChildContent fragment from a helper.
                __builder4.OpenComponent<CardHeader>(0);
                __builder4.AddAttribute(1, "Title", Dictionary["Shift Policies"]);
                __builder4.CloseComponent();
                __builder4.OpenComponent<CardContent>(2);
                __builder4.AddAttribute(3, "ChildContent", ShiftPoliciesContent(EDIT, IsDisabled, decimalPlaces, decimalPlacesString));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();

            __builder3.OpenElement(10, "div");
            __builder3.AddAttribute(11, "class", "d-flex flex-column gap-2 Performa");
            __builder3.OpenComponent<SfCard>(12);
            __builder3.AddAttribute(13, "ID", "BasicCard");
            __builder3.AddAttribute(14, "ChildContent", PerformaCardContent(EDIT, IsDisabled, decimalPlaces, decimalPlacesString));
            __builder3.CloseComponent();
            __builder3.CloseElement();

            __builder3.OpenElement(15, "div");
            __builder3.OpenComponent<SfCard>(16);
            __builder3.AddAttribute(17, "ID", "BasicCard");
            __builder3.AddAttribute(18, "CssClass", "tech-settings");
            __builder3.AddAttribute(19, "ChildContent", TechnicalSettingsCardContent(EDIT, IsDisabled, decimalPlaces, decimalPlacesString));
            __builder3.CloseComponent();
            __builder3.CloseElement();

            __builder3.OpenElement(20, "div");
            __builder3.OpenComponent<SfCard>(21);
            __builder3.AddAttribute(22, "ID", "BasicCard");
            __builder3.AddAttribute(23, "ChildContent", AdditionalSettingsCardContent(EDIT, IsDisabled, decimalPlaces, decimalPlacesString));
            __builder3.CloseComponent();
            __builder3.CloseElement();

            __builder3.OpenElement(24, "div");
            __builder3.OpenComponent<SfCard>(25);
            __builder3.AddAttribute(26, "ID", "Card");
            // Unlike the other cards, the product-type card receives only IsDisabled, so EDIT does
            // not gate its checkboxes.
            __builder3.AddAttribute(27, "ChildContent", AllowedProductTypes(IsDisabled));
            __builder3.CloseComponent();
            __builder3.CloseElement();

            __builder3.OpenElement(28, "div");
            __builder3.OpenComponent<SfCard>(29);
            __builder3.AddAttribute(30, "ID", "Card");
            __builder3.AddAttribute(31, "ChildContent", PolicyCardContent(EDIT, IsDisabled, decimalPlaces, decimalPlacesString));
            __builder3.CloseComponent();
            __builder3.CloseElement();

            __builder3.OpenElement(32, "div");
            __builder3.OpenComponent<SfCard>(33);
            __builder3.AddAttribute(34, "ID", "Card");
            __builder3.AddAttribute(35, "ChildContent", CustomerServiceDevicesCardContent(EDIT, IsDisabled, decimalPlaces, decimalPlacesString));
            __builder3.CloseComponent();
            __builder3.CloseElement();

            __builder3.CloseElement();
        };

        /// <summary>
        /// Opening a region gives the grid its own sequence space starting at 0, so the same method
        /// can be called at sequences 3, 4 and 5 without numbers clashing. dataSource is a deferred
        /// LINQ query, evaluated against the current lists and sets whenever the grid enumerates
        /// it.
        /// </summary>
        private void AddPolicyGrid(RenderTreeBuilder builder, int sequence, IEnumerable<PosProfilePolicyView> dataSource, string headerText, bool EDIT, bool IsDisabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfGrid<PosProfilePolicyView>>(0);
            builder.AddAttribute(1, "AllowTextWrap", true);
            builder.AddAttribute(2, "DataSource", dataSource);
            builder.AddAttribute(3, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder4 =>
            {
                __builder4.OpenComponent<GridEditSettings>(0);
                __builder4.AddAttribute(1, "ShowConfirmDialog", false);
                __builder4.AddAttribute(2, "AllowEditing", EDIT);
                // Batch mode with no confirm dialog; AllowEditing follows EDIT, but the name
                // column below is locked regardless.
                __builder4.AddAttribute(3, "Mode", EditMode.Batch);
                __builder4.CloseComponent();
                __builder4.OpenComponent<GridColumns>(4);
                __builder4.AddAttribute(5, "ChildContent", (RenderFragment)(__builder5 =>
                {
                    __builder5.OpenComponent<GridColumn>(0);
                    __builder5.AddAttribute(1, "HeaderText", headerText);
                    // Right-to-left layouts bind the ForeignPolicyName field instead of
                    // PolicyName.
                    __builder5.AddAttribute(2, "Field", _languageHelper.IsRTL ? "ForeignPolicyName" : "PolicyName");
                    __builder5.AddAttribute(3, "AllowEditing", false);
                    __builder5.CloseComponent();

                    __builder5.OpenComponent<GridColumn>(4);
                    // Puts the checkbox on the trailing side: right in left-to-right layouts, left
                    // in right-to-left ones.
                    __builder5.AddAttribute(5, "TextAlign", _languageHelper.IsRTL ? TextAlign.Left : TextAlign.Right);
                    __builder5.AddAttribute(6, "HeaderText", string.Empty);
                    __builder5.AddAttribute(7, "Field", "IsActive");
                    __builder5.AddAttribute(8, "Template", (RenderFragment<object>)(context => __builder6 =>
                    {
                        // The template context is the row object, cast back to
                        // PosProfilePolicyView so the checkbox can read and write its IsActive.
                        var policy = (context as PosProfilePolicyView);
                        AddActiveCheckBox(__builder6, 0, IsDisabled, policy.IsActive, value => policy.IsActive = value, () => policy.IsActive);
                    }));
                    __builder5.CloseComponent();
                }));
                __builder4.CloseComponent();
            }));
            // All three grids assign the same PolicyGrid field, so it ends up holding whichever
            // grid's capture runs last.
            builder.AddComponentReferenceCapture(6, grid => PolicyGrid = (SfGrid<PosProfilePolicyView>)grid);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Checked, CheckedChanged and CheckedExpression together form the expanded form of a
        /// two-way binding. setIsActive updates the model, and ValueChange separately notifies
        /// ChangeHasOccured. isActive is the value read at render time.
        /// </summary>
        private void AddActiveCheckBox(RenderTreeBuilder builder, int sequence, bool IsDisabled, bool isActive, Action<bool> setIsActive, Expression<Func<bool>> isActiveExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfCheckBox<bool>>(0);
            builder.AddAttribute(1, "Disabled", IsDisabled);
            // Creating the callback with this as receiver makes the component re-render after
            // ChangeHasOccured runs.
            builder.AddAttribute(2, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool>>(this, ChangeHasOccured));
            builder.AddAttribute(3, "Checked", isActive);
            builder.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setIsActive));
            builder.AddAttribute(5, "CheckedExpression", isActiveExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private RenderFragment AllowedProductTypes(bool IsDisabled) => __builder4 =>
        {
            __builder4.OpenComponent<CardHeader>(0);
            __builder4.AddAttribute(1, "Title", Dictionary["Allowed Product Types"]);
            __builder4.CloseComponent();
            __builder4.OpenComponent<CardContent>(2);
            __builder4.AddAttribute(3, "ChildContent", (RenderFragment)(__builder5 =>
            {
                __builder5.OpenElement(0, "div");
                __builder5.AddAttribute(1, "class", "product-list");
                // Each iteration reuses sequence numbers 2 to 6, which Blazor allows in loops.
                // With no key set, rows are matched by position when the list changes. An empty
                // list leaves an empty product-list div.
                foreach (PosProfileProductView products in posProfile.PosProfileProducts)
                {
                    __builder5.OpenElement(2, "div");
                    __builder5.AddAttribute(3, "class", "product-item");
                    // The foreach variable is fresh per iteration, so each checkbox's lambdas
                    // write to their own product rather than the last one.
                    AddActiveCheckBox(__builder5, 4, IsDisabled, products.IsActive, value => products.IsActive = value, () => products.IsActive);
                    __builder5.OpenElement(5, "span");
                    // The label is looked up by ProductTypeName in the translation dictionary
                    // through GetValueOrDefault rather than the indexer.
                    __builder5.AddContent(6, DictionaryExtension.GetValueOrDefault(Dictionary, products.ProductTypeName));
                    __builder5.CloseElement();
                    __builder5.CloseElement();
                }
                __builder5.CloseElement();
            }));
            __builder4.CloseComponent();
        };

        /// <summary>
        /// Renders a header row with the "Customer Service Devices" title on one side and an "Add
        /// More" button on the other, spread apart by space-between.
        /// </summary>
        private RenderFragment CustomerServiceDevicesHeader(bool IsDisabled) => __builder5 =>
        {
            __builder5.OpenElement(0, "div");
            __builder5.AddAttribute(1, "class", "d-flex gap-3");
            __builder5.AddAttribute(2, "style", "flex-grow: 1; justify-content: space-between !important; align-items: center !important;");
            __builder5.OpenElement(3, "h4");
            __builder5.AddAttribute(4, "class", "CardHeading");
            __builder5.AddContent(5, Dictionary["Customer Service Devices"]);
            __builder5.CloseElement();
            __builder5.OpenComponent<MdButton>(6);
            __builder5.AddAttribute(7, "IsDisabled", IsDisabled);
            // The button invokes AddNewDevice through an EventCallback bound to this component, so
            // the component re-renders once the handler finishes.
            __builder5.AddAttribute(8, "OnClick", EventCallback.Factory.Create(this, AddNewDevice));
            __builder5.AddAttribute(9, "IconClass", "fa-solid fa-plus");
            __builder5.AddAttribute(10, "ChildContent", (RenderFragment)(__builder6 =>
            {
                __builder6.AddContent(0, Dictionary["Add More"]);
            }));
            __builder5.CloseComponent();
            __builder5.CloseElement();
        };
        #endregion

        #endregion
    }
}
