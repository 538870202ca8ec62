/*
 * Shows a voucher reference code as a link that opens a modal dialog listing that voucher, plus a
 * permission-gated icon that navigates to the journal entry page. Clicking the code calls
 * OpenVoucherComp, which sets IsVoucherCompVisible and SelectedId. Because the click callback is
 * bound to this component, the component re-renders afterward and the dialog's Visible attribute
 * picks up the flag. VisibleChanged writes the flag back when the user closes the dialog, so the
 * next render keeps it closed, and VoucherComp inside the dialog receives SelectedId as its Id.
 */
using System.Collections.Generic;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Utilities;
using Syncfusion.Blazor.Popups;


namespace EldeLin.Blazor.Shared.Inventory_Pages.Transactions
{
	public class VoucherDialogComp : ComponentBase
	{
		#region Parameters
		[Parameter, EditorRequired] public int SelectedId { get; set; }
		[Parameter, EditorRequired] public string VoucherRefCode { get; set; } = String.Empty;
		[Inject] public NavigationManager NavigationManager { get; set; } = default!;
		#endregion
		#region Dialog
		/// <summary>
		/// Filled by the reference capture once the dialog has rendered; null before the first
		/// render.
		/// </summary>
		public SfDialog? VoucherDialog;
		public bool IsVoucherCompVisible { get; set; }

		public void GoToVoucher(int? voucherRefId)
		{
			// A null id interpolates as empty text, giving /JournalEntries/.
			NavigationManager.NavigateTo($"/JournalEntries/{voucherRefId}");
		}

		public void OpenVoucherComp(int? voucherId)
		{
			IsVoucherCompVisible = true;
			// The null-forgiving operator only silences the compiler, and casting a null int? to
			// int still throws InvalidOperationException; calls in this file pass the int
			// SelectedId, so the value is never null here.
			SelectedId = (int)voucherId!;
		}

		#endregion

		#region Rendering
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Reference code link that opens the voucher dialog
			builder.OpenElement(0, "a");
			// The href is the current page relative to the base: if BaseUri ends in / and Uri is
			// that base plus DeliveryNote/5, the href is DeliveryNote/5. The link therefore points
			// at the page already shown, while onclick opens the dialog.
			builder.AddAttribute(1, "href", NavigationManager.ToBaseRelativePath(NavigationManager.Uri));
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenVoucherComp(SelectedId)));
			builder.AddContent(3, VoucherRefCode);
			builder.CloseElement();
			builder.AddMarkupContent(4, "\n");

			// Link to the journal entry page, shown only with journal voucher permission
			builder.OpenComponent<Perm>(5);
			builder.AddAttribute(6, "Redirect", false);
			builder.AddAttribute(7, "ScreenCode", "JVR");
			builder.AddAttribute(8, "ChildContent", (RenderFragment<Dictionary<string, string>>)(jPerms => linkBuilder =>
			{
				linkBuilder.OpenElement(9, "a");
				linkBuilder.AddAttribute(10, "style", "cursor: pointer");
				linkBuilder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToVoucher(SelectedId)));
				linkBuilder.AddMarkupContent(12, "<i class=\"fa-solid fa-arrow-up-right-from-square\"></i>");
				linkBuilder.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(13, "\n\n");

			// Voucher dialog
			builder.OpenComponent<SfDialog>(14);
			builder.AddAttribute(15, "IsModal", true);
			builder.AddAttribute(16, "ShowCloseIcon", true);
			builder.AddAttribute(17, "AllowDragging", true);
			builder.AddAttribute(18, "EnableResize", true);
			builder.AddAttribute(19, "Visible", IsVoucherCompVisible);
			builder.AddAttribute(20, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => IsVoucherCompVisible = value));
			builder.AddAttribute(21, "ChildContent", (RenderFragment)(dialogBuilder =>
			{
				dialogBuilder.OpenComponent<DialogTemplates>(22);
				dialogBuilder.AddAttribute(23, "Header", (RenderFragment)(headerBuilder =>
				{
					headerBuilder.AddMarkupContent(24, "\n\t\t\tVouchers\n\t\t");
				}));
				dialogBuilder.AddAttribute(25, "Content", (RenderFragment)(contentBuilder =>
				{
					contentBuilder.OpenComponent<VoucherComp>(26);
					contentBuilder.AddAttribute(27, "Id", SelectedId);
					contentBuilder.AddAttribute(28, "ShowCostCenterColumn", false);
					contentBuilder.CloseComponent();
				}));
				dialogBuilder.CloseComponent();
				dialogBuilder.AddMarkupContent(29, "\n\t");
				dialogBuilder.OpenComponent<DialogPositionData>(30);
				dialogBuilder.AddAttribute(31, "X", "center");
				dialogBuilder.AddAttribute(32, "Y", "center");
				dialogBuilder.CloseComponent();
			}));
			// Must come after all of the dialog's attributes and before CloseComponent, because
			// the builder accepts no attribute after a non-attribute frame.
			builder.AddComponentReferenceCapture(33, value => VoucherDialog = (SfDialog)value);
			builder.CloseComponent();
		}
		#endregion
	}
}
