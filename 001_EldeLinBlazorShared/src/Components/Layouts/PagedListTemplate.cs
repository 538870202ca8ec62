/*
 * Renders a permission-gated list page. A Perm component, given ScreenCode, supplies a permission
 * dictionary. Inside it a PageTemplate shows the translated title, a search form bound to
 * Params.SearchString, an add button, an optional BottomRight fragment and a Syncfusion grid. The
 * grid runs in one of two modes. With AllowPagination it pages, sorts and filters through an
 * SfDataManager pointed at DataRoute. With AllowInfiniteScroll it binds Items directly and calls
 * GetNextSet whenever a sentinel below the grid becomes visible. With neither flag the body stays
 * empty. In both grid modes the grid instance is captured into Grid after rendering.
 */
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Utilities;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.helper;



namespace EldeLin.Blazor.Shared.Components.Layouts 
{
	public class PagedListTemplate<TValue> : PagedListTemplateBase<TValue>
	{

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<EldeLin.Blazor.Shared.Components.Utilities.Perm>(0);
			__builder.AddAttribute(1, "ScreenCode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ScreenCode));
			// Perm passes in a Dictionary<string,string> named Perms. This markup only checks it
			// for the keys "ADD" and "DELETE" and never reads their values.
			__builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<global::System.Collections.Generic.Dictionary<string, string>>)((System.Collections.Generic.Dictionary<string, string> Perms) => (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
    __builder2.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.PageTemplate>(3);
    __builder2.AddAttribute(4, "TopLeft", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
        __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.Layouts.Title>(5);
        __builder3.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            // The page title is looked up in langDictionary with Title used as the key.
            __builder4.AddContent(7, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(langDictionary, this.Title));
        }
        ));
        __builder3.CloseComponent();
    }
    ));
    __builder2.AddAttribute(8, "TopRight", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
        __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(9);
        // EditForm needs a model, so Params must be non-null when this renders.
        __builder3.AddAttribute(10, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(Params));
        __builder3.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.SearchBar2>(12);
            __builder4.AddAttribute(13, "HandleSearch", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Search)));
            // Value and ValueChanged form a two-way binding: text typed in SearchBar2 is written
            // straight into Params.SearchString. HandleSearch separately routes the search action
            // to Search.
            __builder4.AddAttribute(14, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Params.SearchString));
            __builder4.AddAttribute(15, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Params.SearchString = __value, Params.SearchString))));
            __builder4.CloseComponent();
        }
        )));
        __builder3.CloseComponent();
    }
    ));
    __builder2.AddAttribute(16, "BottomLeft", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
        // The add button needs both an "ADD" permission key and a non-empty Route. For example,
        // Route "customers" produces a link to "/customers/New", labelled with langDictionary's
        // entry for "Add New".
        if (Perms.ContainsKey("ADD")) {
            if (!global::System.String.IsNullOrEmpty(Route)) {
                __builder3.OpenComponent<EldeLin.Blazor.Shared.Components.inputs.MdButton>(17);
                __builder3.AddAttribute(18, "IconClass", "fa-solid fa-plus");
                __builder3.AddAttribute(19, "NavLink", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("/" + Route + "/New"));
                __builder3.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddContent(21, EldeLin.Blazor.Shared.helper.DictionaryExtension.GetValueOrDefault(langDictionary, "Add New"));
                }
                ));
                __builder3.CloseComponent();
            }
        }
    }
    ));
    __builder2.AddAttribute(22, "BottomRight", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
        // BottomRight takes the language dictionary as its argument. It is rendered only once both
        // the fragment and langDictionary are non-null, so a null dictionary hides this slot.
        if (langDictionary != null && (BottomRight != null)) {
            __builder3.AddContent(23, BottomRight(langDictionary));
        }
    }
    ));
    __builder2.AddAttribute(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
        // Only one mode renders. AllowPagination takes precedence over AllowInfiniteScroll, and if
        // both are false nothing is rendered in the body.
        if (AllowPagination) {
            __builder3.OpenElement(25, "div");
            __builder3.AddAttribute(26, "style", "height:100%");
            // Height "100%" relies on the wrapping div's height:100%, so the grid, with its sticky
            // header, fills the page body.
            __builder3.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<TValue>>(27);
            __builder3.AddAttribute(28, "Height", "100%");
            __builder3.AddAttribute(29, "Width", "auto");
            __builder3.AddAttribute(30, "EnableStickyHeader", true);
            __builder3.AddAttribute(31, "AllowResizing", true);
            __builder3.AddAttribute(32, "AllowPaging", true);
            __builder3.AddAttribute(33, "AllowSorting", true);
            __builder3.AddAttribute(34, "AllowFiltering", true);
            __builder3.AddAttribute(35, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_languageHelper.IsRTL));
            // GridQuery is attached to the grid's data requests, alongside the paging, sorting and
            // filtering state the grid adds itself.
            __builder3.AddAttribute(36, "Query", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Data.Query>(GridQuery));
            __builder3.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<TValue>>(38);
                // Paged mode wires three events: double-click goes to ViewBill, command buttons
                // (the delete column below) go to OnCommandClicked, and grid actions go to
                // OnActionBeginHandler before they run.
                __builder4.AddAttribute(39, "OnRecordDoubleClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<TValue>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<TValue>>(this, ViewBill)));
                __builder4.AddAttribute(40, "CommandClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.CommandClickEventArgs<TValue>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.CommandClickEventArgs<TValue>>(this, OnCommandClicked)));
                __builder4.AddAttribute(41, "OnActionBegin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<TValue>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<TValue>>(this, OnActionBeginHandler)));
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(42, "\r\n						");
                // Offline false with the WebApi adaptor makes the grid fetch each page from
                // DataRoute rather than work on an in-memory copy.
                __builder4.OpenComponent<Syncfusion.Blazor.Data.SfDataManager>(43);
                __builder4.AddAttribute(44, "Offline", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                __builder4.AddAttribute(45, "Data", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(Items));
                __builder4.AddAttribute(46, "Adaptor", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Adaptors>(Syncfusion.Blazor.Adaptors.WebApiAdaptor));
                __builder4.AddAttribute(47, "Url", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(DataRoute));
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(48, "\r\n						");
                // GridSettings is placed among the grid's configuration children, so a caller can
                // add further grid settings components.
                __builder4.AddContent(49, GridSettings);
                __builder4.AddMarkupContent(50, "\r\n						");
                // Defaults to 20 rows per page, with 5 page numbers in the pager and a size
                // dropdown of 5, 10, 20 or 50. For example, 95 records at 20 per page give 5
                // pages.
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(51);
                __builder4.AddAttribute(52, "PageCount", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5));
                __builder4.AddAttribute(53, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(20));
                __builder4.AddAttribute(54, "PageSizes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(new string[] {
    "5",
    "10",
    "20",
    "50"
}));
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(55, "\r\n						");
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(56);
                __builder4.AddAttribute(57, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterType>(Syncfusion.Blazor.Grids.FilterType.Menu));
                __builder4.CloseComponent();
                __builder4.AddMarkupContent(58, "\r\n						");
                // Aggregates appear only when both langDictionary and PlGridAggregates are set.
                if (langDictionary != null && (PlGridAggregates != null)) {
                    __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridAggregates>(59);
                    __builder4.AddAttribute(60, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(61, PlGridAggregates(langDictionary));
                    }
                    ));
                    __builder4.CloseComponent();
                }
                __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(62);
                __builder4.AddAttribute(63, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                    // The caller's columns come first, and PlGridColumns receives langDictionary
                    // as is, including when it is null. Any delete column is appended after them.
                    __builder5.AddContent(64, PlGridColumns(langDictionary));
                    // The delete column needs the "DELETE" permission key and AllowDeleting. It is
                    // a fixed 50px column whose Delete command button raises the CommandClicked
                    // event wired above.
                    if (Perms.ContainsKey("DELETE")) {
                        if (AllowDeleting) {
                            __builder5.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(65);
                            __builder5.AddAttribute(66, "MinWidth", "50");
                            __builder5.AddAttribute(67, "Width", "50");
                            __builder5.AddAttribute(68, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                __builder6.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumns>(69);
                                __builder6.AddAttribute(70, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Syncfusion.Blazor.Grids.GridCommandColumn>(71);
                                    __builder7.AddAttribute(72, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonType>(Syncfusion.Blazor.Grids.CommandButtonType.Delete));
                                    __builder7.AddAttribute(73, "ButtonOption", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.CommandButtonOptions>(new Syncfusion.Blazor.Grids.CommandButtonOptions() {
    IconCss = "e-icons e-delete colorRed",
    CssClass = "e-flat"
}));
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            }
                            ));
                            __builder5.CloseComponent();
                        }
                    }
                }
                ));
                __builder4.CloseComponent();
            }
            ));
            // Grid is assigned only after the grid has rendered, so it is null during the first
            // render. The infinite-scroll branch assigns the same field when that mode is active.
            __builder3.AddComponentReferenceCapture(74, (__value) => {
                Grid = (Syncfusion.Blazor.Grids.SfGrid<TValue>)__value;
            }
            );
            __builder3.CloseComponent();
            __builder3.CloseElement();
        } else {
            // Binds Items in memory with sorting and resizing but no paging or filtering. On
            // narrow screens the adaptive mobile layout stacks cells vertically.
            if (AllowInfiniteScroll) {
                __builder3.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<TValue>>(75);
                __builder3.AddAttribute(76, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<TValue>>(Items));
                __builder3.AddAttribute(77, "Width", "auto");
                __builder3.AddAttribute(78, "EnableStickyHeader", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder3.AddAttribute(79, "AllowResizing", true);
                __builder3.AddAttribute(80, "AllowSorting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder3.AddAttribute(81, "EnableRtl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_languageHelper.IsRTL));
                __builder3.AddAttribute(82, "EnableAdaptiveUI", true);
                __builder3.AddAttribute(83, "AdaptiveUIMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.AdaptiveMode>(Syncfusion.Blazor.Grids.AdaptiveMode.Mobile));
                __builder3.AddAttribute(84, "RowRenderingMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.RowDirection>(Syncfusion.Blazor.Grids.RowDirection.Vertical));
                __builder3.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    // Only double-click is wired in this mode, so OnCommandClicked and
                    // OnActionBeginHandler are never raised here, and no delete column is added.
                    __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<TValue>>(86);
                    __builder4.AddAttribute(87, "OnRecordDoubleClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<TValue>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordDoubleClickEventArgs<TValue>>(this, ViewBill)));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(88, "\r\n					");
                    __builder4.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(89);
                    __builder4.AddAttribute(90, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                        __builder5.AddContent(91, PlGridColumns(langDictionary));
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                __builder3.AddComponentReferenceCapture(92, (__value) => {
                    Grid = (Syncfusion.Blazor.Grids.SfGrid<TValue>)__value;
                }
                );
                __builder3.CloseComponent();
                // The scroll sentinel is rendered only once Items is non-null, so loading more
                // cannot start before the first set exists.
                if (Items != null) {
                    __builder3.OpenComponent<Ljbc1994.Blazor.IntersectionObserver.Components.IntersectionObserve>(93);
                    __builder3.AddAttribute(94, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Ljbc1994.Blazor.IntersectionObserver.IntersectionObserverContext>)((context) => (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenElement(95, "div");
                        __builder4.AddAttribute(96, "style", "padding:1rem;");
                        // The padded div's reference is handed to the observer context, making
                        // this div the element whose visibility IntersectionObserve tracks.
                        __builder4.AddElementReferenceCapture(97, (__value) => {
                            context.Ref.Current = __value;
                        }
                        );
                        // While the sentinel is visible, AsyncOperation is rendered with
                        // GetNextSet as its callback. When the sentinel leaves view the component
                        // is removed, so the next time it becomes visible a new instance is
                        // created.
                        if (context.IsIntersecting) {
                            __builder4.OpenComponent<EldeLin.Blazor.Shared.Components.AsyncOperation>(98);
                            __builder4.AddAttribute(99, "AsyncOpertaion", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, GetNextSet)));
                            __builder4.CloseComponent();
                        }
                        __builder4.CloseElement();
                    }
                    )));
                    __builder3.CloseComponent();
                }
            }
        }
    }
    ));
    __builder2.CloseComponent();
}
)));
			__builder.CloseComponent();
		}
	}
}
