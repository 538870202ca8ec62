/*
 * Renders a report designer page where an authorized user picks a report, picks one of its print
 * templates, and drags fields between a visible list and a hidden list. The data lists and every
 * handler come from the base class ReportDesignerBase. Choosing a report calls GetTemplate,
 * choosing a template calls GetFieldHidden, and a drop on either list box calls Change or
 * ChangeHidden. Two modal dialogs share the page: one creates a template through NewTemplate, Save
 * and Cancel, and the other deletes templates, sets the default and switches orientation. All
 * markup except the trailing style block depends on PDictionary, which supplies every visible
 * caption by its English phrase.
 */
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Authorization;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Shared;
namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Only authenticated users reach this page; it is served at /ReportDesigner inside
    /// UserMLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(UserMLayout))]
    [Route("/ReportDesigner")]
    public class ReportDesigner : ReportDesignerBase
    {
        /// <summary>
        /// Builds the whole page on each render from the base class fields, so any handler that
        /// changes those fields shows up on the next render. Nested render fragments (builder2,
        /// builder3, builder4) are the child content, templates and dialog bodies of the components
        /// they sit in.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // While PDictionary is null, nothing but the style block is emitted, because every
            // caption below is looked up in it. The page shows its controls on the first render
            // after PDictionary is set.
            if (PDictionary is not null)
            {
                builder.OpenElement(0, "h3");
                // Each caption passes its English phrase as the key to
                // DictionaryExtension.GetValueOrDefault. Renaming a phrase here therefore also
                // changes which dictionary entry is looked up.
                builder.AddContent(1, DictionaryExtension.GetValueOrDefault(PDictionary,"Report Designer"));
                builder.CloseElement();
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "row mb-4");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "col-6");
                // The report picker uses a nullable int value, so a cleared selection reads as
                // null rather than as a report Id. No Value is bound, so the page learns the
                // selection only through the ValueChange event and the ReportDropDown reference.
                builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfComboBox<int?, ViewModels.ReportsView>>(6);
                builder.AddAttribute(7, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault(PDictionary,"Select a Report") ));
                // Reports is read on every render, so replacing the list in the base class
                // refreshes the choices.
                builder.AddAttribute(8, "DataSource", Reports);
                builder.AddAttribute(9, "AllowFiltering", true);
                // With custom values off, typed text that matches no report is not kept as the
                // combo box value. Filtering still narrows the list while the user types.
                builder.AddAttribute(10, "AllowCustom", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                builder.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder2) => {
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxEvents<int?, ViewModels.ReportsView>>(12);
                    // GetTemplate receives the change arguments, which carry the chosen report Id
                    // and its ReportsView item. It is the only link from the report picker to the
                    // template list.
                    builder2.AddAttribute(13, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, ViewModels.ReportsView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, ViewModels.ReportsView>>(this, GetTemplate)));
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(14, "\n                 ");
                    // Items are keyed by their Id property and shown by ReportName. These strings
                    // must match property names on ReportsView.
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ComboBoxFieldSettings>(15);
                    builder2.AddAttribute(16, "Value", "Id");
                    builder2.AddAttribute(17, "Text", "ReportName");
                    builder2.CloseComponent();
                }));
                // The captured component is stored in ReportDropDown once it has rendered, so the
                // field is null before the first render and while PDictionary is null.
                builder.AddComponentReferenceCapture(18, (object __value) => {
                    ReportDropDown = (Syncfusion.Blazor.DropDowns.SfComboBox<int?, EldeLin.Blazor.Shared.ViewModels.ReportsView>)__value;
                });
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(19, "\n         ");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-6 d-flex gap-3");
                // The template picker uses a non-nullable int, and TemplateSelected is two-way
                // bound through Value, ValueChanged and ValueExpression.
                builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, EldeLin.Blazor.Shared.ViewModels.ReportTemplatePrintView>>(22);
                builder.AddAttribute(23, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault(PDictionary, "Select a Template") ));
                builder.AddAttribute(24, "DataSource", ReportTemplates);
                builder.AddAttribute(25, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(TemplateSelected));
                // When the user picks a template, the callback writes the new Id into
                // TemplateSelected and the component re-renders with it.
                builder.AddAttribute(26, "ValueChanged",Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>( Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => TemplateSelected = __value, TemplateSelected))));
                builder.AddAttribute(27, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int32>>>(() => TemplateSelected ));
                builder.AddAttribute(28, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder2) => {
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int, EldeLin.Blazor.Shared.ViewModels.ReportTemplatePrintView>>(29);
                    // Beside the binding, ValueChange also calls GetFieldHidden with the chosen Id
                    // and ReportTemplatePrintView item.
                    builder2.AddAttribute(30, "ValueChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EldeLin.Blazor.Shared.ViewModels.ReportTemplatePrintView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EldeLin.Blazor.Shared.ViewModels.ReportTemplatePrintView>>(this, GetFieldHidden)));
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(31, "\n                 ");
                    // Template items are keyed by Id and labelled by TemplateName from
                    // ReportTemplatePrintView.
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(32);
                    builder2.AddAttribute(33, "Value", "Id");
                    builder2.AddAttribute(34, "Text", "TemplateName");
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(35, "\n                 ");
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListTemplates<EldeLin.Blazor.Shared.ViewModels.ReportTemplatePrintView>>(36);
                    // The footer sits inside the open template popup. Its button only sets
                    // Visible, which opens the create template dialog further down.
                    // IsDisabledAddButton decides whether a new template may be added.
                    builder2.AddAttribute(37, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((builder3) => {
                        builder3.OpenElement(38, "div");
                        builder3.AddAttribute(39, "class", "d-flex justify-content-center align-items-center flex-column p-2");
                        builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(40);
                        builder3.AddAttribute(41, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(IsDisabledAddButton));
                        builder3.AddAttribute(42, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => Visible = true)));
                        builder3.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder4) => {
                            builder4.AddContent(44, DictionaryExtension.GetValueOrDefault(PDictionary,"Add New Template") );
                        }));
                        builder3.CloseComponent();
                        builder3.CloseElement();
                    }));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(45, "\n             ");
                // The gear button opens the settings dialog by setting SettingsDialog.
                // SettingsTemplateIsDisabled keeps it unusable while that flag is true.
                builder.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(46);
                builder.AddAttribute(47, "IconClass", "fa-solid fa-gear");
                builder.AddAttribute(48, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.White));
                builder.AddAttribute(49, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(SettingsTemplateIsDisabled));
                builder.AddAttribute(50, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => SettingsDialog = true)));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(51, "\n    ");
                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "d-block");
                builder.OpenElement(54, "h3");
                builder.AddAttribute(55, "class", "text-center");
                // This heading is a static hint above the two field lists.
                builder.AddContent(56, DictionaryExtension.GetValueOrDefault(PDictionary,"You can drag and drop") );
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(57, "\n    ");
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "d-flex align-items-start gap-4");
                // The wrapper ids listbox1 and listbox2 are the selectors the style block at the
                // end sizes.
                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "id", "listbox1");
                builder.OpenElement(62, "h4");
                builder.AddAttribute(63, "class", "text-center");
                builder.AddContent(64, DictionaryExtension.GetValueOrDefault(PDictionary,"Fields") );
                builder.CloseElement();
                builder.AddMarkupContent(65, "\n            ");
                // The two list boxes share the scope "combined-list", so items can be dragged from
                // one into the other. The scope string here must stay identical to the one on the
                // hidden list. Both sort descending by their text field.
                builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfListBox<string[], EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>(66);
                builder.AddAttribute(67, "id", "Field");
                // ReportFields holds the visible fields of the selected template.
                // ReportFieldsHidden holds the rest.
                builder.AddAttribute(68, "DataSource", ReportFields);
                builder.AddAttribute(69, "Scope", "combined-list");
                builder.AddAttribute(70, "SortOrder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.DropDowns.SortOrder>(Syncfusion.Blazor.DropDowns.SortOrder.Descending));
                // While IsFactory is true, both lists are disabled, so the field layout cannot be
                // rearranged.
                builder.AddAttribute(71, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!IsFactory));
                builder.AddAttribute(71, "AllowDragAndDrop", true);
                builder.AddAttribute(72, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder2) => {
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxFieldSettings>(73);
                    // Items display their FieldName property.
                    builder2.AddAttribute(74, "Text", "FieldName");
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(75, "\n                ");
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxEvents<string[], EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>(76);
                    // A drop onto this list calls Change with the dropped ReportFieldView items.
                    // The hidden list routes its drops to ChangeHidden instead, so each handler
                    // knows the destination.
                    builder2.AddAttribute(77, "Dropped", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.DropEventArgs<EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.DropEventArgs<EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>(this, Change)));
                    builder2.CloseComponent();
                }));
                // ListBox1 receives this component instance after render, so the base class can
                // call it directly. It is null until then.
                builder.AddComponentReferenceCapture(78, (object __value) => {
                    ListBox1 = (Syncfusion.Blazor.DropDowns.SfListBox<string[], EldeLin.Blazor.Shared.ViewModels.ReportFieldView>)__value;
                });
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(79, "\n        ");
                builder.OpenElement(80, "div");
                builder.AddAttribute(81, "id", "listbox2");
                builder.OpenElement(82, "h4");
                builder.AddAttribute(83, "class", "text-center");
                builder.AddContent(84, DictionaryExtension.GetValueOrDefault(PDictionary,"Hidden Fields") );
                builder.CloseElement();
                builder.AddMarkupContent(85, "\n            ");
                // The hidden field list mirrors the visible one: same scope, sort order, enabled
                // rule and item text, with its own data source and drop handler.
                builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfListBox<string[], EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>(86);
                builder.AddAttribute(87, "id", "Hidden");
                builder.AddAttribute(88, "Scope", "combined-list");
                builder.AddAttribute(89, "DataSource", ReportFieldsHidden);
                builder.AddAttribute(90, "SortOrder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.DropDowns.SortOrder>(Syncfusion.Blazor.DropDowns.SortOrder.Descending));
                builder.AddAttribute(91, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!IsFactory));
                // Both list boxes set AllowDragAndDrop explicitly, alongside the shared scope.
                builder.AddAttribute(92, "AllowDragAndDrop", true);
                builder.AddAttribute(93, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder2) => {
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxFieldSettings>(94);
                    builder2.AddAttribute(95, "Text", "FieldName");
                    builder2.CloseComponent();
                    builder2.AddMarkupContent(96, "\n             ");
                    builder2.OpenComponent<Syncfusion.Blazor.DropDowns.ListBoxEvents<string[], EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>(97);
                    // Drops landing on the hidden list go to ChangeHidden.
                    builder2.AddAttribute(98, "Dropped", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.DropEventArgs<EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.DropEventArgs<EldeLin.Blazor.Shared.ViewModels.ReportFieldView>>(this, ChangeHidden)));
                    builder2.CloseComponent();
                }));
                // ListBox2 holds the hidden list instance after render.
                builder.AddComponentReferenceCapture(99, (object __value) => {
                    ListBox2 = (Syncfusion.Blazor.DropDowns.SfListBox<string[], EldeLin.Blazor.Shared.ViewModels.ReportFieldView>)__value;
                });
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                // The create template dialog is modal and 25% of the window wide. Its visibility
                // is two-way bound to Visible, so closing it with the close icon writes false
                // back.
                builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(100);
                builder.AddAttribute(101, "ShowCloseIcon", true);
                builder.AddAttribute(102, "AllowDragging", true);
                builder.AddAttribute(103, "IsModal", true);
                builder.AddAttribute(104, "Width", "25%");
                builder.AddAttribute(105, "Height", "fit-content");
                builder.AddAttribute(106, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Visible));
                builder.AddAttribute(107, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Visible = __value, Visible))));
                builder.AddAttribute(108, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder2) => {
                    builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(109);
                    builder2.AddAttribute(110, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((builder3) => {
                        builder3.AddContent(111, DictionaryExtension.GetValueOrDefault(PDictionary,"Create Template") );
                    }));
                    // The content fragment reads NewTemplate.TemplateName each time the dialog
                    // content renders, so NewTemplate must not be null by then.
                    builder2.AddAttribute(112, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((builder3) => {
                        builder3.AddContent(113, DictionaryExtension.GetValueOrDefault(PDictionary,"Template Name:") );
                        builder3.AddContent(114, " ");
                        builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(115);
                        // The text box is two-way bound to NewTemplate.TemplateName, so Save can
                        // read the typed name straight from NewTemplate.
                        builder3.AddAttribute(116, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(NewTemplate.TemplateName));
                        builder3.AddAttribute(117, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => NewTemplate.TemplateName = __value, NewTemplate.TemplateName))));
                        builder3.AddAttribute(118, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => NewTemplate.TemplateName));
                        builder3.CloseComponent();
                    }));
                    builder2.AddAttribute(119, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((builder3) => {
                        builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(120);
                        builder3.AddAttribute(121, "IsPrimary", true);
                        builder3.AddAttribute(122, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault(PDictionary,"Add") ));
                        // The Add button calls Save with the mouse event arguments. Closing the
                        // dialog or resetting the input is left to Save.
                        builder3.AddAttribute(123, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Save)));
                        builder3.CloseComponent();
                        builder3.AddMarkupContent(124, "\n                ");
                        builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(125);
                        builder3.AddAttribute(126, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DictionaryExtension.GetValueOrDefault(PDictionary,"Cancel") ));
                        // Cancel is wired the same way as Save, with the mouse arguments, and is
                        // the dialog's explicit way out besides the close icon.
                        builder3.AddAttribute(127, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel)));
                        builder3.CloseComponent();
                    }));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
                // The settings dialog is modal and 15% wide, with visibility two-way bound to
                // SettingsDialog, which the gear button sets to true.
                builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(128);
                builder.AddAttribute(129, "ShowCloseIcon", true);
                builder.AddAttribute(130, "AllowDragging", true);
                builder.AddAttribute(131, "IsModal", true);
                builder.AddAttribute(132, "Width", "15%");
                builder.AddAttribute(133, "Height", "fit-content");
                builder.AddAttribute(134, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(SettingsDialog));
                builder.AddAttribute(135, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SettingsDialog = __value, SettingsDialog))));
                builder.AddAttribute(136, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder2) => {
                    builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(137);
                    builder2.AddAttribute(138, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((builder3) => {
                        builder3.AddContent(139, DictionaryExtension.GetValueOrDefault(PDictionary,"Settings Templates") );
                    }));
                    builder2.AddAttribute(140, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((builder3) => {
                        builder3.OpenElement(141, "div");
                        builder3.AddAttribute(142, "class", "d-flex flex-column gap-3");
                        // One row is rendered per entry in ReportTemplates, so that list must not
                        // be null when the dialog content renders; an empty list leaves an empty
                        // column. Rows reuse the same sequence numbers on every pass and have no
                        // key, so they are matched between renders by position.
                        foreach(var template in ReportTemplates)
                        {
                            builder3.OpenElement(143, "div");
                            builder3.AddAttribute(144, "class", "d-flex gap-4");
                            builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(145);
                            builder3.AddAttribute(146, "IconClass", "fa-solid fa-trash");
                            builder3.AddAttribute(147, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.Red));
                            builder3.AddAttribute(148, "Confirm", true);
                            // Each foreach pass has its own template variable, so each row's
                            // delete button passes that row's Id. For example, the third row
                            // passes the third template's Id, not the last one's.
                            builder3.AddAttribute(149, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => DeleteTemplate(template.Id))));
                            // Deleting is blocked for the current default and for factory
                            // templates. With DefaultTemplate at 5, the row whose Id is 5 gets a
                            // disabled delete button.
                            builder3.AddAttribute(150, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(template.Id == DefaultTemplate || template.IsFactory));
                            builder3.CloseComponent();
                            builder3.AddMarkupContent(151, "\n                             ");
                            // Every radio button shares the group name "Templates", so only one
                            // can be selected at a time. Each row's value is its template Id as
                            // text, and Checked is bound to DefaultTemplate for every row.
                            builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfRadioButton<int>>(152);
                            builder3.AddAttribute(153, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>( template.TemplateName));
                            builder3.AddAttribute(154, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(template.Id.ToString()));
                            builder3.AddAttribute(155, "Name", "Templates");
                            // Besides the binding, the native onchange event calls OnChange with
                            // the raw ChangeEventArgs of the clicked radio button.
                            builder3.AddAttribute(156, "onchange",Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(OnChange)));
                            builder3.AddAttribute(157, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(DefaultTemplate));
                            // Selecting a row writes its Id back into DefaultTemplate, which then
                            // also decides which delete button is disabled.
                            builder3.AddAttribute(158, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DefaultTemplate = __value, DefaultTemplate))));
                            builder3.AddAttribute(159, "CheckedExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int32>>>(() => DefaultTemplate));
                            builder3.CloseComponent();
                            builder3.AddMarkupContent(160, "\n                              \n                             ");
                            builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(161);
                            builder3.AddAttribute(162, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors>(EldeLin.Blazor.Shared.Components.inputs.MdButton.Colors.Blue));
                            // The orientation button passes the row's Id and its current
                            // IsLandscape value, leaving the switch to
                            // ReportTemplateChangeOrentation. Factory templates cannot change
                            // orientation.
                            builder3.AddAttribute(163, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () => await ReportTemplateChangeOrentation(template.Id,template.IsLandscape))));
                            builder3.AddAttribute(164, "IsDisabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(template.IsFactory));
                            builder3.AddAttribute(165, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((builder4) => {
                                // The label shows the current orientation, not the target one:
                                // IsLandscape true shows "Landscape" and false shows "Portrait".
                                if (template.IsLandscape)
                                {
                                    builder4.AddContent(166, DictionaryExtension.GetValueOrDefault(PDictionary,"Landscape") );
                                }
                                else
                                {
                                    builder4.AddContent(167, DictionaryExtension.GetValueOrDefault(PDictionary,"Portrait") );
                                }
                            }));
                            builder3.CloseComponent();
                            builder3.CloseElement();
                        }
                        builder3.CloseElement();
                    }));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }
            // The style block is emitted even when PDictionary is null. flex 1 1 100% on both
            // wrappers lets the two lists grow equally and split the row in half. The radio and
            // checkbox wrappers are centered vertically so labels line up with their controls.
            builder.AddMarkupContent(168, "<style>\n    #listbox1 {\n        flex: 1 1 100%;\n    }\n\n    #listbox2 {\n        flex: 1 1 100%;\n    }\n\n    .e-radio-wrapper, .e-checkbox-wrapper {\n        display: flex;\n        align-items: center;\n    }\n</style>");
        }
    }
}
