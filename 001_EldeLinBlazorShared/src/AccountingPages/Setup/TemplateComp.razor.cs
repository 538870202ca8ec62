/*
 * Edits one report template in place through a name field, a report-type dropdown, a default
 * checkbox and a drop area that lists the account groups attached to the template. On
 * initialization it snapshots the template, then loads the report types and the template's groups
 * from the injected services. Input events only raise HasDataChanged, which reveals Update and
 * Discard. Update saves through ReportTemplateService and takes a fresh snapshot, while Discard
 * copies the snapshot back. Accounts dropped on the area are added through TemplateAccountService,
 * and RemoveAccount detaches them; in both cases the returned list replaces groups. The component
 * cascades itself to its descendants, and the Perms keys EDIT and DELETE gate editing and
 * deletion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Components.Authorization;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.Components.RecursiveComps;
using EldeLin.Blazor.Shared.helper;
using Syncfusion.Blazor.Buttons;

namespace EldeLin.Blazor.Shared.AccountingPages.Setup
{
    public class TemplateComp : ComponentBase
    {
        /// <summary>
        /// Added as a bare attribute on each element built here and also appears inside the icon
        /// markup, so every element carries the same attribute.
        /// </summary>
        private const string Scope = "b-3lvvi6y0ew";

        [Parameter] public ReportTemplate template { get; set; }
        [Parameter] public Dictionary<string, string> LangDictionary { get; set; }
        [Parameter] public Dictionary<string, string> Perms { get; set; }
        [Inject] public TemplateAccountService templateAccountService { get; set; }
        [Inject] public ReportTemplateService reportTemplateService { get; set; }
        [Inject] public Blazored.Toast.Services.IToastService toastService { get; set; }

        public IEnumerable<ReportType> reportTypes { get; set; } = new List<ReportType>();
        /// <summary>
        /// Snapshot used as the baseline for Discard; it is replaced only after initialization and
        /// after a successful update.
        /// </summary>
        public ReportTemplate templateCopy { get; set; }
        public List<AccountGroups> groups { get; set; }
        public bool HasDataChanged { get; set; }
        public bool IsDragedOver { get; set; }
        /// <summary>
        /// Counts nested dragenter events not yet matched by a dragleave, so the highlight survives
        /// moving between child elements of the drop area.
        /// </summary>
        public int Counter { get; set; }
        public bool isEXpanded { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance to everything under it, AccountTree included, so descendants
            // can reach its public members without parameters.
            builder.OpenComponent<CascadingValue<TemplateComp>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderTemplate);
            builder.CloseComponent();
        }

        private void RenderTemplate(RenderTreeBuilder builder)
        {
            // Only the presence of the key matters, not its value; without EDIT every input is
            // disabled and drops are ignored.
            var readOnly = !Perms.ContainsKey("EDIT");
            var hasGroups = groups != null && groups.Count() != 0;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "template");
            builder.AddAttribute(2, Scope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row-1");
            builder.AddAttribute(5, Scope);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "report-name");
            builder.AddAttribute(8, Scope);
            builder.OpenElement(9, "label");
            builder.AddAttribute(10, Scope);
            // Labels use the dictionary indexer, so a missing key throws during rendering, which
            // makes these keys a requirement for LangDictionary.
            builder.AddContent(11, LangDictionary["Template Name"]);
            builder.CloseElement();
            builder.OpenElement(12, "input");
            builder.AddAttribute(13, "disabled", readOnly);
            // oninput marks the form dirty on every keystroke, while the onchange binder writes
            // template.Name only when the change event fires.
            builder.AddAttribute(14, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, DataChanged));
            builder.AddAttribute(15, "value", BindConverter.FormatValue(template.Name, null));
            builder.AddAttribute(16, "onchange", EventCallback.Factory.CreateBinder(this, new Action<string>(value => template.Name = value), template.Name, null));
            // Tells the renderer that the binder updates the value attribute, so the element's
            // current value stays in sync with the bound field.
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(17, Scope);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "report-type");
            builder.AddAttribute(20, Scope);
            builder.OpenElement(21, "label");
            builder.AddAttribute(22, Scope);
            builder.AddContent(23, LangDictionary["Type"]);
            builder.CloseElement();
            builder.OpenElement(24, "select");
            builder.AddAttribute(25, "disabled", readOnly);
            builder.AddAttribute(26, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, DataChanged));
            // The bound type is byte?, so the selected option's value string is converted back to
            // a nullable byte before it is assigned to ReportTypeId.
            builder.AddAttribute(27, "value", BindConverter.FormatValue<byte?>(template.ReportTypeId, null));
            builder.AddAttribute(28, "onchange", EventCallback.Factory.CreateBinder<byte?>(this, new Action<byte?>(value => template.ReportTypeId = value), template.ReportTypeId, null));
            builder.SetUpdatesAttributeName("value");
            builder.AddAttribute(29, Scope);
            foreach (var reportType in reportTypes)
            {
                // The same sequence numbers repeat on each loop pass, which is how the renderer
                // expects repeated content from one source position.
                builder.OpenElement(30, "option");
                builder.AddAttribute(31, "value", reportType.Id);
                builder.AddAttribute(32, Scope);
                // Unlike the labels, the option text goes through
                // DictionaryExtension.GetValueOrDefault rather than the indexer.
                builder.AddContent(33, DictionaryExtension.GetValueOrDefault(LangDictionary, reportType.ReportName));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "expand-data");
            builder.AddAttribute(36, Scope);
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, Scope);
            builder.AddContent(39, LangDictionary["Accounts"]);
            builder.CloseElement();
            builder.OpenElement(40, "span");
            // With the panel expanded the class becomes "plus minus"; collapsed, it is "plus "
            // with a trailing space.
            builder.AddAttribute(41, "class", "plus " + (isEXpanded ? "minus" : ""));
            builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { isEXpanded = !isEXpanded; }));
            builder.AddAttribute(43, Scope);
            builder.AddMarkupContent(44, "<i class=\"fa-solid fa-plus fa-lg\" b-3lvvi6y0ew></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "row-2 " + (IsDragedOver ? "active" : "") + " " + (isEXpanded ? "expand" : ""));
            builder.AddAttribute(47, "ondragstart", "event.dataTransfer.setData('', event.target.id);");
            // Cancelling dragover is what makes the element a valid drop target in the browser;
            // without it the drop event would not fire.
            builder.AddAttribute(48, "ondragover", "event.preventDefault();");
            builder.AddAttribute(49, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, DragedItemEnter));
            builder.AddAttribute(50, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, DragedItemLeave));
            builder.AddAttribute(51, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, new Func<Task>(AddAccount)));
            builder.AddAttribute(52, Scope);
            // Three cases: groups present and expanded shows the tree, groups present but
            // collapsed shows nothing inside the area, and no groups shows the hint whatever the
            // expansion state.
            if (hasGroups && isEXpanded)
            {
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "accounts");
                builder.AddAttribute(55, Scope);
                builder.OpenComponent<AccountTree>(56);
                builder.AddAttribute(57, "accountGroups", RuntimeHelpers.TypeCheck<List<AccountGroups>>(groups));
                builder.CloseComponent();
                builder.CloseElement();
            }
            else if (!hasGroups)
            {
                builder.OpenElement(58, "div");
                builder.AddAttribute(59, "class", "empty-message");
                builder.AddAttribute(60, Scope);
                builder.AddContent(61, LangDictionary["Drag items from the sidebar and drop them here to make your report template"]);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "row-3");
            builder.AddAttribute(64, Scope);
            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "default-check-box");
            builder.AddAttribute(67, Scope);
            builder.OpenComponent<SfCheckBox<bool>>(68);
            builder.AddAttribute(69, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, DataChanged));
            builder.AddAttribute(70, "Checked", template.Default);
            // CheckedChanged is the write side of the two-way binding, storing the new state
            // directly on the shared template.
            builder.AddAttribute(71, "CheckedChanged", EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback(this, new Action<bool>(value => template.Default = value), template.Default)));
            // CheckedExpression identifies template.Default as the bound field for the component.
            builder.AddAttribute(72, "CheckedExpression", (Expression<Func<bool>>)(() => template.Default));
            builder.CloseComponent();
            builder.AddContent(73, " ");
            builder.AddContent(74, LangDictionary["Set As Default"]);
            builder.CloseElement();

            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "buttons");
            builder.AddAttribute(77, Scope);
            // Update and Discard appear only after some input has raised HasDataChanged.
            if (HasDataChanged)
            {
                builder.OpenElement(78, "button");
                builder.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(UpdateTemplate)));
                builder.AddAttribute(80, Scope);
                builder.AddContent(81, LangDictionary["Update"]);
                builder.CloseElement();
                builder.OpenElement(82, "button");
                builder.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DiscardTemplateChanges));
                builder.AddAttribute(84, Scope);
                builder.AddContent(85, LangDictionary["Discard"]);
                builder.CloseElement();
            }
            // The Delete button is not tied to unsaved changes; it depends only on the DELETE key
            // in Perms.
            if (Perms.ContainsKey("DELETE"))
            {
                builder.OpenElement(86, "button");
                builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(DeleteTemplate)));
                builder.AddAttribute(88, Scope);
                builder.AddContent(89, LangDictionary["Delete"]);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The snapshot is taken before any await, so it holds the template exactly as the
                // parent passed it in.
                this.templateCopy = this.template.Clone();
                this.reportTypes = await this.reportTemplateService.GetReportTypes();
                this.groups = (await this.templateAccountService.GetTemplateAccountGroups(this.template.Id)).ToList();
                // A template with no groups starts expanded, so the drop area renders with its
                // expand class.
                if (groups == null || groups.Count() == 0)
                {
                    isEXpanded = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void DataChanged()
        {
            HasDataChanged = true;
        }
        public void DiscardTemplateChanges()
        {
            // Restore the edited fields in place from the snapshot, so the object shared with the
            // parent is reset as well and the snapshot itself is never modified.
            template.Name = templateCopy.Name;
            template.ReportTypeId = templateCopy.ReportTypeId;
            template.Default = templateCopy.Default;
            // Clearing the flag hides Update and Discard again on the next render.
            HasDataChanged = false;
        }
        public async Task UpdateTemplate()
        {
            try
            {
                // Once saved, the current values become the new baseline for any later Discard.
                await this.reportTemplateService.UpdateTemplate(template);
                this.templateCopy = this.template.Clone();
                HasDataChanged = false;
            }
            catch (Exception ex)
            {
                // On failure the snapshot and HasDataChanged are left as they were, so the edits
                // stay on screen and Update and Discard remain available.
                toastService.ShowError(ex.Message);
            }
        }
        public async Task DeleteTemplate()
        {
            try
            {
                // Only the service call happens here; the component changes none of its own state
                // after deleting.
                await this.reportTemplateService.DeleteTemplate(this.template.Id);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Example: entering the area gives 1, then entering a child element gives 2. Leaving the
        /// area for that child gives 1 and the highlight stays on, and leaving the child gives 0,
        /// which turns it off.
        /// </summary>
        public void DragedItemEnter()
        {
            Counter = Counter + 1;
            IsDragedOver = true;
        }

        public void DragedItemLeave()
        {
            Counter = Counter - 1;
            // The highlight clears only at zero, so a leave event from a child element does not
            // switch it off while the pointer is still over the area.
            if (Counter == 0)
            {
                IsDragedOver = false;
            }
        }


        public async Task AddAccount()
        {
            if (!Perms.ContainsKey("EDIT"))
            {
                // Even when the drop is rejected, the highlight and counter are reset, because no
                // dragleave follows a drop.
                IsDragedOver = false; Counter = 0;
                return;
            }
            // The dropped account is read from the service's DraggedAccount rather than from the
            // drag event's data.
            var templateAccount = new TemplateAccount
            {
                ReportTemplateId = template.Id,
                AccountId = templateAccountService.DraggedAccount.Id
            };
            var accounteGroups = (await templateAccountService.AddAccountGroup(templateAccount)).ToList();
            // The whole list is replaced with the service's result instead of being modified
            // locally, so the tree shows whatever the service returns.
            groups = accounteGroups;
            IsDragedOver = false; Counter = 0;
        }

        public async Task RemoveAccount(AccountGroups accountGroups)
        {

            var templateAccount = new TemplateAccount
            {
                ReportTemplateId = template.Id,
                AccountId = accountGroups.Id
            };
            var accounteGroups = (await templateAccountService.RemoveAccountGroups(templateAccount)).ToList();
            groups = accounteGroups;
            // This method is not wired to an event in this render tree and is reachable through
            // the cascaded instance, so it requests the re-render itself.
            StateHasChanged();
        }
    }
}
