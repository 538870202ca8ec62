// Stand-in for the Syncfusion package: SfQueryBuilder, a list of field/operator/value rules joined by and/or that yields a Query.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.StandIn;

namespace Syncfusion.Blazor.QueryBuilder
{
    public class RuleModel
    {
        public string Condition { get; set; }
        public string Field { get; set; }
        public string Label { get; set; }
        public string Operator { get; set; }
        public string Type { get; set; }
        public object Value { get; set; }
        public bool Not { get; set; }
        public List<RuleModel> Rules { get; set; }
    }

    public class OperatorsModel
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    /// <summary>What a group's header template gets: the group's id ("{builder id}_group0") and its condition.</summary>
    public class HeaderTemplateModel
    {
        public string ID { get; set; }
        public string Condition { get; set; }
    }

    public class RuleChangeEventArgs
    {
        public RuleModel Rule { get; set; }
        public string Type { get; set; }
    }

    public class QueryBuilderEvents<TValue> : ComponentBase
    {
        [CascadingParameter] private IQueryBuilderOwner Builder { get; set; }
        [Parameter] public EventCallback<RuleChangeEventArgs> RuleChanged { get; set; }
        /// <summary>
        /// Created is never raised in this stub, unlike Syncfusion, which raises it once the
        /// builder has been created.
        /// </summary>
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet() => Builder?.SetEvents(this);

        internal Task RaiseAsync(RuleChangeEventArgs args) => RuleChanged.InvokeAsync(args);
    }

    /// <summary>What the tags see of their query builder.</summary>
    public interface IQueryBuilderOwner
    {
        void SetRule(string condition, List<RuleModel> rules);
        void SetHeaderTemplate(RenderFragment<HeaderTemplateModel> template);
        void AddColumn(QueryBuilderColumn column);
        void SetEvents(object events);
        void Redraw();
    }

    public class QueryBuilderRule : ComponentBase
    {
        [CascadingParameter] private IQueryBuilderOwner Builder { get; set; }
        [Parameter] public string Condition { get; set; } = "and";
        [Parameter] public List<RuleModel> Rules { get; set; }

        protected override void OnParametersSet() => Builder?.SetRule(Condition, Rules);
    }

    /// <summary>The group header template (under the builder) or a column's value template (under a column).</summary>
    public class QueryBuilderTemplates : ComponentBase
    {
        [CascadingParameter] private IQueryBuilderOwner Builder { get; set; }
        [CascadingParameter] private QueryBuilderColumn Column { get; set; }
        [Parameter] public RenderFragment<HeaderTemplateModel> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<RuleModel> ValueTemplate { get; set; }

        protected override void OnParametersSet()
        {
            if (Column != null) Column.ValueTemplate = ValueTemplate;
            else if (HeaderTemplate != null) Builder?.SetHeaderTemplate(HeaderTemplate);
            Builder?.Redraw();
        }
    }

