/*
 * Backs the page for creating or editing one tax declaration, using the new route or the route
 * with an integer Id. Initialization loads the user's company and the screen's text dictionary,
 * and each parameter change loads the header for an existing Id or opens edit mode for a new one.
 * Clone and Discard keep a snapshot so an edit can be cancelled. Save updates or creates the
 * declaration. GenerateDetails fills the details for the chosen dates and refreshes both grids.
 */
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Primitives;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.AccountingPages.TaxDeclaration
{
    [Layout(typeof(AccountsLayout))]
    [Route("/TaxDeclarations/new")]
    [Route("/TaxDeclarations/{Id:int}")]
    public partial class TaxDeclaration : ComponentBase
    {
        [Inject] public NavigationManager navigationManager { get; set; }

        [Inject] public TaxDeclarationService TaxDeclarationService { get; set; }

        [Inject] public IDictionaryService dictionaryService { get; set; }

        [Inject] public AuthProvider.SharedAuthService sharedAuthService { get; set; }

        [Inject] public Blazored.Toast.Services.IToastService toastService { get; set; }

        [Parameter] public int Id { get; set; }

        public int? PrevId { get; set; }

        /// <summary>
        /// On the new route no Id is bound, so it stays at the int default of 0.
        /// </summary>
        public bool IsEditPage => Id != 0;

        public bool IsEditing { get; set; }

        public TaxDeclarationHeaderDto Header { get; set; } = new TaxDeclarationHeaderDto();

        public TaxDeclarationHeaderDto TempHeader { get; set; } = new TaxDeclarationHeaderDto();

        public TaxGrid PurchasesGrid { get; set; }

        public TaxGrid SalesGrid { get; set; }

        public Dictionary<string, string> LangDictionary { get; set; } = new Dictionary<string, string>();

        public CompaniesView company { get; set; } = new CompaniesView();

        /// <summary>
        /// Sales tax adds and purchase tax subtracts; sales of 100 and purchases of 30 give 70.
        /// </summary>
        public double TotalTax => Header.Details.Sum(td => td.IsSales ? td.TaxAmount : -td.TaxAmount);

        /// <summary>
        /// With TotalTax 70, PrevTaxPaid 20 and PrevPeriodAdjustment 5, NetTax is 45.
        /// </summary>
        public double NetTax => TotalTax - Header.PrevTaxPaid - Header.PrevPeriodAdjustment;

        public bool Render { get; set; } = false;

        public bool DisableExportBtn { get; set; } = true;

        public string ScreenCode => "TXD";

        public int ScreenId => 313;

        protected override async Task OnInitializedAsync()
        {
            company = await sharedAuthService.GetActiveUserCompany();

            LangDictionary = await dictionaryService.GetDictionary(ScreenId);

            // Export is enabled only when the page opens on an existing declaration.
            if (Id != 0)
                DisableExportBtn = false;
        }

        protected override async Task OnParametersSetAsync()
        {
            // PrevId starts null, so the first pass always loads. After Save sets PrevId to the
            // new Id, the navigation to that Id returns here and keeps the header already in
            // memory.
            if (PrevId == Id)
                return;

            if (IsEditPage)
                Header = await TaxDeclarationService.GetTaxDeclaration(Id);
            else
                IsEditing = true;

            Render = true;
        }

        /// <summary>
        /// The copy is taken before editing so Discard has an untouched state to restore.
        /// </summary>
        public void Clone() => TempHeader = Header.Clone();

        public void Discard()
        {
            // Cloning again leaves TempHeader unchanged, so a later Discard restores the same
            // state.
            Header = TempHeader.Clone();
            IsEditing = false;
        }

        public async Task Save()
        {
            try
            {
                if (IsEditPage == true)
                {
                    await TaxDeclarationService.UpdateTaxDeclaration(Header);
                    IsEditing = false; 
                    return;
                }

                // Only the Id and Code from the created record are copied onto the header being
                // edited.
                TaxDeclarationHeaderDto header = await TaxDeclarationService.CreateTaxDeclaration(Header);
                PrevId = header.Id;
                Header.Id = PrevId.Value;
                Header.Code = header.Code;
                IsEditing = false;
                navigationManager.NavigateTo($"TaxDeclarations/{Header.Id}");

            }
            catch (Exception ex)
            {
                // On failure IsEditing stays as it was, so the user can correct the data and save
                // again.
                toastService.ShowError(ex.Message);

                
            }
        }


        public void FromDateChangedHandler(DateTime date)
        {
            Header.FromDate = date;
        }

        public void ToDateChangedHandler(DateTime date)
        {
            Header.ToDate = date;
        }

        public async Task GenerateDetails()
        {
            try
            {
                List<TaxDeclarationDetailDto> details = await TaxDeclarationService.GenerateTaxDeclarationDetails(Header.FromDate, Header.ToDate);
                Header.Details = details;
                // Both grids must already be bound by the markup, because the details list is
                // replaced rather than changed in place.
                await SalesGrid.Refresh();
                await PurchasesGrid.Refresh();
            }
            catch (Exception)
            {

            }
        }
    }
}
