/*
 * Renders a filterable Syncfusion combo box that pages attendance records from the server through
 * a custom data adaptor, showing AttendanceCode as text and storing Id as the value. The parent
 * two-way binds AttendanceId. When the user picks a value, valueChanged stores it, reports it on
 * AttendanceIdChanged, then searches the combo box's loaded items for the full record and raises
 * ChosenAttendance with it. That search goes through the ComboBox reference captured during
 * render, so valueChanged relies on the component having rendered at least once.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    /// <summary>
    /// Search box over the attendance records (by code), bound to an attendance id; the chosen
    /// record also goes to ChosenAttendance.
    /// </summary>
    public class SearchAttendance : ComponentBase
    {
        [Parameter] public int? AttendanceId { get; set; }
        [Parameter] public EventCallback<int?> AttendanceIdChanged { get; set; }
        [Parameter] public EventCallback<AttendanceHeaderView> ChosenAttendance { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        public SfComboBox<int?, AttendanceHeaderView> ComboBox { get; set; }

        /// <summary>
        /// Every request asks for at most 20 records plus the total count, so each fetch brings 20
        /// rows while the count tells the combo box how many exist.
        /// </summary>
        public Query Query { get; set; } = new Query().Take(20).RequiresCount();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfComboBox<int?, AttendanceHeaderView>>(0);
            builder.AddAttribute(1, "Placeholder", _languageHelper.IsRTL ? "البحث عن سجل الحضور" : "Search Attendance Records");
            builder.AddAttribute(2, "AllowFiltering", true);
            builder.AddAttribute(3, "Value", AttendanceId);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
            builder.AddAttribute(5, "Query", Query);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDataManager>(7);
                // With a custom adaptor the records are not held locally: the adaptor below reads
                // them from the "api/Attendance/Paged" endpoint, applying the Query and the typed
                // filter.
                content.AddAttribute(8, "Adaptor", Adaptors.CustomAdaptor);
                content.AddAttribute(9, "ChildContent", (RenderFragment)(adaptor =>
                {
                    adaptor.OpenComponent<CustomAdaptor<AttendanceHeaderView>>(10);
                    adaptor.AddAttribute(11, "Url", "api/Attendance/Paged");
                    adaptor.CloseComponent();
                }));
                content.CloseComponent();
                content.OpenComponent<ComboBoxFieldSettings>(12);
                // Text and Value name properties of AttendanceHeaderView, so renaming
                // AttendanceCode or Id there breaks the display or the binding without a compile
                // error.
                content.AddAttribute(13, "Text", "AttendanceCode");
                content.AddAttribute(14, "Value", "Id");
                content.CloseComponent();
            }));
            // Stores the rendered combo box so valueChanged can ask it for the items it has
            // loaded.
            builder.AddComponentReferenceCapture(15, value => ComboBox = (SfComboBox<int?, AttendanceHeaderView>)value);
            builder.CloseComponent();
        }

        public async Task valueChanged(int? value)
        {
            AttendanceId = value;
            await AttendanceIdChanged.InvokeAsync(value);
            // Only items the combo box currently holds are searched; a null value or an id not
            // among them raises nothing after AttendanceIdChanged, so ChosenAttendance can stay
            // silent for a valid pick.
            var chosen = (await ComboBox.GetItemsAsync())?.FirstOrDefault(a => a.Id == value);
            if (chosen != null)
            {
                await ChosenAttendance.InvokeAsync(chosen);
            }
        }
    }
}
