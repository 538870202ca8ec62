/*
 * Shows an audit button that opens a modal dialog listing a document's history fetched over HTTP.
 * GetHistory sets ShowHistory, picks the request route and stores the returned list. The dialog's
 * Visible is bound to ShowHistory, and its VisibleChanged handler writes false back when the user
 * closes it. Each parameter update clears the list, so entries loaded for an earlier Id disappear
 * until the button is pressed again. Labels and transaction type names switch to Arabic when
 * languageHelper.IsRTL is true.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.AccountingPages.Components;

public class TransactionHistory : ComponentBase
{
    /// <summary>
    /// Added with no value to every element this component emits, so rules from a scoped stylesheet
    /// keyed to this attribute name match them.
    /// </summary>
    private const string ScopeId = "b-d3bx9xbxjw";

    [Inject]
    public LanguageHelper languageHelper { get; set; }
    [Inject]
    public HttpClientHelper httpClientHelper { get; set; }

    [Parameter]
    public int Id { get; set; }

    public string Audit => languageHelper.IsRTL ? "سجل المراجعة" : "Logs";

    public bool ShowHistory { get; set; }


    /// <summary>
    /// Shape the history response is deserialized into; the string properties start empty, so a
    /// field the response omits renders as blank rather than null.
    /// </summary>
    public class TransactionView
    {
        public DateTime Date { get; set; }
        public string TypeName { get; set; } = String.Empty;
        public string UserName { get; set; } = String.Empty;
        public string Reason { get; set; } = String.Empty;
    }

    /// <summary>
    /// Builds the line under each user name; for TypeName "Posted" in LTR mode the result is
    /// "Posted the Document at " followed by the formatted timestamp.
    /// </summary>
    public string GetStatement(TransactionView transaction)
    {
        var atString = languageHelper.IsRTL ? "المستند في" : "the Document at";
        // In a custom format string, '/' and ':' stand for the current culture's date and time
        // separators, so the output can vary with culture.
        return $"{TranslateTransaction(transaction.TypeName)} {atString} {transaction.Date.ToString("dd/MM/yyyy HH:mm")}";
    }

    public string TranslateTransaction(string transaction)
    {
        // LTR mode shows the server's type name unchanged.
        if (!languageHelper.IsRTL) return transaction;

        switch (transaction)
        {
            case "Created":
                return "صنع";
            case "Posted":
                return "رحل";
            case "Updated":
                return "حدث";
            case "UnPosted":
                return "ألغى ترحيل";
            // Any type name not listed above is shown as received, even in RTL mode.
            default:
                return transaction;
        }
    }



    public List<TransactionView> transactions { get; set; } = new();

    [Parameter] public string Route { get; set; } = string.Empty;

    /// <summary>
    /// Runs on every parameter update, including the first, so the dialog never shows another
    /// document's history.
    /// </summary>
    protected override void OnParametersSet()
    {
        transactions.Clear();
    }

    public async Task GetHistory()
    {
        ShowHistory = true;
        // An explicit Route takes precedence; otherwise the voucher history endpoint for Id is
        // used, e.g. Id 15 gives api/Voucher/15/History.
        var route = String.IsNullOrEmpty(Route) ? $"api/Voucher/{Id}/History" : Route;
        var res = await httpClientHelper.Get<List<TransactionView>>(route, true);
        transactions = res;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MdButton>(0);
        builder.AddAttribute(1, "Color", MdButton.Colors.White);
        builder.AddAttribute(2, "MinWidth", "0");
        builder.AddAttribute(3, "IconClass", "fa-solid fa-clock-rotate-left");
        // An EventCallback re-renders after the synchronous part and again after the task
        // finishes, so the dialog opens with the cleared list first and fills in when the response
        // arrives.
        builder.AddAttribute(4, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(GetHistory)));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(6, Audit)));
        builder.CloseComponent();
        builder.AddMarkupContent(7, "\n\n");

        builder.OpenComponent<SfDialog>(8);
        builder.AddAttribute(9, "ShowCloseIcon", true);
        builder.AddAttribute(10, "IsModal", true);
        builder.AddAttribute(11, "Width", "500");
        builder.AddAttribute(12, "Height", "800");
        builder.AddAttribute(13, "AllowDragging", true);
        builder.AddAttribute(14, "Visible", ShowHistory);
        // Completes the two-way binding: closing the dialog through its close icon resets
        // ShowHistory, so the next click opens it again.
        builder.AddAttribute(15, "VisibleChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(value => ShowHistory = value)));
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(17);
            dialogBuilder.AddAttribute(18, "Header", (RenderFragment)(headerBuilder => headerBuilder.AddContent(19, Audit)));
            dialogBuilder.AddAttribute(20, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(21, "div");
                contentBuilder.AddAttribute(22, "class", "history-list");
                // The same scope attribute goes on every element below so the scoped styles for
                // history-list and transaction reach them.
                contentBuilder.AddAttribute(23, ScopeId);
                foreach (var transaction in transactions)
                {
                    contentBuilder.OpenElement(24, "div");
                    contentBuilder.AddAttribute(25, "class", "transaction");
                    contentBuilder.AddAttribute(26, ScopeId);

                    contentBuilder.OpenElement(27, "h5");
                    contentBuilder.AddAttribute(28, ScopeId);
                    contentBuilder.AddContent(29, transaction.UserName);
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(30, "\n\t\t\t\t\t\t");

                    contentBuilder.OpenElement(31, "p");
                    contentBuilder.AddAttribute(32, ScopeId);
                    contentBuilder.AddContent(33, GetStatement(transaction));
                    contentBuilder.CloseElement();

                    // The reason paragraph is omitted entirely when Reason is null or empty.
                    if (!string.IsNullOrEmpty(transaction.Reason))
                    {
                        contentBuilder.OpenElement(34, "p");
                        contentBuilder.AddAttribute(35, ScopeId);
                        contentBuilder.AddContent(36, "Reason: ");
                        contentBuilder.AddContent(37, transaction.Reason);
                        contentBuilder.CloseElement();
                    }

                    contentBuilder.CloseElement();
                }
                contentBuilder.CloseElement();
            }));
            dialogBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
