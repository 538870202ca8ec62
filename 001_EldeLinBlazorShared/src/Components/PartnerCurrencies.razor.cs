/*
 * Renders a Syncfusion drop-down of currencies for a partner, fetched from the helper API, and
 * reports the chosen Currencies item through CurrencySelected. The list is loaded on the first
 * parameter pass, and again only when the partner id changes. After each load, the current
 * CurrencyId is kept if the list has it. Otherwise the first currency is chosen and announced, so
 * the parent learns of the replacement.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Notifications;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System;
using System.Linq;

namespace EldeLin.Blazor.Shared.Components;

public class PartnerCurrencies : ComponentBase
{
    [Inject] private HttpClientHelper httpClient { get; set; }

    [Parameter] public int? PartnerId { get; set; }
    [Parameter] public byte CurrencyId { get; set; }
    [Parameter] public EventCallback<Currencies> CurrencySelected { get; set; }

    [Parameter] public bool IsEditing { get; set; } = true;
    [Parameter] public EventCallback<bool> IsEditingChanged { get; set; }

    public List<Currencies> currencies { get; set; } = new();

    /// <summary>
    /// Holds the partner id after 0 is turned into null, so 0 and null count as the same partner
    /// and switching between them causes no reload.
    /// </summary>
    public int? prevPartner { get; set; }

    public bool firstRender { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDropDownList<byte, Currencies>>(0);
        builder.AddAttribute(1, "ID", "CurrencyId");
        builder.AddAttribute(2, "Enabled", IsEditing);
        builder.AddAttribute(3, "DataSource", currencies);
        builder.AddAttribute(4, "Value", CurrencyId);
        // The drop-down's own ValueChanged only updates CurrencyId here; the parent hears of user
        // choices through the ValueChange event below.
        builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<byte>(this, selected => CurrencyId = selected));
        builder.AddAttribute(6, "ValueExpression", (Expression<Func<byte>>)(() => CurrencyId));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListEvents<byte, Currencies>>(8);
            content.AddAttribute(9, "ValueChange",
                EventCallback.Factory.Create<ChangeEventArgs<byte, Currencies>>(this, CurrencyChangedExt));
            content.CloseComponent();

            content.OpenComponent<DropDownListFieldSettings>(11);
            content.AddAttribute(12, "Text", "CurrencyName");
            content.AddAttribute(13, "Value", "Id");
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnParametersSetAsync()
    {
        try
        {
            // 0 is treated as no partner. A null id interpolates as an empty string, so the
            // request then carries an empty PartnerId.
            PartnerId = PartnerId == 0 ? null : PartnerId;

            if (!firstRender && prevPartner == PartnerId)
            {
                return;
            }
            firstRender = false;
            prevPartner = PartnerId;

            currencies = await httpClient.Get<List<Currencies>>
                ($"api/Helper/Currencies?PartnerId={PartnerId}", true);
            if (currencies.Any(c => c.Id == CurrencyId))
            {
                return;
            }
            if (currencies.Count == 0)
            {
                return;
            }

            // Example: the partner changes while CurrencyId is 2 and the new list holds ids 4 and
            // 6, so CurrencyId becomes 4 and CurrencySelected receives the item with id 4.
            CurrencyId = currencies
                .First().Id;
            await CurrencySelected.InvokeAsync(currencies
                .First());
        }
        catch (Exception)
        {
        }
    }

    public async Task CurrencyChangedExt(ChangeEventArgs<byte, Currencies> args)
    {
        // A value with no matching entry in currencies raises nothing; otherwise the matching item
        // is passed on.
        if (currencies.FirstOrDefault(c => c.Id == args.Value) == null)
        {
            return;
        }

        await CurrencySelected.InvokeAsync(currencies.First(c => c.Id == args.Value));
    }

    /// <summary>
    /// Passes on the item carried by a select event as it is, without looking it up in currencies.
    /// </summary>
    public async Task CurrencyChanged(SelectEventArgs<Currencies> args)
    {
        await CurrencySelected.InvokeAsync(args.ItemData);
    }
}
