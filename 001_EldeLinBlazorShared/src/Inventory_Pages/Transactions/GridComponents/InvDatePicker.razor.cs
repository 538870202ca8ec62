/*
 * Wraps a Syncfusion date picker so that a date can only be chosen in an open accounting month.
 * Each pick goes through ValueChangeHandler, which asks the financial years service whether the
 * month is closed. Open months update Value and raise ValueChanged for two-way binding. Closed
 * months show a localized warning toast and force the picker to be rebuilt from the unchanged
 * Value. The display format comes from the active company's date format.
 */
using System;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Calendars;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents
{
    public class InvDatePicker<TValue> : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDatePicker<TValue>>(0);
            // A new key after a refused date makes the picker start again from Value.
            builder.SetKey(refusedCount);
            builder.AddAttribute(1, "Enabled", Enabled);
            builder.AddAttribute(2, "Value", Value);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<TValue>(this, ValueChangeHandler));
            builder.AddAttribute(4, "Max", Max);
            builder.AddAttribute(5, "Format", GetFormat());
            builder.CloseComponent();
        }

        [Inject]
        private SharedAuthService SharedAuthService { get; set; } = null!;

        private int refusedCount;

        [Parameter]
        public bool Enabled { get; set; }

        [Parameter]
        public TValue Value { get; set; } = default!;

        [Parameter]
        public EventCallback<TValue> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<TValue> ChangedValue { get; set; }

        [Parameter]
        public DateTime Max { get; set; } = new DateTime(2099, 12, 31);

        /// <summary>
        /// Falls back to an empty format when the active company has no DateFormat.
        /// </summary>
        public string GetFormat()
        {
            return SharedAuthService.ActiveCompany.DateFormat ?? "";
        }

        [Inject]
        public IFinancialYearsService financialYearsService { get; set; } = null!;

        [Inject]
        public IToastService toastService { get; set; } = null!;

        [Inject]
        public LanguageHelper languageHelper { get; set; } = null!;

        /// <summary>
        /// Picks the right-to-left text when the interface is RTL, and the English text otherwise.
        /// </summary>
        public string Warning => languageHelper.IsRTL ? "الشهر المختار مغلق" : "The selected month is closed";

        public async Task ValueChangeHandler(TValue dateTime)
        {
            // If dateTime cannot be converted, the FormatException is swallowed and selecedDate
            // stays at default(DateTime), so the closed-month check still runs on that default
            // date.
            DateTime selecedDate = new();
            try
            {
                selecedDate = Convert.ToDateTime(dateTime);
            }
            catch (FormatException)
            {
            }

            var monthStatus = await financialYearsService.CheckAccountingMonth(selecedDate);

            if (monthStatus.IsClosed)
            {
                // A refused date is not stored; the picker is drawn again with the existing
                // value, and ValueChanged is not raised, so the parent keeps its previous value.
                refusedCount++;
                StateHasChanged();
                toastService.ShowWarning(Warning);
            }
            else
            {
                // Value is stored here as well as sent to the parent, so this component's next
                // render passes the accepted date to the picker.
                Value = dateTime;
                ValueChanged.InvokeAsync(Value);
            }
        }
    }
}
