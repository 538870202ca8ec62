/*
 * Expense-account picker built on a Syncfusion combo box, whose items come through a nested
 * CustomAdaptor pointed at api/ChartOfAccounts/ExpenseAccounts. Before each render,
 * OnParametersSet compares the active company's language with the UI language and stores the
 * result. It also chooses which display field the combo shows, CodeAndName or CodeAndName2, and
 * stores that choice in AccName for the field settings. Selections run through valueChanged, which
 * updates and reports AccountId. It then looks the id up among the combo's loaded items and raises
 * ChosenAccount with the match.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.AccountingPages;

public class SearchExpenseAccounts : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(0);
        __builder.AddAttribute(1, "Autofill", true);
        // Arabic placeholder text is used when the helper's language code, lowercased, equals
        // "ar"; any other code gives English.
        __builder.AddAttribute(2, "Placeholder", _languageHelper.LangCode.ToLower() == "ar" ? "البحث بالأسم/الرمز" : "Search Accounts By Code/name");
        __builder.AddAttribute(3, "AllowFiltering", true);
        __builder.AddAttribute(4, "EnableVirtualization", true);
        __builder.AddAttribute(5, "Value", AccountId);
        __builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, valueChanged));
        __builder.AddAttribute(7, "Query", Query);
        __builder.AddAttribute(8, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(9);
            __builder2.AddAttribute(10, "Adaptor", Syncfusion.Blazor.Adaptors.CustomAdaptor);
            __builder2.AddAttribute(11, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<CustomAdaptor<AccountChartDto>>(12);
                __builder3.AddAttribute(13, "Url", "api/ChartOfAccounts/ExpenseAccounts");
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(14, "\n     ");
            __builder2.OpenComponent<ComboBoxFieldSettings>(15);
            // The text field is whatever OnParametersSet last stored in AccName, so a change of
            // language parameters takes effect on the next render.
            __builder2.AddAttribute(16, "Text", AccName);
            __builder2.AddAttribute(17, "Value", "Id");
            __builder2.CloseComponent();
        }));
        // Replaces the instance created by the property initializer with the rendered combo, which
        // valueChanged then queries.
        __builder.AddComponentReferenceCapture(18, value => ComboBox = (SfComboBox<int?, AccountChartDto>)value);
        __builder.CloseComponent();
    }

    public SfComboBox<int?, AccountChartDto> ComboBox { get; set; } = new();

    public Syncfusion.Blazor.Data.Query Query = new Syncfusion.Blazor.Data.Query()
        .Select(new List<string>() { "AccountName" })
        .Take(20)
        .RequiresCount();

    /// <summary>
    /// A cascading value from an ancestor; if no ancestor supplies one it stays empty, and
    /// GetCodeAndNameDIC then takes its non-Arabic branch.
    /// </summary>
    [CascadingParameter]
    public string LangCode { get; set; } = string.Empty;

    [Parameter]
    public int? AccountId { get; set; }
    [Parameter]
    public EventCallback<int?> AccountIdChanged { get; set; }

    [Parameter]
    public EventCallback<AccountChartDto> ChosenAccount { get; set; }

    [Inject] private LanguageHelper _languageHelper { get; set; } = null!;
    [Inject] private SharedAuthService SharedAuthService { get; set; } = null!;
    public string AccName { get; set; } = string.Empty;

    public bool CurrentLangISDefault { get; set; } = false;

    /// <summary>
    /// Reads SharedAuthService.ActiveCompany without a null check, so an active company must
    /// already be set; the company code is lowercased but the helper's code is not.
    /// </summary>
    protected override void OnParametersSet()
    {
        CurrentLangISDefault = SharedAuthService.ActiveCompany.LanguageCode.ToLower() == _languageHelper.LangCode;
        // Must run before rendering, because the combo's text field is taken from AccName.
        AccName = GetCodeAndNameDIC(); ;
    }

    /// <summary>
    /// Reports the new id before searching loaded items; a null value or an id absent from the
    /// loaded page raises only AccountIdChanged.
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

    /// <summary>
    /// Chooses CodeAndName when the cascaded code and the helper's code are both Arabic or both not
    /// Arabic, else CodeAndName2. Example: cascaded "AR" with helper "ar" gives CodeAndName;
    /// cascaded "en" with helper "ar" gives CodeAndName2. Only the cascaded code is lowercased, so
    /// a helper code of "AR" counts as not Arabic.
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
