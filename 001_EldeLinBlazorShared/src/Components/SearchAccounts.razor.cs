/*
 * Renders a searchable combo box of chart-of-accounts entries. The rows come from a Web API
 * endpoint, and ShowParents picks which one. The display field depends on whether the UI language
 * differs from the active company's language, and the company is loaded asynchronously at
 * initialization. When the user picks or clears a value, the new id is pushed to the parent
 * through AccountIdChanged first. After that, either ChosenAccount receives the selected row or
 * OnClear fires.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;

using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.Accounting;

namespace EldeLin.Blazor.Shared.Components
{
    public class SearchAccounts : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed constants so Blazor's diff can match each frame to the
            // same frame on later renders; renumbering them changes how updates are applied.
            builder.OpenComponent<SfComboBox<int?, AccountChartDto>>(0);
            builder.AddAttribute(1, "Enabled", Enabled);
            builder.AddAttribute(2, "Autofill", true);
            // The placeholder language follows LanguageHelper.IsRTL: the right-to-left UI gets the
            // Arabic text, everything else gets the English text.
            builder.AddAttribute(3, "Placeholder", languageHelper.IsRTL ? "البحث بالأسم/الرمز" : "Search Accounts By Code/name");
            builder.AddAttribute(4, "AllowFiltering", true);
            builder.AddAttribute(5, "EnableVirtualization", true);
            builder.AddAttribute(6, "Value", AccountId);
            builder.AddAttribute(7, "Query", Query);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<SfDataManager>(9);
                content.AddAttribute(10, "Adaptor", Adaptors.WebApiAdaptor);
                content.AddAttribute(11, "Url", DataUrl);
                content.CloseComponent();

                content.OpenComponent<ComboBoxEvents<int?, AccountChartDto>>(12);
                // ValueChange hands over the whole selected row (ItemData), so no lookup among
                // loaded items is needed, unlike the sibling search components.
                content.AddAttribute(13, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int?, AccountChartDto>>(this, args => valueChanged(args.ItemData)));
                content.CloseComponent();

                content.OpenComponent<ComboBoxFieldSettings>(14);
                // The text field name is recomputed on every render, so it can switch after
                // Company finishes loading.
                content.AddAttribute(15, "Text", GetComboText());
                content.AddAttribute(16, "Value", "Id");
                content.CloseComponent();
            }));
            // The captured instance replaces the placeholder created by the property initializer.
            builder.AddComponentReferenceCapture(17, value => ComboBox = (SfComboBox<int?, AccountChartDto>)value);
            builder.CloseComponent();
        }

        [Inject] public LanguageHelper languageHelper { get; set; }
        [Inject] public SharedAuthService sharedAuthService { get; set; }
        [Parameter] public int? AccountId { get; set; }
        [Parameter] public EventCallback<int?> AccountIdChanged { get; set; }
        [Parameter] public EventCallback<AccountChartDto> ChosenAccount { get; set; }
        [Parameter] public EventCallback OnClear { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool ShowParents { get; set; } = false;
        [CascadingParameter] public string LangCode { get; set; } = string.Empty;

        public CompaniesView Company { get; set; } = null!;

        public string DataUrl
        {
            get
            {
                // For example, ShowParents = true queries api/ChartOfAccounts/AllV2; the default
                // false queries api/ChartOfAccounts/Leaves.
                return ShowParents ? "api/ChartOfAccounts/AllV2" : "api/ChartOfAccounts/Leaves";
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Company stays null until this call completes, so the first render uses the
            // "CodeAndName" field.
            Company = await sharedAuthService.GetActiveUserCompany();
        }
        public SfComboBox<int?, AccountChartDto> ComboBox { get; set; } = new();
        /// <summary>
        /// Each request selects AccountName, takes 20 rows and asks the server for the total count
        /// as well.
        /// </summary>
        public Query Query = new Query().Select(new List<string>() { "AccountName" }).Take(20).RequiresCount();

        public string GetComboText()
        {
            // Comparison ignores case: company "en" and UI "AR" differ ("ar" vs "en"), giving
            // "CodeAndName2". A null or empty company code always gives "CodeAndName".
            return (!string.IsNullOrEmpty(Company?.LanguageCode) && languageHelper.LangCode.ToLower() != Company.LanguageCode.ToLower()) ? "CodeAndName2" : "CodeAndName";
        }


        public async Task valueChanged(AccountChartDto Account)
        {
            // A cleared box yields null ItemData, so AccountId becomes null.
            AccountId = Account?.Id;
            // The two-way binding is updated before ChosenAccount or OnClear, so those handlers
            // see the new id on the parent.
            await AccountIdChanged.InvokeAsync(AccountId);
            if (Account != null)
            {
                await ChosenAccount.InvokeAsync(Account);
            }
            else
            {
                await OnClear.InvokeAsync();
            }
        }

    }
}
