/*
 * Renders a print button and a dropdown offering 50, 100 or all records, plus a hidden dialog that
 * shows a PDF from a Base64 string. Either control calls Print with a record count. Print builds a
 * request URL from ObjectPatameter's public properties, the grid filter string and that count,
 * fetches a string over HTTP, stores it in Base64 and opens the dialog. IsLoading and the print
 * button's loading state guard the print paths, so clicks made while a request is pending are
 * ignored.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Extensions;
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Popups;
using EldeLin.Application.Shared.Extensions;
namespace EldeLin.Blazor.Shared.Components.Utilities;

public class PrintReportList<TValue> : ComponentBase
{
    [Inject] HttpClientHelper httpClientHelper { get; set; } = null!;

    [Parameter] public EventCallback OnOpenPrintDialog { get; set; }
    [Parameter] public bool IsDisabled { get; set; } = false;
    [Parameter] public string URL { get; set; } = string.Empty;
    [Parameter] public Func<SfGrid<TValue>>? GetGrid { get; set; } = null;
    [Parameter] public object ObjectPatameter { get; set; } = new object();
    [Parameter] public string Parameter { get; set; } = string.Empty;
    [Parameter] public string Base64 { get; set; } = string.Empty;

    /// <summary>
    /// These instances are overwritten by the reference captures in BuildRenderTree on render, so
    /// Print works on the rendered dialog and button.
    /// </summary>
    SfDialog Dialog = new SfDialog();
    SfDropDownButton DropdownBtn = new SfDropDownButton();
    MdButton PrintButton = new();
    public bool IsLoading { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex");
        builder.AddAttribute(2, "style", "box-shadow: 0px 3px 6px #00000029; border-radius: 5px;");
        builder.AddAttribute(3, "b-tdfkv3y56n");

        builder.OpenComponent<MdButton>(4);
        builder.AddAttribute(5, "FontSize", 2d);
        builder.AddAttribute(6, "Color", MdButton.Colors.White);
        builder.AddAttribute(7, "IconClass", "fa-solid fa-print");
        // The plain button always prints the first 50 records; other counts come from the
        // dropdown.
        builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create(this, () => Print(50)));
        builder.AddAttribute(9, "IsDisabled", IsDisabled);
        builder.AddComponentReferenceCapture(10, value => PrintButton = (MdButton)value);
        builder.CloseComponent();

        builder.OpenComponent<SfDropDownButton>(12);
        builder.AddAttribute(13, "Disabled", IsDisabled);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(menuBuilder =>
        {
            menuBuilder.OpenComponent<DropDownButtonEvents>(15);
            menuBuilder.AddAttribute(16, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, ItemSelected));
            menuBuilder.CloseComponent();

            menuBuilder.OpenComponent<DropDownMenuItems>(18);
            menuBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<DropDownMenuItem>(20);
                itemsBuilder.AddAttribute(21, "Text", "50 Recored");
                // Each Id is parsed with int.Parse in ItemSelected and used as the record count;
                // "0" means no $top limit.
                itemsBuilder.AddAttribute(22, "Id", "50");
                itemsBuilder.CloseComponent();

                itemsBuilder.OpenComponent<DropDownMenuItem>(24);
                itemsBuilder.AddAttribute(25, "Text", "100 Recored");
                itemsBuilder.AddAttribute(26, "Id", "100");
                itemsBuilder.CloseComponent();

                itemsBuilder.OpenComponent<DropDownMenuItem>(28);
                itemsBuilder.AddAttribute(29, "Text", "All Recored");
                itemsBuilder.AddAttribute(30, "Id", "0");
                itemsBuilder.CloseComponent();
            }));
            menuBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(31, value => DropdownBtn = (SfDropDownButton)value);
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenComponent<SfDialog>(33);
        builder.AddAttribute(34, "ShowCloseIcon", true);
        // The dialog starts hidden and is opened only through ShowAsync after a fetch.
        builder.AddAttribute(35, "Visible", false);
        builder.AddAttribute(36, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(37);
            dialogBuilder.AddAttribute(38, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddContent(39, " Print Report ");
            }));
            dialogBuilder.AddAttribute(40, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<ViewPdfBase64>(41);
                contentBuilder.AddAttribute(42, "Base64", Base64);
                contentBuilder.CloseComponent();
            }));
            dialogBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(43, value => Dialog = (SfDialog)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Example: URL "api/r", an ObjectPatameter with no properties, an empty filter and Take 50
    /// yield "api/r?IsPrint=true&amp;$top=50"; with Take 0 the result is "api/r?IsPrint=true".
    /// </summary>
    private string GetUrl(string type, int? Take = 50)
    {
        // Parameter is rebuilt from scratch on every call, so repeated prints don't pile up
        // earlier query pairs.
        Parameter = string.Empty;
        foreach (var item in ObjectPatameter.GetType().GetProperties())
        {
            // The first property pair opens the query with "?" and each later pair is joined with
            // "&".
            if (Parameter == string.Empty)
            {
                Parameter += "?";
            }
            else
            {
                Parameter += "&";
            }
            // A list gives one "Name=value" pair per element; each value is URL-encoded.
            var value = item.GetValue(ObjectPatameter, null);
            // Example: properties A = 1 and Ids = [2, 3] give "?A=1&Ids=2&Ids=3"; a string is kept
            // whole rather than split into characters.
            Parameter += value is System.Collections.IEnumerable list && value is not string
                ? string.Join("&", list.Cast<object>().Select(v => $"{item.Name}={Uri.EscapeDataString($"{v}")}"))
                : $"{item.Name}={Uri.EscapeDataString($"{value}")}";
        }
        // With no properties the query still needs its "?" before the filter and flag.
        if (Parameter.IsNullOrEmpty())
        {
            Parameter += "?";
        }
        else
        {
            Parameter += "&";
        }
        // When GetGrid is null the null-conditional yields null, which adds nothing to the string.
        Parameter += GetGrid?.GetFilterString();
        if (Take == 0)
        {
            return URL + Parameter + type + "=true";
        }
        else
        {
            return $"{URL}{Parameter}{type}=true&$top={Take}";
        }
    }
    private async Task Print(int? Take = 50)
    {
        // A click that arrives while a fetch is running returns here without sending a second
        // request.
        if (IsLoading) return;
        string url = GetUrl("IsPrint", Take);
        PrintButton.StartLoading();
        IsLoading = true;
        try
        {
            string result = await httpClientHelper.Get<string>(url ?? "", true);
            // Base64 is assigned before the dialog opens, so the ViewPdfBase64 inside it receives
            // the fetched string when the content renders.
            Base64 = result;
            await Dialog.ShowAsync();
        }
        finally
        {
            // The finally block clears the loading state even when the request or ShowAsync
            // throws; otherwise the guard would block every later print.
            PrintButton.EndLoading();
            IsLoading = false;
        }
    }
    private async Task PrintByMethod()
    {
        if (IsLoading) return;
        PrintButton.StartLoading();
        IsLoading = true;
        try
        {
            await OnOpenPrintDialog.InvokeAsync();
            await Dialog.ShowAsync();
        }
        finally
        {
            PrintButton.EndLoading();
            IsLoading = false;
        }
    }
    private async void ItemSelected(MenuEventArgs args)
    {
        if (IsLoading) return;
        // The menu item Id is the record count passed to Print, so 50, 100 and 0 reach GetUrl as
        // Take.
        await Print(int.Parse(args.Item.Id));
    }
}
