/*
 * Supplies the crash screen's two captions, choosing English or right-to-left text from the
 * injected language helper on every read, and exposes a reload callback for the parent component
 * to handle.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;

namespace EldeLin.Blazor.Shared.Components.Layouts
{
    public partial class CrashTemplate
    {
        [Inject]
        public LanguageHelper languageHelper { get; set; }
        public string SomethingHasGoneWrong{ get
            {
                if (!languageHelper.IsRTL)
                {
                    return "Something has gone wrong";

                }
                else
                {
                    return "حدث خطأ ما";
                }
            }
        } 
        public string Reload {get
            {
                if (!languageHelper.IsRTL)
                {
                    return "Reload";
                }
                else
                {
                    return "إعادة تحميل";
                }
            }
        }
        /// <summary>
        /// Left to the parent to bind; an unbound callback does nothing when invoked.
        /// </summary>
        [Parameter]
        public EventCallback OnReloadClicked { get; set; }
    }
}
