/*
 * Shows a small modal dialog holding a Fabric-type spinner labelled with Message while IsVisible
 * is true, and leaves the dialog out of the render tree entirely when it is false. The style block
 * is written on every render, whether or not the dialog is present. Visibility changes reported by
 * the dialog or the spinner are written into the local IsVisible parameter.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;

namespace EldeLin.Blazor.Shared.PointofSales.Components;

[Authorize]
public class PosSpinnerDialogBox : ComponentBase
{
    /// <summary>
    /// These rules target the "Progress" dialog ID and the "spinner-color" class set below, so
    /// those names must stay in step with them.
    /// </summary>
    private const string SpinnerStyle = "<style>\n\n\tdiv#Progress {\n\t\tborder-radius: 20px;\n\t\tborder: 2px solid black;\n\t}\n\n\tdiv#Progress_dialog-content {\n\t\tborder-radius: 20px;\n\t\tbackground-color: white !important;\n\t\tborder: 2px solid black;\n\t}\n\n\t.DialogMessage {\n\t\tfont-size: 1.8rem;\n\t\tfont-weight: bold;\n\t\tcolor: #606060;\n\t}\n\n\tdiv#Progress_dialog-content {\n\t\tborder-radius: 21px;\n\t\tbackground-color: white !important;\n\t\tborder: 2px solid black;\n\t}\n\n\t.e-spinner-pane.spinner-color.e-spin-show {\n\t\tbackground-color: #ffffff00 !important;\n\t}\n\n\t.e-spinner-pane.spinner-color .e-spinner-inner .e-spin-material {\n\t\tstroke: #fa6e00 !important;\n\t}\n\n\t.e-spinner-pane .e-spinner-inner .e-spin-material {\n\t\tstroke: #fa6e00 !important;\n\t}\n\n\t.e-spinner-pane .e-spinner-inner .e-spin-label {\n\t\tfont-size: 1.8rem !important;\n\t\ttext-align: center;\n\t\tfont-weight: 600;\n\t\tcolor: black;\n\t}\n</style>";

    [Parameter]
    public bool IsVisible { get; set; }

    [Parameter]
    public EventCallback<bool> IsVisibleChanged { get; set; }

    [Parameter]
    public string Message { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Because nothing is rendered when hidden, the dialog and spinner are built anew each time
        // IsVisible turns true rather than toggled.
        if (IsVisible)
        {
            builder.OpenComponent<SfDialog>(0);
            builder.AddAttribute(1, "ID", "Progress");
            builder.AddAttribute(2, "IsModal", true);
            builder.AddAttribute(3, "Width", "245");
            builder.AddAttribute(4, "Height", "245");
            builder.AddAttribute(5, "Visible", IsVisible);
            // Only the local IsVisible is updated here; IsVisibleChanged is not raised from this
            // component.
            builder.AddAttribute(6, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsVisible = value; }));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(8);
                dialog.AddAttribute(9, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(10, "div");
                    content.AddAttribute(11, "class", " d-flex justify-content-center");
                    content.OpenComponent<SfSpinner>(12);
                    // Message becomes the spinner's label, which stays blank with the default
                    // empty string.
                    content.AddAttribute(13, "Label", Message);
                    content.AddAttribute(14, "Type", SpinnerType.Fabric);
                    content.AddAttribute(15, "Size", "80");
                    content.AddAttribute(16, "CssClass", "spinner-color");
                    content.AddAttribute(17, "Visible", IsVisible);
                    content.AddAttribute(18, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsVisible = value; }));
                    content.CloseComponent();
                    content.CloseElement();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.AddMarkupContent(19, SpinnerStyle);
    }
}
