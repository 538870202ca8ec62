/*
 * Shows one user's shift on an authorized point-of-sale page routed by shift, user and shift-user
 * ids. Initialization loads the localized text dictionary, the shift record, payment types and
 * currency format, then sets IsRender. The session and bill grids read from URLs built from the
 * route ids. GetA4Invoice checks a barcode, fetches the invoice as base64 and opens the dialog,
 * showing a progress box meanwhile.
 */
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.PointofSales;

[Authorize]
[Layout(typeof(PointofSalesLayout))]
[Route("/Pos/Shifts/{ShiftId:int}/{UserId:int}/{ShiftUserId:int}")]
public partial class UserShift : ComponentBase
{
    /// <summary>
    /// GetA4Invoice calls ShowAsync on this reference, so it must be bound before an invoice is
    /// requested.
    /// </summary>
    private SfDialog Dialog;

    [Parameter]
    public int ShiftId { get; set; }

    [Parameter]
    public int UserId { get; set; }
    
    [Parameter]
    public int ShiftUserId { get; set; }
    
    [Inject]
    public PosProfileService posProfileService { get; set; }

    [Inject] public PosShiftService PosShiftService { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public LanguageHelper _languageHelper { get; set; }
    [Inject] public PosInvoiceLookupService posInvoiceLookupService { get; set; }



    public SfGrid<ShiftBillView> grid { get; set; }
    public SfGrid<PosUserSessionView> SessionGrid { get; set; }
    /// <summary>
    /// Rebuilt on every read from the route parameters, so new parameters change the grid's data
    /// source.
    /// </summary>
    public string SessionsUrl => $"api/Shifts/Session/{UserId}/{ShiftId}/{ShiftUserId}";
    public string BillsUrl => $"api/Shifts/Bills/{UserId}/{ShiftId}/{ShiftUserId}";
    public List<PaymentType> paymentTypes { get; set; } = new List<PaymentType>();
    public List<int> SessionID { get; set; } = new List<int>();
    public Dictionary<string, string> langDictionary { get; set; } = new Dictionary<string, string>();
    public ShiftUserView shiftUser { get; set; } = new ShiftUserView();
    public CompanyCurrencyView CurrencyFormat { get; set; } = new CompanyCurrencyView();
    /// <summary>
    /// Set only after every load in OnInitializedAsync finishes; nothing here resets it.
    /// </summary>
    public bool IsRender { get; set; }
    public string InvoiceBase64 { get; set; } = string.Empty;
    public string DialogContent { get; set; } = string.Empty;
    public bool ShowProgressBox { get; set; }
    
    protected override async Task OnInitializedAsync()
    {
        langDictionary = await dictionaryService.GetDictionary(243);
        // Started without await so it runs while payment types load; it is awaited two lines
        // below.
        var shift = PosShiftService.GetUserShift(UserId, ShiftId, ShiftUserId);
        paymentTypes = (await posProfileService.GetPaymentType()).ToList();
        shiftUser = await shift;
        
        CurrencyFormat = await PosShiftService.GetCurrencyFormat();
        IsRender = true;
    }

    /// <summary>
    /// Gives each id a 1-based number in order of first appearance; for example ids 57, 12, 57
    /// yield 1, 2, 1.
    /// </summary>
    public int AddOrUpdateSessionID(int id)
    {
        var index = SessionID.IndexOf(id);
        if (index == -1)
        {
            SessionID.Add(id);
            index = SessionID.Count - 1;
        }

        return index + 1;
    }

    public async Task GetA4Invoice(string Barcode)
    {
        try
        {
            ShowProgressBox = true;
            DialogContent = DictionaryExtension.GetValueOrDefault(langDictionary, "Loading Invoice.. Just a moment");
            // If this check throws, the invoice is not fetched and the catch below only hides the
            // progress box.
            await posInvoiceLookupService.CheckBarcode(Barcode).ConfigureAwait(true);
            DialogContent = DictionaryExtension.GetValueOrDefault(langDictionary, "Loading Invoice.. Please wait!");
            var base64 = await posInvoiceLookupService.GetInvoice(Barcode).ConfigureAwait(true);
            InvoiceBase64 = base64;
            ShowProgressBox = false;
            // Opened only after InvoiceBase64 is set, so the dialog shows the newly fetched
            // invoice.
            await Dialog.ShowAsync();
        }
        catch (Exception)
        {
            // No dialog opens, and InvoiceBase64 keeps its earlier value if the fetch did not
            // complete.
            ShowProgressBox = false;
        }
    }
}
