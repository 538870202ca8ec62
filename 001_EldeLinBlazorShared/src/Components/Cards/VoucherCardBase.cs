/*
 * Holds the shared slots and state of a voucher card: render fragments for the header, grids,
 * three tables, menu items and footer, plus submission flags and a tab list with the selected tab.
 * The injected language helper supplies the right-to-left flag, and two CSS class names are chosen
 * from it.
 */
using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;


namespace EldeLin.Blazor.Shared.Components.Cards
{
    public class VoucherCardBase : ComponentBase
    {
        [Parameter] public RenderFragment Header { get; set; }
        [Parameter] public RenderFragment HeaderGrid { get; set; }
        [Parameter] public RenderFragment FirstTable { get; set; }
        [Parameter] public RenderFragment SecondTable { get; set; }
        [Parameter] public RenderFragment ThirdTable { get; set; }
        [Parameter] public bool Submitted { get; set; }
        [Parameter] public string SubmissionStatusMessage { get; set; }
        [Parameter] public RenderFragment MenuItems { get; set; }
        [Parameter] public RenderFragment Grid { get; set; }
        [Parameter] public RenderFragment Footer { get; set; }
        [Parameter] public List<string> Tabs { get; set; } = new List<string>();
        /// <summary>
        /// This is not marked as a parameter, so it keeps its value across parent re-renders and is
        /// reset only by OnParametersSet.
        /// </summary>
        public string ActiveTab { get; set; } = string.Empty;
        [Inject] public LanguageHelper languageHelper { get; set; }

        /// <summary>
        /// Runs whenever parameters are set. The user's tab stays while Tabs still lists it; else
        /// ActiveTab becomes the first tab. An empty list leaves ActiveTab unchanged.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (Tabs.Count > 0 && !Tabs.Contains(ActiveTab))
            {
                ActiveTab = Tabs[0];
            }
        }

        /// <summary>
        /// Yields the class name rtl when the helper reports a right-to-left language and an empty
        /// string otherwise, so it can be appended to a class list unconditionally.
        /// </summary>
        public string rtl
        {
            get
            {
                if (!languageHelper.IsRTL)
                    return "";
                else 
                    return "rtl";
            }
        }
        public string PostedClass
        {
            get
            {
                if (!languageHelper.IsRTL)
                    return "posted-flag";
                else
                    return "posted-flag-right";
            }
            set
            {
                
            }
        }
    }
}
