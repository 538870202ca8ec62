/*
 * Code-behind for an authorized, routed Blazor page that shows the chart of accounts in a
 * Syncfusion tree grid and lets the user add child accounts, edit, delete, search, filter, expand,
 * collapse, export and print. On start it loads currencies and account types from services, and
 * grid events drive everything after that. A command click or row selection stores the row in
 * RowDetails, which the dialog header and the Add Child save then read. Saves and deletes go
 * through the chart-of-accounts service, after which the grid is refreshed, and a toast reports
 * how a delete went.
 */
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.TreeGrid;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup;

[Authorize]
[Layout(typeof(AccountsLayout))]
[Route("/AccountChartV2")]

public partial class Accounts : ComponentBase
{
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Bound to the page's toast, which ActionBeginHandler shows with ToastContent after each
    /// delete attempt.
    /// </summary>
    public SfToast ToastObj;
    /// <summary>
    /// Reloaded from the service after a delete and when an edit or add dialog has opened.
    /// </summary>
    internal List<AccountChartDto> ChartOfAccounts { get; set; } = new List<AccountChartDto>();

    private DialogSettings DialogParams = new DialogSettings { MinHeight = "400px", Width = "450px" };
    /// <summary>
    /// Set to false only when the initial load throws.
    /// </summary>
    public bool SpinnerVisible { get; set; } = true;

    public string ToastPosition = "Right";
    public string ToastContent = string.Empty;
    public List<string> GridToolBar = new List<string>()
                                     { "PdfExport",
                                       "ExcelExport"
                                     }
                ;

    public string[] SearchColumns = { "CodeAndName" };
    /// <summary>
    /// False only while an Add Child command is starting a new record; any other command sets it
    /// back to true.
    /// </summary>
    private bool IsHidden { get; set; } = true;

    public IEnumerable<Currencies> Currencies { get; set; }
    public IEnumerable<AccountTypesView> AccountTypesViewModel { get; set; }
    private bool isChecked { get; set; }
    /// <summary>
    /// Combo box reference whose CSS class IsGroupChanged switches to hide or show it.
    /// </summary>
    private SfComboBox<int?, AccountTypesView> AccountType;
    public bool ExpandCollapseRow;
    public string AccountStatus { get; set; } = "Active";
    /// <summary>
    /// "+" means the next toggle click expands all rows; "-" means it collapses them.
    /// </summary>
    public string ToggleButtonContent { get; set; } = "+";

    [Inject]
    internal Services.AccountingServices.Contracts.IChartOfAccountsService ChartOfAccountsService { get; set; }

    [Inject]
    public Services.AccountingServices.Contracts.IAccountTypesService AccountTypesService { get; set; }

    [Inject]
    public Services.AccountingServices.Contracts.ICurrencyService CurrencyService { get; set; }

    public string SaveButtonText { get; set; }
    public string ErrorMessage { get; set; }
    internal SfTreeGrid<AccountChartDto> AccountChartGrid { get; set; }
    public bool IsGrouped { get; set; } = true;
    public int[] currentdata = new int[] { };
    private List<int> list = new List<int>();

    public async Task Cancel()
    {
        await AccountChartGrid.CloseEditAsync();
    }

    public async Task Save()
    {
        await AccountChartGrid.EndEditAsync();
    }

