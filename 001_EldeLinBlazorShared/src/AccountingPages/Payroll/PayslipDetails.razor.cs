/*
 * Loads an attendance record by its code and turns each employee row into an editable payslip line
 * for a grid, then saves the batch as a payslip. When parameters are set, the header is loaded,
 * the parent is notified, the main currency's decimal places are read, and a deduction and net
 * salary are worked out per row into AttdenDetailDataSource. Grid edits are copied back onto
 * AttendanceView's rows by employee id, and a manual recalculation subtracts deduction, loan and
 * advance. AddPayslip reads AttdenDetailDataSource to build the header it posts, then navigates to
 * the new record.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Grids;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.Accounting.Payroll;
using Syncfusion.Blazor.Inputs;
using static EldeLin.Blazor.Shared.helper.DictionaryExtension;

namespace EldeLin.Blazor.Shared.AccountingPages.Payroll
{
    public partial class PayslipDetails
    {
        [Inject]
        private IToastService ToastService { get; set; }

        [Parameter]
        public string AttendanceCode { get; set; }

        [Inject]
        private LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Defaults to a new instance so the catch blocks can call ProcessError even when no
        /// cascading value is supplied.
        /// </summary>
        [CascadingParameter]
        public Error Error { get; set; } = new();

        [Inject]
        public AttendanceHeaderView _attendanceHeaderView { get; set; }

        [Inject]
        public NavigationManager navManager { get; set; }

        [Inject]
        public PayslipHeaderView _payslipHeaderView { get; set; }
        [Parameter]
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();


        public PayslipHeaderView headerView { get; set; } = new PayslipHeaderView();
        public AttendanceHeaderView AttendanceView { get; set; }
        public List<PayslipView> payslipDetails { get; set; } = new List<PayslipView>();
        public SfGrid<AttendanceDtailsView> AttenadanceGrid { get; set; }

        [Inject]
        public SharedAuthService SharedAuthService { get; set; }
        [Inject]

        public ICurrencyService CurrencyService { get; set; }
        /// <summary>
        /// Used as the decimal count when rounding deductions; stays 2 until the main currency's
        /// DecimalPlaces replaces it.
        /// </summary>
        public byte RoundingNumber { get; set; } = 2;


        /// <summary>
        /// Holds only the rounded deduction of the most recently calculated employee, since
        /// CalculateDeduction overwrites it for each row.
        /// </summary>
        public decimal? SalaryDeduction { get; set; }
        public decimal? Loan { get; set; }
        public decimal? NetSalary { get; set; }


        public SfNumericTextBox<decimal?> SDeductionRef { get; set; }
        public SfNumericTextBox<decimal?> NetSalaryRef { get; set; }
        public SfNumericTextBox<decimal> LoanRef { get; set; }
        public SfNumericTextBox<decimal> AdvancedSalRef { get; set; }
        [Parameter]
        public EventCallback<AttendanceHeaderView> OnHeaderRetrive { get; set; }

        public List<AttendanceDtailsView> AttdenDetailDataSource { get; set; } = new List<AttendanceDtailsView>();




        protected override async Task OnParametersSetAsync()
        {
            try
            {
                AttendanceView = await _attendanceHeaderView.RetrieveAttendance(AttendanceCode);
                // The parent gets the header before the currency lookup, so it still receives it
                // if that lookup throws.
                await OnHeaderRetrive.InvokeAsync(AttendanceView);          
                // A company without a main currency falls back to id 0 for the lookup.
                byte maincurrencyId = this.SharedAuthService.ActiveCompany.MainCurrencyId ?? 0;

                Currencies cuurency = await this.CurrencyService.GetCurrency(maincurrencyId);
                RoundingNumber = cuurency.DecimalPlaces;

                // Deductions are computed after RoundingNumber is set from the currency above.
                AttdenDetailDataSource = GetDataSourceWDeduction(AttendanceView);

            }
            catch (Exception exc)
            {

                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }

        public async Task OnComplete(ActionEventArgs<AttendanceDtailsView> args)
        {

            if (args.RequestType == Syncfusion.Blazor.Grids.Action.BeginEdit)
            {
                // This local is a reference to AttendanceView, so the assignment below replaces
                // AttendanceView.AttendanceDetails itself.
                var headerView = AttendanceView;//Bind "AttendanceView" at the begining
                var data = await AttenadanceGrid.GetCurrentViewRecordsAsync();//Get updated values

                headerView.AttendanceDetails = data;//Save values if any change in the Net_salary

            }


        }


        public async Task BatchSaveHandler(BeforeBatchSaveArgs<AttendanceDtailsView> args)
        {
            //Get updated values
            var data = await this.AttenadanceGrid.GetBatchChangesAsync();          
            foreach (AttendanceDtailsView record in args.BatchChanges.ChangedRecords)
            {
                // Rows are matched by EmployeeId, taking the first match; the three payslip values
                // are copied onto that row.
                AttendanceDtailsView result = AttendanceView.AttendanceDetails.Where(data => data.EmployeeId == record.EmployeeId).FirstOrDefault();

                result.PayslipsView.NetSalary = record.PayslipsView.NetSalary;
                result.PayslipsView.AdvancedSalary = record.PayslipsView.AdvancedSalary;
                result.PayslipsView.Loan = record.PayslipsView.Loan;
                
            }
          
            
        }


        public decimal? CalculateNetsalaryForAttendance(AttendanceDtailsView Nsalary)
        {


            // A null row yields 0 instead of a net salary.
            if (Nsalary != null)
            {
                // A null deduction is treated as zero, so the net is the full salary.
                if (Nsalary.PayslipsView.SalaryDeduction.GetValueOrDefault() != 0)
                {

                    // With a deduction of 50 on a salary of 3000, NetSalary becomes 2950 and is
                    // both stored on the row and returned.
                    Nsalary.PayslipsView.NetSalary = Convert.ToDecimal(Nsalary.Salary) - Nsalary.PayslipsView.SalaryDeduction;

                    return Nsalary.PayslipsView.NetSalary;
                }
                else
                {
                    Nsalary.PayslipsView.NetSalary = Nsalary.Salary;
                    return Nsalary.PayslipsView.NetSalary;

                }
            }


            return 0;


        }

        /// <summary>
        /// Net is Salary minus deduction, loan and advance in turn, e.g. 3000 − 50 − 200 − 100 =
        /// 2650. These are lifted nullable operations, so a null in any of the four leaves
        /// NetSalary null.
        /// </summary>
        public void CalculateNetSalManual(AttendanceDtailsView Nsalary)
        {

            try
            {

                Nsalary.PayslipsView.NetSalary = Nsalary.Salary - Nsalary.PayslipsView.SalaryDeduction;
                Nsalary.PayslipsView.NetSalary = Nsalary.PayslipsView.NetSalary - Nsalary.PayslipsView.Loan;
                Nsalary.PayslipsView.NetSalary = Nsalary.PayslipsView.NetSalary - Nsalary.PayslipsView.AdvancedSalary;
                // Passing false lets the grid render again so the new net salary is shown.
                this.AttenadanceGrid.PreventRender(false);




            }
            catch (Exception)
            {

                throw;
            }

        }


        public PayslipView CalculateDeduction(AttendanceDtailsView info)
        {

            try
            {
                if (info != null)
                {
                    PayslipView pSlip = new PayslipView();

                    // Salary is divided by 30, then by DayWorkHours, and multiplied by
                    // AbsentByHours. With Salary 3000, DayWorkHours 8 and 4 absent hours: 3000/30
                    // = 100, 100/8 = 12.5, 12.5 × 4 = 50. A null in any input makes the deduction
                    // null, which rounds to 0 below; a DayWorkHours of zero makes the division
                    // throw, and the catch rethrows it.
                    decimal? OneHourSalary = info.Salary / 30;
                    decimal? salaryPerHour = info.DayWorkHours;


                    decimal? dedPerHour = OneHourSalary / salaryPerHour;
                    decimal? absentPerHour = info.AbsentByHours;

                    info.PayslipsView.SalaryDeduction = absentPerHour * dedPerHour;
                    // Only this rounded copy goes into pSlip; the unrounded value stays on
                    // info.PayslipsView, and the net salary below is computed from that unrounded
                    // value.
                    SalaryDeduction = Math.Round(info.PayslipsView.SalaryDeduction.GetValueOrDefault(), RoundingNumber, MidpointRounding.AwayFromZero);
                    Console.WriteLine("deduction for " + info.EmployeeName + " = " + SalaryDeduction);

                    var netSalary = CalculateNetsalaryForAttendance(info);
                    pSlip.SalaryDeduction = SalaryDeduction;
                    pSlip.NetSalary = netSalary;

                    return pSlip;
                }

                return new PayslipView();
            }
            catch (Exception)
            {

                throw;
            }
        }

        public List<AttendanceDtailsView> GetDataSourceWDeduction(AttendanceHeaderView attendanceHeaderView)
        {
            // Clearing first means a repeated parameter set rebuilds the list instead of appending
            // duplicate rows.
            this.AttdenDetailDataSource.Clear();
            foreach (var attendanceDetail in attendanceHeaderView.AttendanceDetails)
            {
                PayslipView pSlip = new PayslipView();

                pSlip = CalculateDeduction(attendanceDetail);

                // Writes the rounded deduction back onto the row, replacing the unrounded value
                // CalculateDeduction left there, while the net salary stays the one computed from
                // the unrounded deduction.
                attendanceDetail.PayslipsView.SalaryDeduction = pSlip.SalaryDeduction;
                attendanceDetail.PayslipsView.NetSalary = pSlip.NetSalary;
                this.AttdenDetailDataSource.Add(attendanceDetail);
            }


            return AttdenDetailDataSource;
        }



        /// <summary>
        /// StatusId is passed through unchanged into the header that is posted.
        /// </summary>
        public async Task AddPayslip(byte? StatusId)
        {
            try
            {
                // Cleared so that calling this twice does not send the earlier rows again.
                this.payslipDetails.Clear();

                foreach (AttendanceDtailsView employee in AttdenDetailDataSource)
                {
                    PayslipView payslipView = new PayslipView()
                    {
                        AttendanceDetailId = employee.Id,
                        PayableAccountId = employee.PayablesAccountId,
                        SalaryDeduction = employee.PayslipsView.SalaryDeduction,
                        Loan = employee.PayslipsView.Loan,
                        AdvancedSalary = employee.PayslipsView.AdvancedSalary,
                        NetSalary = employee.PayslipsView.NetSalary,


                    };


                    this.payslipDetails.Add(payslipView); // Add the list of employee since PayslipDetails isnt assigned
                }


                PayslipHeaderView header = new PayslipHeaderView
                {
                    AttendanceHeaderId = AttendanceView.Id,
                    AttendanceCode = AttendanceCode,
                    StatusId = StatusId,
                    PayslipBatchDetails = this.payslipDetails //Bind the data to the header
                };

                var res = await _payslipHeaderView.AddPayslip(header);
                // The saved header is fetched again by the id AddPayslip returned, and that
                // fetched id forms the navigation route.
                var result = await _payslipHeaderView.Get(res.Id);

                navManager.NavigateTo($"PayslipRecords/{result.Id}", replace: false, forceLoad: false);
                // The success text is looked up by its English key in PDictionary.
                ToastService.ShowSuccess(PDictionary.GetValueOrDefault("Data was Created successfully"));

            }
            catch (Exception exc)
            {

                await Error.ProcessError(exc, _languageHelper.IsRTL);
            }
        }
    }
}
