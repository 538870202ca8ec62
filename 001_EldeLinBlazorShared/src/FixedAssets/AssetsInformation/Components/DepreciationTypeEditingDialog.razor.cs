/*
 * Modal dialog for editing one depreciation type, with its English name, Arabic name and number of
 * months bound directly to EditingType. A parent calls OpenDialog to fill and show it. The Save
 * button runs SaveType, which checks both names, sends the type to
 * AssetService.UpdateDepreciationType, passes the server's reply to OnSave and then hides the
 * dialog. Visibility is tracked both in _dialogVisible, which is rendered as Visible, and through
 * ShowAsync/HideAsync on the captured dialog reference.
 */
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.FixedAssets.AssetsInformation.Components;

public class DepreciationTypeEditingDialog:ComponentBase
{
    [Parameter]
    public EventCallback<DepreciationTypeView> OnSave { get; set; }
    [Inject]
    public Blazored.Toast.Services.IToastService _ToastService{ get; set; }
    [CascadingParameter]
    public EldeLin.Blazor.Shared.Shared.Error Error { get; set; } = new();
    [Inject]
    public IAssetService AssetService { get; set; }
    [Inject]
    public EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }
    /// <summary>
    /// The text boxes write straight into this object. Once OpenDialog assigns a caller's instance,
    /// that instance changes as the user types, even if the dialog is then closed without saving.
    /// </summary>
    public DepreciationTypeView EditingType { get; set; } = new DepreciationTypeView();
    public Syncfusion.Blazor.Popups.SfDialog EditingDialog { get; set; } = new Syncfusion.Blazor.Popups.SfDialog();
    /// <summary>
    /// Rendered as the dialog's Visible value. OpenDialog, SaveType and VisibleChanged set it, so a
    /// re-render passes the current state.
    /// </summary>
    private bool _dialogVisible;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(0);
        builder.AddAttribute(1, "Visible", _dialogVisible);
        // Keeps _dialogVisible in step when the dialog closes itself, for example through the
        // close icon.
        builder.AddAttribute(44, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => _dialogVisible = value));
        builder.AddAttribute(2, "IsModal", true);
        builder.AddAttribute(3, "ShowCloseIcon", true);
        builder.AddAttribute(4, "Width", "500");
        builder.AddAttribute(5, "ChildContent", new RenderFragment(builder2 =>
        {
            builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(6);
            builder2.AddAttribute(7, "Header", new RenderFragment(builder3 =>
            {
                builder3.AddMarkupContent(8, "<h3></h3>");
            }));
            builder2.AddAttribute(9, "Content", new RenderFragment(builder3 =>
            {
                builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Cards.GridItem>(10);
                builder3.AddAttribute(11, "NameTemplate", new RenderFragment(builder4 =>
                {
                    builder4.AddContent(12, "Type Name");
                }));
                builder3.AddAttribute(13, "ChildContent", new RenderFragment(builder4 =>
                {
                    builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(14);
                    builder4.AddAttribute(15, "Value", EditingType.TypeName);
                    builder4.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditingType.TypeName = value));
                    // Paired with Value and ValueChanged, this gives the text box the two-way
                    // binding that the Razor @bind-Value syntax would produce.
                    Expression<Func<string>> typeNameExpression = () => EditingType.TypeName;
                    builder4.AddAttribute(17, "ValueExpression", typeNameExpression);
                    builder4.CloseComponent();
                }));
                builder3.CloseComponent();

                builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Cards.GridItem>(19);
                builder3.AddAttribute(20, "NameTemplate", new RenderFragment(builder4 =>
                {
                    builder4.AddContent(21, "Arabic Type Name");
                }));
                builder3.AddAttribute(22, "ChildContent", new RenderFragment(builder4 =>
                {
                    builder4.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(23);
                    builder4.AddAttribute(24, "Value", EditingType.ArabicTypeName);
                    builder4.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EditingType.ArabicTypeName = value));
                    Expression<Func<string>> arabicTypeNameExpression = () => EditingType.ArabicTypeName;
                    builder4.AddAttribute(26, "ValueExpression", arabicTypeNameExpression);
                    builder4.CloseComponent();
                }));
                builder3.CloseComponent();

                builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Cards.GridItem>(28);
                builder3.AddAttribute(29, "NameTemplate", new RenderFragment(builder4 =>
                {
                    builder4.AddContent(30, "Number of Months");
                }));
                builder3.AddAttribute(31, "ChildContent", new RenderFragment(builder4 =>
                {
                    // The byte type limits Months to 0 through 255, and Min is set to that lower
                    // end.
                    builder4.OpenComponent<EldeLin.Blazor.Shared.Inventory_Pages.Transactions.GridComponents.MdNumericTextBox<byte>>(32);
                    builder4.AddAttribute(33, "Min", byte.MinValue);
                    builder4.AddAttribute(34, "Value", EditingType.Months);
                    builder4.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<byte>(this, value => EditingType.Months = value));
                    builder4.CloseComponent();
                }));
                builder3.CloseComponent();
            }));
            builder2.AddAttribute(36, "FooterTemplate", new RenderFragment(builder3 =>
            {
                builder3.OpenElement(37, "div");
                builder3.AddAttribute(38, "class", "d-flex justify-content-end gap-3");
                builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(39);
                builder3.AddAttribute(40, "OnClick", EventCallback.Factory.Create(this, SaveType));
                builder3.AddAttribute(41, "ChildContent", new RenderFragment(builder4 =>
                {
                    builder4.AddContent(42, "Save");
                }));
                builder3.CloseComponent();
                builder3.CloseElement();
            }));
            builder2.CloseComponent();
        }));
        // Replaces the placeholder SfDialog with the rendered instance, so ShowAsync and HideAsync
        // act on the dialog on screen.
        builder.AddComponentReferenceCapture(43, value => EditingDialog = (Syncfusion.Blazor.Popups.SfDialog)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// With a null argument the current EditingType stays in the form, so reopening without a type
    /// shows whatever was edited last. Only a new component instance starts from an empty
    /// DepreciationTypeView.
    /// </summary>
    public async void OpenDialog(DepreciationTypeView type = null)
    {
        if (type != null)
        {
            EditingType = type;
        }
        _dialogVisible = true;
        await EditingDialog.ShowAsync();
    }
    public async Task SaveType()
    {
        try
        {
            // Whitespace-only names pass this check. On failure the dialog stays open and nothing
            // is sent.
            if (string.IsNullOrEmpty(EditingType.TypeName) || string.IsNullOrEmpty(EditingType.ArabicTypeName))
            {
                _ToastService.ShowInfo("Type Name and Arabic Type Name are required");
                return;
            }
            // OnSave receives the service's response, not EditingType. The dialog hides only after
            // the callback finishes, so an exception here or in OnSave leaves it open.
            var response = await AssetService.UpdateDepreciationType(EditingType);
           await OnSave.InvokeAsync(response);
            _dialogVisible = false;
            await EditingDialog.HideAsync();
        }
        catch (Exception ex)
        {
            // Any exception, including one from the service or from OnSave, is passed to the
            // cascading Error handler together with the current right-to-left flag.
            await Error.ProcessError(ex,_languageHelper.IsRTL);
        }
    }
}
