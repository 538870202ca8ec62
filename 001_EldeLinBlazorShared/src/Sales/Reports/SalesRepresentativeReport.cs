#pragma warning disable 1591

namespace EldeLin.Blazor.Shared.Sales.Reports
{
    using System.Net.Http.Json;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Spinner;
    using Blazored.LocalStorage;
    using Syncfusion.Blazor.Grids;
    using Microsoft.AspNetCore.Authorization;
    using Syncfusion.Blazor.Notifications;
    using Ljbc1994.Blazor.IntersectionObserver;
    using EldeLin.Blazor.Shared.helper;
    using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Reports;
    using EldeLin.Blazor.Shared.Components.Utilities;
    /// <summary>
    /// SalesRepresentativeReport component.
    /// </summary>
    [Authorize]
    [Layout(typeof(SalesLayout))]
    [Route("/SAL/SalesRepresentativeReport")]
    public partial class SalesRepresentativeReport
    {
        /// <summary>
        /// Blazor sets injected properties after construction, so this is still null in the
        /// constructor and usable only from lifecycle methods onward.
        /// </summary>
        [Inject] private LanguageHelper _languageHelper { get; set; }
    }
}
#pragma warning restore 1591
