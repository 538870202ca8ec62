/*
 * Shows one shop shift and manages its cashier sessions, drawing the page in code rather than in
 * markup. The shift, labels, currency format and machine list load when a new nonzero Id arrives.
 * Each session action calls the shift service and then patches posShift.ShiftUsers in place with
 * the returned row instead of reloading the shift. The buttons a row offers follow the session
 * state, and closing is refused here while any session is not yet reconciled. Once the shift is
 * closed, the add-session form, the row actions and the close button are no longer drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.POSServices;
using EldeLin.Blazor.Shared.ViewModels.Machines;
using EldeLin.Blazor.Shared.ViewModels.POS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace EldeLin.Blazor.Shared.PointofSales.Components
{
    /// <summary>
    /// One shift of a shop: its header (sequence, location, start, opening balance) and the cashier
    /// sessions in it. A session is assigned to a user and a machine with an opening balance, then
    /// started, ended, and reconciled (cash handover); the shift closes once every session is
    /// reconciled.
    /// </summary>
    [Authorize]
    public class Shift : ComponentBase
    {
        /// <summary>Session states as the shift routes return them.</summary>
        public const byte Assigned = 1;
        public const byte Started = 2;
        public const byte Reconciled = 3;
        /// <summary>
        /// The numbers do not follow the life cycle: an ended session is 4 and becomes 3 when
        /// reconciled, so the code compares states only for equality.
        /// </summary>
        public const byte Ended = 4;

        [Inject] public PosShiftService PosShiftService { get; set; }
        [Inject] public MachineService MachineService { get; set; }
        [Inject] public IDictionaryService dictionaryService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IToastService toastService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }

        /// <summary>The shift shown.</summary>
        [Parameter] public int Id { get; set; }

        /// <summary>The module the shift is opened from ("Pos" or "Acc"); its home is the way back.</summary>
        [Parameter] public string Module { get; set; } = "Pos";

        /// <summary>
        /// Null until the first load, and the render draws nothing while it is.
        /// </summary>
        public ShiftView posShift { get; set; }
        public CompanyCurrencyView CurrencyFormat { get; set; } = new();
        public Dictionary<string, string> langDictionary { get; set; } = new();
        public List<MachineView> Machines { get; set; } = new();
        /// <summary>
        /// Inputs of the add-session form; they are cleared after a session is created.
        /// </summary>
        public int? NewUserId { get; set; }
        public int? NewMachineId { get; set; }
        public double NewOpeningBalance { get; set; }
        /// <summary>
        /// The Id the data was last loaded for, so a parent re-render with the same Id does not
        /// reload everything.
        /// </summary>
        private int loadedId;

        protected override async Task OnParametersSetAsync()
        {
            // Id 0 loads nothing, so the page stays blank.
            if (Id == 0 || Id == loadedId)
            {
                return;
            }
            // Set before the awaits, so a second parameter pass during loading does not start
            // another load of the same Id.
            loadedId = Id;
            langDictionary = await dictionaryService.GetDictionary(243);
            CurrencyFormat = await PosShiftService.GetCurrencyFormat() ?? new CompanyCurrencyView();
            // Only the first 100 machines are fetched; a null page or list yields an empty
            // dropdown.
            Machines = (await MachineService.GetMachines(new PaginationParams { PageNumber = 1, PageSize = 100 }))?.List?.ToList() ?? new List<MachineView>();
            await LoadShift();
        }

        private async Task LoadShift()
        {
            posShift = await PosShiftService.GetShift(Id);
            // A missing shift becomes an empty placeholder with the requested Id, so the render
            // and the session actions don't meet a null shift or session list.
            posShift ??= new ShiftView { Id = Id };
            posShift.ShiftUsers ??= new List<ShiftUserView>();
        }

        /// <summary>
        /// Falls back to the English text when the dictionary has no entry.
        /// </summary>
        private string Word(string text) => langDictionary.GetValueOrDefault(text) ?? text;

        /// <summary>
        /// Ended is shown as pending fund reconciliation, which the Cash Handover button leads to;
        /// an unknown state shows nothing.
        /// </summary>
        private string StatusName(byte statusId) => statusId switch
        {
            Assigned => Word("Assigned"),
            Started => Word("Started"),
            Ended => Word("User Funds Reconciliation Pending"),
            Reconciled => Word("Reconciled"),
            _ => string.Empty
        };

        public async Task AddSession()
        {
            if (NewUserId == null || NewMachineId == null)
            {
                toastService.ShowWarning(Word("Please select a user and a machine"));
                return;
            }
            // A user may hold only one session that is not reconciled. For example, a user whose
            // session is Ended (4) is refused until that session reaches Reconciled (3), after
            // which a new one can be added.
            if (posShift.ShiftUsers.Any(v => v.UserId == NewUserId && v.StatusId != Reconciled))
            {
                toastService.ShowWarning(Word("The user already has an open session in this shift"));
                return;
            }
            // The machine name is copied from the loaded machines so the new row can show it
            // without a reload.
            var session = await PosShiftService.CreateUserSesion(new ShiftUserView
            {
                ShiftId = Id,
                UserId = NewUserId,
                MachineId = NewMachineId,
                MachineName = Machines.FirstOrDefault(v => v.Id == NewMachineId)?.MachineName,
                OpeningBalance = NewOpeningBalance,
                StatusId = Assigned,
                Date = DateTime.Now,
                ShiftStartDate = posShift.StartingDate,
            });
            // When the service returns null, the inputs are kept so the user can retry.
            if (session != null)
            {
                posShift.ShiftUsers.Add(session);
                NewUserId = null;
                NewMachineId = null;
                NewOpeningBalance = 0;
            }
        }

        public async Task StartSession(ShiftUserView user)
        {
            // A null result from the service leaves the row unchanged, through Replace.
            Replace(user, await PosShiftService.StartUserSesion(user));
        }

        public async Task EndSession(ShiftUserView user)
        {
            var response = await PosShiftService.EndUserSesion(user);
            if (response == null)
            {
                return;
            }
            // With pending invoices, the row keeps its Started state and its End button.
            if (response.HasPendingInvoice)
            {
                toastService.ShowWarning(Word("The user has pending invoices; the session cannot end yet"));
                return;
            }
            Replace(user, response.ShiftUser);
        }

        public async Task DeleteSession(ShiftUserView user)
        {
            // The row is removed only when the service returns a result.
            if (await PosShiftService.DeleteUserSesion(user) != null)
            {
                posShift.ShiftUsers.Remove(user);
            }
        }

        public void Reconcile(ShiftUserView user)
        {
            // The session's user, shift and session ids go into the route of the reconciliation
            // page, which handles the handover.
            NavigationManager.NavigateTo($"ConcilReport/{user.UserId}/{user.ShiftId}/{user.Id}");
        }

        public async Task CloseShift()
        {
            // An empty session list passes this check, so a shift with no sessions can close.
            if (posShift.ShiftUsers.Any(v => v.StatusId != Reconciled))
            {
                toastService.ShowWarning(Word("Every user session must be reconciled before the shift closes"));
                return;
            }
            var closed = await PosShiftService.CloseShift(Id);
            if (closed != null)
            {
                // The closed shift replaces the one shown, so IsClosed hides the editing controls
                // on the next render.
                posShift = closed;
                posShift.ShiftUsers ??= new List<ShiftUserView>();
                toastService.ShowSuccess(Word("The Shift Has Been Closed"));
            }
        }

        /// <summary>
        /// Swaps the row a button was drawn for with the service's version of it; if the result is
        /// null or the row is no longer in the list, nothing changes.
        /// </summary>
        private void Replace(ShiftUserView user, ShiftUserView updated)
        {
            if (updated == null)
            {
                return;
            }
            var index = posShift.ShiftUsers.IndexOf(user);
            if (index >= 0)
            {
                posShift.ShiftUsers[index] = updated;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (posShift == null)
            {
                return;
            }
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-4 pos-shift");
            builder.AddAttribute(2, "dir", _languageHelper.IsRTL ? "rtl" : "ltr");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex justify-content-between align-items-center");
            builder.OpenElement(5, "h2");
            builder.AddAttribute(6, "class", "fw-bold title");
            builder.AddContent(7, $"{Word("Shift")} {posShift.SequenceName} - {posShift.LocationName}");
            builder.CloseElement();
            builder.OpenElement(8, "a");
            // Only "Acc", in any letter case, leads to the accounting home; every other module
            // leads to the POS home.
            builder.AddAttribute(9, "href", string.Equals(Module, "Acc", StringComparison.OrdinalIgnoreCase) ? "/ACC" : "/POS");
            builder.AddContent(10, Word("Home"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "shift-header d-flex gap-5");
            AddField(builder, 13, Word("Start Date"), posShift.StartingDate.ToString("dd/MM/yyyy hh:mm tt"));
            // The opening balance is formatted with the company currency's decimal-places format
            // and followed by the currency name.
            AddField(builder, 14, Word("Opening Balance"), posShift.OpeningBalance.ToString(CurrencyFormat.DecimalPlacesString) + " " + CurrencyFormat.CurrencyName);
            AddField(builder, 15, Word("Users"), posShift.ShiftUsers.Count.ToString());
            AddField(builder, 16, Word("Status"), posShift.IsClosed ? Word("Closed") : Word("Open"));
            builder.CloseElement();

            BuildSessions(builder);

            // The add-session form and the close button are drawn only for an open shift.
            if (!posShift.IsClosed)
            {
                BuildNewSession(builder);

                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "d-flex justify-content-end");
                builder.OpenComponent<MdButton>(62);
                builder.AddAttribute(63, "Color", MdButton.Colors.Red);
                builder.AddAttribute(64, "IconClass", "fa-solid fa-lock");
                builder.AddAttribute(65, "OnClick", EventCallback.Factory.Create(this, CloseShift));
                builder.AddAttribute(66, "ChildContent", (RenderFragment)(b => b.AddContent(67, Word("Close Shift"))));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// A region gives the helper its own sequence numbers, so it can count from 0 without
        /// clashing with the caller, and each call only needs its own distinct sequence.
        /// </summary>
        private static void AddField(RenderTreeBuilder builder, int sequence, string label, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "span");
            builder.AddAttribute(2, "class", "CardHeading");
            builder.AddContent(3, label + ": ");
            builder.CloseElement();
            builder.OpenElement(4, "span");
            builder.AddContent(5, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void BuildSessions(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "table");
            builder.AddAttribute(21, "class", "table shift-users");
            builder.OpenElement(22, "thead");
            builder.OpenElement(23, "tr");
            // The last header is empty; it heads the action column and is not translated.
            foreach (var header in new[] { "User", "Machine", "Opening Balance", "Date", "Status", "" })
            {
                builder.OpenElement(24, "th");
                builder.AddContent(25, header.Length == 0 ? string.Empty : Word(header));
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(26, "tbody");
            foreach (var user in posShift.ShiftUsers)
            {
                builder.OpenElement(27, "tr");
                // The key lets the renderer match rows by TempKey rather than by position, so
                // removing a session does not shift the buttons of the rows after it.
                builder.SetKey(user.TempKey);
                builder.OpenElement(28, "td");
                builder.OpenElement(29, "a");
                builder.AddAttribute(30, "href", $"Pos/Shifts/{user.ShiftId}/{user.UserId}/{user.Id}");
                builder.AddContent(31, user.UserName);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(32, "td");
                builder.AddContent(33, user.MachineName);
                builder.CloseElement();
                builder.OpenElement(34, "td");
                builder.AddContent(35, user.OpeningBalance.ToString(CurrencyFormat.DecimalPlacesString));
                builder.CloseElement();
                builder.OpenElement(36, "td");
                builder.AddContent(37, user.Date.ToString("dd/MM/yyyy hh:mm tt"));
                builder.CloseElement();
                builder.OpenElement(38, "td");
                // The state number becomes a CSS class, so state 2 gives "status2-span".
                builder.AddAttribute(39, "class", "status" + user.StatusId + "-span");
                builder.AddContent(40, StatusName(user.StatusId));
                builder.CloseElement();
                builder.OpenElement(41, "td");
                builder.AddAttribute(42, "class", "d-flex gap-2 justify-content-end");
                if (!posShift.IsClosed)
                {
                    // Reconciled rows, and any state not listed, get no buttons.
                    switch (user.StatusId)
                    {
                        case Assigned:
                            AddAction(builder, 43, "Start", "fa-solid fa-play", MdButton.Colors.Green, () => StartSession(user));
                            AddAction(builder, 44, "Delete", "fa-solid fa-trash", MdButton.Colors.Red, () => DeleteSession(user));
                            break;
                        case Started:
                            AddAction(builder, 45, "End", "fa-solid fa-stop", MdButton.Colors.Red, () => EndSession(user));
                            break;
                        case Ended:
                            // Reconcile is synchronous, so it is wrapped to fit the Func<Task>
                            // that the helper takes.
                            AddAction(builder, 46, "Cash Handover", "fa-solid fa-money-bill", MdButton.Colors.Yellow, () => { Reconcile(user); return Task.CompletedTask; });
                            break;
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private void AddAction(RenderTreeBuilder builder, int sequence, string text, string icon, MdButton.Colors color, Func<Task> action)
        {
            // Each call site passes its own sequence, and the lambda captures the row, so every
            // button acts on its own session.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MdButton>(0);
            builder.AddAttribute(1, "Color", color);
            builder.AddAttribute(2, "IconClass", icon);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create(this, action));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(b => b.AddContent(5, Word(text))));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each input writes straight back to its New property through a change callback; nothing
        /// is checked until AddSession runs.
        /// </summary>
        private void BuildNewSession(RenderTreeBuilder builder)
        {
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "d-flex gap-3 align-items-end new-session");

            builder.OpenComponent<SearchPosUsers>(49);
            builder.AddAttribute(50, "Placeholder", Word("User"));
            builder.AddAttribute(51, "EmployeeIdValue", NewUserId);
            builder.AddAttribute(52, "EmployeeIdValueChanged", EventCallback.Factory.Create<int?>(this, value => NewUserId = value));
            builder.CloseComponent();

            builder.OpenComponent<SfDropDownList<int?, MachineView>>(53);
            builder.AddAttribute(54, "Placeholder", Word("Machine"));
            builder.AddAttribute(55, "DataSource", Machines);
            builder.AddAttribute(56, "Value", NewMachineId);
            builder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => NewMachineId = value));
            // The field settings show MachineName in the list and bind the selected machine's Id.
            builder.AddAttribute(58, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenComponent<DropDownListFieldSettings>(0);
                b.AddAttribute(1, "Text", nameof(MachineView.MachineName));
                b.AddAttribute(2, "Value", nameof(MachineView.Id));
                b.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SfNumericTextBox<double>>(59);
            builder.AddAttribute(68, "Placeholder", Word("Opening Balance"));
            // Zero is the lowest balance the box accepts.
            builder.AddAttribute(69, "Min", 0d);
            builder.AddAttribute(70, "Value", NewOpeningBalance);
            builder.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<double>(this, value => NewOpeningBalance = value));
            builder.CloseComponent();

            builder.OpenComponent<MdButton>(72);
            builder.AddAttribute(73, "IconClass", "fa-solid fa-plus");
            builder.AddAttribute(74, "OnClick", EventCallback.Factory.Create(this, AddSession));
            builder.AddAttribute(75, "ChildContent", (RenderFragment)(b => b.AddContent(76, Word("Add User"))));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
