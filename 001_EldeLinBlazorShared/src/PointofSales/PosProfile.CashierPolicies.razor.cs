/*
 * Renders the cashier policy part of a point-of-sale profile editor straight into a Blazor render
 * tree. RenderCashierPolicyRows looks up five policies by numeric id in
 * posProfile.PosProfilePolicies and picks each display name by text direction. It then emits one
 * toggle row per policy it finds, through AddPolicySwitchRow. The current IsActive value of policy
 * 30 chooses between an editable opening-balance box and a read-only total with an Update button.
 * Every edit writes straight into posProfile or its policy objects and calls ChangeHasOccured.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.POS;
using System;
using System.Linq;
using System.Linq.Expressions;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;

# nullable disable

namespace EldeLin.Blazor.Shared.PointofSales;

public partial class PosProfile
{
    /// <summary>
    /// Rows are emitted in the order 33, 35, 36, 22, 30, which differs from the lookup order.
    /// Switch rows use region sequences 0–4. The two opening-balance branches use separate ranges,
    /// 10–28 and 30–53, so Blazor's diff treats them as different frames instead of patching one
    /// into the other.
    /// </summary>
    private void RenderCashierPolicyRows(RenderTreeBuilder builder)
    {
            // FirstOrDefault gives null when no policy has this id, and the matching row is then
            // skipped. If the id appears more than once, only the first entry is shown.
            var DefaultOpeningBalancePolicyNo22 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 22);
            // When IsRTL is false the row uses PolicyName, otherwise ForeignPolicyName. A missing
            // policy yields an empty string, but that string is never rendered.
            var nameDefaultOpeningBalance = !_languageHelper.IsRTL ? DefaultOpeningBalancePolicyNo22?.PolicyName ?? string.Empty : DefaultOpeningBalancePolicyNo22?.ForeignPolicyName ?? string.Empty;

            var DefaultOpeningBalanceSegmentedPolicyNo30 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 30);
            var nameDefaultOpeningBalanceSegmented = !_languageHelper.IsRTL ? DefaultOpeningBalanceSegmentedPolicyNo30?.PolicyName ?? string.Empty : DefaultOpeningBalanceSegmentedPolicyNo30?.ForeignPolicyName ?? string.Empty;

            var ToleranceAmountWhenZeroingOutOpenBalPolicyNo33 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 33);
            var nameToleranceAmountWhenZeroingOutOpenBal = !_languageHelper.IsRTL ? ToleranceAmountWhenZeroingOutOpenBalPolicyNo33?.PolicyName ?? string.Empty : ToleranceAmountWhenZeroingOutOpenBalPolicyNo33?.ForeignPolicyName ?? string.Empty;

            var ReceivingDollarsPolicyNo35 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 35);
            var nameReceivingDollars = !_languageHelper.IsRTL ? ReceivingDollarsPolicyNo35?.PolicyName ?? string.Empty : ReceivingDollarsPolicyNo35?.ForeignPolicyName ?? string.Empty;

            var DisplayAllShakeupsPolicyNo36 = posProfile.PosProfilePolicies.FirstOrDefault(v => v.PolicyId == 36);
            var nameDisplayAllShakeups = !_languageHelper.IsRTL ? DisplayAllShakeupsPolicyNo36?.PolicyName ?? string.Empty : DisplayAllShakeupsPolicyNo36?.ForeignPolicyName ?? string.Empty;

            if (ToleranceAmountWhenZeroingOutOpenBalPolicyNo33 != null)
            {
                // Each switch row gets its own region sequence, so the helper's internal sequence
                // numbers can repeat safely across rows.
                AddPolicySwitchRow(builder, 0, ToleranceAmountWhenZeroingOutOpenBalPolicyNo33, nameToleranceAmountWhenZeroingOutOpenBal, IsDisabled);
            }
            if (ReceivingDollarsPolicyNo35 != null)
            {
                // This switch is disabled only when IsDisabled is true and policy 33 is not
                // active. For example, IsDisabled true with 33 active gives false, so the switch
                // stays usable. A missing policy 33 counts as inactive.
                AddPolicySwitchRow(builder, 1, ReceivingDollarsPolicyNo35, nameReceivingDollars, IsDisabled && !(ToleranceAmountWhenZeroingOutOpenBalPolicyNo33?.IsActive ?? false));
            }
            if (DisplayAllShakeupsPolicyNo36 != null)
            {
                AddPolicySwitchRow(builder, 2, DisplayAllShakeupsPolicyNo36, nameDisplayAllShakeups, IsDisabled);
            }
            if (DefaultOpeningBalancePolicyNo22 != null)
            {
                AddPolicySwitchRow(builder, 3, DefaultOpeningBalancePolicyNo22, nameDefaultOpeningBalance, IsDisabled);
            }
            if (DefaultOpeningBalanceSegmentedPolicyNo30 != null)
            {
                AddPolicySwitchRow(builder, 4, DefaultOpeningBalanceSegmentedPolicyNo30, nameDefaultOpeningBalanceSegmented, IsDisabled);
                // This is read at render time. Toggling policy 30 sets IsActive through the
                // switch's CheckedChanged callback, which is created with this component as
                // receiver, so the component re-renders and the other branch appears.
                if (!DefaultOpeningBalanceSegmentedPolicyNo30.IsActive)
                {
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "d-flex flex-column gap-1 row-highlight");
                    builder.AddAttribute(12, "style", "border-bottom: 1px solid #e0e0e0; padding-left: 20px;");
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "d-flex align-items-center gap-3 justify-content-start");
                    builder.OpenElement(15, "h4");
                    builder.AddAttribute(16, "style", "margin-bottom: 0;");
                    // The label text comes from Dictionary, keyed by its English wording.
                    builder.AddContent(17, Dictionary["Default Opening Balance For Cashiers in Native Currency"]);
                    builder.CloseElement();
                    // This box's enabled state follows EDIT, while the switches follow IsDisabled,
                    // so the two can differ.
                    builder.OpenComponent<SfNumericTextBox<double>>(18);
                    builder.AddAttribute(19, "Enabled", EDIT);
                    builder.AddAttribute(20, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                    builder.AddAttribute(21, "ValidateDecimalOnType", true);
                    builder.AddAttribute(22, "Format", decimalPlacesString);
                    builder.AddAttribute(23, "Decimals", (int?)decimalPlaces);
                    builder.AddAttribute(24, "Width", "100px");
                    // A Min of 0 stops the box from accepting a negative opening balance.
                    builder.AddAttribute(25, "Min", 0d);
                    builder.AddAttribute(26, "Value", posProfile.DefaultOpeningBalance);
                    // ValueChanged stores typed values directly on
                    // posProfile.DefaultOpeningBalance. ValueExpression gives the component the
                    // bound member, as two-way binding needs.
                    builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<double>(this, value => posProfile.DefaultOpeningBalance = value));
                    builder.AddAttribute(28, "ValueExpression", (Expression<Func<double>>)(() => posProfile.DefaultOpeningBalance));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(30, "div");
                    builder.AddAttribute(31, "class", "d-flex flex-column gap-1 row-highlight");
                    builder.AddAttribute(32, "style", "border-bottom: 1px solid #e0e0e0; padding-left: 20px;");
                    builder.OpenElement(33, "div");
                    builder.AddAttribute(34, "class", "d-flex align-items-center gap-3 justify-content-start");
                    builder.OpenElement(35, "h4");
                    builder.AddAttribute(36, "style", "margin-bottom: 0;");
                    builder.AddContent(37, Dictionary["Default Opening Balance for Cashiers in Native Currency Segmented by Currency Denomination"]);
                    builder.CloseElement();

                    builder.OpenComponent<SfNumericTextBox<double>>(38);
                    builder.AddAttribute(39, "Enabled", EDIT);
                    builder.AddAttribute(40, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => ChangeHasOccured()));
                    // The total is display-only. The only edit path rendered in this branch is the
                    // Update button below.
                    builder.AddAttribute(41, "Readonly", true);
                    builder.AddAttribute(42, "ValidateDecimalOnType", true);
                    builder.AddAttribute(43, "Format", decimalPlacesString);
                    builder.AddAttribute(44, "Decimals", (int?)decimalPlaces);
                    builder.AddAttribute(45, "Width", "100px");
                    builder.AddAttribute(46, "Min", 0d);
                    // TotalOpeningBalance is bound here, not posProfile.DefaultOpeningBalance, so
                    // the segmented mode shows a separate value.
                    builder.AddAttribute(47, "Value", TotalOpeningBalance);
                    builder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<double>(this, value => TotalOpeningBalance = value));
                    builder.AddAttribute(49, "ValueExpression", (Expression<Func<double>>)(() => TotalOpeningBalance));
                    builder.CloseComponent();

                    builder.OpenComponent<MdButton>(50);
                    builder.AddAttribute(51, "IsDisabled", IsDisabled);
                    // The button is disabled by IsDisabled and, when clicked, calls
                    // ShowDenominations.
                    builder.AddAttribute(52, "OnClick", EventCallback.Factory.Create(this, ShowDenominations));
                    builder.AddAttribute(53, "ChildContent", (RenderFragment)(content =>
                    {
                        // The icon is added as raw markup from a fixed string, placed before the
                        // localized "Update" text.
                        content.AddMarkupContent(0, "<i class=\"fa-solid fa-edit\" aria-hidden=\"true\"></i> ");
                        content.AddContent(1, Dictionary["Update"]);
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
    }

    /// <summary>
    /// Builds one labelled yes/no switch row for a policy. Everything sits inside a region opened
    /// at the caller's sequence, so the inner numbers 0–17 only need to be unique within this
    /// helper. Each call site must therefore pass a distinct sequence.
    /// </summary>
    private void AddPolicySwitchRow(RenderTreeBuilder builder, int sequence, PosProfilePolicyView policy, string name, bool disabled)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex justify-content-between row-highlight");
        builder.AddAttribute(2, "style", "border-bottom: 1px solid #e0e0e0;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex gap-3");
        builder.OpenElement(5, "h4");
        builder.AddAttribute(6, "style", "color: black;");
        builder.AddContent(7, name);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(8, "div");
        builder.OpenComponent<SfSwitch<bool>>(9);
        builder.AddAttribute(10, "id", "toggle");
        builder.AddAttribute(11, "Disabled", disabled);
        builder.AddAttribute(12, "OffLabel", Dictionary.GetValueOrDefault("NO"));
        builder.AddAttribute(13, "OnLabel", Dictionary.GetValueOrDefault("YES"));
        // ValueChange only marks the profile as changed. The new value itself is stored by
        // CheckedChanged.
        builder.AddAttribute(14, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, () => ChangeHasOccured()));
        builder.AddAttribute(15, "Checked", policy.IsActive);
        // This writes into the policy object taken from posProfile.PosProfilePolicies, so the
        // toggle updates the shared profile data directly and not a copy made here.
        builder.AddAttribute(16, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => policy.IsActive = value));
        // CheckedExpression names the bound member for the switch, paired with Checked and
        // CheckedChanged to make a two-way binding.
        builder.AddAttribute(17, "CheckedExpression", (Expression<Func<bool>>)(() => policy.IsActive));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
