/*
 * Wraps a Syncfusion date picker and checks each picked date against the accounting calendar.
 * ValueChangeHandler asks the financial-years service whether the date's month is closed. A closed
 * month resets the value to the current time and shows an Arabic or English warning; otherwise the
 * picked date is kept. The display format comes from the active company.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Syncfusion.Blazor.Calendars;
using Blazored.Toast.Services;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Components.Utilities
{
    public class MdDatePicker : ComponentBase
    {
        [Inject] private SharedAuthService SharedAuthService { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Inject] public LanguageHelper languageHelper { get; set; }
        [Inject] public IFinancialYearsService financialYearsService { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public DateTime Max { get; set; } = new DateTime(2099, 12, 31);



        [Parameter]
        public DateTime Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }
                _value = value;
                // This runs inside the setter without being awaited, so a different value set by
                // the parent as a parameter is also echoed back through ValueChanged.
                ValueChanged.InvokeAsync(_value);
            }

        }
        private DateTime _value { get; set; }

        [Parameter]
        public EventCallback<DateTime> ValueChanged { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDatePicker<DateTime>>(0);
            builder.AddAttribute(1, "Value", Value);
            builder.AddAttribute(2, "Enabled", Enabled);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, ValueChangeHandler));
            builder.AddAttribute(4, "Max", Max);
            builder.AddAttribute(5, "ShowClearButton", false);
            builder.AddAttribute(6, "Format", GetFormat());
            builder.CloseComponent();
        }

        public string GetFormat()
        {
            // A company with no date format set yields an empty Format string.
            return SharedAuthService.ActiveCompany.DateFormat ?? "";
        }
        public string Warning
        {
            get
            {
                return languageHelper.IsRTL ? "الشهر المختار مغلق" : "The selected month is closed";
            }
        }

        public async Task ValueChangeHandler(DateTime dateTime)
        {
            var getAccountingMonth = await financialYearsService.CheckAccountingMonth(dateTime);

            if (getAccountingMonth.IsClosed)
            {
                // DateTime.Now carries the current time of day, not just the date.
                Value = DateTime.Now;
                toastService.ShowWarning(Warning);
            }
            else
            {
                Value = dateTime;
            }
        }

    }
}
