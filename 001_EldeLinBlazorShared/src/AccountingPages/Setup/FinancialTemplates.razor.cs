/*
 * Builds the financial report templates page directly with RenderTreeBuilder. A Perm component for
 * screen code "AFRT" passes a permissions dictionary into the page, and that dictionary decides
 * whether the add button appears and is handed on to each TemplateComp. BuildPage wraps the title,
 * the add button and the body in PageTemplate, then appends an explanation component. BuildBody
 * lists the templates, adds the new-template form while IsAddingNew is set, and adds the sidebar.
 * The form fields and the search bar write back into base-class state (NewTemplateToAdd,
 * searchText) through bind callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.RecursiveComps;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    /// <summary>
    /// Only authorized users can reach the "/FinancialTemplates" route, and the page is rendered
    /// inside AccountsLayout.
    /// </summary>
    [Authorize]
    [Layout(typeof(AccountsLayout))]
    [Route("/FinancialTemplates")]
    public class FinancialTemplates : FinancialTemplateBase
    {
        /// <summary>
        /// Every element gets this attribute so that the CSS scoped to this component matches it;
        /// the literal markup at the row-2 div repeats the same value inline, so both must change
        /// together.
        /// </summary>
        private const string ScopeAttribute = "b-shthty3gwe";

        /// <summary>
        /// Every part of the page is built inside the fragment handed to Perm, so the body only
        /// sees the permission dictionary that Perm supplies when it invokes ChildContent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "AFRT");
            builder.AddAttribute(2, "ChildContent",
                (RenderFragment<Dictionary<string, string>>)(perms => pageBuilder => BuildPage(pageBuilder, perms)));
            builder.CloseComponent();
        }

        private void BuildPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Each sequence number belongs to its call site and must stay fixed, because the
            // renderer diffs by these numbers; inside loops the same number is reused on every
            // pass.
            builder.OpenComponent<PageTemplate>(3);
            builder.AddAttribute(4, "TopLeft", (RenderFragment)(topLeft =>
            {
                topLeft.OpenComponent<Title>(5);
                topLeft.AddAttribute(6, "ChildContent", (RenderFragment)(titleContent =>
                    titleContent.AddContent(7, DictionaryExtension.GetValueOrDefault(langDictionary, "Financial Report Templates"))));
                topLeft.CloseComponent();
            }));
            builder.AddAttribute(8, "BottomLeft", (RenderFragment)(bottomLeft =>
            {
                // Only the presence of the "ADD" key is checked; its value is never read.
                if (perms.ContainsKey("ADD"))
                {
                    bottomLeft.OpenComponent<MdButton>(9);
                    bottomLeft.AddAttribute(10, "IconClass", "fa-solid fa-plus");
                    bottomLeft.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, AddNewTemplate));
                    bottomLeft.AddAttribute(12, "ChildContent", (RenderFragment)(buttonContent =>
                        buttonContent.AddContent(13, DictionaryExtension.GetValueOrDefault(langDictionary, "Add New"))));
                    bottomLeft.CloseComponent();
                }
            }));
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(body => BuildBody(body, perms)));
            builder.CloseComponent();
            // The explanation component sits after PageTemplate rather than inside it, and always
            // passes the fixed ids 68 and 191.
            builder.AddMarkupContent(103, "\n\t");
            builder.OpenComponent<ScreenExplantionComp>(104);
            builder.AddAttribute(105, "Screenid", 68);
            builder.AddAttribute(106, "Customid", (int?)191);
            builder.CloseComponent();
        }

        private void BuildBody(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // The nesting is section, then main-body, then templates; the sidebar is added later
            // inside the section, next to main-body.
            builder.OpenElement(15, "section");
            builder.AddAttribute(16, "class", "page-container");
            builder.AddAttribute(17, ScopeAttribute);
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "main-body");
            builder.AddAttribute(20, ScopeAttribute);
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "templates");
            builder.AddAttribute(23, ScopeAttribute);

            // With zero templates the loop would render nothing as well, so this check only skips
            // the enumeration.
            if (Templates.Count > 0)
            {
                foreach (ReportTemplate template in Templates)
                {
                    // Every template gets the same permissions and language dictionary; no key is
                    // set, so on re-render components are matched to templates by position.
                    builder.OpenComponent<TemplateComp>(24);
                    builder.AddAttribute(25, "Perms", perms);
                    builder.AddAttribute(26, "LangDictionary", langDictionary);
                    builder.AddAttribute(27, "template", template);
                    builder.CloseComponent();
                }
            }

            // The unsaved form is rendered after the existing templates in the same container, so
            // it shows as the last card.
            if (IsAddingNew)
            {
                BuildNewTemplateForm(builder);
            }

            // The first call closes templates and the second closes main-body; the section stays
            // open until after the sidebar.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(90, "\n\t\t\t\t");
            BuildSideBar(builder);
            builder.CloseElement();
        }

        private void BuildNewTemplateForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "template");
            builder.AddAttribute(30, ScopeAttribute);

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "row-1");
            builder.AddAttribute(33, ScopeAttribute);

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "report-name");
            builder.AddAttribute(36, ScopeAttribute);
            builder.OpenElement(37, "label");
            builder.AddAttribute(38, ScopeAttribute);
            builder.AddContent(39, DictionaryExtension.GetValueOrDefault(langDictionary, "Template Name"));
            builder.CloseElement();
            builder.AddMarkupContent(40, "\n\t\t\t\t\t\t\t\t\t\t");
            builder.OpenElement(41, "input");
            // The input shows Name and its onchange binder writes the text back;
            // SetUpdatesAttributeName marks "value" as the attribute this event updates, so the
            // renderer keeps it in sync with what the user typed.
            builder.AddAttribute(42, "value", BindConverter.FormatValue(NewTemplateToAdd.Name));
            builder.AddAttribute<Microsoft.AspNetCore.Components.ChangeEventArgs>(43, "onchange", EventCallback.Factory.CreateBinder(this,
                value => { NewTemplateToAdd.Name = value; }, NewTemplateToAdd.Name));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(44, ScopeAttribute);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(45, "\n\t\t\t\t\t\t\t\t\t");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "report-type");
            builder.AddAttribute(48, ScopeAttribute);
            builder.OpenElement(49, "label");
            builder.AddAttribute(50, ScopeAttribute);
            builder.AddContent(51, DictionaryExtension.GetValueOrDefault(langDictionary, "Type"));
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n\t\t\t\t\t\t\t\t\t\t");
            builder.OpenElement(53, "select");
            // The select binds to a nullable byte, so the binder must parse the chosen option's
            // value, which comes from reportType.Id, back into ReportTypeId.
            builder.AddAttribute(54, "value", BindConverter.FormatValue<byte?>(NewTemplateToAdd.ReportTypeId));
            builder.AddAttribute<Microsoft.AspNetCore.Components.ChangeEventArgs>(55, "onchange", EventCallback.Factory.CreateBinder<byte?>(this,
                value => { NewTemplateToAdd.ReportTypeId = value; }, NewTemplateToAdd.ReportTypeId));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(56, ScopeAttribute);
            foreach (ReportType reportType in reportTypes)
            {
                builder.OpenElement(57, "option");
                builder.AddAttribute(58, "value", reportType.Id);
                builder.AddAttribute(59, ScopeAttribute);
                // Each report type's name is used as the key into the language dictionary, as the
                // static labels are.
                builder.AddContent(60, DictionaryExtension.GetValueOrDefault(langDictionary, reportType.ReportName));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The empty row-2 div is written as literal markup, so its scope attribute is spelled
            // out inline rather than taken from ScopeAttribute.
            builder.AddMarkupContent(61, "\n\t\t\t\t\t\t\t\t<div class=\"row-2\" b-shthty3gwe></div>\n\t\t\t\t\t\t\t\t");

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "row-3");
            builder.AddAttribute(64, ScopeAttribute);

            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "default-check-box");
            builder.AddAttribute(67, ScopeAttribute);
            // Checked and CheckedChanged give the Syncfusion checkbox two-way binding to Default,
            // and CheckedExpression tells it which field it is bound to.
            builder.OpenComponent<SfCheckBox<bool>>(68);
            builder.AddAttribute(69, "Checked", NewTemplateToAdd.Default);
            builder.AddAttribute(70, "CheckedChanged", EventCallback.Factory.Create<bool>(this,
                value => { NewTemplateToAdd.Default = value; }));
            builder.AddAttribute(71, "CheckedExpression", (Expression<Func<bool>>)(() => NewTemplateToAdd.Default));
            builder.CloseComponent();
            builder.AddContent(72, " ");
            builder.AddContent(73, DictionaryExtension.GetValueOrDefault(langDictionary, "Set As Default"));
            builder.CloseElement();

            builder.AddMarkupContent(74, "\n\t\t\t\t\t\t\t\t\t");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "buttons");
            builder.AddAttribute(77, ScopeAttribute);
            builder.OpenElement(78, "button");
            builder.AddAttribute(79, "class", "white-button");
            // Discard and Save only call the base-class handlers; any reset of IsAddingNew or
            // NewTemplateToAdd happens there, and the next render reflects it.
            builder.AddAttribute<MouseEventArgs>(80, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DiscardNewTemplate));
            builder.AddAttribute(81, ScopeAttribute);
            builder.AddContent(82, DictionaryExtension.GetValueOrDefault(langDictionary, "Discard"));
            builder.CloseElement();
            builder.AddMarkupContent(83, "\n\t\t\t\t\t\t\t\t\t\t");
            builder.OpenElement(84, "button");
            builder.AddAttribute(85, "class", "blue-button");
            builder.AddAttribute(86, "style", "width:6rem");
            builder.AddAttribute<MouseEventArgs>(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmAdditionOfNewTemplate));
            builder.AddAttribute(88, ScopeAttribute);
            builder.AddContent(89, DictionaryExtension.GetValueOrDefault(langDictionary, "Save"));
            builder.CloseElement();
            builder.CloseElement();

            // These two calls close row-3 and then the outer template card opened at the start of
            // the form.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The sidebar holds the search bar and, below it, the account groups found.
        /// </summary>
        private void BuildSideBar(RenderTreeBuilder builder)
        {
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "side-bar");
            builder.AddAttribute(93, ScopeAttribute);

            builder.OpenComponent<SearchBar2>(94);
            // ValueChanged only stores the typed text in searchText, while the search itself runs
            // when SearchBar2 raises HandleSearch with a string for SearchAccounts.
            builder.AddAttribute(95, "HandleSearch", EventCallback.Factory.Create<string>(this, SearchAccounts));
            builder.AddAttribute(96, "Value", searchText);
            builder.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => { searchText = value; }));
            builder.CloseComponent();

            // The account-groups container is left out entirely when there are no groups, and each
            // group is rendered by its own Account2 component.
            if (AccountGroups.Any())
            {
                builder.OpenElement(98, "div");
                builder.AddAttribute(99, "class", "account-groups");
                builder.AddAttribute(100, ScopeAttribute);
                foreach (AccountGroups group in AccountGroups)
                {
                    builder.OpenComponent<Account2>(101);
                    builder.AddAttribute(102, "accountGroups", group);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            // Closes side-bar; the caller then closes the section that contains it.
            builder.CloseElement();
        }
    }
}
