/*
 * Renders a sign-in-only FAQ page listing only the questions for modules the current user has. On
 * initialization it fetches the user's modules and every FAQ entry, keeps the entries whose module
 * code the user has, then loads a fixed language dictionary that supplies all visible labels.
 * BuildRenderTree wraps the page in a Perm component and hands it RenderPage as child content.
 * RenderPage draws nothing until the dictionary has loaded, then delegates the body to RenderFaqs,
 * which builds one accordion per module name.
 */
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.CRMServices;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.HelpandSupport
{
    [Authorize]
    [Layout(typeof(HelpandSupportLayout))]
    [Route("/Supt/FAQs")]
    public class SuptFAQs : ComponentBase
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IDictionaryService dictionaryService { get; set; }
        [Inject]
        public LanguageHelper _languageHelper { get; set; }
        [Inject]
        public FAQsService fAQsService { get; set; }
        [Inject]
        public SharedAuthService sharedAuthService { get; set; }
        public Dictionary<string, string> langDictionary { get; set; }

        protected override async Task OnInitializedAsync()
        {
            var IcomingModules = await sharedAuthService.GetUserModules();
            var tmpFAQs = await fAQsService.GetAllFaqDictionaries();

            // Keeps an entry only when its ModuleCode is a key of the user's modules: with user
            // modules {A, B} and FAQs coded A, A, C, two entries remain. FAQsDictionary is
            // assigned before langDictionary, so once the dictionary is non-null the filtered list
            // is already in place.
            FAQsDictionary = tmpFAQs.Where(faq => IcomingModules.ContainsKey(faq.ModuleCode)).ToList();
            // Until this await completes, langDictionary is null and RenderPage returns early, so
            // the first render shows no page content.
            langDictionary = await dictionaryService.GetDictionary(325);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", true);
            builder.AddAttribute(2, "RedirectRoute", "/");
            builder.AddAttribute(3, "ScreenCode", "MDVPW");
            // The perms argument is ignored; the lambda returns the RenderPage method group
            // converted to a RenderFragment, so the same content renders whatever permissions Perm
            // passes in.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => RenderPage));
            builder.CloseComponent();
            // Sequence numbers 42 and 43 continue past those used inside the nested fragments.
            // Each call site keeps a fixed number so the renderer can diff successive renders.
            builder.AddMarkupContent(42, "\n\n");
            builder.AddMarkupContent(43, "<style>\n    .e-acrdn-header-content {\n        font-size: 1.8rem !important;\n        font-weight: 500 !important;\n    }\n</style>");
        }

        private void RenderPage(RenderTreeBuilder builder)
        {
            if (langDictionary == null)
            {
                return;
            }

            builder.OpenComponent<PageTemplate>(5);
            builder.AddAttribute(6, "BodyPadding", "12px");
            builder.AddAttribute(7, "TopLeft", (RenderFragment)(topLeft =>
            {
                topLeft.OpenElement(8, "h2");
                topLeft.AddAttribute(9, "class", "title");
                // The dictionary indexer throws KeyNotFoundException if this key is absent, and so
                // does every other label lookup in this component.
                topLeft.AddContent(10, langDictionary["Frequently Asked Questions"]);
                topLeft.CloseElement();
            }));
            builder.AddAttribute(11, "BottomLeft", (RenderFragment)(bottomLeft =>
            {
                bottomLeft.OpenElement(12, "h3");
                bottomLeft.AddAttribute(13, "class", "title");
                bottomLeft.AddAttribute(14, "style", "font-weight: normal;");
                bottomLeft.AddContent(15, langDictionary["The following provides a convenient and efficient FAQ section to address any doubts you may have."]);
                bottomLeft.CloseElement();
            }));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)RenderFaqs);
            builder.CloseComponent();
        }

        private void RenderFaqs(RenderTreeBuilder builder)
        {
            // When no entry survives the module filter, a single notice replaces the accordions.
            if (FAQsDictionary == null || FAQsDictionary.Count == 0)
            {
                builder.AddMarkupContent(17, "<br>");
                builder.OpenElement(18, "h3");
                builder.AddContent(19, langDictionary["Please check back later... The FAQ section will be updated soon."]);
                builder.CloseElement();
                return;
            }

            // GroupBy keeps groups in the order their module names first appear. Every group has
            // at least one entry, so FirstOrDefault below never yields null.
            foreach (var moduleFaqs in FAQsDictionary.GroupBy(faq => faq.ModuleName))
            {
                builder.AddMarkupContent(20, "<br>");
                builder.OpenElement(21, "h2");
                builder.AddContent(22, moduleFaqs.FirstOrDefault().ModuleName);
                builder.CloseElement();
                builder.OpenComponent<SfAccordion>(23);
                // Single mode lets only one question per module be open at a time; opening another
                // collapses the previous one.
                builder.AddAttribute(24, "ExpandMode", ExpandMode.Single);
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(accordion =>
                {
                    accordion.OpenComponent<AccordionAnimationSettings>(26);
                    accordion.AddAttribute(27, "ChildContent", (RenderFragment)(animation =>
                    {
                        animation.OpenComponent<AccordionAnimationCollapse>(28);
                        animation.AddAttribute(29, "Effect", AnimationEffect.SlideLeftOut);
                        animation.CloseComponent();
                        animation.OpenComponent<AccordionAnimationExpand>(31);
                        animation.AddAttribute(32, "Effect", AnimationEffect.SlideLeftIn);
                        animation.CloseComponent();
                    }));
                    accordion.CloseComponent();
                    accordion.OpenComponent<AccordionItems>(34);
                    accordion.AddAttribute(35, "ChildContent", (RenderFragment)(items =>
                    {
                        // Each foreach iteration gets its own moduleFaqs variable, so every
                        // accordion's deferred fragment lists only its own module's entries.
                        foreach (var faq in moduleFaqs)
                        {
                            items.OpenComponent<AccordionItem>(36);
                            items.AddAttribute(37, "Header", faq.Question);
                            items.AddAttribute(38, "ContentTemplate", (RenderFragment)(content =>
                            {
                                content.OpenElement(39, "div");
                                content.AddAttribute(40, "class", "card-body");
                                // The cast to MarkupString makes the answer render as HTML rather
                                // than escaped text, so tags stored in Answer take effect.
                                content.AddContent(41, (MarkupString)faq.Answer);
                                content.CloseElement();
                            }));
                            items.CloseComponent();
                        }
                    }));
                    accordion.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// The empty default means RenderFaqs sees a count of zero rather than null if it runs
        /// before initialization assigns the filtered list.
        /// </summary>
        public List<FaqsDictionaryView> FAQsDictionary { get; set; } = new List<FaqsDictionaryView>();
    }
}
