using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
public partial class PosProfile
{
    [Inject] public IAuthService authService { get; set; }

    /// <summary>
    /// The permission keys (ADD, EDIT, DELETE, PRINT...) the user holds on the POS profile screen.
    /// </summary>
    public Dictionary<string, bool> posprofilepermission { get; set; } = new();

    // Page state of the render, read by the section builders of the other parts.
    private bool EDIT;
    private bool IsDisabled;
    private int decimalPlaces;
    private string decimalPlacesString = "#0";

    protected override async Task OnParametersSetAsync()
    {
        var perms = await authService.GetUserScreenPerms("RRMEZ") ?? new Dictionary<string, string>();
        posprofilepermission = perms.ToDictionary(v => v.Key, v => true);
        await base.OnParametersSetAsync();
    }

    private void Keep(bool edit, bool isDisabled, int places, string placesString)
    {
        EDIT = edit;
        IsDisabled = isDisabled;
        decimalPlaces = places;
        decimalPlacesString = placesString;
    }

    /// <summary>The cashiers' shift policies and the default opening balance.</summary>
    private RenderFragment ShiftPoliciesContent(bool edit, bool isDisabled, int places, string placesString) => builder =>
    {
        Keep(edit, isDisabled, places, placesString);
        RenderCashierPolicyRows(builder);
    };

