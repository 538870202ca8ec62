/*
 * Serves both the new-record address and the edit address for attendance records. The /New route
 * leaves Id at 0, and /{Id:int} binds the numeric segment. OnInitializedAsync loads the text
 * dictionary for screen 229, copies Id into StringId and only then sets checkRender. That flag
 * keeps BuildRenderTree from indexing a dictionary that has not loaded yet. Once the flag is set,
 * the inner record page renders with a breadcrumb title whose last item depends on whether Id is
 * 0.
 */
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.HumanResources;
using EldeLin.Blazor.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Navigations;

namespace EldeLin.Blazor.Shared.HumanResources
{
    [Authorize]
    [Layout(typeof(HumanResourcesLayout))]
    [Route("/HR/AttendanceRecords/New")]
    [Route("/HR/AttendanceRecords/{Id:int}")]
    public class AttendanceRecord : ComponentBase
    {
        /// <summary>
        /// 0 on the /New route because that route supplies no value. The :int constraint means a
        /// non-numeric segment never reaches this page.
        /// </summary>
        [Parameter]
        public int Id { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        /// <summary>
        /// Set only in OnInitializedAsync, so it holds the Id from the first parameters this
        /// instance received.
        /// </summary>
        public string StringId { get; set; } = string.Empty;
        /// <summary>
        /// Render gate. It is false until the dictionary has loaded and the inner page can be
        /// built.
        /// </summary>
        public bool checkRender { get; set; }
        public Dictionary<string, string> ADictionary { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Without this check, ADictionary is null on the first render and the breadcrumb
            // lookups would throw.
            if (checkRender)
            {
                builder.OpenComponent<EldeLin.Blazor.Shared.Pages.HR.AttendanceRecord>(0);
                builder.AddAttribute(1, "Id", Id);
                builder.AddAttribute(2, "checkRender", checkRender);
                builder.AddAttribute(3, "ADictionary", ADictionary);
                builder.AddAttribute(4, "Title", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.OpenComponent<SfBreadcrumb>(5);
                    titleBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(breadcrumbBuilder =>
                    {
                        breadcrumbBuilder.OpenComponent<BreadcrumbItems>(7);
                        breadcrumbBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<BreadcrumbItem>(9);
                            itemsBuilder.AddAttribute(10, "IconCss", "e-icons e-home");
                            itemsBuilder.AddAttribute(11, "Url", "/HR");
                            itemsBuilder.CloseComponent();
                            itemsBuilder.AddMarkupContent(12, "\n                    ");
                            itemsBuilder.OpenComponent<BreadcrumbItem>(13);
                            // The Dictionary indexer throws KeyNotFoundException if the loaded
                            // dictionary lacks this key. The same holds for "New" below.
                            itemsBuilder.AddAttribute(14, "Text", ADictionary["Attendance Records"]);
                            itemsBuilder.AddAttribute(15, "Url", "/HR/AttendanceRecords");
                            itemsBuilder.CloseComponent();
                            // Example: /HR/AttendanceRecords/15 gives Id 15, so the crumb reads
                            // "15" and the explanation uses Customid 186.
                            // /HR/AttendanceRecords/New gives Id 0, so the crumb shows the
                            // dictionary's "New" text and Customid 185.
                            if (Id != 0)
                            {
                                itemsBuilder.OpenComponent<BreadcrumbItem>(16);
                                itemsBuilder.AddAttribute(17, "Text", StringId);
                                itemsBuilder.AddAttribute(18, "Url", "./breadcrumb/default-functionalities");
                                itemsBuilder.CloseComponent();
                                itemsBuilder.AddMarkupContent(19, "\n                        ");
                                itemsBuilder.OpenComponent<ScreenExplantionComp>(20);
                                itemsBuilder.AddAttribute(21, "Screenid", 229);
                                itemsBuilder.AddAttribute(22, "Customid", (int?)186);
                                itemsBuilder.AddAttribute(23, "CallerId", 4);
                                itemsBuilder.CloseComponent();
                            }
                            else
                            {
                                itemsBuilder.OpenComponent<BreadcrumbItem>(24);
                                itemsBuilder.AddAttribute(25, "Text", ADictionary["New"]);
                                itemsBuilder.AddAttribute(26, "Url", "./breadcrumb/default-functionalities");
                                itemsBuilder.CloseComponent();
                                itemsBuilder.AddMarkupContent(27, "\n                        ");
                                itemsBuilder.OpenComponent<ScreenExplantionComp>(28);
                                itemsBuilder.AddAttribute(29, "Screenid", 229);
                                itemsBuilder.AddAttribute(30, "Customid", (int?)185);
                                itemsBuilder.AddAttribute(31, "CallerId", 4);
                                itemsBuilder.CloseComponent();
                            }
                        }));
                        breadcrumbBuilder.CloseComponent();
                    }));
                    titleBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Must complete before checkRender is set, since every breadcrumb text after the first
            // comes from this dictionary.
            ADictionary = await DictionaryService.GetDictionary(229);
            StringId = Convert.ToString(Id);
            // Set last, so the render that follows completion of this method is the first one with
            // content.
            checkRender = true;
        }
    }
}
