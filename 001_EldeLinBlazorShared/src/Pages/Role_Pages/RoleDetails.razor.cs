/*
 * Renders the role details page as a hand-built Blazor render tree: first a screen-access check,
 * then a permission wrapper whose permissions decide what the header shows. Once the base class
 * has set Role and langDict, the page shows a breadcrumb and title, an edit form bound to
 * updateRoleDetailsDto, and tab links to sub-pages whose content comes from Body. Role data,
 * translations, edit mode, saving state, error text and the Screens map all come from
 * RoleDetailsBase. This class only reads them and wires ToggleEditMode and HandleSave to buttons
 * and form submission. Each frame takes a literal sequence number that must stay fixed at its call
 * site so Blazor's diffing can match frames between renders.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Shared;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.Pages.Role_Pages;

[Layout(typeof(UserMLayout))]
public class RoleDetails : RoleDetailsBase
{
    /// <summary>
    /// Screen code given both to HasScreen, which checks access to the screen, and to Perm, which
    /// supplies the permission set for the same screen.
    /// </summary>
    private const string ScreenCode = "RLED";
    /// <summary>
    /// Added as a valueless attribute on each element this class opens, so scoped styles that
    /// select on it match; child components and plain text don't receive it.
    /// </summary>
    private const string CssScope = "b-npdeogjykk";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // HasScreen is a sibling of Perm rather than a wrapper around it, so Perm's content is not
        // HasScreen's child content.
        builder.OpenComponent<HasScreen>(0);
        builder.AddAttribute(1, "RedirectRoute", "");
        builder.AddAttribute(2, "ReqScreenCode", ScreenCode);
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n");
        builder.OpenComponent<Perm>(4);
        builder.AddAttribute(5, "ScreenCode", ScreenCode);
        // Perm calls this template with a permission dictionary; only its keys are read, and only
        // by RenderForm for EDIT, which is why the dictionary is threaded through RenderPage and
        // RenderHeader.
        builder.AddAttribute(6, "ChildContent",
            (RenderFragment<Dictionary<string, string>>)(perms => content => RenderPage(content, perms)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders only the load error, if any, until both Role and langDict are set, so the
    /// breadcrumb, title and form never read from an unloaded role or a missing translation table.
    /// </summary>
    private void RenderPage(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        if (Role == null || langDict == null)
        {
            // This branch has its own sequence number, 122, distinct from every other frame here,
            // so diffing tells it apart from the PageTemplate branch when loading finishes.
            builder.AddContent(122, ErrorMessage);
            return;
        }

        builder.OpenComponent<PageTemplate>(7);
        builder.AddAttribute(8, "BodyPadding", "1rem");
        builder.AddAttribute(9, "TopLeft", (RenderFragment)RenderTopLeft);
        // The header needs perms to decide on the Edit button, so it is captured in a lambda,
        // while the other two fragments are passed as method groups.
        builder.AddAttribute(36, "HeaderChildContent", (RenderFragment)(header => RenderHeader(header, perms)));
        builder.AddAttribute(84, "ChildContent", (RenderFragment)RenderTabs);
        builder.CloseComponent();
    }

    private void RenderTopLeft(RenderTreeBuilder builder)
    {
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex flex-column gap-1");
        builder.AddAttribute(12, CssScope);

        builder.OpenComponent<SfBreadcrumb>(13);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(crumb =>
        {
            crumb.OpenComponent<BreadcrumbItems>(15);
            crumb.AddAttribute(16, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<BreadcrumbItem>(17);
                items.AddAttribute(18, "IconCss", "e-icons e-home");
                items.AddAttribute(19, "Url", "USRM");
                items.CloseComponent();
                items.AddMarkupContent(20, "\n                            ");
                items.OpenComponent<BreadcrumbItem>(21);
                // GetValueOrDefault is used here and in the title, while the other labels index
                // langDict directly and throw KeyNotFoundException if their key is missing.
                items.AddAttribute(22, "Text", DictionaryExtension.GetValueOrDefault(langDict, "Roles"));
                items.AddAttribute(23, "Url", "/USRM/Role");
                items.CloseComponent();
                items.AddMarkupContent(24, "\n                            ");
                items.OpenComponent<BreadcrumbItem>(25);
                // The last crumb has no Url and reads the DTO being edited, so unsaved changes to
                // the name appear here on the next render.
                items.AddAttribute(26, "Text", updateRoleDetailsDto.RoleName);
                items.CloseComponent();
            }));
            crumb.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(27, "\n\n                    ");
        builder.OpenComponent<Title>(28);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(title =>
        {
            title.OpenElement(30, "h1");
            title.AddAttribute(31, "class", "fw-bold");
            title.AddAttribute(32, CssScope);
            title.AddContent(33, DictionaryExtension.GetValueOrDefault(langDict, "Role"));
            title.AddContent(34, ": ");
            title.AddContent(35, updateRoleDetailsDto.RoleName);
            title.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderHeader(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        // EditForm runs the DataAnnotationsValidator added in RenderForm and calls HandleSave only
        // when validation passes; the Save button inside is a submit button.
        builder.OpenComponent<EditForm>(37);
        builder.AddAttribute(38, "Model", updateRoleDetailsDto);
        builder.AddAttribute(39, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleSave));
        builder.AddAttribute(40, "ChildContent",
            (RenderFragment<EditContext>)(context => form => RenderForm(form, perms)));
        builder.CloseComponent();
    }

    private void RenderForm(RenderTreeBuilder builder, Dictionary<string, string> perms)
    {
        builder.OpenComponent<DataAnnotationsValidator>(41);
        builder.CloseComponent();
        builder.AddMarkupContent(42, "\n\n                    ");

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "d-flex flex-row gap-3 flex-wrap justify-content-end");
        builder.AddAttribute(45, CssScope);
        // Edit mode shows Save and Discard. Outside it, the Edit button appears only when perms
        // has an EDIT key, so users without that key see no buttons.
        if (InEditMode)
        {
            builder.OpenComponent<MdButton>(46);
            builder.AddAttribute(47, "Type", "submit");
            builder.AddAttribute(48, "IconClass", "fa-solid fa-save");
            builder.AddAttribute(49, "Color", MdButton.Colors.Green);
            builder.AddAttribute(50, "FontSize", 1.7);
            builder.AddAttribute(51, "ChildContent", (RenderFragment)(save =>
            {
                // While isSaving is set, the spinner replaces the Save label; the button itself is
                // still rendered.
                if (isSaving)
                {
                    save.OpenComponent<LoadingSpinner>(52);
                    save.CloseComponent();
                    return;
                }
                save.OpenElement(53, "span");
                save.AddAttribute(54, CssScope);
                save.AddContent(55, langDict["Save"]);
                save.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MdButton>(56);
            // Discard and Edit both call ToggleEditMode; this class does not touch
            // updateRoleDetailsDto on discard.
            builder.AddAttribute(57, "OnClick", EventCallback.Factory.Create(this, ToggleEditMode));
            builder.AddAttribute(58, "Color", MdButton.Colors.Red);
            builder.AddAttribute(59, "IconClass", "fa-solid fa-times");
            builder.AddAttribute(60, "FontSize", 1.7);
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(discard => discard.AddContent(62, langDict["Discard"])));
            builder.CloseComponent();
        }
        else if (perms.ContainsKey("EDIT"))
        {
            builder.OpenComponent<MdButton>(63);
            builder.AddAttribute(64, "OnClick", EventCallback.Factory.Create(this, ToggleEditMode));
            builder.AddAttribute(65, "IsWhite", true);
            builder.AddAttribute(66, "IconClass", "fa-solid fa-pencil");
            builder.AddAttribute(67, "FontSize", 1.7);
            builder.AddAttribute(68, "ChildContent", (RenderFragment)(edit => edit.AddContent(69, langDict["Edit"])));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.AddMarkupContent(70, "\n\n                    ");
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "role-details");
        builder.AddAttribute(73, CssScope);
        builder.OpenElement(74, "p");
        builder.AddAttribute(75, CssScope);
        // After loading, ErrorMessage is shown here inside the form; before that, RenderPage shows
        // it on its own.
        builder.AddContent(76, ErrorMessage);
        builder.CloseElement();
        builder.AddMarkupContent(77, "\n\n                        ");

        builder.OpenComponent<StyledInput>(78);
        // The input is disabled outside edit mode. ValueChanged writes each new value straight
        // into updateRoleDetailsDto.RoleName, which ValidationFor points the validation messages
        // at.
        builder.AddAttribute(79, "isDisabled", !InEditMode);
        builder.AddAttribute(80, "Label", langDict["Name"]);
        builder.AddAttribute(81, "ValidationFor", (Expression<Func<object>>)(() => updateRoleDetailsDto.RoleName));
        builder.AddAttribute(82, "Value", updateRoleDetailsDto.RoleName);
        builder.AddAttribute(83, "ValueChanged",
            EventCallback.Factory.Create<string>(this, (string value) => updateRoleDetailsDto.RoleName = value));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderTabs(RenderTreeBuilder builder)
    {
        // The hrefs have no leading slash, so they resolve against the app's base URI. For
        // example, RoleId 5 gives USRM/Role/5/Modules.
        string permissionsLink = $"USRM/Role/{RoleId}";
        string modulesLink = $"USRM/Role/{RoleId}/Modules";
        string usersLink = $"USRM/Role/{RoleId}/Users";

        builder.OpenElement(85, "section");
        builder.AddAttribute(86, "class", "Tab-pages");
        builder.AddAttribute(87, CssScope);

        builder.OpenElement(88, "div");
        builder.AddAttribute(89, "class", "Tab-links");
        builder.AddAttribute(90, CssScope);
        // A tab appears only if Screens has its screen code as a key; with none of the three
        // present, the Tab-links div renders empty.
        if (Screens.ContainsKey("RLEP"))
        {
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "Tab-link");
            builder.AddAttribute(93, CssScope);
            builder.OpenComponent<NavLink>(94);
            builder.AddAttribute(95, "href", permissionsLink);
            // Only the Permissions link uses NavLinkMatch.All because its href is a prefix of the
            // other two. With the default prefix match it would also look active on the Modules
            // and Users tabs.
            builder.AddAttribute(96, "Match", NavLinkMatch.All);
            builder.AddAttribute(97, "ChildContent", (RenderFragment)(link => link.AddContent(98, langDict["Permissions"])));
            builder.CloseComponent();
            builder.CloseElement();
        }
        if (Screens.ContainsKey("RLEM"))
        {
            builder.OpenElement(99, "div");
            builder.AddAttribute(100, "class", "Tab-link");
            builder.AddAttribute(101, CssScope);
            builder.OpenComponent<NavLink>(102);
            builder.AddAttribute(103, "href", modulesLink);
            builder.AddAttribute(104, "ChildContent", (RenderFragment)(link => link.AddContent(105, langDict["Modules"])));
            builder.CloseComponent();
            builder.CloseElement();
        }
        if (Screens.ContainsKey("RUSR"))
        {
            builder.OpenElement(106, "div");
            builder.AddAttribute(107, "class", "Tab-link");
            builder.AddAttribute(108, CssScope);
            builder.OpenComponent<NavLink>(109);
            builder.AddAttribute(110, "href", usersLink);
            builder.AddAttribute(111, "ChildContent", (RenderFragment)(link => link.AddContent(112, langDict["Users"])));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(113, "\n                    ");
        builder.OpenElement(114, "div");
        builder.AddAttribute(115, "class", "tab-page-container");
        builder.AddAttribute(116, CssScope);
        // The sub-page in Body receives langDict as a cascading value named langDict, so its
        // labels come from the same dictionary as this page.
        builder.OpenComponent<CascadingValue<Dictionary<string, string>>>(117);
        builder.AddAttribute(118, "Value", langDict);
        builder.AddAttribute(119, "Name", "langDict");
        builder.AddAttribute(120, "ChildContent", (RenderFragment)(page => page.AddContent(121, Body)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}
