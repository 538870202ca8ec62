/*
 * Renders a comparison-operator dropdown beside a nullable quantity box, which together form one
 * filter row. Both inputs bind to this component's Operator and Qty properties. Their setters
 * ignore unchanged values; otherwise they store the value and raise OperatorChanged or QtyChanged,
 * so a parent can two-way bind both. Labels and item texts go through Translate, which swaps in
 * Arabic text from the Lang table when the injected LanguageHelper reports an Arabic language
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Operator = EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator;

namespace EldeLin.Blazor.Shared.Components.ReportComponents.FilterComponents;

public class OperatorField:ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex gap-4");

        // The list's value type is byte because it binds to each Operator's Id. The field settings
        // below map Id to the stored value and Type to the shown text.
        builder.OpenComponent<SfDropDownList<byte, Operator>>(2);
        builder.AddAttribute(3, "Placeholder", Translate("Operators"));
        builder.AddAttribute(4, "DataSource", Operators);
        builder.AddAttribute(5, "Value", Operator);
        // Selecting an item assigns through the Operator setter, and that setter is what raises
        // OperatorChanged to the parent.
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => Operator = value));
        builder.AddAttribute(7, "ValueExpression", (Expression<Func<byte>>)(() => Operator));
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DropDownListFieldSettings>(9);
            content.AddAttribute(10, "Value", "Id");
            content.AddAttribute(11, "Text", "Type");
            content.CloseComponent();

            content.OpenComponent<DropDownListTemplates<Operator>>(13);
            // Both templates run Type through Translate, so only the display is localized while
            // the stored value stays the numeric Id. For example, choosing Id 3 stores 3 and shows
            // "Equal" or its Arabic entry.
            content.AddAttribute(14, "ItemTemplate", (RenderFragment<Operator>)(item => itemBuilder =>
            {
                itemBuilder.OpenElement(15, "span");
                itemBuilder.AddContent(16, Translate(item.Type));
                itemBuilder.CloseElement();
            }));
            content.AddAttribute(17, "ValueTemplate", (RenderFragment<Operator>)(item => valueBuilder =>
            {
                valueBuilder.OpenElement(18, "span");
                valueBuilder.AddContent(19, Translate(item.Type));
                valueBuilder.CloseElement();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        // The type is a nullable int so the box can be empty. Clearing it sets Qty to null, and
        // the parent is told through QtyChanged like any other change.
        builder.OpenComponent<SfNumericTextBox<int?>>(21);
        builder.AddAttribute(22, "Placeholder", Translate("Qty"));
        builder.AddAttribute(23, "Value", Qty);
        builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Qty = value));
        builder.AddAttribute(25, "ValueExpression", (Expression<Func<int?>>)(() => Qty));
        builder.CloseComponent();

        builder.CloseElement();
    }

    [Parameter]
    public int? Qty
    {
        get => qty;
        set
        {
            // This guard keeps a value that the parent passes back in from raising QtyChanged a
            // second time.
            if (value == qty) return;
            qty = value;
            // The callback is started but not awaited, because a property setter cannot be async.
            QtyChanged.InvokeAsync(value);
        }
    }

    private int? qty { get; set; }
    private byte _operator { get; set; }


    [Parameter] public EventCallback<int?> QtyChanged { get; set; }


    [Parameter]
    public byte Operator
    {
        get => _operator;
        set
        {
            if (value == _operator) return;
            _operator = value;
            OperatorChanged.InvokeAsync(value);

        }
    }

    [Parameter] public EventCallback<byte> OperatorChanged { get; set; }

    /// <summary>
    /// Only a lowercase match on "ar" switches the language. A key with no Lang entry then gives
    /// null rather than the English key, so that text shows as empty.
    /// </summary>
    private string Translate(string key)
    {
        if (languageHelper.LangCode.ToLower() == "ar")
        {
            return Lang.GetValueOrDefault(key);
        }
        return key;
    }


    [Inject] private LanguageHelper languageHelper { get; set; }

    /// <summary>
    /// Ids 1 to 6 are the values the parent receives through OperatorChanged. The Type strings also
    /// serve as Lang keys for Translate.
    /// </summary>
    public List<EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports.Operator> Operators = new()
    {
        new Operator(){Type = "Greater Than", Id = 1},
        new Operator(){Type = "Greater Than or Equal", Id = 2},
        new Operator(){Type = "Equal", Id = 3},
        new Operator(){Type = "Not Equal", Id = 4},
        new Operator(){Type = "Less Than", Id = 5},
        new Operator(){Type = "Less Than or Equal", Id = 6},
    };

   
    /// <summary>
    /// Keys must match the Translate arguments exactly, including every Operator Type string above.
    /// </summary>
    public Dictionary<string, string> Lang { get; set; } = new Dictionary<string, string>()
    {
        { "Operators", "عمليات" },
        { "Qty", "الكمية" },
        { "Greater Than", "أكثر من" },
        { "Greater Than or Equal", "أكبر من أو يساوي" },
        { "Equal", "يساوي" },
        { "Not Equal", "لا يساوي" },
        { "Less Than", "أقل من" },
        { "Less Than or Equal", "اصغر من أو يساوي" }
    };
}
