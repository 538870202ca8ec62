/*
 * Renders the approved-users list of the USRM dashboard inside a Perm component, which hands a
 * permissions dictionary to the content builder. Each approved UserDto becomes a clickable card
 * showing an initial, name, department and email, and clicking it passes that user and the
 * permissions to SelectedUser. When the dictionary holds a "DELETE" key, each card also gets a
 * delete icon whose click calls DenyRequest. While SelectedRequest is non-null, a
 * ConfirmationModal asks for confirmation and sends its buttons to CancelDenial and ConfirmDenial.
 * The list, the selection, the text lookups and all handlers come from ApprovedRequestsBase.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.ResponseDto;
using System.Collections.Generic;
using System.Net.Http.Json;
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Modals;
using EldeLin.Blazor.Shared.Components.Utilities;

namespace EldeLin.Blazor.Shared.Pages.Dashboard
{
    [Authorize]
    [Route("/USRM/ApproveRequest")]
    [Layout(typeof(USRMDashboard))]
    public class ApprovedRequests : ApprovedRequestsBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Perm>(0);
            builder.AddAttribute(1, "Redirect", false);
            builder.AddAttribute(2, "ScreenCode", "USRA");
            // Perm receives the screen code and a template. For each permissions dictionary Perm
            // supplies, the lambda builds a fragment that calls BuildContent, so the whole page
            // body is built with that dictionary in hand.
            builder.AddAttribute(3, "ChildContent", (RenderFragment<Dictionary<string, string>>)(perms => contentBuilder => BuildContent(contentBuilder, perms)));
            builder.CloseComponent();
        }

        private void BuildContent(RenderTreeBuilder builder, Dictionary<string, string> perms)
        {
            // Nothing of the list is rendered while ApprovedRequest is null, not even the count
            // header.
            if (ApprovedRequest != null)
            {
                builder.OpenElement(0, "p");
                builder.AddContent(1, langDict["Approved Users"]);
                builder.AddContent(2, " (");
                builder.AddContent(3, ApprovedRequest.Count);
                builder.AddContent(4, ")");
                builder.CloseElement();
                builder.AddMarkupContent(5, "\n\t\t");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "request-container");
                // Sequence numbers 8 to 31 repeat for every user, which the diffing allows because
                // each pass emits its frames from the same source positions.
                foreach (UserDto request in ApprovedRequest)
                {
                    builder.OpenElement(8, "div");
                    builder.AddAttribute(9, "class", "request");
                    // Each foreach iteration has its own request variable, so every card's lambda
                    // keeps its own user rather than the last one in the list.
                    builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedUser(request, perms)));
                    builder.OpenElement(11, "div");
                    builder.AddAttribute(12, "class", "user-info");
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "image");
                    // Shows the first letter of the user name, upper-cased, as an avatar.
                    // Substring(0, 1) needs a non-empty UserName and throws on an empty string.
                    builder.AddContent(15, request.UserName.Substring(0, 1).ToUpper());
                    builder.CloseElement();
                    builder.AddMarkupContent(16, "\n\t\t\t\t\t\t");
                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "info");
                    builder.OpenElement(19, "span");
                    builder.AddContent(20, request.UserName);
                    builder.AddContent(21, "  (");
                    builder.AddContent(22, request.DepartmentName);
                    builder.AddContent(23, ")");
                    builder.CloseElement();
                    builder.AddMarkupContent(24, "\n\t\t\t\t\t\t\t");
                    builder.OpenElement(25, "span");
                    builder.AddContent(26, request.Email);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    // Only the presence of the "DELETE" key is checked, not its value.
                    if (perms.ContainsKey("DELETE"))
                    {
                        builder.OpenElement(27, "span");
                        // Both mouse-over and mouse-out go to the same HandleHover callback, so it
                        // runs when the pointer enters the icon and again when it leaves.
                        builder.AddAttribute(28, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, HandleHover));
                        builder.AddAttribute(29, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, HandleHover));
                        builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DenyRequest(request)));
                        builder.OpenComponent<DeleteIcon>(31);
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            // The modal depends only on SelectedRequest, not on ApprovedRequest. Its text is the
            // localised question, a space and the selected user's email.
            if (SelectedRequest != null)
            {
                builder.OpenComponent<ConfirmationModal>(32);
                builder.AddAttribute(33, "Cancel", EventCallback.Factory.Create(this, CancelDenial));
                builder.AddAttribute(34, "Confirm", EventCallback.Factory.Create(this, ConfirmDenial));
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(modalBuilder =>
                {
                    modalBuilder.AddContent(36, langDict["Are you sure you want to deny the registration request of"]);
                    modalBuilder.AddContent(37, " ");
                    modalBuilder.AddContent(38, SelectedRequest.Email);
                }));
                builder.CloseComponent();
            }
        }
    }
}
