/*
 * Shows a modal Syncfusion dialog that asks whether to keep the company's main currency or switch
 * to the other party's currency. It reports the chosen id to the parent through CurrencyChosen.
 * BuildRenderTree opens the dialog and hands its content to RenderTemplates and RenderContent,
 * which build the heading and two buttons. The ids and names are parameters set by the parent.
 */
using System;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
	public class ConfirmCurrencyChangeDialog : ComponentBase
	{
		[Parameter]
		public int MainCurrencyId { get; set; }

		[Parameter]
		public String MainCurrencyName { get; set; } = String.Empty;

		[Parameter]
		public int NewCurrencyId { get; set; }

		[Parameter]
		public String NewCurrencyName { get; set; } = String.Empty;

		[Parameter]
		public Boolean isCustomer {  get; set; }

		[Parameter]
		public EventCallback<int> CurrencyChosen { get; set; }

		/// <summary>
		/// Passes the id to the parent's CurrencyChosen callback; the dialog keeps no record of the
		/// choice itself.
		/// </summary>
		public async void CurrencySelected(int Id)
		{
			await CurrencyChosen.InvokeAsync(Id);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The sequence numbers are fixed constants, so Blazor's diffing can match elements
			// between renders.
			builder.OpenComponent<SfDialog>(0);
			builder.AddAttribute(1, "IsModal", true);
			// Visible is passed as true on every render, so the dialog shows whenever the parent
			// renders this component.
			builder.AddAttribute(2, "Visible", true);
			builder.AddAttribute(3, "Width", "300");
			builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderTemplates);
			builder.CloseComponent();
		}

		private void RenderTemplates(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DialogTemplates>(5);
			builder.AddAttribute(6, "Content", (RenderFragment)RenderContent);
			builder.CloseComponent();
		}

		private void RenderContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(7, "div");
			// isCustomer changes only the heading text; both buttons and their ids are the same in
			// either case.
			if (isCustomer)
			{
				builder.AddMarkupContent(8, "<h3> Customer's Currency does not Match&nbsp; the Company's main Currency</h3>");
			}
			else
			{
				builder.AddMarkupContent(9, "<h3> Supplier's Currency does not Match&nbsp; the Company's main Currency</h3>");
			}
			builder.CloseElement();
			builder.AddMarkupContent(10, "\n            ");

			builder.OpenElement(11, "div");

			builder.OpenComponent<MdButton>(12);
			// Creating the callback with this as receiver makes this component re-render after the
			// click is handled.
			builder.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, () => CurrencySelected(MainCurrencyId)));
			builder.AddAttribute(14, "ChildContent", (RenderFragment)(text =>
			{
				text.AddContent(15, "Keep Company Currency (");
				text.AddContent(16, MainCurrencyName);
				text.AddContent(17, ")");
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(18, "\n                ");

			builder.OpenComponent<MdButton>(19);
			builder.AddAttribute(20, "OnClick", EventCallback.Factory.Create(this, () => CurrencySelected(NewCurrencyId)));
			// Only the second button sets Color; the first uses MdButton's default.
			builder.AddAttribute(21, "Color", MdButton.Colors.White);
			builder.AddAttribute(22, "ChildContent", (RenderFragment)(text =>
			{
				text.AddContent(23, "Change To Supplier Currency (");
				text.AddContent(24, NewCurrencyName);
				text.AddContent(25, ")");
			}));
			builder.CloseComponent();

			builder.CloseElement();
		}
	}
}
