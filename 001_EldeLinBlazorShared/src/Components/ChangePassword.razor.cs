/*
 * Shows a modal dialog for changing the user's password. Two inputs bind CurrentPassword and
 * NewPassWord on changePasswordView through onchange binders, and one shared TxtType switches both
 * inputs between masked and plain text. OK sends the view model to UserService.ChangePasswrod;
 * only a true result shows a success toast and closes the dialog. Cancel, the close icon and a
 * successful change all set Visibility to false and raise VisibilityChanged, so an owner binding
 * Visibility stays in step. Every label goes through Translate, which returns the English key or
 * an entry from Dictionary depending on LanguageHelper.LangCode.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services;
using EldeLin.Blazor.Shared.ViewModels;

namespace EldeLin.Blazor.Shared.Components
{
    public class ChangePassword : ComponentBase
    {
        [Parameter]
        public bool Visibility { get; set; } = true;
        [Parameter]
        public EventCallback<bool> VisibilityChanged { get; set; }
        [Inject]
        public Blazored.Toast.Services.IToastService toastService { get; set; }
        [Inject]
        UserService userService { get; set; }
        /// <summary>
        /// Injection assigns this property after construction, so the initializer's instance is
        /// replaced before any render uses it.
        /// </summary>
        [Inject]
        LanguageHelper _languageHelper { get; set; } = new LanguageHelper();
        public ChangePasswordView changePasswordView { get; set; } = new ChangePasswordView();
        /// <summary>
        /// Used as the type attribute of both inputs, so one toggle reveals or masks both fields,
        /// and it also picks the eye icon.
        /// </summary>
        public string TxtType = "password";

        /// <summary>
        /// Any value other than "password" switches back to "password".
        /// </summary>
        public void ShowPassword()
        {
            if (TxtType == "password")
            {
                TxtType = "text";
                return;
            }
            TxtType = "password";
        }

        /// <summary>
        /// Hides the dialog and raises VisibilityChanged so an owner binding Visibility is updated.
        /// </summary>
        public void CancelClick()
        {
            Visibility = false;
            _ = VisibilityChanged.InvokeAsync(false);
        }
        /// <summary>
        /// The dialog closes only when ChangePasswrod returns true. A false result leaves the
        /// dialog open with the typed values. An exception is caught and likewise leaves the dialog
        /// open without a toast.
        /// </summary>
        public async Task OkClick()
        {
            try
            {
                if (await userService.ChangePasswrod(changePasswordView))
                {
                    toastService.ShowSuccess("Password was changed successfully");

                    Visibility = false;
                    // Awaited so the owner has seen the change before the click handler completes
                    // and the dialog re-renders.
                    await VisibilityChanged.InvokeAsync(false);
                }

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Keys must match the English strings passed to Translate exactly; a key not listed here
        /// yields null from Translate.
        /// </summary>
        public Dictionary<string, string> Dictionary = new Dictionary<string, string>
        {
            {"Current Password","كلمة المرور الحالية" },
            {"New Password","كلمة المرور الجديدة" },
            {"OK","حسنا" },
            {"Cancel","إلغاء" },
            {"Change Password", "تغيير كلمة المرور" },
        };
        /// <summary>
        /// The language check ignores case: with LangCode "EN", Translate("OK") returns "OK". With
        /// any other code it returns the Dictionary entry, or null for an unknown key, which
        /// renders as empty text.
        /// </summary>
        public string Translate(string key)
        {
            if (_languageHelper.LangCode.ToLower() == "en")
            {
                return key;
            }
            return Dictionary.GetValueOrDefault(key);
        }

        /// <summary>
        /// Hand-built render tree with fixed sequence numbers per source position; each number is
        /// used once in the method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Clicks inside the dialog stop here, so an owner's element that opens it on click
            // does not reopen it when Cancel or OK closes it.
            builder.AddEventStopPropagationAttribute(57, "onclick", true);
            builder.OpenComponent<SfDialog>(1);
            builder.AddAttribute(2, "Width", "300px");
            builder.AddAttribute(3, "ShowCloseIcon", true);
            builder.AddAttribute(4, "AllowPrerender", true);
            builder.AddAttribute(5, "IsModal", true);
            builder.AddAttribute(6, "Visible", Visibility);
            // Handles closing from the dialog itself, such as the close icon, updating the local
            // flag and forwarding the value to the owner as CancelClick does.
            builder.AddAttribute(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { Visibility = value; return VisibilityChanged.InvokeAsync(value); }));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(9);
                dialog.AddAttribute(10, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(11, Translate("Change Password"));
                }));
                dialog.AddAttribute(12, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<GridItem>(13);
                    content.AddAttribute(14, "NameTemplate", (RenderFragment)(name =>
                    {
                        name.OpenElement(15, "b");
                        name.AddContent(16, Translate("Current Password"));
                        name.CloseElement();
                    }));
                    content.AddAttribute(17, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenElement(18, "input");
                        field.AddAttribute(19, "class", "e-input");
                        field.AddAttribute(20, "type", TxtType);
                        field.AddAttribute(21, "placeholder", Translate("Current Password"));
                        // The value is formatted for display, and the binder writes edits back to
                        // the view model on change.
                        field.AddAttribute(22, "value", BindConverter.FormatValue(changePasswordView.CurrentPassword));
                        field.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, value => changePasswordView.CurrentPassword = value, changePasswordView.CurrentPassword));
                        // Tells the renderer that the browser updates "value" itself, so a
                        // re-render does not overwrite text the user has typed.
                        field.SetUpdatesAttributeName("value");
                        field.CloseElement();
                        field.AddMarkupContent(24, "\n                        ");
                        field.OpenElement(25, "span");
                        // Shows eye-slash while the text is visible and eye while it is masked.
                        field.AddAttribute(26, "class", "fa-solid " + (TxtType == "text" ? "fa-eye-slash" : "fa-eye"));
                        field.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowPassword));
                        field.CloseElement();
                    }));
                    content.CloseComponent();

                    content.AddMarkupContent(28, "\n                \n                ");

                    content.OpenComponent<GridItem>(29);
                    content.AddAttribute(30, "NameTemplate", (RenderFragment)(name =>
                    {
                        name.OpenElement(31, "b");
                        name.AddContent(32, Translate("New Password"));
                        name.CloseElement();
                    }));
                    content.AddAttribute(33, "ChildContent", (RenderFragment)(field =>
                    {
                        field.OpenElement(34, "input");
                        field.AddAttribute(35, "class", "e-input");
                        field.AddAttribute(36, "type", TxtType);
                        field.AddAttribute(37, "placeholder", Translate("New Password"));
                        field.AddAttribute(38, "value", BindConverter.FormatValue(changePasswordView.NewPassWord));
                        // The same binding as the first field, writing to NewPassWord.
                        field.AddAttribute(39, "onchange", EventCallback.Factory.CreateBinder(this, value => changePasswordView.NewPassWord = value, changePasswordView.NewPassWord));
                        field.SetUpdatesAttributeName("value");
                        field.CloseElement();
                        field.AddMarkupContent(40, "\n                        ");
                        field.OpenElement(41, "span");
                        field.AddAttribute(42, "class", "fa-solid " + (TxtType == "text" ? "fa-eye-slash" : "fa-eye"));
                        field.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowPassword));
                        field.CloseElement();
                    }));
                    content.CloseComponent();
                }));
                dialog.CloseComponent();

                dialog.AddMarkupContent(44, "\n        ");

                // The OK and Cancel buttons sit inside the dialog's child content, after the
                // header and content templates.
                dialog.OpenComponent<DialogButtons>(45);
                dialog.AddAttribute(46, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(47);
                    buttons.AddAttribute(48, "Content", Translate("OK"));
                    buttons.AddAttribute(49, "IsPrimary", true);
                    // OkClick is asynchronous, and the EventCallback awaits it before the
                    // component re-renders.
                    buttons.AddAttribute(50, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OkClick));
                    buttons.CloseComponent();
                    buttons.AddMarkupContent(51, "\n            ");
                    buttons.OpenComponent<DialogButton>(52);
                    buttons.AddAttribute(53, "Content", Translate("Cancel"));
                    buttons.AddAttribute(54, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(55, "\n\n\n");
            // Emits a stylesheet after the wrapper div that defines the e-input-eye class.
            builder.AddMarkupContent(56, "<style>\n    .e-input-eye:before {\n        content: '\\e345';\n        font-family: e-icons;\n        font-size: 13px;\n    }\n</style>");
        }
    }
}
