/*
 * Renders a partner-type chooser modal and three add-partner dialogs (employee, customer,
 * supplier), each shown or hidden by its own bool flag. `Show` opens one dialog directly when
 * given a matching partner type id and otherwise opens the chooser. Each chooser button is wrapped
 * in a `Perm` component with the ADD permission and a screen code, and clicking it sets the flag
 * for that dialog. Every dialog writes its visibility back through a `VisibleChanged` callback, so
 * the flags stay in step with what is on screen.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Pages;
using System;

namespace EldeLin.Blazor.Shared.Components
{
	public class AddPartnerDialog : ComponentBase
	{
		/// <summary>
		/// Added as a bare attribute to each element rendered here so that styles keyed to this
		/// value match them.
		/// </summary>
		private const string ScopeAttribute = "b-sw6e1z4j1t";

		[Inject] public helper.LanguageHelper _languageHelper { get; set; } = default!;
		public bool ShowAddEmpDlg { get; set; } = false;
		public bool ShowAddCustDlg { get; set; } = false;
		public bool ShowAddSupDlg { get; set; } = false;
		public bool ShowPartnerSelection { get; set; } = false;

		/// <summary>
		/// Each call to a helper sits in its own region, so the helper can start its sequence
		/// numbers at 0 without clashing with the numbers used here or by another call.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenRegion(0);
			RenderPartnerDialog<AddEmployeeDialog>(builder, ShowAddEmpDlg, value => ShowAddEmpDlg = value);
			builder.CloseRegion();
			builder.AddMarkupContent(1, "\n");
			builder.OpenRegion(2);
			RenderPartnerDialog<AddCustomerDialog>(builder, ShowAddCustDlg, value => ShowAddCustDlg = value);
			builder.CloseRegion();
			builder.AddMarkupContent(3, "\n");
			builder.OpenRegion(4);
			RenderPartnerDialog<AddSupplierDialog>(builder, ShowAddSupDlg, value => ShowAddSupDlg = value);
			builder.CloseRegion();
			builder.AddMarkupContent(5, "\n\n");

			builder.OpenComponent<SfDialog>(6);
			builder.AddAttribute(7, "IsModal", true);
			builder.AddAttribute(8, "ShowCloseIcon", true);
			builder.AddAttribute(9, "Width", "400px");
			builder.AddAttribute(10, "Visible", ShowPartnerSelection);
			// Two-way binding: closing the modal with its close icon sets the flag back to false,
			// so a later `Show` with an unmatched id can open it again.
			builder.AddAttribute(11, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => ShowPartnerSelection = value));
			builder.AddAttribute(12, "ChildContent", (RenderFragment)(dialog =>
			{
				dialog.OpenComponent<DialogTemplates>(0);
				dialog.AddAttribute(1, "Header", (RenderFragment)(header =>
					header.AddContent(0, _languageHelper.IsRTL ? "أختار نوع الطرف" : "Select Partner Type")));
				dialog.AddAttribute(2, "Content", (RenderFragment)(content =>
				{
					content.OpenElement(0, "div");
					content.AddAttribute(1, "class", "d-flex flex-column gap-3");
					content.AddAttribute(2, ScopeAttribute);
					content.OpenRegion(3);
					RenderPartnerTypeButton(content, "SCUS", "Customer", "زبون", () => ShowAddCustDlg = true);
					content.CloseRegion();
					content.AddMarkupContent(4, "\n\t\t\t\t\t");
					content.OpenRegion(5);
					RenderPartnerTypeButton(content, "HEMP", "Employee", "موظف", () => ShowAddEmpDlg = true);
					content.CloseRegion();
					content.AddMarkupContent(6, "\n\t\t\t\t\t");
					content.OpenRegion(7);
					RenderPartnerTypeButton(content, "PSUP", "Supplier", "مورد", () => ShowAddSupDlg = true);
					content.CloseRegion();
					content.CloseElement();
				}));
				dialog.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Binds `visible` to the child dialog's `Visible` parameter and routes the dialog's
		/// changes through `visibleChanged`, which the callers use to write the matching flag.
		/// Because the callback is created on `this`, this component re-renders after it runs.
		/// </summary>
		private void RenderPartnerDialog<TDialog>(RenderTreeBuilder builder, bool visible, Action<bool> visibleChanged) where TDialog : IComponent
		{
			builder.OpenComponent<TDialog>(0);
			builder.AddAttribute(1, "Visible", visible);
			builder.AddAttribute(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visibleChanged));
			builder.CloseComponent();
		}

		private void RenderPartnerTypeButton(RenderTreeBuilder builder, string screenCode, string englishText, string arabicText, System.Action onClick)
		{
			builder.OpenComponent<Perm>(0);
			builder.AddAttribute(1, "RequiredPerm", "ADD");
			builder.AddAttribute(2, "ScreenCode", screenCode);
			// `Perm` gets the required permission and the screen code. The dictionary context
			// passed to the child content is not used, and the button is built the same way
			// whatever it holds.
			builder.AddAttribute(3, "ChildContent", (RenderFragment<Dictionary<string, string>>)(context => button =>
			{
				button.OpenElement(0, "button");
				button.AddAttribute(1, "tabindex", "1");
				button.AddAttribute(2, "class", "partner-type");
				button.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
				button.AddAttribute(4, ScopeAttribute);
				// Picks the Arabic or English label from the current language direction.
				button.AddContent(5, _languageHelper.IsRTL ? arabicText : englishText);
				button.CloseElement();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// A byte? is compared with an int through lifted comparison, so null matches no branch and
		/// opens the chooser instead. An id equal to the employee type, for example, skips the
		/// chooser entirely.
		/// </summary>
		public void Show(byte? PartnerTypeId)
		{
			if(PartnerTypeId == ((int)(PartnerTypes.Employee)))
            {
				ShowAddEmpDlg = true;
            }
            else if (PartnerTypeId == ((int)(PartnerTypes.Supplier)))
            {
				ShowAddSupDlg= true;
			}
            else if (PartnerTypeId == ((int)(PartnerTypes.Customer)))
            {
				ShowAddCustDlg = true;
			}
			else
            {
				ShowPartnerSelection = true;
            }
			// The flags are changed here by a direct method call rather than by one of this
			// component's event callbacks, so nothing re-renders automatically without this call.
			StateHasChanged();

		}


	}
}
