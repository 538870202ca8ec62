/*
 * Routed page that shows one support ticket conversation inside the help-and-support layout. Both
 * route segments bind to parameters, which are passed with the module code "SUPT" to
 * SupportTicketConversation. A style block for the ticket cards, comment dialogs and reply form
 * follows it.
 */
using EldeLin.Blazor.Shared.CustomerRelationships.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace EldeLin.Blazor.Shared.HelpandSupport
{
    /// <summary>
    /// Under the route below, /Supt/SupportTicket/abc/12 binds "abc" and 12. Because of the :int
    /// constraint, /Supt/SupportTicket/abc/x matches nothing here.
    /// </summary>
    [Authorize]
    [Layout(typeof(HelpandSupportLayout))]
    [Route("/Supt/SupportTicket/{RefernceNumberString}/{RefernceNumberId:int}")]
    public class SuptSupportTicket : ComponentBase
    {
        /// <summary>
        /// Rules for the same id selector combine. div#TicketDetails gets its shadow from one block
        /// and its height and justify-content from another. The dialog header rules are keyed to
        /// the CreateComment and CreateActionComment element ids.
        /// </summary>
        private const string TicketStyles = "<style>\n    .ticket-reply-form-grid i.fa-solid.fa-globe {\n        font-size: 1.2rem;\n        background: #a72063 !important;\n        -webkit-background-clip: text !important;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0) !important;\n    }\n\n    .ticket-reply-form-grid .computer-icon {\n        font-size: 1.2rem;\n        background: white !important;\n        -webkit-background-clip: text !important;\n        -webkit-text-fill-color: rgba(255, 255, 255, 0) !important;\n    }\n\n    div#TicketDetails .e-card-content {\n        display: flex !important;\n        flex-direction: column !important;\n        justify-content: space-between !important;\n        height: 100% !important;\n    }\n\n    div#TicketDetails button.button.blue-button {\n        width: 100%;\n    }\n\n    div#TicketDetails {\n        box-shadow: rgba(0, 0, 0, 0.20) 0px 2px 3px 0px;\n    }\n\n    .e-ddl.e-input-group .e-input-value, .e-ddl.e-input-group .e-input-value:focus {\n        font-size: 13px !important;\n        padding: 5px !important\n    }\n\n    div#TicketDetails {\n        height: 100%;\n        justify-content: flex-start !important;\n    }\n\n    div#ContactDetails {\n        height: 100%;\n        justify-content: flex-start !important;\n    }\n\n    div#TicketCommentDetails {\n        height: 100%;\n        overflow: auto;\n        justify-content: flex-start !important;\n        box-shadow: rgba(0, 0, 0, 0.20) 0px 2px 3px 0px;\n    }\n\n        div#TicketCommentDetails .e-card-header {\n            background: #222E50;\n            color: white;\n        }\n\n        div#TicketCommentDetails .e-card-content {\n            background: #222E50;\n            height: 100%;\n            color: black;\n        }\n\n    .e-card-header {\n        justify-content: flex-start !important;\n    }\n\n\n    div#ContactDetails {\n        box-shadow: rgba(0, 0, 0, 0.20) 0px 2px 3px 0px;\n    }\n\n    .e-card:hover {\n        background-color: rgb(255, 255, 255);\n        border-color: rgb(0, 0, 0);\n        box-shadow: rgba(0, 0, 0, 0.30) 0px 4px 8px 0px !important;\n    }\n\n    div#CreateComment_dialog-header {\n        background: linear-gradient(to bottom right, #512b40, #77415f) !important;\n        margin-bottom: 12px;\n    }\n\n    div#CreateComment_title {\n        color: white !important;\n    }\n\n    div#CreateActionComment_dialog-header {\n        background: linear-gradient(to bottom right, #512b40, #77415f) !important;\n        margin-bottom: 12px;\n    }\n\n    div#CreateActionComment_title {\n        color: white !important;\n    }\n\n    span.e-icon-dlg-close.e-icons.e-btn-icon {\n        color: white;\n        font-size: 1.5rem !important;\n    }\n\n    section.d-flex.flex-column.gap-3 {\n        overflow: auto;\n    }\n</style>";

        /// <summary>
        /// Filled from the last route segment after the :int constraint has parsed it.
        /// </summary>
        [Parameter]
        public int RefernceNumberId { get; set; }
        /// <summary>
        /// Holds an empty string until the router supplies the segment.
        /// </summary>
        [Parameter]
        public string RefernceNumberString { get; set; } = string.Empty;
        /// <summary>
        /// Not a [Parameter], so neither the route nor a parent component can set it; this
        /// component supplies it to the conversation.
        /// </summary>
        public string Module { get; set; } = "SUPT";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Fixed sequence numbers 0 to 5 let the renderer diff these frames across renders.
            builder.OpenComponent<SupportTicketConversation>(0);
            builder.AddAttribute(1, "RefernceNumberString", RefernceNumberString);
            builder.AddAttribute(2, "RefernceNumberId", RefernceNumberId);
            builder.AddAttribute(3, "Module", Module);
            builder.CloseComponent();
            // Adds only whitespace text between the conversation and the styles, with no visible
            // output.
            builder.AddMarkupContent(4, "\n\n\n \n");
            // The markup is a global style element, so its rules apply to the whole document while
            // this page is shown, not just to this component's output.
            builder.AddMarkupContent(5, TicketStyles);
        }

    }
}
