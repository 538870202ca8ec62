/*
 * Wraps a bank-account combo box as a two-way bound AccountIdValue. On each selection it stores
 * the new id, notifies the parent through AccountIdValueChanged, then finds the matching item
 * among the combo box's items and raises AccountChosen with it.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.AccountingPages.Bank_BankAcc
{
    public partial class SearchBank
    {
        [Parameter]
        public byte CurrencyId { get; set; }
        [Parameter]
        public byte TypeId { get; set; }
        [Inject]
        public LanguageHelper LanguageHelper { get; set; } = null!;

        [Parameter]
        public short? AccountIdValue { get; set; }
        [Parameter]
        public EventCallback<short?> AccountIdValueChanged { get; set; }

        [Parameter]
        public EventCallback<BankAccountDTO> AccountChosen { get; set; }
        public SfComboBox<short?, BankAccountDTO>? ComboBox { get; set; }

        public async Task valueChanged(short? value)
        {
            AccountIdValue = value;
            await AccountIdValueChanged.InvokeAsync(AccountIdValue);
            // When no item has the id, for example after the box is cleared to null, AccountChosen
            // is not raised.
            var SelectedItem = (await ComboBox!.GetItemsAsync()).FirstOrDefault(S => S.Id == value);
            if (SelectedItem is not null)
                await AccountChosen.InvokeAsync(SelectedItem);
        }
        /// <summary>
        /// Asks the data source for only AccountName, at most 20 rows, plus a total count.
        /// </summary>
        public Query Query = new Query().Select(new List<string>() { "AccountName" }).Take(20).RequiresCount();

        public class BankAccountDTO
        {
            public short Id { get; set; }
            public string AccountNumber { get; set; }
            public byte CurrencyId { get; set; }
            public string? Iban { get; set; }
            public string BankName { get; set; } = string.Empty;
            public string CurrencyName { get; set; } = string.Empty;
            public string BankAccName { get; set; } = string.Empty;
            public short BankId { get; set; }
            public string? Acc
            {
                // Joins Iban and BankAccName with a space; a null Iban leaves a leading space.
                get { return Iban + " " + BankAccName; }
            }
        }
    }
}
