/*
 * Loads ticket counts for the CRM dashboard when the component initializes, derives a
 * closed-ticket percentage from them, and builds a conic-gradient CSS string that draws that share
 * as a ring. OnInitializedAsync fetches the card data first, then the dictionary, then computes
 * ClosedPercentage, ClosedPercentageString and Conic from CardData. Until those awaits finish, the
 * three values keep their defaults and IsRender stays false.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.CustomerRelationships.Components;
using EldeLin.Blazor.Shared.CustomerRelationships;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Authorization;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.AuthProvider;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor.Notifications;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Charts;

namespace EldeLin.Blazor.Shared.CustomerRelationships;

[Authorize]
[Layout(typeof(CRLayout))]
[Route("/CRM")]
public partial class CRDashboard
{
    #region DI

    [Inject]
    private LanguageHelper lang { get; set; }

    [Inject] public CRMAgentsService CrmAgentService { get; set; }

    #endregion

    #region Dashboard Cards

    public CrmDashBoardCountView CardData { get; set; } = new();



    #endregion
    [Inject]
    public IDictionaryService dictionaryService { get; set; }
    public Dictionary<string, string> langDictionary { get; set; }
    [Inject]
    public IToastService toastService { get; set; }
    [Inject]
    public LanguageHelper _languageHelper { get; set; }
    public bool IsRender { get; set; }
    protected override async Task OnInitializedAsync()
    {
       
        var cardData = await CrmAgentService.GetCardsData();
        CardData = cardData;

        langDictionary = await dictionaryService.GetDictionary(315);


        //culemtive TICKET COMPLETION
        ClosedPercentage = Math.Round(CardData.ClosedTickets * 100.0 / (CardData.TotalLevelTicket == 0 ? 1 : CardData.TotalLevelTicket), 1);

        // ClosedPercentage is closed over total tickets, rounded to one decimal; a zero total is
        // divided as 1, giving 0 instead of a division error. Example: 30 closed of 120 gives 25,
        // shown as "25%".
        ClosedPercentageString = $"{ClosedPercentage}%";
        // Turns the percentage into degrees of a full circle, so 25 percent becomes 90.
        var s = Math.Round(ClosedPercentage / 100 * 360, 1);

        // Both stops sit at s, which makes a hard edge: the first two colours blend over 0 to s
        // degrees and the third fills the rest.
        Conic = $"conic-gradient(#58b5d8 0deg, #58d8b6 {s}deg, #a17f90 {s}deg)";
        // This is set only after every step above succeeds; an exception in any await leaves it
        // false.
        IsRender = true;
    }

    public string ClosedPercentageString { get; set; } = "0%";
    public double ClosedPercentage { get; set; }

    public string Conic { get; set; }
}