    /// <summary>Delivery of proforma invoices: whether the shop delivers, its drivers, time slot and hours.</summary>
    private RenderFragment PerformaCardContent(bool edit, bool isDisabled, int places, string placesString) => builder =>
    {
        builder.OpenComponent<CardHeader>(0);
        builder.AddAttribute(1, "Title", Dictionary.GetValueOrDefault("Delivery Management"));
        builder.CloseComponent();
        builder.OpenComponent<CardContent>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "d-flex gap-3 align-items-center");
            content.OpenElement(2, "h4");
            content.AddContent(3, Dictionary.GetValueOrDefault("Would You Like To Enable Delivery?"));
            content.CloseElement();
            content.OpenComponent<SfSwitch<bool>>(4);
            content.AddAttribute(5, "Disabled", isDisabled);
            content.AddAttribute(6, "OffLabel", Dictionary.GetValueOrDefault("OFF"));
            content.AddAttribute(7, "OnLabel", Dictionary.GetValueOrDefault("ON"));
            content.AddAttribute(8, "Checked", posProfile.EnableDelivery);
            content.AddAttribute(9, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => { posProfile.EnableDelivery = value; ChangeHasOccured(); }));
            content.CloseComponent();
            content.CloseElement();
            if (posProfile.EnableDelivery && posProfile.PosDeliveryPolicies != null)
            {
                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "d-flex gap-4 delivey-box delivey-box-show");
                AddShortBox(content, 12, Dictionary.GetValueOrDefault("Number of Drivers"), edit, 1, posProfile.PosDeliveryPolicies.DriverCount, value => posProfile.PosDeliveryPolicies.DriverCount = value);
                AddShortBox(content, 13, Dictionary.GetValueOrDefault("Time Slot"), edit, 10, posProfile.PosDeliveryPolicies.TimeSlot, value => posProfile.PosDeliveryPolicies.TimeSlot = value);
                content.CloseElement();
                content.OpenElement(14, "h4");
                content.AddContent(15, Dictionary.GetValueOrDefault("Delivery Start and End Time"));
                content.CloseElement();
                content.OpenComponent<SfSlider<int[]>>(16);
                content.AddAttribute(17, "Enabled", edit);
                content.AddAttribute(18, "Type", SliderType.Range);
                content.AddAttribute(19, "Min", MinValue());
                content.AddAttribute(20, "Max", MaxValue());
                content.AddAttribute(21, "Value", SliderValues);
                content.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<int[]>(this, value => SliderValues = value));
                content.AddAttribute(23, "ChildContent", (RenderFragment)(slider =>
                {
                    slider.OpenComponent<SliderEvents<int[]>>(0);
                    slider.AddAttribute(1, "OnTooltipChange", EventCallback.Factory.Create<SliderTooltipEventArgs<int[]>>(this, TooltipChange));
                    slider.AddAttribute(2, "TicksRendering", EventCallback.Factory.Create<SliderTickEventArgs>(this, TickesRendering));
                    slider.CloseComponent();
                }));
                content.AddComponentReferenceCapture(24, value => DeliverySlider = (SfSlider<int[]>)value);
                content.CloseComponent();
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>The receipt texts and the shop's technical limits (copies, checks, quantities, discounts, expiry periods).</summary>
    private RenderFragment TechnicalSettingsCardContent(bool edit, bool isDisabled, int places, string placesString) => builder =>
    {
        builder.AddContent(0, SectionSettingsAndPrintSettings(edit));
        builder.OpenComponent<CardHeader>(1);
        builder.AddAttribute(2, "Title", Dictionary.GetValueOrDefault("Technical Settings"));
        builder.CloseComponent();
        builder.OpenComponent<CardContent>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "d-flex flex-wrap gap-4");
            AddIntBox(content, 2, Dictionary.GetValueOrDefault("Number of Copies required for Each Invoice"), edit, posProfile.NumberOfPrints, value => posProfile.NumberOfPrints = value);
            AddIntBox(content, 3, Dictionary.GetValueOrDefault("Connection Checks Interval"), edit, posProfile.PosConnectionChecksIntervarl, value => posProfile.PosConnectionChecksIntervarl = value);
            AddShortBox(content, 4, Dictionary.GetValueOrDefault("Maximum Permissible Quantity Percentage"), edit, 0, posProfile.MaximumQtyPermissible, value => posProfile.MaximumQtyPermissible = value);
            AddShortBox(content, 5, Dictionary.GetValueOrDefault("Maximum Permissible Discount Percentage"), edit, 0, posProfile.MaxDiscountPermissible, value => posProfile.MaxDiscountPermissible = value);
            AddShortBox(content, 6, Dictionary.GetValueOrDefault("Replacement Expiry Period"), edit, 0, posProfile.ReplacementExpiryPeriod, value => posProfile.ReplacementExpiryPeriod = value);
            AddShortBox(content, 7, Dictionary.GetValueOrDefault("Refund Expiry Period"), edit, 0, posProfile.RefundExpiryPeriod, value => posProfile.RefundExpiryPeriod = value);
            content.CloseElement();
        }));
        builder.CloseComponent();
    };

    /// <summary>The foreign currencies the point of sale accepts.</summary>
    private RenderFragment AdditionalSettingsCardContent(bool edit, bool isDisabled, int places, string placesString) => builder =>
    {
        builder.OpenComponent<CardHeader>(0);
        builder.AddAttribute(1, "Title", Dictionary.GetValueOrDefault("Accepted Foreign Currencies at the Point of Sale"));
        builder.CloseComponent();
        builder.OpenComponent<CardContent>(2);
        builder.AddAttribute(3, "ChildContent", SectionCurrencies(edit));
        builder.CloseComponent();
    };

    /// <summary>The payment types the point of sale takes.</summary>
    private RenderFragment PolicyCardContent(bool edit, bool isDisabled, int places, string placesString) => builder =>
    {
        builder.OpenComponent<CardHeader>(0);
        builder.AddAttribute(1, "Title", Dictionary.GetValueOrDefault("Payment Types"));
        builder.CloseComponent();
        builder.OpenComponent<CardContent>(2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<SfMultiSelect<List<string>, PaymentType>>(0);
            content.AddAttribute(1, "Enabled", edit);
            content.AddAttribute(2, "DataSource", paymentTypes);
            content.AddAttribute(3, "Value", Types);
            content.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => Types = value));
            content.AddAttribute(5, "ChildContent", (RenderFragment)(select =>
            {
                select.OpenComponent<MultiSelectFieldSettings>(0);
                select.AddAttribute(1, "Text", nameof(PaymentType.PaymentTypeName));
                select.AddAttribute(2, "Value", nameof(PaymentType.PaymentTypeName));
                select.CloseComponent();
                select.OpenComponent<MultiSelectEvents<List<string>, PaymentType>>(3);
                select.AddAttribute(4, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<PaymentType>>(this, HandleAddPaymentType));
                select.AddAttribute(5, "OnValueRemove", EventCallback.Factory.Create<RemoveEventArgs<PaymentType>>(this, HandleRemovePaymentType));
                select.CloseComponent();
            }));
            content.AddComponentReferenceCapture(6, value => PaySelect = (SfMultiSelect<List<string>, PaymentType>)value);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>The customer service devices of the shop, by name and IP address.</summary>
    private RenderFragment CustomerServiceDevicesCardContent(bool edit, bool isDisabled, int places, string placesString) =>
        SectionCustomerServiceDevices(edit, CustomerServiceDevicesHeader(isDisabled));

    private void AddShortBox(RenderTreeBuilder builder, int sequence, string label, bool edit, short min, short value, Action<short> set)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column gap-1");
        builder.OpenElement(2, "h4");
        builder.AddContent(3, label);
        builder.CloseElement();
        builder.OpenComponent<SfNumericTextBox<short>>(4);
        builder.AddAttribute(5, "Enabled", edit);
        builder.AddAttribute(6, "Width", "120px");
        builder.AddAttribute(7, "Min", min);
        builder.AddAttribute(8, "Value", value);
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<short>(this, v => { set(v); ChangeHasOccured(); }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void AddIntBox(RenderTreeBuilder builder, int sequence, string label, bool edit, int value, Action<int> set)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column gap-1");
        builder.OpenElement(2, "h4");
        builder.AddContent(3, label);
        builder.CloseElement();
        builder.OpenComponent<SfNumericTextBox<int>>(4);
        builder.AddAttribute(5, "Enabled", edit);
        builder.AddAttribute(6, "Width", "120px");
        builder.AddAttribute(7, "Min", 0);
        builder.AddAttribute(8, "Value", value);
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int>(this, v => { set(v); ChangeHasOccured(); }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }
}
