/*
 * Renders a payment-terms-template page: a master grid of templates whose rows expand into a
 * detail grid of the terms that belong to that template. OnInitializedAsync loads localized text,
 * breadcrumb URLs, all templates, all terms and the user's permissions, then sets dic so
 * BuildRenderTree starts drawing. Grid action-begin events send Save requests to the template or
 * term service. Delete requests are cancelled and diverted to a confirmation modal.
 * deletedDatatype tells Confirmdelete which kind of record is pending. termGrids maps each
 * template id to its rendered detail grid, so refreshes and row updates reach the right grid.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Modals;

namespace EldeLin.Blazor.Shared.Pages
{
	#region Payment Terms Template Component

	/// <summary>
	/// A ComponentBase whose markup is built by hand in BuildRenderTree and its helper fragments
	/// rather than from a Razor template.
	/// </summary>
	public class PaymentTemplatesComp : ComponentBase
	{
		 /// <summary>
		 /// Blazor leaves an unsupplied parameter untouched, so the initializer keeps a handler
		 /// available when no ancestor cascades one.
		 /// </summary>
		 [CascadingParameter]
        public Error Error { get; set; } = new Error();

		/// <summary>
		/// Selects the module prefix in GetURL. The default 1 gives "/ACC".
		/// </summary>
		[Parameter]
        public int CallerId { get; set; } = 1;
		/// <summary>
		/// Decides which templates are loaded, is passed to AddPaymentTemplate, and picks the
		/// Suppliers or Customers breadcrumb.
		/// </summary>
		[Parameter]
		public bool IsSupplier { get; set; } = false;

        /// <summary>
        /// Remains null unless the user holds ADD, and that value is handed to both the master and
        /// the detail grids.
        /// </summary>
        private List<string> ToolbarItems;
        public Dictionary<string, string> Perms { get; set; } = new();
        /// <summary>
        /// Data source of the master grid. It is replaced by a freshly loaded list after a template
        /// update or delete.
        /// </summary>
        public List<PaymentTemplateView> paymentTemplateViews { get; set; } = new List<PaymentTemplateView>();

        /// <summary>
        /// Holds the terms of every template at once. Each detail grid narrows it with its own
        /// Query.
        /// </summary>
        public IEnumerable<PaymentTermView> paymentTermViews { get; set; }

        public SfGrid<PaymentTemplateView>? TemplateGrid { get; set; }
		/// <summary>
		/// Points at the detail grid most recently captured or edited. The dialog footer's Save and
		/// Cancel act on it.
		/// </summary>
		public SfGrid<PaymentTermView>? TermGrid { get; set; }

		[Inject]
        public IPaymentTemplateService PaymentTemplateService { get; set; }

        [Inject]
        public IPaymentTermService PaymentTermService { get; set; }

		[Inject]
        public ISupplierService supplierService { get; set; }

        [Inject]
        public IAuthService authService { get; set; }

        [Inject]
        public LanguageHelper _languageHelper { get; set; }

        [Inject]
        public IToastService toast_Service { get; set; }

        /// <summary>
        /// Localized text keyed by phrase. Every lookup uses the indexer, so each key used here
        /// must exist or KeyNotFoundException is thrown.
        /// </summary>
        public Dictionary<string, string> PDictionary { get; set; }

        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        public string SaveButtonText { get; set; } = string.Empty;
        /// <summary>
        /// Written by GetDialogHeader and read by the dialog footer, so the Save button reads Add
        /// or Update to match the header.
        /// </summary>
        public string FooterSaveButtonText { get; private set; } = string.Empty;

        public int screenid { get; set; } = 13;
        public byte id { get; set; }
        public byte? Percent { get; set; }

        public string ModuleURL { get; set; } = string.Empty;
	    public string ListURL { get; set; } = string.Empty;
	    public string ListAndModuleURL { get; set; } = string.Empty;
	    public string PartnerType { get; set; } = string.Empty;
        public Dictionary<string, object> maxlimit = new()
        {
            {"maxlength","49"}
        };

        /// <summary>
        /// The dictionary is loaded first because every render fragment reads it. dic is set last,
        /// so nothing is drawn until all data is present.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            PDictionary = await DictionaryService.GetDictionary(this.screenid);

            // GetURL must run before the concatenation below, or ListAndModuleURL would be built
            // from empty strings.
            GetURL(IsSupplier, CallerId);
            ListAndModuleURL = ModuleURL + ListURL;

            paymentTemplateViews = (await PaymentTemplateService.GetAllPaymentTemplate(IsSupplier)).ToList();
            paymentTermViews = (await PaymentTermService.GetPaymentTerms()).ToList();

            // Uses the same screen code as the Perm wrapper in BuildRenderTree. These permissions
            // drive only the toolbar, while the grids' command buttons use the wrapper's
            // screenPerms.
            Perms = await authService.GetUserScreenPerms("PPT");


            // Only ADD is checked here. Without it ToolbarItems stays null.
            if (Perms.ContainsKey("ADD"))
            {
                ToolbarItems = new List<string>() { "Add", "Cancel" };
            }
            // Gate read by BuildRenderTree.
            dic = true;

        }

        /// <summary>
        /// An Id of 0 marks a row being added. Example: Id 0 returns the "Add New Term" text and
        /// sets the footer to "Add". Id 5 named Net30 returns the "Edit Details of" text followed
        /// directly by Net30, with no separator added, and sets the footer to "Update".
        /// </summary>
        public string GetDialogHeader(PaymentTermView payment)
        {
            if (payment.Id == 0)
            {
                this.FooterSaveButtonText = PDictionary["Add"];
                return PDictionary["Add New Term"];
            }
            else
            {
                this.FooterSaveButtonText = PDictionary["Update"];
                return PDictionary["Edit Details of"] + payment.PaymentTermName;
            }
        }
		public bool dic { get; set; }
        #region Delete Interaction
        public DeleteConfirmModal DeleteConfirmation { get; set; }

        public PaymentTermView DataToDeleteChild { get; set; }
        public PaymentTemplateView DataToDelete { get; set; }

        /// <summary>
        /// 't' means a term is pending and 'p' means a template is pending. Any other value makes
        /// Confirmdelete do nothing.
        /// </summary>
        public char deletedDatatype { get; set; }

        /// <summary>
        /// Remembers which template's detail grid held the deleted term, so Confirmdelete refreshes
        /// that grid and not another.
        /// </summary>
        private byte deletedTermTemplateId;
        /// <summary>
        /// Filled by the reference capture in RenderTermGrid when a template's detail grid renders.
        /// Lookups use the indexer, so the entry for the template must already exist.
        /// </summary>
        private readonly Dictionary<byte, SfGrid<PaymentTermView>> termGrids = new();

        /// <summary>
        /// Called through the modal's ConfirmationChanged callback with the user's answer. When the
        /// answer is false, nothing is deleted and the modal is not closed here.
        /// </summary>
        public async Task Confirmdelete(bool deletConfirmed)
        {
            try
            {
                if (deletConfirmed)
                {
					if(deletedDatatype == 't')
					{
						 // The server delete runs before the reload, so the reloaded list no
						 // longer contains the term.
						 await PaymentTermService.DeletePaymentTermById(DataToDeleteChild.Id);
                        // The server delete runs first. The list is then reloaded before the grid
                        // is refreshed, so the detail grid's DataSource matches the server.
                        paymentTermViews = (await PaymentTermService.GetPaymentTerms()).ToList();

						//showing result notification
                        await termGrids[deletedTermTemplateId].Refresh();
                        // Reached only after the delete, reload and refresh all succeed. An
                        // exception skips it and goes to the catch.
                        DeleteConfirmation.close();
                        toast_Service.ShowSuccess(PDictionary["Payment term was Deleted Successfully"]);
					} 
					else if(deletedDatatype == 'p')
					{
						await PaymentTemplateService.DeletePaymentTemplateById(DataToDelete.Id);

                        // Reloads with the same IsSupplier filter used at startup, so the grid
                        // keeps showing only suppliers' or customers' templates.
                        paymentTemplateViews = (await PaymentTemplateService.GetAllPaymentTemplate(IsSupplier)).ToList();

						//showing result notification
                        await TemplateGrid.Refresh();
                        DeleteConfirmation.close();
                        toast_Service.ShowSuccess(PDictionary["Payment template was Deleted Successfully"]);
					} 
                
                }
            }
            catch (Exception ex)
            {
                // Failures from the services or grids are passed to the cascaded Error handler
                // together with the current text direction.
                await Error.ProcessError(ex, this._languageHelper.IsRTL);
            }
        }
        #endregion

      
		/// <summary>
		/// Wired to the dialog footer's Cancel button. It closes editing on the current detail grid
		/// and on the master grid.
		/// </summary>
		public async Task Cancel()
		{
			await TermGrid.CloseEditAsync();
			await TemplateGrid.CloseEditAsync();
		}
        /// <summary>
        /// Wired to the dialog footer's Save button. Ending the edit raises the grids' action-begin
        /// event with a Save request, which ActionBeginHandler or TemplateAction then persists.
        /// </summary>
        public async Task Save()
        {
			await TemplateGrid.EndEditAsync();
			await TermGrid.EndEditAsync();
        }
        /// <summary>
        /// templateId is captured per detail grid in RenderTermGrid, so each grid's events carry
        /// the id of the template it shows.
        /// </summary>
        public async Task ActionBeginHandler(ActionEventArgs<PaymentTermView> Args, byte templateId)
        {
            // The footer's Save and Cancel act on TermGrid, so it follows the grid being edited.
            TermGrid = termGrids[templateId];
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    if (Args.Action == "Add")
                    {
						// Stamping the template id makes the new term match the detail grid's
						// Query filter, so it appears under the right template.
						Args.Data.PaymentTermTemplateId = templateId; 
						var term = await PaymentTermService.AddPaymentTerm(Args.Data);
						// Copies the server-assigned Id back into the row, so later edits and
						// deletes of the new term reach the stored record.
						Args.Data.Id = term.Id;
						toast_Service.ShowSuccess(PDictionary["Payment term was added successfully"]);

                    }
                    else
                    {
                        // Saves first, reloads every term, then pushes the edited values into the
                        // row at Args.RowIndex of this template's grid.
                        await PaymentTermService.UpdatePaymentTerm(Args.Data);
                        paymentTermViews = (await PaymentTermService.GetPaymentTerms()).ToList();
                        await termGrids[templateId].UpdateRowAsync(Args.RowIndex, Args.Data);
						toast_Service.ShowSuccess(PDictionary["Payment term was updated successfully"]);
                    }
					
                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
                    // Cancelling stops the grid from removing the row itself. The real delete
                    // waits for the modal and runs in Confirmdelete.
                    Args.Cancel = true;
                    DataToDeleteChild = Args.Data;
                    deletedTermTemplateId = templateId;
					deletedDatatype = 't';
                    DeleteConfirmation.Show();
                }

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, this._languageHelper.IsRTL);
            }
        }
		/// <summary>
		/// Master-grid counterpart of ActionBeginHandler. It has the same Save and Delete split,
		/// and Delete adds association checks.
		/// </summary>
		public async Task TemplateAction(ActionEventArgs<PaymentTemplateView> Args)
        {
            try
            {
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Save))
                {
                    if (Args.Action == "Add")
                    {
						// IsSupplier is passed so the new template lands in the current list. The
						// returned Id and IsSupplier are copied into the grid row.
						var template = await PaymentTemplateService.AddPaymentTemplate(Args.Data, this.IsSupplier);
						Args.Data.Id = template.Id;
						Args.Data.IsSupplier = template.IsSupplier;
						toast_Service.ShowSuccess(PDictionary["Template was added successfully"]);

                    }
                    else
                    {
                        await PaymentTemplateService.UpdatePaymentTemplate(Args.Data);
                        paymentTemplateViews = (await PaymentTemplateService.GetAllPaymentTemplate(IsSupplier)).ToList();
                        await TemplateGrid.UpdateRowAsync(Args.RowIndex, Args.Data);
                        toast_Service.ShowSuccess(PDictionary["Template was updated successfully"]);
                    }
					
                }
                if (Args.RequestType.Equals(Syncfusion.Blazor.Grids.Action.Delete))
                {
					// Both checks run before either is tested. If a template has terms and also
					// has suppliers, only the terms message is shown.
					bool hasterm = await PaymentTermService.TermHasTemplate(Args.Data.Id);
                    bool isAssociated = await supplierService.SupplierHasTemplate(Args.Data.Id);
					if(hasterm == true)
					{
						Args.Cancel = true;
						toast_Service.ShowInfo(PDictionary["Can not delete this Template because it is associated with a one or more terms"]);
						return;
					}
                    if(isAssociated == true)
                    {
                        Args.Cancel = true;
                        toast_Service.ShowInfo(PDictionary["Can not delete this Termplate because it is associated with a one or more Suppliers"]);
                        return;
                    }

                    // The delete passed both checks. It is still cancelled in the grid and handed
                    // to the confirmation modal.
                    Args.Cancel = true;
                    DataToDelete = Args.Data;
					deletedDatatype = 'p';
                    DeleteConfirmation.Show();
                }

            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, this._languageHelper.IsRTL);
            }
        }

        /// <summary>
        /// Example: callerId 3 with issuppliermm true gives ModuleURL "/PUR" and ListURL
        /// "/Suppliers", so OnInitializedAsync builds "/PUR/Suppliers".
        /// </summary>
        public void GetURL (bool issuppliermm, int callerId)
        {
            switch (callerId)
            {
                case 1:
                    this.ModuleURL = "/ACC";
                    break;
                case 2:
                    this.ModuleURL = "/INV";
                    break;
                case 3:
                    this.ModuleURL = "/PUR";
                    break;
                case 4:
                    this.ModuleURL = "/SAL";
                    break;
                // An unknown callerId leaves ModuleURL unchanged, which starts as the empty
                // string, so only the list path remains.
                default:
                    break;
            }
            // PartnerType doubles as the dictionary key for the breadcrumb label, so PDictionary
            // needs "Suppliers" and "Customers" entries.
            if (issuppliermm)
            {
                this.ListURL = "/Suppliers";
                this.PartnerType = "Suppliers";
            }
            else
            {
                this.ListURL = "/Customers";
                this.PartnerType = "Customers";
            }
        }

        #region Layout

        /// <summary>
        /// The Perm component is given the screen code and passes a permission dictionary into
        /// ChildContent. The page, breadcrumb and grids are built inside that fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both conditions must hold before anything is emitted. Until OnInitializedAsync
            // finishes, the component renders empty.
            if (paymentTemplateViews != null && dic)
            {
                builder.OpenComponent<Perm>(0);
                builder.AddAttribute(1, "ScreenCode", "PPT");
                builder.AddAttribute(2, "ChildContent", (RenderFragment<Dictionary<string, string>>)(screenPerms => pageBuilder =>
                {
                    pageBuilder.OpenComponent<PageTemplate>(3);
                    pageBuilder.AddAttribute(4, "TopLeft", (RenderFragment)RenderBreadcrumb);
                    pageBuilder.AddAttribute(21, "ChildContent", RenderPageContent(screenPerms));
                    pageBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Emits three breadcrumb items: the module home, the supplier or customer list, and this
        /// page.
        /// </summary>
        private void RenderBreadcrumb(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfBreadcrumb>(5);
            builder.AddAttribute(6, "OverflowMode", BreadcrumbOverflowMode.None);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<BreadcrumbItems>(8);
                itemsBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<BreadcrumbItem>(10);
                    itemBuilder.AddAttribute(11, "IconCss", "e-icons e-home");
                    itemBuilder.AddAttribute(12, "Url", ModuleURL);
                    itemBuilder.CloseComponent();

                    itemBuilder.OpenComponent<BreadcrumbItem>(14);
                    itemBuilder.AddAttribute(15, "Text", PDictionary[PartnerType]);
                    itemBuilder.AddAttribute(16, "Url", ListAndModuleURL);
                    itemBuilder.CloseComponent();

                    itemBuilder.OpenComponent<BreadcrumbItem>(18);
                    itemBuilder.AddAttribute(19, "Text", PDictionary["Payment Terms Templates"]);
                    itemBuilder.AddAttribute(20, "Url", "./breadcrumb/default-functionalities");
                    itemBuilder.CloseComponent();
                }));
                itemsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The modal is emitted before the master grid. Both reference captures assign their fields
        /// each time this fragment renders, so DeleteConfirmation and TemplateGrid are set before
        /// any grid event can use them.
        /// </summary>
        private RenderFragment RenderPageContent(Dictionary<string, string> screenPerms) => builder =>
        {
            builder.OpenComponent<DeleteConfirmModal>(22);
            builder.AddAttribute(23, "ConfirmationChanged", EventCallback.Factory.Create<bool>(this, Confirmdelete));
            builder.AddAttribute(24, "ConfirmationMessage", PDictionary["Are you sure you want to delete?"]);
            builder.AddComponentReferenceCapture(25, modal => DeleteConfirmation = (DeleteConfirmModal)modal);
            builder.CloseComponent();

            builder.OpenComponent<SfGrid<PaymentTemplateView>>(27);
            builder.AddAttribute(28, "DataSource", paymentTemplateViews);
            builder.AddAttribute(29, "Toolbar", ToolbarItems);
            builder.AddAttribute(30, "EnableRtl", _languageHelper.IsRTL);
            builder.AddAttribute(31, "ChildContent", RenderTemplateGridContent(screenPerms));
            builder.AddComponentReferenceCapture(175, grid => TemplateGrid = (SfGrid<PaymentTemplateView>)grid);
            builder.CloseComponent();
        };

        /// <summary>
        /// Adding and deleting are always allowed, while editing follows the EDIT permission. The
        /// grid's own confirm dialog is off because deletes go through DeleteConfirmModal instead.
        /// </summary>
        private RenderFragment RenderTemplateGridContent(Dictionary<string, string> screenPerms) => builder =>
        {
            builder.OpenComponent<GridEditSettings>(32);
            builder.AddAttribute(33, "AllowAdding", true);
            builder.AddAttribute(34, "AllowDeleting", true);
            builder.AddAttribute(35, "AllowEditing", screenPerms.ContainsKey("EDIT"));
            builder.AddAttribute(36, "ShowConfirmDialog", false);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<PaymentTemplateView>>(38);
            builder.AddAttribute(39, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<PaymentTemplateView>>(this, TemplateAction));
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(41);
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                columnsBuilder.OpenComponent<GridColumn>(43);
                columnsBuilder.AddAttribute(44, "Field", "Id");
                columnsBuilder.AddAttribute(45, "Visible", false);
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(47);
                columnsBuilder.AddAttribute(48, "Field", "PaymentTemplateName");
                columnsBuilder.AddAttribute(49, "HeaderText", PDictionary["Template"]);
                // A template name is required and must be 2 to 49 characters long.
                columnsBuilder.AddAttribute(50, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true, MinLength = 2, MaxLength = 49 });
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(52);
                columnsBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(commandsBuilder =>
                {
                    commandsBuilder.OpenComponent<GridCommandColumns>(54);
                    commandsBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(commandBuilder =>
                    {
                        // Command buttons follow screenPerms from the Perm wrapper, not the Perms
                        // field loaded at startup.
                        if (screenPerms.ContainsKey("EDIT"))
                        {
                            // AddCommandButton consumes sequence, sequence+1 and sequence+2, so
                            // these calls use 56–58, 60–62, 64–66 and 67–69 without overlap.
                            AddCommandButton(commandBuilder, 56, CommandButtonType.Edit, "e-icons e-edit colorBlue");
                            AddCommandButton(commandBuilder, 60, CommandButtonType.Save, "e-icons e-update colorBlue");
                            AddCommandButton(commandBuilder, 64, CommandButtonType.Cancel, "e-icons e-cancel-icon colorRed");
                        }
                        if (screenPerms.ContainsKey("DELETE"))
                        {
                            AddCommandButton(commandBuilder, 67, CommandButtonType.Delete, "e-icons e-delete colorRed");
                        }
                    }));
                    commandsBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridTemplates>(71);
            // Each expanded master row renders its own detail grid for the template in that row.
            builder.AddAttribute(72, "DetailTemplate", (RenderFragment<object>)(context => RenderTermGrid(context as PaymentTemplateView)));
            builder.CloseComponent();
        };

        /// <summary>
        /// Every detail grid shares the full term list. Example: for template Id 3, the Query keeps
        /// only terms whose PaymentTermTemplateId equals 3, compared without ignoring case or
        /// accents.
        /// </summary>
        private RenderFragment RenderTermGrid(PaymentTemplateView template) => builder =>
        {
            builder.OpenComponent<SfGrid<PaymentTermView>>(73);
            builder.AddAttribute(74, "DataSource", paymentTermViews);
            builder.AddAttribute(75, "Toolbar", ToolbarItems);
            builder.AddAttribute(76, "Query", new Query().Where("PaymentTermTemplateId", "equal", template.Id, false, false));
            builder.AddAttribute(77, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEvents<PaymentTermView>>(78);
                // The lambda closes over template.Id, so a Save or Delete in this grid reaches
                // ActionBeginHandler with this template's id.
                gridBuilder.AddAttribute(79, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<PaymentTermView>>(this, args => ActionBeginHandler(args, template.Id)));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridEditSettings>(81);
                // Dialog editing uses the custom body, header and footer supplied below instead of
                // the grid's generated form.
                gridBuilder.AddAttribute(82, "Mode", Syncfusion.Blazor.Grids.EditMode.Dialog);
                gridBuilder.AddAttribute(83, "AllowAdding", true);
                gridBuilder.AddAttribute(84, "AllowDeleting", true);
                gridBuilder.AddAttribute(85, "AllowEditing", true);
                gridBuilder.AddAttribute(86, "Template", (RenderFragment<object>)(item => RenderTermDialog(item as PaymentTermView)));
                gridBuilder.AddAttribute(129, "HeaderTemplate", (RenderFragment<object>)(header => headerBuilder =>
                {
                    headerBuilder.OpenElement(130, "span");
                    headerBuilder.AddContent(131, GetDialogHeader(header as PaymentTermView));
                    headerBuilder.CloseElement();
                }));
                gridBuilder.AddAttribute(132, "FooterTemplate", (RenderFragment<object>)(footer => RenderDialogFooter));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(144);
                gridBuilder.AddAttribute(145, "ChildContent", (RenderFragment)RenderTermColumns);
                gridBuilder.CloseComponent();
            }));
            // Each capture both registers the grid under its template id and overwrites TermGrid.
            // TermGrid therefore holds the last captured grid until ActionBeginHandler reassigns
            // it.
            builder.AddComponentReferenceCapture(174, grid => { TermGrid = (SfGrid<PaymentTermView>)grid; termGrids[template.Id] = TermGrid; });
            builder.CloseComponent();
        };

        /// <summary>
        /// Each editor is bound by hand. Value shows the field, ValueChanged writes the new value
        /// back into the same term object the dialog edits, and ValueExpression identifies the
        /// field for validation.
        /// </summary>
        private RenderFragment RenderTermDialog(PaymentTermView term) => builder =>
        {
            builder.OpenElement(87, "div");

            builder.OpenElement(88, "div");
            builder.OpenElement(89, "label");
            builder.AddContent(90, PDictionary["Term"]);
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(92);
            builder.AddAttribute(93, "ID", "PaymentTermName");
            builder.AddAttribute(94, "Value", term.PaymentTermName);
            builder.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { term.PaymentTermName = value; }));
            builder.AddAttribute(96, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => term.PaymentTermName));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(98, "div");
            builder.OpenElement(99, "label");
            builder.AddContent(100, PDictionary["Period (Days)"]);
            builder.CloseElement();
            // The nullable byte type limits the period to 0–255 days, and an empty box stores
            // null.
            builder.OpenComponent<SfNumericTextBox<byte?>>(102);
            builder.AddAttribute(103, "ID", "PaymentTermPeriod");
            builder.AddAttribute(104, "Value", term.PaymentTermPeriod);
            builder.AddAttribute(105, "ValueChanged", EventCallback.Factory.Create<byte?>(this, (byte? value) => { term.PaymentTermPeriod = value; }));
            builder.AddAttribute(106, "ValueExpression", (System.Linq.Expressions.Expression<Func<byte?>>)(() => term.PaymentTermPeriod));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(108, "div");
            builder.OpenElement(109, "label");
            builder.AddContent(110, PDictionary["Payment Percentage"]);
            builder.CloseElement();
            builder.OpenComponent<SfNumericTextBox<byte?>>(112);
            builder.AddAttribute(113, "ID", "PaymentPercent");
            // Limits the percentage editor to 0 through 100.
            builder.AddAttribute(114, "Max", (byte?)100);
            builder.AddAttribute(115, "Min", (byte?)0);
            builder.AddAttribute(116, "Value", term.PaymentPercent);
            builder.AddAttribute(117, "ValueChanged", EventCallback.Factory.Create<byte?>(this, (byte? value) => { term.PaymentPercent = value; }));
            builder.AddAttribute(118, "ValueExpression", (System.Linq.Expressions.Expression<Func<byte?>>)(() => term.PaymentPercent));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(120, "div");
            builder.OpenElement(121, "label");
            builder.AddContent(122, PDictionary["Description"]);
            builder.CloseElement();
            builder.OpenComponent<SfTextBox>(124);
            builder.AddAttribute(125, "ID", "PaymentTermDescription");
            builder.AddAttribute(126, "Value", term.PaymentTermDescription);
            builder.AddAttribute(127, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { term.PaymentTermDescription = value; }));
            builder.AddAttribute(128, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => term.PaymentTermDescription));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        };

        /// <summary>
        /// Shared by every detail grid's dialog. Both buttons call methods that act on TermGrid and
        /// TemplateGrid, not on a particular dialog.
        /// </summary>
        private void RenderDialogFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfButton>(133);
            builder.AddAttribute(134, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            builder.AddAttribute(135, "IsPrimary", true);
            // Shows FooterSaveButtonText, which GetDialogHeader sets to the Add or Update text.
            builder.AddAttribute(136, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(137, FooterSaveButtonText)));
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(139);
            builder.AddAttribute(140, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            builder.AddAttribute(141, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(142, PDictionary["Cancel"])));
            builder.CloseComponent();
        }

        private void RenderTermColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(146);
            builder.AddAttribute(147, "Field", "PaymentTermName");
            builder.AddAttribute(148, "HeaderText", PDictionary["Term"]);
            // The term name is limited to 3 to 49 characters, but unlike the template name it is
            // not marked required.
            builder.AddAttribute(149, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { MinLength = 3, MaxLength = 49 });
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(151);
            builder.AddAttribute(152, "Field", "PaymentTermPeriod");
            builder.AddAttribute(153, "HeaderText", PDictionary["Period"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(155);
            builder.AddAttribute(156, "Field", "PaymentPercent");
            builder.AddAttribute(157, "HeaderText", PDictionary["Payment Percentage"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(159);
            builder.AddAttribute(160, "Field", "PaymentTermDescription");
            builder.AddAttribute(161, "HeaderText", PDictionary["Description"]);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(163);
            builder.AddAttribute(164, "ChildContent", (RenderFragment)(commandsBuilder =>
            {
                commandsBuilder.OpenComponent<GridCommandColumns>(165);
                commandsBuilder.AddAttribute(166, "ChildContent", (RenderFragment)(commandBuilder =>
                {
                    // These calls occupy sequences 167–169 and 171–173. Term rows always get Edit
                    // and Delete, regardless of permissions.
                    AddCommandButton(commandBuilder, 167, CommandButtonType.Edit, "e-icons e-edit colorBlue");
                    AddCommandButton(commandBuilder, 171, CommandButtonType.Delete, "e-icons e-delete colorRed");
                }));
                commandsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes one command button that occupies three consecutive sequence numbers starting at
        /// sequence. Callers must leave that gap between calls. The e-flat class is applied to
        /// every button.
        /// </summary>
        private static void AddCommandButton(RenderTreeBuilder builder, int sequence, CommandButtonType type, string iconCss)
        {
            builder.OpenComponent<GridCommandColumn>(sequence);
            builder.AddAttribute(sequence + 1, "Type", type);
            builder.AddAttribute(sequence + 2, "ButtonOption", new CommandButtonOptions { IconCss = iconCss, CssClass = "e-flat" });
            builder.CloseComponent();
        }

        #endregion
	}
	#endregion
}
