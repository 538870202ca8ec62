/*
 * Renders a tax drop-down whose rows come from a Web API query filtered by TaxType. The list's
 * ValueChanged updates only the local TaxId. Its ValueChange event runs TaxSelected, which
 * normalises empty or zero selections and then raises TaxIdChanged to the parent. The placeholder
 * text depends on Enabled and is translated through a small dictionary that OnInitialized builds
 * when the layout is right-to-left.
 */
using System.Linq.Expressions;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;

namespace EldeLin.Blazor.Shared.Components;

public class SearchTaxes : ComponentBase
{
	[Parameter]
	public bool AllowNull { get; set; } = true;

	[Parameter]
	public bool Enabled { get; set; } = true;

	[Parameter]
	public byte? TaxId { get; set; }

	[Parameter]
	public EventCallback<byte?> TaxIdChanged { get; set; }

	[Parameter]
	public byte? TaxType { get; set; }

	[Inject]
	public IDictionaryService Dictionary { get; set; }

	[Inject]
	public LanguageHelper languageHelper { get; set; }

	public Dictionary<string, string> MDictionary { get; set; } = new();

	public bool DialogOpened { get; set; } = false;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<SfDropDownList<byte?, TaxesView>>(0);
		builder.AddAttribute(1, "Enabled", Enabled);
		builder.AddAttribute(2, "Placeholder", GetPlaceHolder());
		builder.AddAttribute(3, "ShowClearButton", AllowNull);
		builder.AddAttribute(4, "PopupWidth", "auto");
		builder.AddAttribute(5, "Value", TaxId);
		// Updates only local state; the parent is told about the change through TaxIdChanged in
		// TaxSelected.
		builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => TaxId = value));
		builder.AddAttribute(7, "ValueExpression", (Expression<Func<byte?>>)(() => TaxId));
		builder.AddAttribute(8, "ChildContent", (RenderFragment)(listContent =>
		{
			listContent.OpenComponent<SfDataManager>(9);
			// TaxType is part of the query, e.g. a TaxType of 1 gives
			// "api/Taxes/SearchTaxes?TaxType=1".
			listContent.AddAttribute(10, "Url", $"api/Taxes/SearchTaxes?TaxType={TaxType}");
			listContent.AddAttribute(11, "Adaptor", Syncfusion.Blazor.Adaptors.WebApiAdaptor);
			listContent.CloseComponent();

			listContent.OpenComponent<DropDownListFieldSettings>(13);
			listContent.AddAttribute(14, "Text", "TaxName");
			listContent.AddAttribute(15, "Value", "Id");
			listContent.CloseComponent();

			listContent.OpenComponent<DropDownListEvents<byte?, TaxesView>>(17);
			listContent.AddAttribute(18, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<byte?, TaxesView>>(this, TaxSelected));
			listContent.CloseComponent();
		}));
		builder.CloseComponent();

		builder.AddMarkupContent(20, "<style>\n    \n\n    span.e-ddl.e-lib.e-input-group.e-control-container.e-control-wrapper.e-disabled.e-valid-input {\n        background: none;\n        border: none;\n    }\n\n    .e-control.e-dropdownlist.e-lib.e-input.e-disabled ~ span.e-input-group-icon.e-ddl-icon.e-icons.e-ddl-disable-icon {\n        display: none;\n    }\n\n</style>");
	}

	/// <summary>
	/// Left-to-right layouts return the English text unchanged. Right-to-left layouts look the text
	/// up, and a key missing from MDictionary yields null.
	/// </summary>
	public string TranslateTxt(string Txt)
	{
		if (!languageHelper.IsRTL)
			return Txt;

		return MDictionary.GetValueOrDefault(Txt);
	}

	public string GetPlaceHolder()
	{
		// A disabled list shows the "N/A" text instead of a prompt.
		if (!Enabled) return TranslateTxt("N/A");

		return TranslateTxt("Select Tax");
	}

	/// <summary>
	/// Only the two placeholder keys are translated, so any other text passed to TranslateTxt has
	/// no right-to-left value.
	/// </summary>
	protected override void OnInitialized()
	{
		try
		{
			MDictionary = new()
			{
				{"Select Tax", "اختر الضريبة" },
				{"N/A", "لا يوجد" },
			};
		}
		catch (Exception)
		{

			throw;
		}
	}

	public async void TaxSelected(ChangeEventArgs<byte?, TaxesView> args)
	{
		try
		{
			// Both null and 0 count as no tax. With AllowNull the parent receives null; otherwise
			// it receives the current TaxId, e.g. TaxId 3 is raised again instead of 0.
			if (args.Value == null || args.Value == 0)
			{
				if (AllowNull)
					args.Value = null;
				else
					args.Value = TaxId;
			}

			await TaxIdChanged.InvokeAsync(args.Value);
		}
		catch (Exception)
		{

			throw;
		}
	}
}
