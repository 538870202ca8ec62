/*
 * Supplies a per-row template for the profile's policy list: each row gets a switch two-way bound
 * to the policy's IsActive flag, labelled YES/NO from Dictionary, and any toggle also calls
 * ChangeHasOccured.
 */
using System;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;

namespace EldeLin.Blazor.Shared.PointofSales;

public partial class PosProfile : PosProfileBase
{
    #region Utilities
    #region Policy
    /// <summary>
    /// Curried: isDisabled is fixed when the template is built, while context is each row's item,
    /// which must be a PosProfilePolicyView for the IsActive reads below.
    /// </summary>
    RenderFragment<object> posProfilePolicy(bool isDisabled) => (context) => __builder =>
    {
        var policy = context as PosProfilePolicyView;

        __builder.OpenComponent<SfSwitch<bool>>(169);
        __builder.AddAttribute(170, "id", "toggle");
        __builder.AddAttribute(171, "Disabled", isDisabled);
        __builder.AddAttribute(172, "OffLabel", Dictionary.GetValueOrDefault("NO"));
        __builder.AddAttribute(173, "OnLabel", Dictionary.GetValueOrDefault("YES"));
        __builder.AddAttribute(174, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool>>(this, () => ChangeHasOccured()));
        __builder.AddAttribute(175, "Checked", policy.IsActive);
        // Writes the toggled value back into the row object; the ValueChange callback above only
        // signals that something changed.
        __builder.AddAttribute(176, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => policy.IsActive = value));
        __builder.AddAttribute(177, "CheckedExpression", (Expression<Func<bool>>)(() => policy.IsActive));
        __builder.CloseComponent();
    };
    #endregion
    #endregion
}
