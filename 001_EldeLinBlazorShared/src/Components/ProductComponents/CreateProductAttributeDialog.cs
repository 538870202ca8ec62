/*
 * Renders a modal dialog where the user types a name and saves it as a new product attribute, with
 * its markup built by hand in a render tree. The dialog's visibility follows DialogOpened, which
 * OpenDialog, the close icon, Discard and a successful save all change. SaveAttribute reads the
 * name bound from the text box, checks it through the attributes service, and flags an empty or
 * taken name through CssClass and the tooltip. On success it creates the attribute and passes the
 * service's result to the parent through AttributeSaved. Visible labels go through TranslateTxt,
 * which depends on the injected language helper.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;

namespace EldeLin.Blazor.Shared.Components.ProductComponents;
public class CreateProductAttributeDialog : ComponentBase
{
    /// <summary>
    /// Raised after a successful save with the attribute object returned by CreateProductAttribute,
    /// not the local productAttribute.
    /// </summary>
    [Parameter] public EventCallback<ProductAttributeDto> AttributeSaved { get; set; }
    [Inject] public LanguageHelper languageHelper { get; set; }
    [Inject] public IProductAttributesService PAService { get; set; }
    [Inject] public IToastService ToastService { get; set; }

    /// <summary>
    /// Bound to the dialog's Visible attribute; VisibleChanged writes it back so closing by the
    /// icon keeps it in step.
    /// </summary>
    public bool DialogOpened { get; set; }
    public ProductAttributeDto productAttribute { get; set; } = new ProductAttributeDto();
    /// <summary>
    /// Empty for normal display, "e-error" after a failed check; SaveAttribute clears it at the
    /// start of each attempt.
    /// </summary>
    public string CssClass { get; set; } = string.Empty;
    /// <summary>
    /// These placeholder instances are replaced by the reference captures on render, so
    /// SaveAttribute's FocusAsync and OpenAsync act on the rendered components.
    /// </summary>
    public SfTextBox NameTextBox { get; set; } = new SfTextBox();
    public SfTooltip NameTooltip { get; set; } = new SfTooltip();

    /// <summary>
    /// Sequence numbers are literal and unique within this method, so Blazor can diff renders; keep
    /// them fixed when editing and give new nodes unused numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfDialog>(0);
        builder.AddAttribute(1, "IsModal", true);
        builder.AddAttribute(2, "Width", "350");
        builder.AddAttribute(3, "ShowCloseIcon", true);
        builder.AddAttribute(4, "Visible", DialogOpened);
        builder.AddAttribute(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => DialogOpened = value));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(7);
            dialogBuilder.AddAttribute(8, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddContent(9, TranslateTxt("New Product Attribute"));
                headerBuilder.AddMarkupContent(10, ";\n");
            }));
            dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<GridItem>(12);
                contentBuilder.AddAttribute(13, "NameTemplate", (RenderFragment)(nameBuilder =>
                {
                    nameBuilder.AddContent(14, TranslateTxt("Attribute Name"));
                }));
                contentBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenElement(16, "div");
                    itemBuilder.AddAttribute(17, "style", "width:100%");
                    itemBuilder.OpenComponent<SfTooltip>(18);
                    // Tooltip side flips with reading direction so it opens on the text box's
                    // trailing edge.
                    itemBuilder.AddAttribute(19, "Position", languageHelper.IsRTL ? Position.BottomLeft : Position.BottomRight);
                    // Target must match the inner div id "attrdiv"; with OpensOn "Custom" the
                    // tooltip opens only when SaveAttribute calls OpenAsync.
                    itemBuilder.AddAttribute(20, "Target", "#attrdiv");
                    itemBuilder.AddAttribute(21, "OpensOn", "Custom");
                    itemBuilder.AddAttribute(22, "Content", TranslateTxt("An Attribute with this name already exists"));
                    itemBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(tooltipBuilder =>
                    {
                        tooltipBuilder.OpenElement(24, "div");
                        tooltipBuilder.AddAttribute(25, "id", "attrdiv");
                        tooltipBuilder.OpenComponent<SfTextBox>(26);
                        tooltipBuilder.AddAttribute(27, "CssClass", CssClass);
                        tooltipBuilder.AddAttribute(28, "Value", productAttribute.AttributeName);
                        tooltipBuilder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => productAttribute.AttributeName = value));
                        // ValueExpression tells the text box which property it edits, alongside
                        // the Value and ValueChanged pair.
                        tooltipBuilder.AddAttribute(30, "ValueExpression", (Expression<Func<string>>)(() => productAttribute.AttributeName));
                        tooltipBuilder.AddComponentReferenceCapture(31, reference => NameTextBox = (SfTextBox)reference);
                        tooltipBuilder.CloseComponent();
                        tooltipBuilder.CloseElement();
                    }));
                    itemBuilder.AddComponentReferenceCapture(32, reference => NameTooltip = (SfTooltip)reference);
                    itemBuilder.CloseComponent();
                    itemBuilder.CloseElement();
                }));
                contentBuilder.CloseComponent();
            }));
            dialogBuilder.AddAttribute(33, "FooterTemplate", (RenderFragment)(footerBuilder =>
            {
                footerBuilder.OpenElement(34, "div");
                footerBuilder.AddAttribute(35, "class", "FlexEnd text-gap");
                footerBuilder.OpenComponent<MdButton>(36);
                footerBuilder.AddAttribute(37, "IconClass", "fa-solid fa-save");
                // Save runs SaveAttribute; any exception there becomes a warning toast rather than
                // reaching the renderer.
                footerBuilder.AddAttribute(38, "OnClick", EventCallback.Factory.Create(this, SaveAttribute));
                footerBuilder.AddAttribute(39, "ChildContent", (RenderFragment)(saveBuilder =>
                {
                    saveBuilder.AddContent(40, TranslateTxt("Save"));
                }));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(41, "\n");
                footerBuilder.OpenComponent<MdButton>(42);
                footerBuilder.AddAttribute(43, "IconClass", "fa-solid fa-times");
                footerBuilder.AddAttribute(44, "Color", MdButton.Colors.Gray);
                // Discard only hides the dialog; the typed name stays in productAttribute.
                footerBuilder.AddAttribute(45, "OnClick", EventCallback.Factory.Create(this, () => DialogOpened = false));
                footerBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(discardBuilder =>
                {
                    discardBuilder.AddContent(47, TranslateTxt("Discard"));
                }));
                footerBuilder.CloseComponent();
                footerBuilder.CloseElement();
            }));
            dialogBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Meant to be called by a parent through a component reference, so StateHasChanged is called
    /// to re-render with the dialog visible.
    /// </summary>
    public void OpenDialog()
    {
        DialogOpened = true;
        StateHasChanged();
    }
    /// <summary>
    /// Validates in order, empty name first and then the server-side duplicate check, stopping at
    /// the first failure with the box marked, focused and, for duplicates, the tooltip shown. Only
    /// when both pass does it create the attribute, notify the parent and close.
    /// </summary>
    public async Task SaveAttribute()
    {
        try
        {
            CssClass = string.Empty;
            // Clears any tooltip left open by an earlier duplicate-name attempt.
            await NameTooltip.CloseAsync();
            if (string.IsNullOrEmpty(productAttribute.AttributeName))
            {
                CssClass = "e-error";
                await NameTextBox.FocusAsync();
                return;
            }
            // The name is URL-encoded before the service call, so "Red Color" is sent as
            // "Red+Color".
            if (await PAService.AttributeNameIsUsed(HttpUtility.UrlEncode(productAttribute.AttributeName)))
            {
                CssClass = "e-error";
                await NameTextBox.FocusAsync();
                await NameTooltip.OpenAsync();
                return;
            }
            else
                CssClass = string.Empty;
            await NameTooltip.CloseAsync();
            // DisplayName is copied from the name, so a new attribute starts with both equal.
            productAttribute.DisplayName = productAttribute.AttributeName;
            var attribute = await PAService.CreateProductAttribute(productAttribute);
            // The parent's handler is awaited before the dialog closes; if it throws, the dialog
            // stays open and the message is toasted.
            await AttributeSaved.InvokeAsync(attribute);
            DialogOpened = false;
        }
        catch (Exception ex)
        {
            ToastService.ShowWarning(ex.Message);
        }
    }
    #region Translate Text
    /// <summary>
    /// The lookup table is rebuilt on every call. For Arabic the key is mapped through it and keys
    /// not in the table give null; for any other language code the English key is returned as is.
    /// </summary>
    public string TranslateTxt(string key)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("New Product Attribute", "صفة صنف جديدة");
        dic.Add("Save", "حفظ");
        dic.Add("Discard", "إالغاء");
        dic.Add("Attribute Name", "اسم الصفة");
        dic.Add("", "");
        // LangCode is compared in lower case, so "AR" and "ar" both select the Arabic table.
        if (languageHelper.LangCode.ToLower() == "ar")
        {
            return dic.GetValueOrDefault(key);
        }
        return key;
    }
    #endregion
}
