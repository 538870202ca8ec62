/*
 * Builds the backup settings screen by hand with a RenderTreeBuilder, inside a Perm wrapper whose
 * ChildContent template receives a permission dictionary. The screen has a title, Discard and Save
 * buttons, a Back up button and two tabs. The Schedule tab holds the full backup editor and,
 * behind a switch, the differential one; the Settings tab holds the user, password and path
 * inputs. All state and handlers used here are inherited from BackUpPageBase. This class only lays
 * them out, passes the values down and wires the callbacks back to them. Each fragment must close
 * every component and element it opens, in the reverse order of opening.
 */
using EldeLin.Domain.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using EldeLin.Blazor.Shared.Shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.helper;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Authorization;
using System.IO;
using System.Text.Json;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.inputs;
using Microsoft.AspNetCore.Components.Rendering;



namespace EldeLin.Blazor.Shared.Pages
{
    /// <summary>
    /// Backup settings screen at /BackUpSettings for signed-in users. Content sits inside Perm with
    /// screen code "DBCK".
    /// </summary>
    [Authorize]
    [Layout(typeof(UserMLayout))]
    [Route("/BackUpSettings")]
    public class BackupPage : BackUpPageBase
    {
        /// <summary>
        /// Sequence numbers are fixed literals the renderer diffs on. Keep them constant and
        /// unique, including the ones inside the conditional block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole page is one Perm component, and nothing is rendered outside it.
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "ScreenCode", "DBCK");
            // Perm hands its child a dictionary. The schedule editors, the switch and the three
            // inputs are disabled unless it contains the key "EDIT".
            builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(context => permBuilder =>
            {
                // While Render is false, the Perm wrapper renders with empty content.
                if (!Render)
                {
                    return;
                }

                // PageTemplate is filled through named RenderFragment slots: TopLeft for the
                // title, BottomLeft for Discard and Save, BottomRight for Back up, and
                // ChildContent for the tab body.
                permBuilder.OpenComponent<PageTemplate>(3);
                permBuilder.AddAttribute(4, "BodyPadding", "10px");
                permBuilder.AddAttribute(5, "TopLeft", (RenderFragment)(topLeft =>
                {
                    // This Title receives its text through the Value parameter. The section titles
                    // inside the Schedule tab pass theirs as ChildContent instead.
                    topLeft.OpenComponent<Title>(6);
                    // All visible text is looked up in PDictionary by its English phrase. A
                    // changed key here must also exist in that dictionary.
                    topLeft.AddAttribute(7, "Value", DictionaryExtension.GetValueOrDefault(PDictionary, "Backup Settings"));
                    topLeft.CloseComponent();
                }));
                permBuilder.AddAttribute(8, "BottomLeft", (RenderFragment)(bottomLeft =>
                {
                    // The two buttons share one flex row, so they sit side by side with gap-4
                    // spacing between them.
                    bottomLeft.OpenElement(9, "div");
                    bottomLeft.AddAttribute(10, "class", "d-flex gap-4");
                    bottomLeft.OpenComponent<MdButton>(11);
                    // Discard and Save stay disabled while ChangesOccured is false. The schedules
                    // and inputs below all report edits through OnActionEndHandler.
                    bottomLeft.AddAttribute(12, "IsDisabled", !ChangesOccured);
                    // Because the callback is created with this as its receiver, the page
                    // re-renders after DiscardHandler finishes, and the buttons then pick up the
                    // new ChangesOccured.
                    bottomLeft.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, DiscardHandler));
                    bottomLeft.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddContent(15, DictionaryExtension.GetValueOrDefault(PDictionary, "Discard"));
                    }));
                    bottomLeft.CloseComponent();
                    // This markup node is only a newline and tabs between the two buttons, and
                    // shows as whitespace in the HTML.
                    bottomLeft.AddMarkupContent(16, "\n\t\t\t\t\t");
                    bottomLeft.OpenComponent<MdButton>(17);
                    bottomLeft.AddAttribute(18, "IsDisabled", !ChangesOccured);
                    // SaveHandler is wired exactly like DiscardHandler. Both are inherited, since
                    // this class declares neither.
                    bottomLeft.AddAttribute(19, "OnClick", EventCallback.Factory.Create(this, SaveHandler));
                    bottomLeft.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddContent(21, DictionaryExtension.GetValueOrDefault(PDictionary, "Save"));
                    }));
                    bottomLeft.CloseComponent();
                    bottomLeft.CloseElement();
                }));
                permBuilder.AddAttribute(22, "BottomRight", (RenderFragment)(bottomRight =>
                {
                    bottomRight.OpenComponent<MdButton>(23);
                    // This button has no IsDisabled or ChangesOccured binding, so it is clickable
                    // whether or not edits are pending.
                    bottomRight.AddAttribute(24, "OnClick", EventCallback.Factory.Create(this, GenerateBackUp));
                    bottomRight.AddAttribute(25, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddContent(26, DictionaryExtension.GetValueOrDefault(PDictionary, "Back up"));
                    }));
                    bottomRight.CloseComponent();
                }));
                permBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(body =>
                {
                    // SfTab holds two TabItems. Each one sets its header through a nested
                    // TabHeader in ChildContent and its body through ContentTemplate.
                    body.OpenComponent<SfTab>(28);
                    body.AddAttribute(29, "ChildContent", (RenderFragment)(tab =>
                    {
                        tab.OpenComponent<TabItems>(30);
                        tab.AddAttribute(31, "ChildContent", (RenderFragment)(items =>
                        {
                            items.OpenComponent<TabItem>(32);
                            items.AddAttribute(33, "ChildContent", (RenderFragment)(header =>
                            {
                                header.OpenComponent<TabHeader>(34);
                                header.AddAttribute(35, "Text", DictionaryExtension.GetValueOrDefault(PDictionary, "Schedule"));
                                header.CloseComponent();
                            }));
                            items.AddAttribute(36, "ContentTemplate", (RenderFragment)(schedule =>
                            {
                                schedule.OpenElement(37, "div");
                                schedule.AddAttribute(38, "class", "d-flex flex-column");
                                // The inline gap of 10rem spaces the full and differential
                                // sections apart vertically, while each inner section uses gap-2
                                // between its title and editor.
                                schedule.AddAttribute(39, "style", "gap:10rem");
                                schedule.OpenElement(40, "div");
                                schedule.AddAttribute(41, "class", "d-flex flex-column gap-2");
                                schedule.OpenComponent<Title>(42);
                                schedule.AddAttribute(43, "ChildContent", (RenderFragment)(title =>
                                {
                                    title.AddContent(44, DictionaryExtension.GetValueOrDefault(PDictionary, "Full Backup"));
                                }));
                                schedule.CloseComponent();
                                schedule.AddMarkupContent(45, "\n\t\t\t\t\t\t\t\t\t\t");
                                schedule.OpenComponent<BackupSchedule>(46);
                                // The full backup schedule editor is always rendered. The
                                // differential one is rendered only while
                                // diffBackUpSchedules.IsRunning is true.
                                schedule.AddAttribute(47, "BackUpSchedules", BackUpSchedules);
                                // context is the dictionary Perm passed to this template, so every
                                // render re-reads the EDIT permission instead of caching it.
                                schedule.AddAttribute(48, "IsDisabled", !context.ContainsKey("EDIT"));
                                schedule.AddAttribute(49, "Dictionary", PDictionary);
                                // Create binds OnActionEndHandler with no arguments, so the
                                // handler learns that something changed but not which control
                                // changed it.
                                schedule.AddAttribute(50, "OnActionEnd", EventCallback.Factory.Create(this, OnActionEndHandler));
                                schedule.CloseComponent();
                                schedule.CloseElement();
                                schedule.AddMarkupContent(51, "\n\t\t\t\t\t\t\t\t\t");
                                schedule.OpenElement(52, "div");
                                schedule.AddAttribute(53, "class", "d-flex flex-column gap-2");
                                schedule.OpenComponent<Title>(54);
                                schedule.AddAttribute(55, "ChildContent", (RenderFragment)(title =>
                                {
                                    title.OpenElement(56, "div");
                                    title.AddAttribute(57, "class", "d-flex align-items-center gap-2");
                                    // The switch sits in the same flex row as the "Differential
                                    // Backup" label, so it appears beside that text inside the
                                    // section title.
                                    title.OpenComponent<SfSwitch<bool>>(58);
                                    title.AddAttribute(59, "Disabled", !context.ContainsKey("EDIT"));
                                    // Checked is passed one way. The switch's state comes back
                                    // through DiffBackUpCheckChanged and shows here on the next
                                    // render.
                                    title.AddAttribute(60, "Checked", diffBackUpSchedules.IsRunning);
                                    // Create<bool> yields an EventCallback<bool>, which matches
                                    // the switch's CheckedChanged parameter and passes the new
                                    // checked state to DiffBackUpCheckChanged.
                                    title.AddAttribute(61, "CheckedChanged", EventCallback.Factory.Create<bool>(this, DiffBackUpCheckChanged));
                                    title.CloseComponent();
                                    title.AddMarkupContent(62, "\n\t\t\t\t\t\t\t\t\t\t\t\t");
                                    title.AddContent(63, DictionaryExtension.GetValueOrDefault(PDictionary, "Differential Backup"));
                                    title.CloseElement();
                                }));
                                schedule.CloseComponent();
                                // Turning the switch off removes this editor from the tree, so its
                                // component instance is disposed. Turning it on again creates a
                                // fresh one bound to the same diffBackUpSchedules object.
                                if (diffBackUpSchedules.IsRunning)
                                {
                                    // This editor shares the IsDisabled rule, the dictionary and
                                    // the OnActionEnd handler with the full backup editor. Only
                                    // its schedules object differs.
                                    schedule.OpenComponent<BackupSchedule>(64);
                                    schedule.AddAttribute(65, "BackUpSchedules", diffBackUpSchedules);
                                    schedule.AddAttribute(66, "IsDisabled", !context.ContainsKey("EDIT"));
                                    schedule.AddAttribute(67, "Dictionary", PDictionary);
                                    schedule.AddAttribute(68, "OnActionEnd", EventCallback.Factory.Create(this, OnActionEndHandler));
                                    schedule.CloseComponent();
                                }
                                schedule.CloseElement();
                                schedule.CloseElement();
                            }));
                            items.CloseComponent();
                            items.AddMarkupContent(69, "\n\t\t\t\t\t\t");
                            // The second tab follows the same header and ContentTemplate pattern,
                            // with the connection settings as its body.
                            items.OpenComponent<TabItem>(70);
                            items.AddAttribute(71, "ChildContent", (RenderFragment)(header =>
                            {
                                header.OpenComponent<TabHeader>(72);
                                header.AddAttribute(73, "Text", DictionaryExtension.GetValueOrDefault(PDictionary, "Settings"));
                                header.CloseComponent();
                            }));
                            items.AddAttribute(74, "ContentTemplate", (RenderFragment)(settings =>
                            {
                                settings.OpenElement(75, "div");
                                settings.AddAttribute(76, "class", "d-flex flex-column gap-5");
                                settings.OpenComponent<StyledInput>(77);
                                // The parameter is spelled isDisabled here but IsDisabled on the
                                // other components. Blazor matches parameter names without regard
                                // to case.
                                settings.AddAttribute(78, "isDisabled", !context.ContainsKey("EDIT"));
                                // OnChange only reports that an edit happened. ValueChanged below
                                // is what writes the typed text into backUpSettings.
                                settings.AddAttribute(79, "OnChange", EventCallback.Factory.Create(this, OnActionEndHandler));
                                settings.AddAttribute(80, "Label", DictionaryExtension.GetValueOrDefault(PDictionary, "User"));
                                // Value and ValueChanged form a manual two-way binding that writes
                                // straight into backUpSettings. OnChange separately reports the
                                // edit to OnActionEndHandler.
                                settings.AddAttribute(81, "Value", backUpSettings.DbUser);
                                // The lambda only assigns. Because the callback's receiver is this
                                // page, the page still re-renders after it runs.
                                settings.AddAttribute(82, "ValueChanged", EventCallback.Factory.Create<string>(this, value => backUpSettings.DbUser = value));
                                settings.CloseComponent();
                                settings.AddMarkupContent(83, "\n\t\t\t\t\t\t\t\t\t");
                                settings.OpenComponent<StyledInput>(84);
                                settings.AddAttribute(85, "isDisabled", !context.ContainsKey("EDIT"));
                                settings.AddAttribute(86, "OnChange", EventCallback.Factory.Create(this, OnActionEndHandler));
                                settings.AddAttribute(87, "Label", DictionaryExtension.GetValueOrDefault(PDictionary, "Password"));
                                // The password is bound the same way as the user name, as a plain
                                // string on backUpSettings.
                                settings.AddAttribute(88, "Value", backUpSettings.Password);
                                settings.AddAttribute(89, "ValueChanged", EventCallback.Factory.Create<string>(this, value => backUpSettings.Password = value));
                                settings.CloseComponent();
                                settings.AddMarkupContent(90, "\n\t\t\t\t\t\t\t\t\t");
                                settings.OpenComponent<StyledInput>(91);
                                settings.AddAttribute(92, "isDisabled", !context.ContainsKey("EDIT"));
                                settings.AddAttribute(93, "OnChange", EventCallback.Factory.Create(this, OnActionEndHandler));
                                settings.AddAttribute(94, "Label", DictionaryExtension.GetValueOrDefault(PDictionary, "Path"));
                                // The path is kept as the text typed here. Nothing in this
                                // component checks that it exists.
                                settings.AddAttribute(95, "Value", backUpSettings.Path);
                                settings.AddAttribute(96, "ValueChanged", EventCallback.Factory.Create<string>(this, value => backUpSettings.Path = value));
                                settings.CloseComponent();
                                // This closes the settings div. The two CloseComponent calls that
                                // follow end the second TabItem and then TabItems.
                                settings.CloseElement();
                            }));
                            items.CloseComponent();
                        }));
                        tab.CloseComponent();
                    }));
                    body.CloseComponent();
                }));
                // This ends PageTemplate inside the Perm template. The outer CloseComponent below
                // then ends Perm itself.
                permBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
