/*
 * Renders a card that previews either the explanation HTML or the foreign explanation HTML of the
 * ScExp view model, chosen by isEnglish, with a button that opens a dialog holding a rich text
 * editor for that same text. Both dialogs are always in the render tree, and their visibility
 * follows ShowDialog and ShowDialogAR: the button handlers set these flags and the shared close
 * handler clears them. Each editor is two-way bound to its ScExp property, so edits write straight
 * back into the parameter object, and its ValueChange event also copies the text into a private
 * field. Labels come from the SEDictionary parameter by key. The component references captured
 * during rendering are used when a dialog opens, to refresh its editor.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Pages.Explanation
{
    /// <summary>
    /// Builds its markup by hand in BuildRenderTree, so every sequence number there must stay a
    /// unique constant.
    /// </summary>
    public class ScreenExplanationRichTextEditor : ScreenDictionaryBase
    {
        /// <summary>
        /// Editor auto-save interval in milliseconds, used by both editors together with
        /// AutoSaveOnIdle.
        /// </summary>
        int saveInterval { get; set; } = 5000;

        /// <summary>
        /// These strings are joined to form SEDictionary keys. editValue + ExpValue gives "Edit
        /// Explanation" and editValue + ExpValueAR gives "Edit Foreign Explanation". The trailing
        /// space in editValue is part of the key, and a missing key makes the indexer throw
        /// KeyNotFoundException during render.
        /// </summary>
        string editValue { get; set; } = "Edit ";
        string ExpValue { get; set; } = "Explanation";
        string ExpValueAR { get; set; } = "Foreign Explanation";

        /// <summary>
        /// Toolbar commands in display order, shared by both editors; each Separator entry splits
        /// the toolbar into groups, so moving entries regroups the buttons.
        /// </summary>
        public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>()
        {
            #region
            new ToolbarItemModel() { Command = ToolbarCommand.Undo },
                            new ToolbarItemModel() { Command = ToolbarCommand.Redo },
                            new ToolbarItemModel() { Command = ToolbarCommand.Bold },
                            new ToolbarItemModel() { Command = ToolbarCommand.Italic },
                            new ToolbarItemModel() { Command = ToolbarCommand.Underline },
                            new ToolbarItemModel() { Command = ToolbarCommand.StrikeThrough },
                                                                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.FontName },
                            new ToolbarItemModel() { Command = ToolbarCommand.FontSize },
                                                               new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.FontColor },
                            new ToolbarItemModel() { Command = ToolbarCommand.BackgroundColor },
                                                                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.LowerCase },
                            new ToolbarItemModel() { Command = ToolbarCommand.UpperCase },
                            new ToolbarItemModel() { Command = ToolbarCommand.SuperScript },
                            new ToolbarItemModel() { Command = ToolbarCommand.SubScript },
                                                                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.Formats },
                            new ToolbarItemModel() { Command = ToolbarCommand.Alignments },
                            new ToolbarItemModel() { Command = ToolbarCommand.OrderedList },
                            new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList },

                            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.Image },
                            new ToolbarItemModel() { Command = ToolbarCommand.Outdent },
                            new ToolbarItemModel() { Command = ToolbarCommand.Indent },
                            new ToolbarItemModel() { Command = ToolbarCommand.CreateLink },

                            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.CreateTable },
                            new ToolbarItemModel() { Command = ToolbarCommand.Paste},
                            new ToolbarItemModel() { Command = ToolbarCommand.PasteFromWord },
                            new ToolbarItemModel() { Command = ToolbarCommand.FormatPainter },
                                                               new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                            new ToolbarItemModel() { Command = ToolbarCommand.SourceCode },
                                                               new ToolbarItemModel() { Command = ToolbarCommand.FullScreen },
            #endregion
        };
        /// <summary>
        /// HTML shown in the card body. It is a field, so it survives between renders and is only
        /// replaced when the current text is not blank.
        /// </summary>
        Microsoft.AspNetCore.Components.MarkupString preview;

        /// <summary>
        /// Set by the component reference captures in BuildRenderTree, so they stay null until the
        /// first render has completed; DialogOpen and DialogOpenAR rely on them being set.
        /// </summary>
        public SfRichTextEditor RteObj;
        public SfRichTextEditor RteObjAR;
        public SfDialog DialogObj;
        public SfDialog DialogObjAR;
        public SfDialog ErrorDialog;
        /// <summary>
        /// Feed the Visible parameter of the two dialogs; setting one true in an event handler
        /// leads to the re-render that shows that dialog.
        /// </summary>
        public bool ShowDialog;
        public bool ShowDialogAR;
        public bool sedic;


        /// <summary>
        /// View model whose Explaination and ForeignExplanation hold the HTML. The editors write
        /// into it directly, so the caller's object sees edits without a separate save step. It
        /// must not be null at render time.
        /// </summary>
        [Parameter] public EldeLin.Blazor.Shared.ViewModels.ScreenExplanationView ScExp { get; set; }
        /// <summary>
        /// True renders the Explaination preview and the English edit button, false renders the
        /// ForeignExplanation ones; both dialogs are rendered either way.
        /// </summary>
        [Parameter] public bool isEnglish { get; set; }
        /// <summary>
        /// Must contain "Edit Explanation", "Edit Foreign Explanation" and "Write The
        /// Explanation....", or rendering throws on the first missing key.
        /// </summary>
        [Parameter] public Dictionary<string, string> SEDictionary { get; set; }




        /// <summary>
        /// Last text reported by each editor's ValueChange event, through UpdateStatus and
        /// UpdateStatusAR.
        /// </summary>
        private string Value { get; set; }
        private string ValueAR { get; set; }
        [Inject] public EldeLin.Blazor.Shared.ViewModels.ScreenExplanationView _ScreenExplanationView { get; set; }
        /// <summary>
        /// Receives exceptions caught in OnInitializedAsync.
        /// </summary>
        [CascadingParameter] public EldeLin.Blazor.Shared.Shared.Error Error { get; set; }
        [Inject] private EldeLin.Blazor.Shared.helper.LanguageHelper _languageHelper { get; set; }

        /// <summary>
        /// Sequence numbers are unique across both branches, 0 to 15 for the first card and 16 to
        /// 31 for the second, so the renderer's diff treats the two cards as different content; new
        /// entries need numbers not used elsewhere.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (isEnglish)
            {
                __builder.OpenComponent<SfCard>(0);
                __builder.AddAttribute(1, "ChildContent", new RenderFragment(cardBuilder =>
                {
                    cardBuilder.OpenComponent<CardContent>(2);
                    cardBuilder.AddAttribute(3, "ChildContent", new RenderFragment(contentBuilder =>
                    {
                        contentBuilder.OpenElement(4, "div");
                        contentBuilder.AddAttribute(5, "class", "m-1 p-1");
                        contentBuilder.OpenComponent<SfButton>(6);
                        contentBuilder.AddAttribute(7, "CssClass", "e-flat");
                        contentBuilder.AddAttribute(8, "Content", SEDictionary[editValue + ExpValue]);
                        contentBuilder.AddAttribute(9, "EnableRtl", true);
                        contentBuilder.AddAttribute(10, "IsPrimary", true);
                        // The click sets ShowDialog, and the EventCallback re-renders this
                        // component afterward, which turns the English dialog's Visible to true.
                        contentBuilder.AddAttribute(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenUploader));
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                        contentBuilder.AddMarkupContent(12, " <hr>");
                        // If the text is null or whitespace, preview is left untouched and keeps
                        // whatever an earlier render assigned.
                        if (!string.IsNullOrWhiteSpace(ScExp.Explaination))
                        {
                            // MarkupString inserts the stored HTML as raw markup without encoding,
                            // so formatting from the editor shows as formatted content.
                            preview = new MarkupString(ScExp.Explaination);
                        }
                        contentBuilder.OpenElement(13, "div");
                        contentBuilder.AddAttribute(14, "class", "card-body");
                        contentBuilder.AddContent(15, preview);
                        contentBuilder.CloseElement();
                    }));
                    cardBuilder.CloseComponent();
                }));
                __builder.CloseComponent();
            }
            else
            {
                // Same layout as the English card, with its own sequence numbers, the foreign
                // explanation text and OpenUploaderAR.
                __builder.OpenComponent<SfCard>(16);
                __builder.AddAttribute(17, "ChildContent", new RenderFragment(cardBuilder =>
                {
                    cardBuilder.OpenComponent<CardContent>(18);
                    cardBuilder.AddAttribute(19, "ChildContent", new RenderFragment(contentBuilder =>
                    {
                        contentBuilder.OpenElement(20, "div");
                        contentBuilder.AddAttribute(21, "class", "m-1 p-1");
                        contentBuilder.OpenComponent<SfButton>(22);
                        contentBuilder.AddAttribute(23, "CssClass", "e-flat");
                        contentBuilder.AddAttribute(24, "Content", SEDictionary[editValue + ExpValueAR]);
                        contentBuilder.AddAttribute(25, "EnableRtl", true);
                        contentBuilder.AddAttribute(26, "IsPrimary", true);
                        contentBuilder.AddAttribute(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenUploaderAR));
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                        contentBuilder.AddMarkupContent(28, "<hr>");
                        if (!string.IsNullOrWhiteSpace(ScExp.ForeignExplanation))
                        {
                            preview = new MarkupString(ScExp.ForeignExplanation);
                        }
                        contentBuilder.OpenElement(29, "div");
                        contentBuilder.AddAttribute(30, "class", "card-body");
                        contentBuilder.AddContent(31, preview);
                        contentBuilder.CloseElement();
                    }));
                    cardBuilder.CloseComponent();
                }));
                __builder.CloseComponent();
            }

            // English dialog, rendered whatever isEnglish is. Its ID is matched by the style block
            // below (div#EnDialoge and #EnDialoge_dialog-header), so renaming it drops those
            // styles.
            __builder.OpenComponent<SfDialog>(32);
            __builder.AddAttribute(33, "ID", "EnDialoge");
            __builder.AddAttribute(34, "Width", "500px");
            __builder.AddAttribute(35, "ShowCloseIcon", true);
            __builder.AddAttribute(36, "Visible", ShowDialog);
            __builder.AddAttribute(37, "ChildContent", new RenderFragment(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(38);
                // Opened fires once the dialog is shown, so DialogOpen can refresh the editor.
                // Closed runs close, which clears the visibility flags so that a later button
                // click changes Visible from false to true again.
                dialogBuilder.AddAttribute(39, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OpenEventArgs>(this, DialogOpen));
                dialogBuilder.AddAttribute(40, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, close));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(42);
                dialogBuilder.AddAttribute(43, "Header", new RenderFragment(headerBuilder =>
                {
                    headerBuilder.OpenElement(44, "div");
                    headerBuilder.AddContent(45, SEDictionary[editValue + ExpValue]);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(46, "Content", new RenderFragment(contentBuilder =>
                {
                    // Identifies the bound property for ValueExpression; together with Value and
                    // ValueChanged it forms the same binding that @bind-Value would generate.
                    Expression<Func<string>> explanationExpression = () => ScExp.Explaination;

                    contentBuilder.OpenElement(47, "div");
                    contentBuilder.AddAttribute(48, "class", "m-2 p-2");
                    contentBuilder.OpenComponent<SfRichTextEditor>(49);
                    contentBuilder.AddAttribute(50, "ShowCharCount", true);
                    contentBuilder.AddAttribute(51, "EditorMode", EditorMode.HTML);
                    // "AutoSave" is the prefix of the element IDs targeted in the style block,
                    // such as #AutoSave_rte-editable and #AutoSave_image.
                    contentBuilder.AddAttribute(52, "ID", "AutoSave");
                    contentBuilder.AddAttribute(53, "Placeholder", SEDictionary["Write The Explanation...."]);
                    // Cast because SaveInterval takes a double, so 5000 is passed as 5000.0.
                    contentBuilder.AddAttribute(54, "SaveInterval", (double)saveInterval);
                    contentBuilder.AddAttribute(55, "AutoSaveOnIdle", true);
                    contentBuilder.AddAttribute(56, "Value", ScExp.Explaination);
                    // Writes each reported value straight into ScExp.Explaination; the next render
                    // passes it back in as Value.
                    contentBuilder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ScExp.Explaination = value));
                    contentBuilder.AddAttribute(58, "ValueExpression", explanationExpression);
                    contentBuilder.AddAttribute(59, "ChildContent", new RenderFragment(editorBuilder =>
                    {
                        editorBuilder.OpenComponent<RichTextEditorToolbarSettings>(60);
                        editorBuilder.AddAttribute(61, "Items", Tools);
                        // Popup toolbar type places items that do not fit the 500px dialog width
                        // in an overflow popup.
                        editorBuilder.AddAttribute(62, "Type", ToolbarType.Popup);
                        editorBuilder.CloseComponent();
                        editorBuilder.OpenComponent<RichTextEditorImageSettings>(64);
                        // Base64 embeds inserted images in the HTML itself, so the stored
                        // explanation grows with each image.
                        editorBuilder.AddAttribute(65, "SaveFormat", SaveFormat.Base64);
                        editorBuilder.CloseComponent();
                        editorBuilder.OpenComponent<RichTextEditorEvents>(67);
                        // ValueChange also reaches UpdateStatus, which copies the text into Value
                        // alongside the binding above.
                        editorBuilder.AddAttribute(68, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, UpdateStatus));
                        editorBuilder.CloseComponent();
                    }));
                    // Captures the editor instance that DialogOpen refreshes.
                    contentBuilder.AddComponentReferenceCapture(69, component => RteObj = (SfRichTextEditor)component);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            __builder.AddComponentReferenceCapture(70, component => DialogObj = (SfDialog)component);
            __builder.CloseComponent();

            // Foreign dialog mirrors the English one with sequence numbers 72 to 110, the
            // ArDialoge and AutoSaveAR IDs, the ForeignExplanation property and the AR handlers.
            __builder.OpenComponent<SfDialog>(72);
            __builder.AddAttribute(73, "ID", "ArDialoge");
            __builder.AddAttribute(74, "Width", "500px");
            __builder.AddAttribute(75, "ShowCloseIcon", true);
            __builder.AddAttribute(76, "Visible", ShowDialogAR);
            __builder.AddAttribute(77, "ChildContent", new RenderFragment(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(78);
                dialogBuilder.AddAttribute(79, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OpenEventArgs>(this, DialogOpenAR));
                dialogBuilder.AddAttribute(80, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, close));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(82);
                dialogBuilder.AddAttribute(83, "Header", new RenderFragment(headerBuilder =>
                {
                    headerBuilder.OpenElement(84, "div");
                    headerBuilder.AddContent(85, SEDictionary[editValue + ExpValueAR]);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(86, "Content", new RenderFragment(contentBuilder =>
                {
                    Expression<Func<string>> foreignExplanationExpression = () => ScExp.ForeignExplanation;

                    contentBuilder.OpenElement(87, "div");
                    contentBuilder.AddAttribute(88, "class", "m-2 p-2");
                    contentBuilder.OpenComponent<SfRichTextEditor>(89);
                    contentBuilder.AddAttribute(90, "ShowCharCount", true);
                    // Fixed placeholder text; unlike the English editor's placeholder, it is not
                    // looked up in SEDictionary.
                    contentBuilder.AddAttribute(91, "Placeholder", "اكتب الشرح ....");
                    contentBuilder.AddAttribute(92, "EditorMode", EditorMode.HTML);
                    contentBuilder.AddAttribute(93, "ID", "AutoSaveAR");
                    contentBuilder.AddAttribute(94, "SaveInterval", (double)saveInterval);
                    contentBuilder.AddAttribute(95, "AutoSaveOnIdle", true);
                    contentBuilder.AddAttribute(96, "Value", ScExp.ForeignExplanation);
                    contentBuilder.AddAttribute(97, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ScExp.ForeignExplanation = value));
                    contentBuilder.AddAttribute(98, "ValueExpression", foreignExplanationExpression);
                    contentBuilder.AddAttribute(99, "ChildContent", new RenderFragment(editorBuilder =>
                    {
                        editorBuilder.OpenComponent<RichTextEditorToolbarSettings>(100);
                        editorBuilder.AddAttribute(101, "Items", Tools);
                        editorBuilder.AddAttribute(102, "Type", ToolbarType.Popup);
                        editorBuilder.CloseComponent();
                        editorBuilder.OpenComponent<RichTextEditorImageSettings>(104);
                        editorBuilder.AddAttribute(105, "SaveFormat", SaveFormat.Base64);
                        editorBuilder.CloseComponent();
                        editorBuilder.OpenComponent<RichTextEditorEvents>(107);
                        editorBuilder.AddAttribute(108, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.RichTextEditor.ChangeEventArgs>(this, UpdateStatusAR));
                        editorBuilder.CloseComponent();
                    }));
                    contentBuilder.AddComponentReferenceCapture(109, component => RteObjAR = (SfRichTextEditor)component);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            __builder.AddComponentReferenceCapture(110, component => DialogObjAR = (SfDialog)component);
            __builder.CloseComponent();

            // Style block keyed to the dialog and editor IDs set above. It pins the English
            // dialog's position, colors both dialog headers and bodies, sets each editing area to
            // 65vh and caps image and video height at 500px.
            __builder.AddMarkupContent(112, @"<style>

    div#EnDialoge {
        left: 26% !important;
        top: 7.5% !important;
    }


    #EnDialoge_dialog-header, #ArDialoge_dialog-header {
        background-color: #e7dcef!important; 
    }
    #EnDialoge_dialog-content, #ArDialoge_dialog-content  {
        background-color: #e7dcef !important;
    }
    .e-richtexteditor  #AutoSave_rte-editable {
        height: 65vh;
    } 
    .e-richtexteditor #AutoSaveAR_rte-editable {
        height: 65vh;
    }
    #AutoSave_image {
        max-height: 500px !important;
    }
    #AutoSave_video {
        max-height: 500px !important;
    }
    #AutoSaveAR_image {
        max-height: 500px !important;
    }
    #AutoSaveAR_video {
        max-height: 500px !important;
    }

    div#AutoSave_table{
        left: 0px!important;
    }
    

</style>");
        }

        /// <summary>
        /// Only sets the flag; the dialog appears on the re-render that follows the click event.
        /// </summary>
        public void OpenUploader()
        {
            ShowDialog = true;
        }
        /// <summary>
        /// Runs after the dialog is shown, so RefreshUIAsync lets the editor redo its layout once
        /// its container is visible.
        /// </summary>
        private void DialogOpen()
        {
            RteObj.RefreshUIAsync();
        }
        public void OpenUploaderAR()
        {
            ShowDialogAR = true;
        }
        private void DialogOpenAR()
        {
            RteObjAR.RefreshUIAsync();
        }
        /// <summary>
        /// Shared Closed handler for both dialogs; it clears both flags, so closing either dialog
        /// resets the other's flag too.
        /// </summary>
        public void close()
        {
            ShowDialog = false;
            ShowDialogAR = false;
        }



        private void UpdateStatus(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
        {
            Value = args.Value;
        }
        private void UpdateStatusAR(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
        {
            ValueAR = args.Value;
        }

        /// <summary>
        /// Starts with both dialogs hidden. Any exception goes to the cascading Error component
        /// together with the right-to-left flag from the language helper.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ShowDialog = false;
                ShowDialogAR = false;
            }
            catch (Exception Ex)
            {
                await Error.ProcessError(Ex, _languageHelper.IsRTL);
            }
        }


    }
}