    /// <summary>
    /// Determine Save button text
    /// and the text of the header for the Dialog
    /// </summary>
    public string GetHeaderText(AccountChartDto accountChartDto)
    {
        // RowDetails must already hold the clicked or selected row, set by CommandClicked or
        // RowSelectingHandler, since it supplies the title.
        string title = RowDetails.AccountName;

        // An Id of 0 marks a record the grid has not saved yet, so the header reads "Add Account
        // from Cash" for a parent named Cash, and the button reads Add.
        if (accountChartDto.Id is 0)
        {
            SaveButtonText = "Add";
            return "Add Account from " + title;
        }
        else
        {
            SaveButtonText = "Update";
            return "Edit " + title + " Details";
        }
    }

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Both loads share one try, so if the currency load fails the account types are never
            // requested.
            Currencies = await CurrencyService.GetCurrencies(
                );
            AccountTypesViewModel = (await AccountTypesService.GetAccountTypes()).ToList();
        }
        catch (Exception e)
        {
            SpinnerVisible = false;
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Picking an item filters the CodeAndName column for that account name and expands every row,
    /// so matches under collapsed parents become visible; clearing the pick removes all filtering.
    /// </summary>
    internal async void OnInput(ChangeEventArgs<string, AccountChartDto> args)
    {
        if (args.ItemData != null)
        {
            string Value = string.Empty;

            Value = args.ItemData.AccountName;

            Console.WriteLine("Acount Name " + args.ItemData.AccountName);

            await AccountChartGrid.FilterByColumnAsync("CodeAndName", "contains", Value);
            await AccountChartGrid.ExpandAllAsync();
        }
        else
        {
            await AccountChartGrid.ClearFilteringAsync();
        }
    }

    internal async void OnSearch(InputEventArgs args)
    {
        AccountChartGrid.PreventRender(true);
        // A search runs only from three characters on, so "ca" clears the search while "cas"
        // searches.
        if (args.Value.ToString().Length > 2)
        {
            await AccountChartGrid.SearchAsync(args.Value.ToString());
            await AccountChartGrid.ExpandAllAsync();
        }
        else
        {
            await AccountChartGrid.SearchAsync(string.Empty);
        }
    }

    internal void OnRowDataBound(RowDataBoundEventArgs<AccountChartDto> args)
    {
        // Styles rows by level: a row with no parent gets main-Ledger, a group under a parent gets
        // sub-ledger, and every other row gets e-leaves.
        args.PreventRender = true;
        if (args.Data.ParentId == null)
        {
            args.Row.AddClass(new string[] { "main-Ledger" });
            return;
        }
        else
        {
            if (args.Data.IsGroup)
            {
                args.Row.AddClass(new string[] { "sub-ledger" });
                return;
            }

            args.Row.AddClass(new string[] { "e-leaves" });
        }
    }

    public AccountChartDto RowDetails { get; set; }

    private async Task CommandClicked(CommandClickEventArgs<AccountChartDto> args)
    {
        // Kept so GetHeaderText and the Add Child save know which account the command came from.
        RowDetails = args.RowData;

        if (args.CommandColumn.Title == "Ledger")
        {
           
            NavigationManager.NavigateTo($"Ledger/{args.RowData.Id}", false, false);


        }
        // This check is separate from the Ledger one, so a Ledger click also reaches the else
        // branch and sets IsHidden to true.
        if (args.CommandColumn.Title == "Add Child")
        {
            IsHidden = false;

            // Opens a blank record; saving it arrives in ActionBeginHandler with Action "Add",
            // where RowDetails supplies the parent.
            await AccountChartGrid.AddRecordAsync();
        }
        else
        {
            IsHidden = true;
        }
    }

    public async void ActionBeginHandler(ActionEventArgs<AccountChartDto> args)
    {
        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
        {
            if (args.Action == "Add")
            {
                // The new account is attached under the row whose Add Child command was clicked
                // and inherits its root account. The grid's own insert is cancelled, as the
                // service stores it.
                args.Cancel = true;
                args.Data.ParentId = RowDetails.Id;
                args.Data.ParentCode = RowDetails.AccountCode;
                args.Data.RootAccountId = RowDetails.RootAccountId;
                await ChartOfAccountsService.AddAccount(args.Data);
                await AccountChartGrid.CloseEditAsync();
                await AccountChartGrid.RefreshAsync();
            }
            else
            {
                 // Edits are not cancelled, so the grid keeps its own copy of the change as well
                 // as passing it to the service.
                 await ChartOfAccountsService.UpdateAccount(args.Data);
            }

        }

        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
        {
            // Any nonzero balance, positive or negative, blocks the delete; only a balance of
            // exactly 0 lets it through.
            if(args.Data.Balance != 0)
            {
                args.Cancel = true;
                ToastContent = "Cannot delete this account because it is associated with a transaction";
            }
            else
            {
                await ChartOfAccountsService.DeleteAccount(args.Data.Id);
                ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
               
                ToastContent = $"Account {args.Data.AccountName} Deleted Successfully!!";
                
                args.PreventRender = true;
                await AccountChartGrid.RefreshAsync();
               
            }

            // Runs for both the blocked and the successful delete, showing whichever message was
            // set above.
            await ToastObj.ShowAsync();
        }

    }

    public async void ActionCompleteHandler(ActionEventArgs<AccountChartDto> args)
    {
        // Once the edit or add dialog has opened, the list is reloaded from the service and the
        // grid refreshed; the edit path also suppresses the grid's own render.
        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.BeginEdit))
        {
            Console.WriteLine("args:" + args.Action);
            if (args.Action == "Add")
            {
                ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
                await AccountChartGrid.RefreshAsync();
            }
            else
            {
                ChartOfAccounts = (await ChartOfAccountsService.GetChartOfAccounts()).ToList();
                args.PreventRender = true;
                await AccountChartGrid.RefreshAsync();
            }

        }

        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Collapse))
        {
            ToggleButtonContent = "+";
            // A null RowData means the whole grid was collapsed rather than one row, so every row
            // is collapsed; a single row only changes the button text.
            if (args.RowData == null)
            {
                await AccountChartGrid.CollapseAllAsync();
            }
        }

        if (args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Expand))
        {
            Console.WriteLine("args:" + args.RowData?.ToString());
            ToggleButtonContent = "-";
            // As with collapse, a null RowData means expand everything; a single expanded row only
            // changes the button text.
            if (args.RowData == null)
            {
                await AccountChartGrid.ExpandAllAsync();
            }
        }
    }

    /// <summary>
    /// The Active checkbox is not two-way bound, so this writes the value into the account open
    /// in the dialog and relabels it Active or Blocked.
    /// </summary>
    public void ValueChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args, AccountChartDto account)
    {
        // The checkbox value is cast straight to bool, so a non-boolean value throws
        // InvalidCastException.
        isChecked = (bool)args.Value;
        if (isChecked)
        {
            AccountStatus = "Active";
        }
        else
        {
            AccountStatus = "Blocked";
        }
        account.IsActive = isChecked;
    }

    internal async Task PDFExport()
    {
        PdfExportProperties ExportProperties = new PdfExportProperties
        {
            FileName = "Chart of Accounts.pdf"
        };

        // Exports the tree grid's rows to a PDF named "Chart of Accounts.pdf".
        await AccountChartGrid.ExportToPdfAsync(ExportProperties);
    }

    internal async Task ExcelExport()
    {
        ExcelExportProperties ExportProperties = new ExcelExportProperties
        {
            FileName = "Chart of Accounts.xlsx"
        };
        await AccountChartGrid.ExcelExport(ExportProperties);
    }

    public async void ToggleButtonClick()
    {
        // Any text other than "+" counts as expanded, so the click collapses all rows.
        switch (ToggleButtonContent)
        {
            case "+":
                ToggleButtonContent = "-";
                await AccountChartGrid.ExpandAllAsync();
                break;

            default:
                ToggleButtonContent = "+";
                await AccountChartGrid.CollapseAllAsync();
                break;
        }
    }

    internal void IsGroupChanged(Microsoft.AspNetCore.Components.ChangeEventArgs args)
    {
        bool IsChecked = (bool)args.Value;
        Console.WriteLine("Checked:" + args.Value?.ToString());
        // A checked group box hides the account type combo through the e-custom-hide class;
        // unchecking clears the class so the combo shows again.
        if (IsChecked)
        {
            AccountType.CssClass = "e-custom-hide";
        }
        else
        {
            AccountType.CssClass = "";
        }
    }

    internal async Task RowSelectingHandler(RowSelectingEventArgs<AccountChartDto> args)
    {
        // RowDetails is set even for leaf rows whose selection is cancelled below.
        RowDetails = args.Data;

        // Clicking a group toggles it by its Expanded flag, so a collapsed group opens and an open
        // one closes.
        if (args.Data.IsGroup)
        {
            if (!args.Data.Expanded)
            {
                await AccountChartGrid.ExpandRowAsync(args.Data);
            }
            else
            {
                await AccountChartGrid.CollapseRowAsync(args.Data);
            }
        }
        else
        {
            // Leaf rows cannot be selected; only group rows stay selected.
            args.Cancel = true;
        }
    }

    /// <summary>
    /// Keeps the row's Expanded flag in step with the grid, so RowSelectingHandler picks the right
    /// toggle direction.
    /// </summary>
    public void ExpandingHandler(RowExpandedEventArgs<AccountChartDto> args)
    {
        if (args.Data != null)
        {
            args.Data.Expanded = true;
        }
    }

    /// <summary>
    /// Clears the Expanded flag when the grid collapses a row, matching ExpandingHandler.
    /// </summary>
    public void CollapsingHandler(RowCollapsedEventArgs<AccountChartDto> args)
    {
        if (args.Data != null)
        {
            args.Data.Expanded = false;
        }
    }

    public void Print()
    {
        AccountChartGrid.Print();
    }

    /// <summary>
    /// Describes one toolbar item: its icon class, label, tooltip and identifier.
    /// </summary>
    public class ToolbarData
    {
        public string PrefixIcon { get; set; }
        public string Text { get; set; }
        public string TooltipText { get; set; }
        public string Id { get; set; }
    }
}
