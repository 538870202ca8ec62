/*
 * Maps /CRM/SupportTicket/{string}/{int} to a support-ticket page that is rendered inside the CRM
 * layout for authorized users. The route segments bind to the two parameters.
 */
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.CustomerRelationships.Components;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.CustomerRelationships
{
    [Authorize]
    [Layout(typeof(CRLayout))]
    [Route("/CRM/SupportTicket/{RefernceNumberString}/{RefernceNumberId:int}")]
    public partial class CrmSupportTicket : ComponentBase
    {
        [Parameter]
        public int RefernceNumberId { get; set; }

        [Parameter]
        public string RefernceNumberString { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to "CRM".
        /// </summary>
        public string Module { get; set; } = "CRM";
    }





}
