/*
 * Account picker on a Syncfusion combo box, fed by a nested CustomAdaptor pointed at
 * api/ChartOfAccounts/NoPaymentAccounts, with two-way AccountId binding and a ChosenAccount
 * callback for the full record. OnInitializedAsync loads the active company into Company. During
 * rendering, GetComboText uses that company's language to pick the display field. Blazor can
 * render while that load is still pending, so the first render may see a null Company and use
 * CodeAndName, and a later render then switches if needed. OnParametersSet separately stores
 * GetCodeAndNameDIC's result in CodenName.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.AccountingPages;

public class SearchExpenseAccountsV2 : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(0);
        __builder.AddAttribute(1, "ID", "AccountId");
        __builder.AddAttribute(2, "Autofill", true);
        // Placeholder follows the helper's text direction: English unless the language is
        // right-to-left.
        __builder.AddAttribute(3, "Placeholder", !_languageHelper.IsRTL ? "Search account By name/code" : "البحث عن الحساب بالأسم/الكود");
        __builder.AddAttribute(4, "AllowFiltering", true);
        __builder.AddAttribute(5, "EnableVirtualization", true);
        __builder.AddAttribute(6, "Value", AccountId);
        __builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
        __builder.AddAttribute(8, "Query", Query);
        __builder.AddAttribute(9, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(10);
            __builder2.AddAttribute(11, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
            __builder2.AddAttribute(12, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<CustomAdaptor<AccountChartDto>>(13);
                __builder3.AddAttribute(14, "Url", "api/ChartOfAccounts/NoPaymentAccounts");
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(15, "\n     ");
            __builder2.OpenComponent<ComboBoxFieldSettings>(16);
            // Evaluated on every render, so the display field follows Company once it has loaded.
            __builder2.AddAttribute(17, "Text", GetComboText());
            __builder2.AddAttribute(18, "Value", "Id");
            __builder2.CloseComponent();
        }));
        // Captured so that valueChanged can search the combo's currently loaded items.
        __builder.AddComponentReferenceCapture(19, value => ComboBox = (SfComboBox<int?, AccountChartDto>)value);
        __builder.CloseComponent();
    }

    public SfComboBox<int?, AccountChartDto> ComboBox { get; set; }
    /// <summary>
    /// Each request is limited to 20 items and asks for a total count, which the virtualized list
    /// needs.
    /// </summary>
    public Syncfusion.Blazor.Data.Query Query = new Syncfusion.Blazor.Data.Query()
        .Select(new List<string>() {
            "AccountName",
        })
        .Take(20)
        .RequiresCount();

    /// <summary>
    /// Left empty when no ancestor cascades a string, which makes GetCodeAndNameDIC take its
    /// non-Arabic branch.
    /// </summary>
    [CascadingParameter]
    public string LangCode { get; set; } = string.Empty;

    [Parameter]
    public int? AccountId { get; set; }
    [Parameter]
    public EventCallback<int?> AccountIdChanged { get; set; }

    [Parameter]
    public EventCallback<AccountChartDto> ChosenAccount { get; set; }

    [Inject] public LanguageHelper _languageHelper { get; set; } = null!;
    [Inject] public SharedAuthService sharedAuthService { get; set; } = null!;
    public string CodenName { get; set; } = string.Empty;

    protected override void OnParametersSet()
    {
        CodenName = GetCodeAndNameDIC();

    }
    /// <summary>
    /// Example: choosing account 12 sends 12 to AccountIdChanged, then ChosenAccount receives the
    /// loaded item with Id 12; if no loaded item has that id, only the id callback fires.
    /// </summary>
    public async Task valueChanged(int? value)
    {
        AccountId = value;
        await AccountIdChanged.InvokeAsync(AccountId);
        var selectItem = (await ComboBox.GetItemsAsync())
            .FirstOrDefault(S => S.Id == value);
        if (selectItem != null)
            await ChosenAccount.InvokeAsync(selectItem);
    }
    public CompaniesView? Company { get; set; }
    /// <summary>
    /// Awaiting here lets Blazor render once before Company is set and again after the call
    /// completes.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        Company = await sharedAuthService.GetActiveUserCompany();
    }
    /// <summary>
    /// Returns CodeAndName2 only when a company with a non-empty language code is loaded and that
    /// code differs from the UI code, ignoring case. Example: company "ar" with UI "EN" gives
    /// CodeAndName2; company "AR" with UI "ar", or no company yet, gives CodeAndName.
    /// </summary>
    public string GetComboText()
    {
        if (Company != null && !string.IsNullOrEmpty(Company.LanguageCode) && _languageHelper.LangCode.ToLower() != Company.LanguageCode.ToLower())
        {
            return "CodeAndName2";
        }
        else
        {
            return "CodeAndName";
        }
    }
    /// <summary>
    /// Gives CodeAndName when the cascaded and helper codes agree on being "ar" or not "ar", else
    /// CodeAndName2; the helper code is compared case-sensitively.
    /// </summary>
    public string GetCodeAndNameDIC()
    {
        if (LangCode.ToLower() == "ar")
        {
            return _languageHelper.LangCode == "ar" ? "CodeAndName" : "CodeAndName2";
        }
        else
        {
            return _languageHelper.LangCode == "ar" ? "CodeAndName2" : "CodeAndName";
        }
    }
}