    public class QueryBuilderColumns : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }

    public class QueryBuilderColumn : ComponentBase
    {
        [CascadingParameter] private IQueryBuilderOwner Builder { get; set; }
        [Parameter] public string Field { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public List<OperatorsModel> Operators { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        internal RenderFragment<RuleModel> ValueTemplate { get; set; }

        protected override void OnParametersSet()
        {
            Builder?.AddColumn(this);
            Builder?.Redraw();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<QueryBuilderColumn>>(0);
            b.AddAttribute(1, "Value", this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
        }
    }

    public class SfQueryBuilder<TValue> : SfStandInComponent, IQueryBuilderOwner
    {
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// DataSource is never read in this stub, so columns come only from QueryBuilderColumn
        /// tags, unlike Syncfusion, which can build its columns from the data source when none are
        /// given.
        /// </summary>
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public string Width { get; set; } = "auto";

        private string condition = "and";
        private List<RuleModel> rules = new List<RuleModel>();
        private List<RuleModel> givenRules;
        private RenderFragment<HeaderTemplateModel> headerTemplate;
        private readonly List<QueryBuilderColumn> columns = new List<QueryBuilderColumn>();
        private QueryBuilderEvents<TValue> events;
        private RefreshableFragment body;

        private string GroupId => $"{ID ?? "querybuilder"}_group0";

        public void SetRule(string ruleCondition, List<RuleModel> ruleList)
        {
            condition = string.IsNullOrEmpty(ruleCondition) ? "and" : ruleCondition;
            if (!ReferenceEquals(ruleList, givenRules))
            {
                givenRules = ruleList;
                rules = ruleList ?? new List<RuleModel>();
            }
        }

        public void SetHeaderTemplate(RenderFragment<HeaderTemplateModel> template) => headerTemplate = template;

        public void AddColumn(QueryBuilderColumn column)
        {
            if (!columns.Contains(column)) columns.Add(column);
        }

        public void SetEvents(object value) => events = value as QueryBuilderEvents<TValue>;

        public void Redraw() => body?.Update();

        /// <summary>Adds a rule to the group (the builder has the one group "group0").</summary>
        public void AddRule(RuleModel rule, string groupId = null)
        {
            rule ??= new RuleModel();
            if (string.IsNullOrEmpty(rule.Field) && columns.Count > 0) SetField(rule, columns[0]);
            rules.Add(rule);
            Redraw();
        }

        /// <summary>Clears every rule.</summary>
        public void Reset()
        {
            rules.Clear();
            Redraw();
        }

        /// <summary>The rules with a field and a value, as a query's where clause.</summary>
        public Query GetDataManagerQuery()
        {
            var query = new Query();
            // Only the top-level rules are read and a rule's nested Rules are ignored, so a
            // sub-group adds no filter, unlike Syncfusion, whose query covers nested groups.
            var filters = rules.Where(r => !string.IsNullOrEmpty(r.Field) && r.Value != null && !(r.Value is string s && s.Length == 0))
                .Select(r => new WhereFilter { Field = r.Field, Operator = r.Operator ?? "equal", value = r.Value, IgnoreCase = true })
                .ToList();
            if (filters.Count > 0) query.Where(condition == "or" ? WhereFilter.Or(filters) : WhereFilter.And(filters));
            return query;
        }

        private void SetField(RuleModel rule, QueryBuilderColumn column)
        {
            rule.Field = column.Field;
            rule.Label = column.Label;
            rule.Type = column.Type.ToString();
            rule.Operator = column.Operators?.FirstOrDefault()?.Value ?? (column.Type == ColumnType.String ? "contains" : "equal");
            rule.Value = null;
        }

        private async Task ChangedAsync(RuleModel rule, string type)
        {
            Redraw();
            if (events != null) await events.RaiseAsync(new RuleChangeEventArgs { Rule = rule, Type = type });
        }

        private object Parse(string text, ColumnType type)
        {
            if (string.IsNullOrEmpty(text)) return null;
            if (type == ColumnType.Number)
            {
                return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var d) ? (object)d : null;
            }
            if (type == ColumnType.Boolean) return bool.TryParse(text, out var flag) ? flag : null;
            return text;
        }

        private void RenderRules(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-group-header");
            b.AddAttribute(2, "id", GroupId);
            b.AddAttribute(3, "style", "display:flex;gap:6px;align-items:center;margin-bottom:6px;");
            b.OpenElement(4, "select");
            b.AddAttribute(5, "class", "e-condition");
            b.AddAttribute(6, "value", condition);
            b.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { condition = Convert.ToString(e.Value); return ChangedAsync(null, "condition"); }));
            foreach (var c in new[] { "and", "or" })
            {
                b.OpenElement(8, "option");
                b.AddAttribute(9, "value", c);
                b.AddContent(10, c.ToUpperInvariant());
                b.CloseElement();
            }
            b.CloseElement();
            if (headerTemplate != null) b.AddContent(11, headerTemplate, new HeaderTemplateModel { ID = GroupId, Condition = condition });
            else
            {
                b.OpenElement(12, "button");
                b.AddAttribute(13, "type", "button");
                b.AddAttribute(14, "class", "e-btn");
                b.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddRule(new RuleModel(), "group0")));
                b.AddContent(16, "+");
                b.CloseElement();
            }
            b.CloseElement();
            foreach (var rule in rules.ToList())
            {
                var column = columns.FirstOrDefault(c => c.Field == rule.Field);
                b.OpenElement(20, "div");
                b.SetKey(rule);
                b.AddAttribute(21, "class", "e-rule-container");
                b.AddAttribute(22, "style", "display:flex;gap:6px;align-items:center;margin:4px 0;");
                b.OpenElement(23, "select");
                b.AddAttribute(24, "class", "e-rule-field");
                b.AddAttribute(25, "value", rule.Field);
                b.AddAttribute(26, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                {
                    var chosen = columns.FirstOrDefault(c => c.Field == Convert.ToString(e.Value));
                    if (chosen != null) SetField(rule, chosen);
                    return ChangedAsync(rule, "field");
                }));
                foreach (var c in columns)
                {
                    b.OpenElement(27, "option");
                    b.AddAttribute(28, "value", c.Field);
                    b.AddContent(29, c.Label ?? c.Field);
                    b.CloseElement();
                }
                b.CloseElement();
                b.OpenElement(30, "select");
                b.AddAttribute(31, "class", "e-rule-operator");
                b.AddAttribute(32, "value", rule.Operator);
                b.AddAttribute(33, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { rule.Operator = Convert.ToString(e.Value); return ChangedAsync(rule, "operator"); }));
                // A column with no Operators offers only Equal in this stub, unlike Syncfusion,
                // which lists a default set of operators suited to the column's type.
                foreach (var op in column?.Operators ?? new List<OperatorsModel> { new OperatorsModel { Text = "Equal", Value = "equal" } })
                {
                    b.OpenElement(34, "option");
                    b.AddAttribute(35, "value", op.Value);
                    b.AddContent(36, op.Text);
                    b.CloseElement();
                }
                b.CloseElement();
                b.OpenElement(37, "div");
                b.AddAttribute(38, "class", "e-rule-value");
                b.AddAttribute(39, "style", "flex:1;");
                if (column?.ValueTemplate != null) b.AddContent(40, column.ValueTemplate, rule);
                else
                {
                    b.OpenElement(41, "input");
                    b.AddAttribute(42, "class", "e-input");
                    b.AddAttribute(43, "type", column?.Type == ColumnType.Number ? "number" : "text");
                    b.AddAttribute(44, "value", Convert.ToString(rule.Value, CultureInfo.CurrentCulture));
                    b.AddAttribute(45, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                    {
                        rule.Value = Parse(Convert.ToString(e.Value), column?.Type ?? ColumnType.String);
                        return ChangedAsync(rule, "value");
                    }));
                    b.CloseElement();
                }
                b.CloseElement();
                b.OpenElement(46, "button");
                b.AddAttribute(47, "type", "button");
                b.AddAttribute(48, "class", "e-btn e-rule-delete");
                b.AddAttribute(49, "title", "Remove");
                b.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { rules.Remove(rule); return ChangedAsync(rule, "deleteRule"); }));
                b.AddContent(51, "×");
                b.CloseElement();
                b.CloseElement();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenRoot(b, 0, "div", "e-control e-query-builder e-lib", Width == "auto" ? null : $"width:{Width};");
            b.OpenComponent<CascadingValue<IQueryBuilderOwner>>(10);
            b.AddAttribute(11, "Value", (IQueryBuilderOwner)this);
            b.AddAttribute(12, "IsFixed", true);
            b.AddAttribute(13, "ChildContent", ChildContent);
            b.CloseComponent();
            b.OpenComponent<RefreshableFragment>(20);
            b.AddAttribute(21, "Content", (RenderFragment)RenderRules);
            b.AddComponentReferenceCapture(22, r => body = (RefreshableFragment)r);
            b.CloseComponent();
            b.CloseElement();
        }
    }
}
