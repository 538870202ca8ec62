/*
 * Builds the Document Types Settings page by hand with a RenderTreeBuilder: a screen-explanation
 * component, a title, a dropdown of document types and, once a type is chosen, action buttons and
 * two multiline text boxes. All page state comes from DocumentTypeSettingBase. IsEditing decides
 * which buttons show, whether the text boxes accept input and whether the dropdown is locked.
 * ChoosenDocumentTypeId decides whether the editor section exists at all. A selection goes through
 * ValueChanged to DocTypeIdChangeHandler, while text edits are written straight into
 * DocumentTypeSettingToEdit, the same object the save and delete handlers receive.
 */
#pragma warning disable CA1050 // Declare types in namespaces
#nullable enable
using System;
using System.Net.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Syncfusion.Blazor.DropDowns;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Setup;

/// <summary>
/// Only authorized users can reach the /DocumentTypesSetting route, and the page renders inside
/// InventoryLayout.
/// </summary>
[Authorize]
[Layout(typeof(InventoryLayout))]
[Route("/DocumentTypesSetting")]
public class DocumentTypeSettings : DocumentTypeSettingBase
{
    [Inject] HttpClient? Http { get; set; }
    [Inject] NavigationManager? NavigationManager { get; set; }

    /// <summary>
    /// Blazor diffs renders by the literal sequence numbers passed to each call, so they must stay
    /// constant and unique. Numbering runs straight through the conditional block and the nested
    /// ChildContent fragment so no two frames share a number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The explanation component gets three fixed values by attribute name. Customid is passed
        // as a nullable int.
        builder.OpenComponent<ScreenExplantionComp>(0);
        builder.AddAttribute(1, "Screenid", 314);
        builder.AddAttribute(2, "Customid", (int?)289);
        builder.AddAttribute(3, "CallerId", 2);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");

        builder.OpenElement(5, "div");
        builder.OpenElement(6, "div");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "title_div");
        builder.OpenElement(9, "h3");
        builder.AddContent(10, TranslateTxt("Document Types Settings"));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "content_div");

        builder.OpenElement(13, "div");
        builder.OpenElement(14, "h4");
        builder.AddContent(15, TranslateTxt("Document Type"));
        builder.CloseElement();
        // The dropdown is disabled while editing, so the chosen type cannot change under an
        // unsaved edit. Its items come from DocumentTypesList.
        builder.OpenComponent<SfDropDownList<byte?, DocumentTypeViewModel>>(16);
        builder.AddAttribute(17, "Enabled", !IsEditing);
        builder.AddAttribute(18, "Placeholder", TranslateTxt("Choose a Document Type"));
        builder.AddAttribute(19, "DataSource", DocumentTypesList);
        builder.AddAttribute(20, "ValueChanged",
            EventCallback.Factory.Create<byte?>(this, e => DocTypeIdChangeHandler(e.Value)));
        // Field settings go in as child content and map each item's DocumentName to the shown text
        // and its Id to the byte? value.
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(fields =>
        {
            fields.OpenComponent<DropDownListFieldSettings>(22);
            fields.AddAttribute(23, "Text", "DocumentName");
            fields.AddAttribute(24, "Value", "Id");
            fields.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // With no type chosen, only the title and dropdown render.
        if (ChoosenDocumentTypeId.HasValue)
        {
            builder.OpenElement(25, "div");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "control_buttons");

            // Visible toggles on IsEditing, so view mode shows only the pen button and edit mode
            // shows only save, delete and discard. Handlers created through EventCallback.Factory
            // re-render this component after they run, which is what applies the IsEditing change.
            builder.OpenComponent<MdButton>(28);
            builder.AddAttribute(29, "OnClick", EventCallback.Factory.Create(this, () => IsEditing = true));
            builder.AddAttribute(30, "IconClass", "fa-solid fa-pen");
            builder.AddAttribute(31, "Visible", !IsEditing);
            builder.CloseComponent();
            builder.AddMarkupContent(32, " ");

            builder.OpenComponent<MdButton>(33);
            // Save and delete take DocumentTypeSettingToEdit as it stands, already holding any
            // typed text. Save, delete and discard all set Confirm.
            builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create(this, () => SaveSetting(DocumentTypeSettingToEdit)));
            builder.AddAttribute(35, "IconClass", "fa-solid fa-floppy-disk");
            builder.AddAttribute(36, "Visible", IsEditing);
            builder.AddAttribute(37, "Confirm", true);
            builder.CloseComponent();
            builder.AddMarkupContent(38, " ");

            builder.OpenComponent<MdButton>(39);
            builder.AddAttribute(40, "Visible", IsEditing);
            builder.AddAttribute(41, "OnClick", EventCallback.Factory.Create(this, () => DeleteSetting(DocumentTypeSettingToEdit)));
            builder.AddAttribute(42, "IconClass", "fa-solid fa-trash-can");
            builder.AddAttribute(43, "Color", MdButton.Colors.Red);
            builder.AddAttribute(44, "Confirm", true);
            builder.CloseComponent();
            builder.AddMarkupContent(45, " ");

            builder.OpenComponent<MdButton>(46);
            builder.AddAttribute(47, "Visible", IsEditing);
            builder.AddAttribute(48, "OnClick", EventCallback.Factory.Create(this, DiscardChanges));
            builder.AddAttribute(49, "IconClass", "fa-solid fa-arrow-rotate-left");
            builder.AddAttribute(50, "Confirm", true);
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(51, "h4");
            builder.AddContent(52, TranslateTxt("Default additional Term"));
            builder.CloseElement();
            // Value plus a ValueChanged callback that assigns DefaultTerm forms a manual two-way
            // binding. Input is capped at 200 characters and allowed only while editing.
            builder.OpenComponent<MdTextBox>(53);
            builder.AddAttribute(54, "Enabled", IsEditing);
            builder.AddAttribute(55, "Multiline", true);
            builder.AddAttribute(56, "MaxLength", 200);
            builder.AddAttribute(57, "Value", DocumentTypeSettingToEdit.DefaultTerm);
            builder.AddAttribute(58, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => DocumentTypeSettingToEdit.DefaultTerm = value));
            builder.CloseComponent();

            builder.OpenElement(59, "h4");
            builder.AddContent(60, TranslateTxt("Default Description"));
            builder.CloseElement();
            // This box follows the same binding pattern and 200-character cap, applied to
            // DefaultDescription.
            builder.OpenComponent<MdTextBox>(61);
            builder.AddAttribute(62, "Enabled", IsEditing);
            builder.AddAttribute(63, "Multiline", true);
            builder.AddAttribute(64, "MaxLength", 200);
            builder.AddAttribute(65, "Value", DocumentTypeSettingToEdit.DefaultDescription);
            builder.AddAttribute(66, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => DocumentTypeSettingToEdit.DefaultDescription = value));
            builder.CloseComponent();

            builder.CloseElement();
        }

        // These close the content_div, the inner div and the outer div in reverse order of
        // opening, since every OpenElement needs a matching CloseElement.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
