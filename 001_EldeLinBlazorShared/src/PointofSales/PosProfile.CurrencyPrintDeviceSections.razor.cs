/*
 * Builds the render fragments for one part of a point-of-sale profile form: a currency
 * multi-select, a print-settings card, a card listing customer service devices, and two switch
 * templates for policy rows. Every fragment takes a flag that enables or disables its inputs and
 * binds each input two-way to state on the component: SelectedPosCurrencies, posProfile, each
 * device object or each policy object. Edits are reported through ChangeHasOccured, or through the
 * currency add and remove handlers. The fragments are lambdas, so they read that state each time
 * they render, not when they are created.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.PointofSales
{
    public partial class PosProfile : PosProfileBase
    {
        /// <summary>
        /// Renders only the multi-select; EDIT goes to Enabled, so a false value shows the current
        /// selection read-only.
        /// </summary>
        protected RenderFragment SectionCurrencies(bool EDIT) => (builder) =>
        {
            // Each Open and Add call carries a fixed sequence number that Blazor's diff uses to
            // match frames between renders; keep each number tied to its call site and rising in
            // source order, so a new attribute needs an unused number between its neighbours.
            builder.OpenComponent<SfMultiSelect<List<CurrencyView>, CurrencyView>>(604);
            builder.AddAttribute(605, "Enabled", EDIT);
            builder.AddAttribute(606, "AllowFiltering", true);
            builder.AddAttribute(607, "ShowDropDownIcon", true);
            // AllPosCurrencies is the option list and SelectedPosCurrencies the chosen subset;
            // items are matched through the field settings below.
            builder.AddAttribute(608, "DataSource", AllPosCurrencies);
            builder.AddAttribute(609, "Placeholder", Dictionary["Please Select Currencies From The List."]);
            builder.AddAttribute(610, "Value", SelectedPosCurrencies);
            // Replaces SelectedPosCurrencies with the whole list the control reports, rather than
            // changing the old list in place.
            builder.AddAttribute(611, "ValueChanged", EventCallback.Factory.Create<List<CurrencyView>>(this, __value => SelectedPosCurrencies = __value));
            // The expression names the bound property, so Blazor's form validation can attach
            // messages to SelectedPosCurrencies.
            builder.AddAttribute(612, "ValueExpression", (Expression<Func<List<CurrencyView>>>)(() => SelectedPosCurrencies));
            builder.AddAttribute(613, "ChildContent", (RenderFragment)((builder6) =>
            {
                builder6.OpenComponent<MultiSelectFieldSettings>(614);
                // Items show CurrencyFullName and are identified by Id, so two CurrencyView
                // objects with the same Id count as one selection.
                builder6.AddAttribute(615, "Text", nameof(CurrencyView.CurrencyFullName));
                builder6.AddAttribute(616, "Value", nameof(CurrencyView.Id));
                builder6.CloseComponent();
                builder6.AddMarkupContent(617, "\n                                        ");
                builder6.OpenComponent<MultiSelectEvents<List<CurrencyView>, CurrencyView>>(618);
                // HandleRemoveCurrencyType and HandleAddCurrencyType fire once for each item
                // removed or selected, alongside the ValueChanged replacement of the list.
                builder6.AddAttribute(619, "OnValueRemove", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.RemoveEventArgs<CurrencyView>>(this, this.HandleRemoveCurrencyType));
                builder6.AddAttribute(620, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<CurrencyView>>(this, this.HandleAddCurrencyType));
                builder6.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Renders a card header and body with two text boxes that edit posProfile directly; EDIT
        /// enables both.
        /// </summary>
        protected RenderFragment SectionSettingsAndPrintSettings(bool EDIT) => (builder) =>
        {
            builder.OpenComponent<CardHeader>(649);
            // The title is looked up through GetValueOrDefault, while the placeholders below use
            // the Dictionary indexer directly.
            builder.AddAttribute(650, "Title", DictionaryExtension.GetValueOrDefault(Dictionary, "Print Settings"));
            builder.CloseComponent();
            builder.AddMarkupContent(651, "\n                            ");
            builder.OpenComponent<CardContent>(652);
            builder.AddAttribute(653, "ChildContent", (RenderFragment)((builder9) =>
            {
                builder9.OpenElement(654, "div");
                builder9.AddAttribute(655, "class", "d-flex flex-wrap gap-4 w-100");
                builder9.AddAttribute(656, "style", "margin-bottom: 1.5rem;");
                builder9.OpenElement(657, "div");
                builder9.AddAttribute(658, "class", "d-flex flex-column gap-4 flex-grow-1");
                builder9.OpenComponent<SfTextBox>(659);
                builder9.AddAttribute(660, "Enabled", EDIT);
                // OnChange fires when the box commits its value rather than on each keystroke; the
                // handler ignores the event arguments and only calls ChangeHasOccured.
                builder9.AddAttribute(661, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => this.ChangeHasOccured()));
                builder9.AddAttribute(662, "CssClass", "e-outline");
                // maxlength caps input at 100 characters in the browser; the bound property itself
                // is not checked here.
                builder9.AddAttribute(663, "maxlength", "100");
                builder9.AddAttribute(664, "Placeholder", Dictionary["Seller name"]);
                builder9.AddAttribute(665, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                // The box labelled with the "Seller name" entry reads and writes
                // posProfile.Header.
                builder9.AddAttribute(666, "Value", posProfile.Header);
                builder9.AddAttribute(667, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => posProfile.Header = __value));
                builder9.AddAttribute(668, "ValueExpression", (Expression<Func<string?>>)(() => posProfile.Header));
                builder9.CloseComponent();
                builder9.CloseElement();
                builder9.AddMarkupContent(669, "\n\n                                    ");
                builder9.OpenElement(670, "div");
                builder9.AddAttribute(671, "class", "d-flex flex-column gap-4 flex-grow-1");
                builder9.OpenComponent<SfTextBox>(672);
                builder9.AddAttribute(673, "Enabled", EDIT);
                builder9.AddAttribute(674, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => this.ChangeHasOccured()));
                builder9.AddAttribute(675, "CssClass", "e-outline");
                builder9.AddAttribute(676, "maxlength", "100");
                builder9.AddAttribute(677, "Placeholder", Dictionary["TRN"]);
                builder9.AddAttribute(678, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                // The box labelled with the "TRN" entry reads and writes posProfile.Footer.
                builder9.AddAttribute(679, "Value", posProfile.Footer);
                builder9.AddAttribute(680, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => posProfile.Footer = __value));
                builder9.AddAttribute(681, "ValueExpression", (Expression<Func<string>>)(() => posProfile.Footer));
                builder9.CloseComponent();
                builder9.CloseElement();
                builder9.CloseElement();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// The caller supplies headerContent, so the header's markup comes from outside this
        /// fragment while the body lists the devices.
        /// </summary>
        protected RenderFragment SectionCustomerServiceDevices(bool EDIT, RenderFragment headerContent) => (builder) =>
        {
            builder.OpenComponent<CardHeader>(687);
            // headerContent goes in as the header's ChildContent without changes.
            builder.AddAttribute(688, "ChildContent", headerContent);
            builder.CloseComponent();
            builder.AddMarkupContent(702, "\n                            ");
            builder.OpenComponent<CardContent>(703);
            builder.AddAttribute(704, "ChildContent", (RenderFragment)((builder9) =>
            {
                // Emits one row per entry in posProfile.CustomerServiceDevices, in list order; an
                // empty list leaves the card body empty. The lambda's DeviceInfo parameter is
                // captured by the bindings below, so each row edits its own device object.
                posProfile.CustomerServiceDevices.ForEach(DeviceInfo =>
                {
                    builder9.OpenElement(705, "div");
                    builder9.AddAttribute(706, "class", "d-flex flex-wrap gap-4 w-100");
                    builder9.AddAttribute(707, "style", "margin-bottom: 1.5rem;");
                    builder9.OpenElement(708, "div");
                    builder9.AddAttribute(709, "class", "d-flex flex-column gap-4 justify-content-center flex-grow-1");
                    builder9.OpenElement(710, "h4");
                    // Every row gets the same "Replacement Device" heading; rows are told apart
                    // only by their inputs.
                    builder9.AddContent(711, Dictionary["Replacement Device"]);
                    builder9.CloseElement();
                    builder9.CloseElement();
                    builder9.AddMarkupContent(712, "\n\n                                        ");
                    builder9.OpenElement(713, "div");
                    builder9.AddAttribute(714, "class", "d-flex flex-column gap-4 flex-grow-1");
                    builder9.OpenComponent<SfTextBox>(715);
                    builder9.AddAttribute(716, "Enabled", EDIT);
                    // The device boxes use OnInput, so ChangeHasOccured runs on every keystroke
                    // rather than on commit as in the print settings.
                    builder9.AddAttribute(717, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => this.ChangeHasOccured()));
                    builder9.AddAttribute(718, "CssClass", "e-outline");
                    builder9.AddAttribute(719, "maxlength", "100");
                    builder9.AddAttribute(720, "Placeholder", Dictionary["Device Name"]);
                    builder9.AddAttribute(721, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    builder9.AddAttribute(722, "Value", DeviceInfo.DeviceName);
                    // Writes the typed name back to this row's device object, so edits land in
                    // posProfile.CustomerServiceDevices itself.
                    builder9.AddAttribute(723, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => DeviceInfo.DeviceName = __value));
                    builder9.AddAttribute(724, "ValueExpression", (Expression<Func<string?>>)(() => DeviceInfo.DeviceName));
                    builder9.CloseComponent();
                    builder9.CloseElement();
                    builder9.AddMarkupContent(725, "\n\n                                        ");
                    builder9.OpenElement(726, "div");
                    builder9.AddAttribute(727, "class", "d-flex flex-column gap-4 flex-grow-1");
                    builder9.OpenComponent<SfTextBox>(728);
                    builder9.AddAttribute(729, "Enabled", EDIT);
                    builder9.AddAttribute(730, "OnInput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, () => this.ChangeHasOccured()));
                    builder9.AddAttribute(731, "CssClass", "e-outline");
                    builder9.AddAttribute(732, "maxlength", "100");
                    builder9.AddAttribute(733, "Placeholder", Dictionary["Device Ip Address"]);
                    builder9.AddAttribute(734, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    builder9.AddAttribute(735, "Value", DeviceInfo.DeviceIpAddress);
                    // The IP address is kept as free text; no format check is applied at this
                    // point.
                    builder9.AddAttribute(736, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => DeviceInfo.DeviceIpAddress = __value));
                    builder9.AddAttribute(737, "ValueExpression", (Expression<Func<string?>>)(() => DeviceInfo.DeviceIpAddress));
                    builder9.CloseComponent();
                    builder9.CloseElement();
                    builder9.CloseElement();
                });
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Returns a template that takes a row object and renders a YES/NO switch bound to that
        /// row's IsActive; IsDisabled is fixed when the template is created.
        /// </summary>
        protected RenderFragment<object> PolicySwitchTemplate(bool IsDisabled) => context => (builder) =>
        {
            // The context must be a PosProfilePolicyView; any other object makes policy null, and
            // reading IsActive below then throws NullReferenceException.
            PosProfilePolicyView policy = context as PosProfilePolicyView;
            builder.OpenComponent<SfSwitch<bool>>(103);
            // Each switch rendered by this template gets the same id "toggle", whatever the row.
            builder.AddAttribute(104, "id", "toggle");
            builder.AddAttribute(105, "Disabled", IsDisabled);
            builder.AddAttribute(106, "OffLabel", DictionaryExtension.GetValueOrDefault(Dictionary, "NO"));
            builder.AddAttribute(107, "OnLabel", DictionaryExtension.GetValueOrDefault(Dictionary, "YES"));
            // ValueChange only reports that a change happened; the new state is stored through
            // CheckedChanged below.
            builder.AddAttribute(108, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, () => this.ChangeHasOccured()));
            builder.AddAttribute(109, "Checked", policy.IsActive);
            // Sets IsActive on the row object itself, so the change shows up in whichever
            // collection supplied the rows.
            builder.AddAttribute(110, "CheckedChanged", EventCallback.Factory.Create<bool>(this, __value => policy.IsActive = __value));
            builder.AddAttribute(111, "CheckedExpression", (Expression<Func<bool>>)(() => policy.IsActive));
            builder.CloseComponent();
        };

        /// <summary>
        /// Matches PolicySwitchTemplate in bindings and labels and differs only in its sequence
        /// numbers, so each can serve a separate grid column or table without their frames being
        /// confused.
        /// </summary>
        protected RenderFragment<object> OtherPolicySwitchTemplate(bool IsDisabled) => context => (builder) =>
        {
            // The same precondition applies: a context that is not a PosProfilePolicyView leaves
            // policy null, and binding IsActive then throws.
            PosProfilePolicyView policy = context as PosProfilePolicyView;
            builder.OpenComponent<SfSwitch<bool>>(136);
            builder.AddAttribute(137, "id", "toggle");
            builder.AddAttribute(138, "Disabled", IsDisabled);
            builder.AddAttribute(139, "OffLabel", DictionaryExtension.GetValueOrDefault(Dictionary, "NO"));
            builder.AddAttribute(140, "OnLabel", DictionaryExtension.GetValueOrDefault(Dictionary, "YES"));
            builder.AddAttribute(141, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, () => this.ChangeHasOccured()));
            builder.AddAttribute(142, "Checked", policy.IsActive);
            builder.AddAttribute(143, "CheckedChanged", EventCallback.Factory.Create<bool>(this, __value => policy.IsActive = __value));
            builder.AddAttribute(144, "CheckedExpression", (Expression<Func<bool>>)(() => policy.IsActive));
            builder.CloseComponent();
        };
    }
}
