/*
 * Renders one product's tags as read-only links, or in edit mode as a Syncfusion multi-select
 * whose options come from the api/Tags endpoint. OnParametersSetAsync loads the product's tags and
 * the translation dictionary, then sets dic, which gates all rendering. Each select or remove in
 * the multi-select is written through ITagsService at once and mirrored into TagsList, so the Save
 * button only leaves edit mode. A modal dialog, opened when a search finds no match, creates a new
 * tag, links it to the product and reloads both the list and the multi-select data.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Products.ProductDetails
{
    [Authorize]
    [Layout(typeof(InventoryLayout))]
    [Route("/ProductTagsComp")]
    public class ProductTags : ComponentBase
    {
        /// <summary>
        /// Supplies every tag read and write: loading a product's tags, linking, unlinking and
        /// creating tags.
        /// </summary>
        [Inject] public ITagsService tagsService { get; set; }
        [Inject] public LanguageHelper _languageHelper { get; set; }
        [Inject] public IToastService ToastService { get; set; }
        /// <summary>
        /// Source of PDictionary, the translated labels used throughout the render tree.
        /// </summary>
        [Inject] public IDictionaryService DictionarySrv { get; set; }
        [Parameter] public int ProductMasterId { get; set; }

        [Parameter] public bool DisableEditing { get; set; }
        [Parameter] public EventCallback<bool> DisableEditingChanged { get; set; }

        public string TranslateTxt(string Txt)
        {
            // Goes through DictionaryExtension.GetValueOrDefault rather than the PDictionary
            // indexer used elsewhere in rendering, which needs its key to be present.
            return DictionaryExtension.GetValueOrDefault(PDictionary, Txt);
        }

        /// <summary>
        /// Only the presence of the "EDIT" key is checked, to decide whether the edit button
        /// appears; the values are never read.
        /// </summary>
        [Parameter] public Dictionary<string, string> Perms { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Cascaded from an ancestor; it receives exceptions from parameter loading, passed on with
        /// the current text direction.
        /// </summary>
        [CascadingParameter] public Error Error { get; set; } = new Error();
        public Dictionary<string, string> PDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Link records shown in view mode; each carries a TagId and a TagName used for display and
        /// for the link target.
        /// </summary>
        public List<ProductTagVM> TagsList { get; set; } = new List<ProductTagVM>();
        /// <summary>
        /// Bound to the multi-select's Value and always rebuilt from TagsList's TagId values, so
        /// both describe the same tags after each load.
        /// </summary>
        public int[] SelectedTags { get; set; } = new int[] { };

        /// <summary>
        /// Holds the multi-select's current filter text and is also bound to the dialog's text box,
        /// so a search that found nothing pre-fills the new tag's name.
        /// </summary>
        public string NewTag { get; set; } = string.Empty;

        /// <summary>
        /// Replaced by the live multi-select instance through reference capture during rendering;
        /// AddnewTag uses it to refresh the options after creating a tag.
        /// </summary>
        public SfMultiSelect<int[], TagVM> TagsMultiSelect { get; set; } = new SfMultiSelect<int[], TagVM>();

        /// <summary>
        /// Becomes true only after the dictionary has loaded, so PDictionary lookups in rendering
        /// never run against the empty initial dictionary.
        /// </summary>
        public bool dic { get; set; }
        public bool EditMode { get; set; }
        public bool NewTagDialog { get; set; }

        private const string TagsStyle = "<style>  \n    .e-multiselect .e-multi-select-wrapper .e-chips .e-chipcontent {\n        font-family: sans-serif;\n        -webkit-text-fill-color: #90929F;\n    }\n\n    .e-multi-select-wrapper .e-chips {\n        background-color: #E3E5EF;\n    }\n\n    .e-multiselect .e-multi-select-wrapper .e-chips .e-chipcontent:before {\n        content: \"\\23\";\n        display: inline-block;\n        padding-right: 3px;\n        vertical-align: middle;\n    }\n\n    .e-multi-select-wrapper .e-chips .e-chips-close::before {\n        -webkit-text-fill-color: red;\n        color: red;\n        font-size: 14px;\n    }\n\n    .Tagscontainer {\n        display: flex;\n        flex-flow: wrap;\n    }\n\n    .tag {\n        display: flex;\n        align-items: center;\n        padding: 0.5rem 1rem;\n        background-color: #E3E5EF;\n        border-radius: 7px;\n        margin: 0.1rem;\n        font-size: 1.2rem;\n        font-weight: bold;\n        color: #90929F;\n        flex-flow: wrap;\n    }\n\n    .tag::before{\n            content: \"\\23\";\n            display: inline-block;\n            padding-right: 3px;\n            vertical-align: middle;\n    }\n    </style>";

        /// <summary>
        /// Sequence numbers are fixed constants per source position, as Blazor's diffing requires;
        /// reusing or shifting them across branches would confuse which elements are kept between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A zero ProductMasterId or a dictionary not yet loaded renders only the style block.
            if (ProductMasterId != 0 && dic)
            {
                if (EditMode)
                {
                    builder.OpenComponent<SfMultiSelect<int[], TagVM>>(0);
                    builder.AddAttribute(1, "Placeholder", PDictionary["Product Tags"]);
                    builder.AddAttribute(2, "FloatLabelType", FloatLabelType.Never);
                    builder.AddAttribute(3, "Mode", VisualMode.Box);
                    builder.AddAttribute(4, "ShowClearButton", false);
                    builder.AddAttribute(5, "Width", "100%");
                    builder.AddAttribute(6, "AllowFiltering", true);
                    builder.AddAttribute(7, "ShowDropDownIcon", true);
                    builder.AddAttribute(8, "EnableVirtualization", true);
                    builder.AddAttribute(9, "Value", SelectedTags);
                    // Together with Value and ValueExpression this forms two-way binding, keeping
                    // SelectedTags in step with the user's choices.
                    builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int[]>(this, value => SelectedTags = value));
                    builder.AddAttribute(11, "ValueExpression", (System.Linq.Expressions.Expression<Func<int[]>>)(() => SelectedTags));
                    builder.AddAttribute(12, "ChildContent", (RenderFragment)(selectContent =>
                    {
                        // Options are fetched from the api/Tags endpoint through the Web API
                        // adaptor, not from TagsList.
                        selectContent.OpenComponent<SfDataManager>(13);
                        selectContent.AddAttribute(14, "Url", "api/Tags");
                        selectContent.AddAttribute(15, "Adaptor", Adaptors.WebApiAdaptor);
                        selectContent.CloseComponent();

                        selectContent.OpenComponent<MultiSelectEvents<int[], TagVM>>(17);
                        // Selecting or removing a chip persists immediately through these
                        // handlers.
                        selectContent.AddAttribute(18, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<TagVM>>(this, OnValueSelecthandler));
                        selectContent.AddAttribute(19, "ValueRemoved", EventCallback.Factory.Create<RemoveEventArgs<TagVM>>(this, ValueRemovedhandler));
                        // The typed search text is kept so the "Add a Tag" dialog can start with
                        // it.
                        selectContent.AddAttribute(20, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, args => NewTag = args.Text));
                        selectContent.CloseComponent();

                        selectContent.OpenComponent<MultiSelectTemplates<TagVM>>(22);
                        // Shown when filtering finds no tag; its button opens the new-tag dialog
                        // instead of leaving the user at an empty list.
                        selectContent.AddAttribute(23, "NoRecordsTemplate", (RenderFragment)(noRecords =>
                        {
                            noRecords.OpenElement(24, "div");
                            noRecords.AddAttribute(25, "class", "d-flex justify-content-center align-items-center flex-column");
                            noRecords.OpenComponent<MdButton>(26);
                            noRecords.AddAttribute(27, "OnClick", EventCallback.Factory.Create(this, () =>
                            {
                                NewTagDialog = true;
                                // Re-renders so that the dialog's Visible attribute picks up the
                                // new NewTagDialog value.
                                StateHasChanged();
                            }));
                            noRecords.AddAttribute(28, "ChildContent", (RenderFragment)(buttonText => buttonText.AddContent(29, TranslateTxt("Add a Tag"))));
                            noRecords.CloseComponent();
                            noRecords.CloseElement();
                        }));
                        selectContent.CloseComponent();

                        // Maps TagVM.Id to the item value and TagName to the chip text, so the
                        // int[] value holds tag Ids matching ProductTagVM.TagId.
                        selectContent.OpenComponent<MultiSelectFieldSettings>(31);
                        selectContent.AddAttribute(32, "Value", "Id");
                        selectContent.AddAttribute(33, "Text", "TagName");
                        selectContent.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(34, reference => TagsMultiSelect = (SfMultiSelect<int[], TagVM>)reference);
                    builder.CloseComponent();

                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "class", " m-2 p-1");
                    builder.OpenComponent<SfButton>(38);
                    // No save call happens here because every change was already stored by the
                    // select and remove handlers; this only returns to view mode and confirms.
                    builder.AddAttribute(39, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        EditMode = false;
                        ToastService.ShowSuccess(PDictionary["Tag Saved."]);
                    }));
                    builder.AddAttribute(40, "ChildContent", (RenderFragment)(saveText => saveText.AddContent(41, PDictionary["Save"])));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(42, "div");
                    builder.AddAttribute(43, "class", "Tagscontainer");
                    foreach (ProductTagVM tag in TagsList)
                    {
                        // For example, a tag named "Summer" links to /ProductsByTag/Summer.
                        string link = "/ProductsByTag/" + tag.TagName;
                        builder.OpenElement(44, "div");
                        builder.AddAttribute(45, "class", "tag");
                        builder.OpenElement(46, "a");
                        builder.AddAttribute(47, "href", link);
                        builder.AddContent(48, tag.TagName);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // The edit button is hidden when the parent disables editing or the caller
                    // lacks the "EDIT" permission key.
                    if (!DisableEditing && Perms.ContainsKey("EDIT"))
                    {
                        builder.OpenElement(49, "div");
                        builder.AddAttribute(50, "class", "AddButton");
                        builder.OpenComponent<SfButton>(51);
                        builder.AddAttribute(52, "IsPrimary", true);
                        builder.AddAttribute(53, "IconCss", "e-icons e-edit");
                        builder.AddAttribute(54, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditMode = true));
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }

                // Rendered in both modes, but only becomes visible while NewTagDialog is true;
                // closing it via the icon or Escape resets the flag through VisibleChanged.
                builder.OpenComponent<SfDialog>(55);
                builder.AddAttribute(56, "IsModal", true);
                builder.AddAttribute(57, "Width", "300");
                builder.AddAttribute(58, "ShowCloseIcon", true);
                builder.AddAttribute(59, "CloseOnEscape", true);
                builder.AddAttribute(60, "Visible", NewTagDialog);
                builder.AddAttribute(61, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => NewTagDialog = value));
                builder.AddAttribute(62, "ChildContent", (RenderFragment)(dialogContent =>
                {
                    dialogContent.OpenComponent<DialogTemplates>(63);
                    dialogContent.AddAttribute(64, "Content", (RenderFragment)(content =>
                    {
                        content.OpenComponent<GridItem>(65);
                        content.AddAttribute(66, "NameTemplate", (RenderFragment)(name => name.AddContent(67, TranslateTxt("New Product Tag"))));
                        content.AddAttribute(68, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<SfTextBox>(69);
                            item.AddAttribute(70, "Value", NewTag);
                            item.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<string>(this, value => NewTag = value));
                            item.AddAttribute(72, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => NewTag));
                            item.CloseComponent();
                        }));
                        content.CloseComponent();
                    }));
                    dialogContent.AddAttribute(73, "FooterTemplate", (RenderFragment)(footer =>
                    {
                        footer.OpenElement(74, "div");
                        footer.AddAttribute(75, "class", "d-flex justify-content-end");
                        footer.OpenComponent<MdButton>(76);
                        footer.AddAttribute(77, "OnClick", EventCallback.Factory.Create(this, AddnewTag));
                        footer.AddAttribute(78, "ChildContent", (RenderFragment)(saveText => saveText.AddContent(79, TranslateTxt("Save"))));
                        footer.CloseComponent();
                        footer.CloseElement();
                    }));
                    dialogContent.CloseComponent();
                }));
                builder.CloseComponent();
            }
            // Added on every render, including before data loads, so the chip and tag styling is
            // always present.
            builder.AddMarkupContent(80, TagsStyle);
        }

        /// <summary>
        /// Runs on each parameter change, reloading the tags for the current ProductMasterId and
        /// then the dictionary.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {

                TagsList = await tagsService.GetProductTags(ProductMasterId);
                // For example, tags with TagId 3 and 7 give SelectedTags [3, 7], pre-selecting
                // those chips in edit mode.
                SelectedTags = TagsList.Select(p => p.TagId).ToArray();

                // If loading fails at any step, dic keeps its previous value, so a first-time
                // failure leaves the component rendering nothing but the style block.
                PDictionary = await DictionarySrv.GetDictionary(304);
                dic = true;
            }
            catch (Exception ex)
            {
                await Error.ProcessError(ex, _languageHelper.IsRTL);
            }
        }

        private async Task OnValueSelecthandler(SelectEventArgs<TagVM> args)
        {
            // Builds the link record from the selected tag's Id and this product, then stores it.
            ProductTagVM Vpt = new ProductTagVM { ProductMasterId = ProductMasterId, TagId = args.ItemData.Id };
            Vpt = await tagsService.NewProductTag(Vpt);
            // The name is copied from the selected option so the view mode can show the new tag
            // without reloading the list.
            Vpt.TagName = args.ItemData.TagName;
            TagsList.Add(Vpt);
        }
        private async Task ValueRemovedhandler(RemoveEventArgs<TagVM> args)
        {
            // Unlinks by tag Id and product, then drops every TagsList entry with that TagId so
            // view mode matches.
            await tagsService.DeleteProductTag(args.ItemData.Id, ProductMasterId);
            ToastService.ShowSuccess(PDictionary["Tag Removed."]);
            TagsList.RemoveAll(t => t.TagId == args.ItemData.Id);
        }
        public async Task AddnewTag()
        {
            // Creates the tag from the dialog text first, because linking needs the new tag's Id.
            TagVM tag = await tagsService.NewTag(NewTag);
            ProductTagVM Vpt = new ProductTagVM { ProductMasterId = ProductMasterId, TagId = tag.Id };
            Vpt = await tagsService.NewProductTag(Vpt);
            // The list is reloaded from the service instead of appended to, and SelectedTags is
            // rebuilt so the new tag shows as selected.
            TagsList = await tagsService.GetProductTags(ProductMasterId);
            SelectedTags = TagsList.Select(p => p.TagId).ToArray();
            // Refetches the multi-select's options so the newly created tag exists as an option
            // for its Id.
            await TagsMultiSelect.RefreshDataAsync();
            NewTagDialog = false;
            StateHasChanged();
        }

        /// <summary>
        /// Lets outside code switch the component back to view mode; StateHasChanged is called
        /// because this does not run through a component event callback that would re-render on its
        /// own.
        /// </summary>
        public void CloseEditMode()
        {
            EditMode = false;
            StateHasChanged();
        }
    }
}
