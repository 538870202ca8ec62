// Stand-in for the Syncfusion package: base of the stand-in components (common parameters, attributes, re-render).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.StandIn
{
    /// <summary>Common parameters of the stand-in components; unmatched attributes go onto the rendered element.</summary>
    public abstract class SfStandInComponent : ComponentBase
    {
        [Parameter] public string ID { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool EnableRtl { get; set; }
        [Parameter] public bool EnablePersistence { get; set; }
        [Parameter] public string Locale { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> HtmlAttributes { get; set; }

        private readonly Dictionary<string, object> lastParameters = new();

        /// <summary>
        /// Parameters that also change from inside (a value the user picked, a dialog shown through ShowAsync):
        /// when the parent passes the same value again as last time, the component keeps its own.
        /// </summary>
        protected virtual string[] StateParameters => Array.Empty<string>();

        public override Task SetParametersAsync(ParameterView parameters)
        {
            var names = StateParameters;
            if (names.Length == 0) return base.SetParametersAsync(parameters);
            var props = names.Select(n => GetType().GetProperty(n)).ToArray();
            var saved = props.Select(p => p.GetValue(this)).ToArray();
            parameters.SetParameterProperties(this);
            for (var i = 0; i < names.Length; i++)
            {
                if (!parameters.TryGetValue<object>(names[i], out var incoming)) continue;
                if (lastParameters.TryGetValue(names[i], out var last) && Equals(last, incoming)) props[i].SetValue(this, saved[i]);
                lastParameters[names[i]] = incoming;
            }
            return base.SetParametersAsync(ParameterView.Empty);
        }

        /// <summary>Attributes that stay on the outer element when the others go onto an inner input.</summary>
        private static readonly HashSet<string> OuterNames = new(StringComparer.OrdinalIgnoreCase) { "style", "hidden", "title", "dir" };

        /// <summary>Opens the root element with the id, classes, direction and the caller's attributes.</summary>
        /// <param name="allAttributes">false where an inner input takes the caller's attributes and id (see InnerAttributes).</param>
        protected void OpenRoot(RenderTreeBuilder b, int seq, string element, string baseClass, string style = null, bool allAttributes = true)
        {
            b.OpenElement(seq, element);
            b.AddMultipleAttributes(seq + 1, Attributes(name => allAttributes || OuterNames.Contains(name)));
            if (allAttributes && !string.IsNullOrEmpty(ID)) b.AddAttribute(seq + 2, "id", ID);
            b.AddAttribute(seq + 3, "class", Classes(baseClass));
            if (EnableRtl) b.AddAttribute(seq + 4, "dir", "rtl");
            if (!string.IsNullOrEmpty(style)) b.AddAttribute(seq + 5, "style", style + (HtmlAttributes != null && HtmlAttributes.TryGetValue("style", out var s) ? Convert.ToString(s) : ""));
        }

        /// <summary>The caller's attributes for an inner input (all but class and the outer ones), and the id.</summary>
        protected void InnerAttributes(RenderTreeBuilder b, int seq)
        {
            b.AddMultipleAttributes(seq, Attributes(name => !OuterNames.Contains(name)));
            if (!string.IsNullOrEmpty(ID)) b.AddAttribute(seq + 1, "id", ID);
        }

        private IEnumerable<KeyValuePair<string, object>> Attributes(Func<string, bool> which)
        {
            if (HtmlAttributes == null) return Enumerable.Empty<KeyValuePair<string, object>>();
            return HtmlAttributes.Where(a => !string.Equals(a.Key, "class", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(a.Key, "style", StringComparison.OrdinalIgnoreCase)
                && which(a.Key) && Renderable(a.Key, a.Value));
        }

        /// <summary>Handlers go onto the element only under event names (on...); other names carry plain values.</summary>
        private static bool Renderable(string name, object value)
        {
            var isHandler = value is Delegate || (value != null && value.GetType().Name.StartsWith("EventCallback", StringComparison.Ordinal));
            if (isHandler) return name.StartsWith("on", StringComparison.Ordinal);
            return name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_') && !name.Contains(' ');
        }

        /// <summary>Invokes a handler the caller set as a plain attribute (onchange, oninput...), if any.</summary>
        protected Task InvokeAttributeAsync<TArgs>(string name, TArgs args)
        {
            if (HtmlAttributes == null || !HtmlAttributes.TryGetValue(name, out var handler)) return Task.CompletedTask;
            switch (handler)
            {
                case EventCallback<TArgs> typed: return typed.InvokeAsync(args);
                case EventCallback plain: return plain.InvokeAsync(args);
                case Func<TArgs, Task> f: return f(args);
                case Action<TArgs> a: a(args); return Task.CompletedTask;
                case Func<Task> f0: return f0();
                case Action a0: a0(); return Task.CompletedTask;
                default: return Task.CompletedTask;
            }
        }

        protected string Classes(string baseClass)
        {
            var extra = HtmlAttributes != null && HtmlAttributes.TryGetValue("class", out var c) ? Convert.ToString(c) : null;
            return string.Join(" ", new[] { baseClass, CssClass, extra }.Where(s => !string.IsNullOrWhiteSpace(s)));
        }

        /// <summary>Re-renders from a child or from outside the render loop.</summary>
        internal void Refresh() => _ = InvokeAsync(StateHasChanged);
    }
}
