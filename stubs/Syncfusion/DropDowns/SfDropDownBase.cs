// Stand-in for the Syncfusion package: the list part shared by the drop-downs (data, fields, popup list).
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns.Internal;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Lists its DataSource (or what its SfDataManager fetches) through the field settings.</summary>
    public abstract class SfDropDownBase<TItem> : SfStandInComponent, IDropDownOwner, IDataManagerHost
    {
        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public Query Query { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public FilterType FilterType { get; set; } = FilterType.StartsWith;
        [Parameter] public bool IgnoreCase { get; set; } = true;
        [Parameter] public bool IgnoreAccent { get; set; }
        /// <summary>
        /// EnableVirtualization is never read in this stub, so the popup always renders every item
        /// in ListData, whereas Syncfusion virtualizes the popup list when it is set.
        /// </summary>
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string PopupWidth { get; set; }
        [Parameter] public string PopupHeight { get; set; } = "300px";
        [Parameter] public int TabIndex { get; set; }
        [Parameter] public SortOrder SortOrder { get; set; }
        /// <summary>Field names given as parameters (the field settings tag overrides them).</summary>
        [Parameter] public string TextField { get; set; }
        [Parameter] public string ValueField { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnChange { get; set; }
        [Parameter] public EventCallback<Microsoft.AspNetCore.Components.ChangeEventArgs> OnInput { get; set; }
        [CascadingParameter] protected EditContext EditContext { get; set; }

        protected FieldSettingsModel Fields { get; private set; } = new FieldSettingsModel();
        protected DropDownTemplatesBase<TItem> Templates { get; private set; }
        protected object EventsObject { get; private set; }

        /// <summary>The items the popup lists now (after filtering).</summary>
        protected List<TItem> ListData { get; set; } = new List<TItem>();
        /// <summary>Every item seen, so that a chosen value keeps its text when a filter narrows the list.</summary>
        protected List<TItem> KnownItems { get; } = new List<TItem>();
        protected bool PopupOpen { get; set; }
        protected bool Loading { get; set; }
        protected string FilterText { get; set; }
        protected int ActiveIndex { get; set; } = -1;
        protected ElementReference InputElement;

        private IEnumerable<TItem> lastDataSource;
        private string lastQuery;
        private bool dataLoaded;
        private List<TItem> addedItems = new List<TItem>();

        /// <summary>Reads through the SfDataManager the drop-down holds, if any.</summary>
        protected Func<DataManagerRequest, Task<object>> RemoteRead { get; private set; }

        /// <summary>The SfDataManager inside the drop-down, if any.</summary>
        public DataManager DataManager { get; private set; }

        public void SetDataManager(DataManager dataManager)
        {
            DataManager = dataManager;
            RemoteRead = dataManager == null ? null : async request => await dataManager.ExecuteAsync(request, typeof(TItem));
            _ = InvokeAsync(DataManagerReadyAsync);
        }

        public void DataManagerChanged() => _ = InvokeAsync(DataManagerReadyAsync);

        protected string TextFieldName => !string.IsNullOrEmpty(Fields.Text) ? Fields.Text : (TextField ?? Fields.Value ?? ValueField);
        protected string ValueFieldName => !string.IsNullOrEmpty(Fields.Value) ? Fields.Value : (ValueField ?? Fields.Text ?? TextField);

        public void SetFields(FieldSettingsModel fields)
        {
            fields ??= new FieldSettingsModel();
            if (fields.Text == Fields.Text && fields.Value == Fields.Value && fields.GroupBy == Fields.GroupBy && fields.IconCss == Fields.IconCss) return;
            Fields = fields;
            OnFieldsChanged();
            Refresh();
        }

        /// <summary>Lets a drop-down match its value to the items again once the field names are known.</summary>
        protected virtual void OnFieldsChanged() { }

        public void SetEvents(object events)
        {
            EventsObject = events;
        }

        public void SetTemplates(object templates)
        {
            // The templates tag is kept by reference: its fragments are read when the list is drawn, so
            // the drop-down re-renders only when the tag first arrives (re-rendering on each of its updates would loop).
            var first = !ReferenceEquals(Templates, templates);
            Templates = templates as DropDownTemplatesBase<TItem>;
            if (first) Refresh();
        }

        protected override async Task OnParametersSetAsync()
        {
            var queryKey = QueryKey(Query);
            if (!ReferenceEquals(DataSource, lastDataSource) || queryKey != lastQuery || !dataLoaded)
            {
                lastDataSource = DataSource;
                lastQuery = queryKey;
                if (DataSource != null || RemoteRead != null)
                {
                    await LoadAsync(FilterText);
                }
            }
            await AfterParametersAsync();
        }

        protected virtual Task AfterParametersAsync() => Task.CompletedTask;

        /// <summary>What a query asks for, so that a new but equal Query object each render doesn't read again.</summary>
        private static string QueryKey(Query query)
        {
            if (query == null) return string.Empty;
            try
            {
                return System.Text.Json.JsonSerializer.Serialize(new
                {
                    Where = query.WhereFilters.Select(Describe).ToList(),
                    query.TakeCount,
                    query.SkipCount,
                    Sorts = query.Sorts.Select(x => x.Name + " " + x.Direction).ToList(),
                    Searches = query.Searches.Select(x => x.Key + ":" + string.Join(",", x.Fields ?? new List<string>())).ToList(),
                    Params = query.Params.ToDictionary(p => p.Key, p => Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)),
                    query.Selects
                });
            }
            catch (NotSupportedException)
            {
                return Guid.NewGuid().ToString();
            }
        }

        private static string Describe(WhereFilter f) => f == null ? string.Empty
            : f.IsComplex ? "(" + string.Join(" " + f.Condition + " ", (f.predicates ?? new List<WhereFilter>()).Select(Describe)) + ")"
            : $"{f.Field} {f.Operator} {Convert.ToString(f.value, System.Globalization.CultureInfo.InvariantCulture)}";

        /// <summary>Reads the first page once the data manager is in place or its source changed.</summary>
        private async Task DataManagerReadyAsync()
        {
            await LoadAsync(FilterText);
            await AfterParametersAsync();
            StateHasChanged();
        }

        /// <summary>Fills ListData from the local data or the data manager, narrowed by the query and the filter text.</summary>
        protected async Task LoadAsync(string filterText)
        {
            var request = (Query ?? new Query()).ApplyTo(new DataManagerRequest());
            if (!string.IsNullOrEmpty(filterText) && !string.IsNullOrEmpty(TextFieldName))
            {
                request.Where = (request.Where ?? new List<WhereFilter>()).Append(new WhereFilter
                {
                    Field = TextFieldName,
                    Operator = FilterOperator,
                    value = filterText,
                    IgnoreCase = IgnoreCase,
                    IgnoreAccent = IgnoreAccent
                }).ToList();
            }
            IEnumerable<TItem> items;
            if (DataSource == null && RemoteRead != null)
            {
                Loading = true;
                try
                {
                    items = Items(await RemoteRead(request));
                }
                finally
                {
                    Loading = false;
                }
            }
            else
            {
                var source = (DataSource ?? Enumerable.Empty<TItem>()).Concat(addedItems);
                if (!string.IsNullOrEmpty(filterText) && string.IsNullOrEmpty(TextFieldName))
                {
                    source = source.Where(i => Matches(Convert.ToString(i), filterText));
                    request.Where = request.Where?.Where(w => w.Field != null).ToList();
                }
                items = Items(DataOperations.Execute(source.ToList(), request));
            }
            ListData = items.ToList();
            if (SortOrder != SortOrder.None && !string.IsNullOrEmpty(TextFieldName))
            {
                ListData = (SortOrder == SortOrder.Ascending
                    ? ListData.OrderBy(i => FieldReader.Get(i, TextFieldName), ValueComparerOf())
                    : ListData.OrderByDescending(i => FieldReader.Get(i, TextFieldName), ValueComparerOf())).ToList();
            }
            foreach (var item in ListData)
            {
                if (!KnownItems.Any(k => SameItem(k, item))) KnownItems.Add(item);
            }
            dataLoaded = true;
        }

        private static IComparer<object> ValueComparerOf() => Comparer<object>.Create((a, b) =>
            a is IComparable ca && b != null && a.GetType() == b.GetType() ? ca.CompareTo(b) : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture));

        private static IEnumerable<TItem> Items(object result)
        {
            switch (result)
            {
                case null: return Enumerable.Empty<TItem>();
                case DataResult dr: return Items(dr.Result);
                case IEnumerable<TItem> typed: return typed;
                case IEnumerable list: return list.Cast<object>().Select(o => o is TItem t ? t : FieldReader.ConvertTo<TItem>(o));
                default: return Enumerable.Empty<TItem>();
            }
        }

        private string FilterOperator => FilterType switch
        {
            FilterType.Contains => "contains",
            FilterType.EndsWith => "endswith",
            _ => "startswith"
        };

        private bool Matches(string text, string filter)
        {
            var cmp = IgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
            text ??= string.Empty;
            return FilterType switch
            {
                FilterType.Contains => text.Contains(filter, cmp),
                FilterType.EndsWith => text.EndsWith(filter, cmp),
                _ => text.StartsWith(filter, cmp)
            };
        }

        protected bool SameItem(TItem a, TItem b)
            => ReferenceEquals(a, b) || (!string.IsNullOrEmpty(ValueFieldName) && FieldReader.SameValue(FieldReader.Get(a, ValueFieldName), FieldReader.Get(b, ValueFieldName)))
               || (string.IsNullOrEmpty(ValueFieldName) && Equals(a, b));

        protected object ItemValue(TItem item) => string.IsNullOrEmpty(ValueFieldName) ? item : FieldReader.Get(item, ValueFieldName);

        protected string ItemText(TItem item) => item == null ? string.Empty : FieldReader.Text(item, TextFieldName);

        /// <summary>The known item whose value field equals value.</summary>
        protected TItem FindItem(object value)
        {
            if (value == null) return default;
            foreach (var item in ListData.Concat(KnownItems))
            {
                var v = ItemValue(item);
                if (v is TItem && value is TItem ? Equals(v, value) : FieldReader.SameValue(v, value)) return item;
            }
            return default;
        }

        // The methods the screens call.

        public Task<IEnumerable<TItem>> GetItemsAsync() => Task.FromResult<IEnumerable<TItem>>(ListData.ToList());

        public async Task RefreshDataAsync()
        {
            await LoadAsync(FilterText);
            await AfterParametersAsync();
            Refresh();
        }

        public Task AddItemsAsync(IEnumerable<TItem> items, int? itemIndex = null)
        {
            var list = (items ?? Enumerable.Empty<TItem>()).ToList();
            addedItems.AddRange(list);
            if (itemIndex.HasValue && itemIndex.Value >= 0 && itemIndex.Value <= ListData.Count) ListData.InsertRange(itemIndex.Value, list);
            else ListData.AddRange(list);
            KnownItems.AddRange(list);
            Refresh();
            return Task.CompletedTask;
        }

        /// <summary>Lists the given data (narrowed by the query) in the popup, as a Filtering handler does.</summary>
        public Task FilterAsync(IEnumerable<TItem> dataSource, Query query = null, FieldSettingsModel fieldSettings = null)
        {
            if (fieldSettings != null) Fields = fieldSettings;
            var request = (query ?? new Query()).ApplyTo(new DataManagerRequest());
            ListData = Items(DataOperations.Execute((dataSource ?? Enumerable.Empty<TItem>()).ToList(), request)).ToList();
            foreach (var item in ListData)
            {
                if (!KnownItems.Any(k => SameItem(k, item))) KnownItems.Add(item);
            }
            PopupOpen = true;
            Refresh();
            return Task.CompletedTask;
        }

        public async Task ShowPopupAsync()
        {
            if (!Enabled || Readonly) return;
            if (!await RaisePopupAsync(true)) return;
            PopupOpen = true;
            ActiveIndex = -1;
            Refresh();
        }

        public async Task HidePopupAsync()
        {
            if (!PopupOpen) return;
            PopupOpen = false;
            // The popup is already shut before OnClose runs, and the result of RaisePopupAsync is
            // dropped. So a handler that sets Cancel cannot keep the popup open here, unlike
            // Syncfusion, where cancelling OnClose leaves it open.
            await RaisePopupAsync(false);
            Refresh();
        }

        public Task ShowSpinnerAsync()
        {
            Loading = true;
            Refresh();
            return Task.CompletedTask;
        }

        public Task HideSpinnerAsync()
        {
            Loading = false;
            Refresh();
            return Task.CompletedTask;
        }

        public async Task FocusAsync()
        {
            try { await InputElement.FocusAsync(); } catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Only closes the popup: focus stays in the input and no Blur is raised. Syncfusion's
        /// FocusOutAsync takes focus away from the component.
        /// </summary>
        public Task FocusOutAsync() => HidePopupAsync();

        /// <summary>Returns the item text with the typed text (or the given one) wrapped in a highlight span.</summary>
        public string HighLightSearch(string text, bool ignoreCase, FilterType type, string customHighlightText = null)
        {
            string search = customHighlightText ?? FilterText;
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(search)) return text;
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int at = type switch
            {
                FilterType.StartsWith => text.StartsWith(search, comparison) ? 0 : -1,
                FilterType.EndsWith => text.EndsWith(search, comparison) ? text.Length - search.Length : -1,
                _ => text.IndexOf(search, comparison),
            };
            if (at < 0) return text;
            return text.Substring(0, at) + "<span class=\"e-highlight\">" + text.Substring(at, search.Length) + "</span>" + text.Substring(at + search.Length);
        }

        public void Dispose() { }

        private async Task<bool> RaisePopupAsync(bool open)
        {
            if (EventsObject == null) return true;
            var args = new PopupEventArgs();
            var type = EventsObject.GetType();
            var before = (open ? type.GetProperty("OnOpen") : type.GetProperty("OnClose"))?.GetValue(EventsObject);
            if (before is EventCallback<PopupEventArgs> cb && cb.HasDelegate) await cb.InvokeAsync(args);
            if (args.Cancel) return false;
            var after = (open ? type.GetProperty("Opened") : type.GetProperty("Closed"))?.GetValue(EventsObject);
            if (after is EventCallback<PopupEventArgs> done && done.HasDelegate) await done.InvokeAsync(args);
            return true;
        }

        /// <summary>Raises a named callback of the events tag, where it has one.</summary>
        protected async Task RaiseAsync<TArgs>(string name, TArgs args)
        {
            if (EventsObject == null) return;
            var value = EventsObject.GetType().GetProperty(name)?.GetValue(EventsObject);
            if (value is EventCallback<TArgs> cb && cb.HasDelegate) await cb.InvokeAsync(args);
        }

        protected async Task OnFilterInputAsync(string text)
        {
            FilterText = text;
            var args = new FilteringEventArgs { Text = text };
            await RaiseAsync("Filtering", args);
            if (args.Cancel) return;
            PopupOpen = true;
            ActiveIndex = -1;
            if (!args.PreventDefaultAction) await LoadAsync(text);
        }

        /// <summary>The popup: header, the items through ItemTemplate or their text, no-records text, footer.</summary>
        protected void RenderPopup(RenderTreeBuilder b, Func<TItem, bool> isSelected, Func<TItem, Task> onPick, bool showCheckBoxes = false)
        {
            if (!PopupOpen) return;
            b.OpenElement(300, "div");
            b.AddAttribute(301, "class", "e-popup e-popup-open e-ddl e-control");
            b.AddAttribute(302, "style", $"position:absolute;z-index:1100;background:#fff;border:1px solid #ccc;min-width:100%;"
                + (string.IsNullOrEmpty(PopupWidth) || PopupWidth == "auto" ? "" : $"width:{PopupWidth};")
                + $"max-height:{PopupHeight ?? "300px"};overflow:auto;");
            if (Templates?.HeaderTemplate != null)
            {
                b.OpenElement(303, "div");
                b.AddAttribute(304, "class", "e-ddl-header");
                b.AddContent(305, Templates.HeaderTemplate);
                b.CloseElement();
            }
            if (Loading)
            {
                b.OpenElement(306, "div");
                b.AddAttribute(307, "class", "e-spinner-pane");
                b.AddContent(308, "…");
                b.CloseElement();
            }
            if (ListData.Count == 0)
            {
                b.OpenElement(310, "div");
                b.AddAttribute(311, "class", "e-content e-nodata");
                if (Templates?.NoRecordsTemplate != null) b.AddContent(312, Templates.NoRecordsTemplate);
                else b.AddContent(313, "No records found");
                b.CloseElement();
            }
            else
            {
                b.OpenElement(320, "ul");
                b.AddAttribute(321, "class", "e-list-parent e-ul");
                b.AddAttribute(322, "role", "listbox");
                string group = null;
                for (var i = 0; i < ListData.Count; i++)
                {
                    var item = ListData[i];
                    var index = i;
                    if (!string.IsNullOrEmpty(Fields.GroupBy))
                    {
                        var g = FieldReader.Text(item, Fields.GroupBy);
                        if (i == 0 || g != group)
                        {
                            group = g;
                            b.OpenElement(323, "li");
                            b.AddAttribute(324, "class", "e-list-group-item");
                            b.AddContent(325, g);
                            b.CloseElement();
                        }
                    }
                    var selected = isSelected(item);
                    b.OpenElement(330, "li");
                    b.SetKey(index);
                    b.AddAttribute(331, "class", "e-list-item" + (selected ? " e-active" : "") + (index == ActiveIndex ? " e-item-focus e-hover" : ""));
                    b.AddAttribute(332, "role", "option");
                    b.AddAttribute(333, "aria-selected", selected ? "true" : "false");
                    b.AddAttribute(334, "data-value", Convert.ToString(ItemValue(item)));
                    b.AddAttribute(335, "style", "cursor:pointer;padding:4px 8px;list-style:none;" + (selected ? "background:#e3165b22;" : ""));
                    b.AddAttribute(336, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => onPick(item)));
                    b.AddEventPreventDefaultAttribute(337, "onmousedown", true);
                    if (showCheckBoxes)
                    {
                        b.OpenElement(338, "input");
                        b.AddAttribute(339, "type", "checkbox");
                        b.AddAttribute(340, "checked", selected);
                        b.AddAttribute(341, "tabindex", "-1");
                        b.CloseElement();
                    }
                    if (Templates?.ItemTemplate != null) b.AddContent(342, Templates.ItemTemplate, item);
                    else b.AddContent(343, ItemText(item));
                    b.CloseElement();
                }
                b.CloseElement();
            }
            if (Templates?.FooterTemplate != null)
            {
                b.OpenElement(350, "div");
                b.AddAttribute(351, "class", "e-ddl-footer");
                b.AddContent(352, Templates.FooterTemplate);
                b.CloseElement();
            }
            b.CloseElement();
        }

        /// <summary>The child tags (field settings, events, templates, data manager) with this as their owner.</summary>
        protected void RenderChildTags(RenderTreeBuilder b)
        {
            if (ChildContent == null) return;
            b.OpenComponent<CascadingValue<IDataManagerHost>>(400);
            b.AddAttribute(401, "Value", (IDataManagerHost)this);
            b.AddAttribute(402, "IsFixed", true);
            b.AddAttribute(403, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<CascadingValue<IDropDownOwner>>(0);
                inner.AddAttribute(1, "Value", (IDropDownOwner)this);
                inner.AddAttribute(2, "IsFixed", true);
                inner.AddAttribute(3, "ChildContent", ChildContent);
                inner.CloseComponent();
            }));
            b.CloseComponent();
        }

        /// <summary>Arrow keys move through the list, Enter picks, Escape closes.</summary>
        protected async Task OnKeyDownAsync(KeyboardEventArgs e, Func<TItem, Task> onPick)
        {
            switch (e.Key)
            {
                case "ArrowDown":
                    if (!PopupOpen) { await ShowPopupAsync(); return; }
                    if (ActiveIndex < ListData.Count - 1) ActiveIndex++;
                    break;
                case "ArrowUp":
                    if (ActiveIndex > 0) ActiveIndex--;
                    break;
                case "Enter":
                    if (PopupOpen && ActiveIndex >= 0 && ActiveIndex < ListData.Count) await onPick(ListData[ActiveIndex]);
                    break;
                case "Escape":
                    await HidePopupAsync();
                    break;
            }
        }

        protected string WrapperStyle => "position:relative;display:inline-flex;align-items:center;" + (string.IsNullOrEmpty(Width) ? "width:100%;" : $"width:{Width};");

        protected void RenderFloatLabel(RenderTreeBuilder b, bool hasValue)
        {
            if (FloatLabelType == FloatLabelType.Never || string.IsNullOrEmpty(Placeholder)) return;
            b.OpenElement(450, "label");
            b.AddAttribute(451, "class", "e-float-text" + (hasValue || FloatLabelType == FloatLabelType.Always ? " e-label-top" : " e-label-bottom"));
            b.AddContent(452, Placeholder);
            b.CloseElement();
        }
    }
}
