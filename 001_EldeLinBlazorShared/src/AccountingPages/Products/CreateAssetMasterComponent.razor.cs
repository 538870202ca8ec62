/*
 * Shows a modal dialog for creating an asset master record and sends it to the asset service.
 * OpenDialog resets the shared AssetMaster request and shows the dialog through the reference
 * captured at the end of BuildRenderTree. Picking a category sets ShowDepreciationInfo, and that
 * flag decides whether the depreciation fields render and whether SaveAsset checks them. SaveAsset
 * validates, creates the asset, raises AssetCreated with the saved result and then hides the
 * dialog. Failures go to the cascaded Error handler.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.AccountingServices.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.Components.Cards;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.inputs;
using EldeLin.Blazor.Shared.Components.Layouts;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Navigations;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Shared;

namespace EldeLin.Blazor.Shared.AccountingPages.Products;

/// <summary>
/// The render tree is built by hand in BuildRenderTree, so changes to the layout happen there
/// rather than in markup.
/// </summary>
public class CreateAssetMasterComponent:ComponentBase
{
    /// <summary>
    /// Supplies CreateAsset, which turns the filled AssetMasterRequestView into the saved
    /// AssetMasterView.
    /// </summary>
    [Inject]
    public IAssetService AssetService { get; set; }
    /// <summary>
    /// IsRTL is read in two places: it is passed to error processing and it picks the depreciation
    /// type text column.
    /// </summary>
    [Inject]
    public LanguageHelper _languageHelper { get; set; }

    [Inject] public IToastService toastService { get; set; } = null;

    /// <summary>
    /// Receives the saved asset returned by the service, so a parent list can add it without
    /// reloading.
    /// </summary>
    [Parameter]
    public EventCallback<AssetMasterView> AssetCreated { get; set; }
    /// <summary>
    /// Holds the translations that Translate looks up. It starts empty, so every lookup returns
    /// null until a parent supplies entries.
    /// </summary>
    [Parameter] public Dictionary<string, string> Dictionary { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// A key missing from Dictionary yields null, because GetValueOrDefault returns the default for
    /// reference types.
    /// </summary>
    public string Translate(string key)
    {
        return Dictionary.GetValueOrDefault(key);
    }

    /// <summary>
    /// Falls back to a local Error instance when no ancestor cascades one.
    /// </summary>
    [CascadingParameter]
    public Error Error { get; set; } = new Error();
    /// <summary>
    /// The single request object that every input binds to and that SaveAsset sends. OpenDialog
    /// replaces it so that each dialog starts blank.
    /// </summary>
    public AssetMasterRequestView AssetMaster { get; set; } = new AssetMasterRequestView();

    /// <summary>
    /// Placeholder until the reference capture in BuildRenderTree replaces it with the rendered
    /// dialog instance.
    /// </summary>
    public SfDialog EditDialog { get; set; } = new SfDialog();
    /// <summary>
    /// True only while the chosen category is depreciable. It gates both the depreciation field set
    /// and the item-wise years check in SaveAsset.
    /// </summary>
    public bool ShowDepreciationInfo { get; set; } = false;
    public async void OpenDialog()
    {
        // A new request object drops the values from the last entry, including depreciation type,
        // approach and years.
        AssetMaster = new AssetMasterRequestView();
        ShowDepreciationInfo = false;
        // Shows the captured SfDialog. The component renders it with Visible set to false, so it
        // stays hidden until this call.
        await EditDialog.ShowAsync();
    }

    /// <summary>
    /// Runs when the footer button is clicked. It returns early with an info toast on invalid input
    /// and leaves the dialog open.
    /// </summary>
    public async Task SaveAsset()
    {
        try
        {
            // Rejects a null, empty or whitespace-only name, and a category id of 0, which means
            // no category is selected. For example, the name "  " with category 5 stops here.
            if (string.IsNullOrEmpty(AssetMaster.AssetMasterName) ||
                string.IsNullOrWhiteSpace(AssetMaster.AssetMasterName) || AssetMaster.AssetCategoryId == 0)
            {
                toastService.ShowInfo(Translate("Name And Category are Required"));

                return;

            }

            // The years rule applies only to a depreciable category with the Item Wise approach.
            // Category Wise skips it, as does a non-depreciable category.
            if (ShowDepreciationInfo && AssetMaster.IsGroupWiseDepreciation == false)
            {
                // Years left blank (null) and years entered as 0 are both rejected. For example, a
                // depreciable category with Item Wise and an empty years box shows this toast.
                if (AssetMaster.DepreciationYears == null || AssetMaster.DepreciationYears == 0)
                {
                    toastService.ShowInfo(Translate("For Item Wise Depreciation, you must specify The Depreciation Percentage"));
                    return;
                }
            }

            // If this throws, the catch below runs: no success toast appears, AssetCreated is not
            // raised and the dialog stays open.
            var savedAsset = await AssetService.CreateAsset(AssetMaster);
            toastService.ShowSuccess(Translate("Assest Details Has Been Saved Successfully"));
            // The parent is notified before the dialog closes. An exception from its handler is
            // caught below, after the success toast has already shown.
            await AssetCreated.InvokeAsync(savedAsset);
            await EditDialog.HideAsync();


        }
        catch (Exception ex)
        {

            // Passes the text direction so the error handler can format its output for the current
            // language.
            await Error.ProcessError(ex, _languageHelper.IsRTL);
        }


    }

    /// <summary>
    /// Called by the category search when a category is picked. Depreciable decides whether the
    /// depreciation section appears.
    /// </summary>
    public void CategoryChosen(SearchAssetCategoriesView category)
    {
        ShowDepreciationInfo = category.Depreciable;
        // Requests a re-render so the depreciation field set shows or hides at once.
        StateHasChanged();
    }

    /// <summary>
    /// Sequence numbers are fixed literals per source position. Blazor's diffing relies on that, so
    /// new nodes need fresh numbers rather than renumbered existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<SfDialog>(0);
        // The dialog starts hidden. OpenDialog shows it through the captured reference.
        __builder.AddAttribute(1, "Visible", false);
        __builder.AddAttribute(2, "Width", "700");
        __builder.AddAttribute(3, "ShowCloseIcon", true);
        __builder.AddAttribute(4, "IsModal", true);
        // The dialog body is a DialogTemplates with header, content and footer fragments. Each
        // fragment reads AssetMaster on every render.
        __builder.AddAttribute(5, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(6);
            dialogBuilder.AddAttribute(7, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenElement(8, "h3");
                headerBuilder.AddContent(9, Translate("New Asset"));
                headerBuilder.CloseElement();
            }));
            dialogBuilder.AddAttribute(10, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(11, "div");
                contentBuilder.AddAttribute(12, "class", "row");
                contentBuilder.OpenElement(13, "div");
                contentBuilder.AddAttribute(14, "class", "col");
                contentBuilder.OpenComponent<GridItem>(15);
                contentBuilder.AddAttribute(16, "NameTemplate", (RenderFragment)(nameBuilder =>
                {
                    nameBuilder.AddContent(17, Translate("Asset Name"));
                }));
                contentBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<SfTextBox>(19);
                    itemBuilder.AddAttribute(20, "Value", AssetMaster.AssetMasterName);
                    // Writes the typed name straight into AssetMaster, the same object SaveAsset
                    // validates.
                    itemBuilder.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AssetMaster.AssetMasterName = value));
                    itemBuilder.AddAttribute(22, "ValueExpression", (Expression<Func<string>>)(() => AssetMaster.AssetMasterName));
                    itemBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(23, "\n                ");
                contentBuilder.OpenElement(24, "div");
                contentBuilder.AddAttribute(25, "class", "col");
                contentBuilder.OpenComponent<GridItem>(26);
                contentBuilder.AddAttribute(27, "NameTemplate", (RenderFragment)(nameBuilder =>
                {
                    nameBuilder.AddContent(28, Translate("Category"));
                }));
                contentBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    // The category picker reports changes through two callbacks: the id for
                    // binding and the chosen category for depreciation info.
                    itemBuilder.OpenComponent<SearchAssetCategoreis>(30);
                    itemBuilder.AddAttribute(31, "SelectedCategoryId", AssetMaster.AssetCategoryId);
                    // Stores the selected id. Clearing the selection, which gives 0, also hides
                    // the depreciation section because CategoryChosen does not run for a cleared
                    // selection.
                    itemBuilder.AddAttribute(32, "SelectedCategoryIdChanged", EventCallback.Factory.Create<int>(this, e =>
                    {
                        AssetMaster.AssetCategoryId = e;
                        if (e == 0)
                        {
                            ShowDepreciationInfo = false;
                        }
                    }));
                    // Supplies the full category object, whose Depreciable flag drives
                    // ShowDepreciationInfo.
                    itemBuilder.AddAttribute(33, "CategoryChosen", EventCallback.Factory.Create<SearchAssetCategoriesView>(this, CategoryChosen));
                    itemBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
                // The whole depreciation field set exists only while the category is depreciable.
                // When it is hidden, none of its inputs render.
                if (ShowDepreciationInfo)
                {
                    contentBuilder.OpenComponent<MdFieldSet>(34);
                    contentBuilder.AddAttribute(35, "TitleTemplate", (RenderFragment)(titleBuilder =>
                    {
                        titleBuilder.AddContent(36, Translate("Depreciation Information"));
                    }));
                    contentBuilder.AddAttribute(37, "ChildContent", (RenderFragment)(fieldSetBuilder =>
                    {
                        fieldSetBuilder.OpenElement(38, "div");
                        fieldSetBuilder.AddAttribute(39, "class", "d-flex justify-content-start gap-5");
                        fieldSetBuilder.OpenComponent<GridItem>(40);
                        fieldSetBuilder.AddAttribute(41, "NameTemplate", (RenderFragment)(nameBuilder =>
                        {
                            nameBuilder.AddContent(42, Translate("Depreciation Type"));
                        }));
                        fieldSetBuilder.AddAttribute(43, "ChildContent", (RenderFragment)(itemBuilder =>
                        {
                            // Binds the nullable byte DepreciationTypeId. It stays null until the
                            // user picks a type.
                            itemBuilder.OpenComponent<SfDropDownList<byte?, DepreciationTypeView>>(44);
                            itemBuilder.AddAttribute(45, "Placeholder", Translate("Select Depreciation Type"));
                            itemBuilder.AddAttribute(46, "Value", AssetMaster.DepreciationTypeId);
                            itemBuilder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => AssetMaster.DepreciationTypeId = value));
                            itemBuilder.AddAttribute(48, "ValueExpression", (Expression<Func<byte?>>)(() => AssetMaster.DepreciationTypeId));
                            itemBuilder.AddAttribute(49, "ChildContent", (RenderFragment)(dropDownBuilder =>
                            {
                                dropDownBuilder.OpenComponent<SfDataManager>(50);
                                // Loads the depreciation type options from this Web API endpoint
                                // through Syncfusion's WebApiAdaptor.
                                dropDownBuilder.AddAttribute(51, "Url", "api/FixedAssets/GetDepreciationTypes");
                                dropDownBuilder.AddAttribute(52, "Adaptor", Adaptors.WebApiAdaptor);
                                dropDownBuilder.CloseComponent();
                                // Chooses the column shown as option text by direction:
                                // ArabicTypeName for right-to-left and TypeName otherwise. Id is
                                // the stored value in both cases. The two branches use distinct
                                // sequence numbers so the diff can tell them apart.
                                if (_languageHelper.IsRTL)
                                {
                                    dropDownBuilder.OpenComponent<DropDownListFieldSettings>(53);
                                    dropDownBuilder.AddAttribute(54, "Text", "ArabicTypeName");
                                    dropDownBuilder.AddAttribute(55, "Value", "Id");
                                    dropDownBuilder.CloseComponent();
                                }
                                else
                                {
                                    dropDownBuilder.OpenComponent<DropDownListFieldSettings>(56);
                                    dropDownBuilder.AddAttribute(57, "Text", "TypeName");
                                    dropDownBuilder.AddAttribute(58, "Value", "Id");
                                    dropDownBuilder.CloseComponent();
                                }
                            }));
                            itemBuilder.CloseComponent();
                        }));
                        fieldSetBuilder.CloseComponent();
                        fieldSetBuilder.AddMarkupContent(59, "\n                            ");
                        fieldSetBuilder.OpenComponent<GridItem>(60);
                        fieldSetBuilder.AddAttribute(61, "NameTemplate", (RenderFragment)(nameBuilder =>
                        {
                            nameBuilder.AddContent(62, Translate("Depreciation Approach"));
                        }));
                        fieldSetBuilder.AddAttribute(63, "ChildContent", (RenderFragment)(itemBuilder =>
                        {
                            itemBuilder.OpenElement(64, "div");
                            itemBuilder.AddAttribute(65, "class", "d-flex flex-wrap gap-4");
                            // Both radio buttons share the group name DepreciationLevel and bind
                            // to IsGroupWiseDepreciation, so picking one sets the flag to that
                            // button's value.
                            itemBuilder.OpenComponent<SfRadioButton<bool>>(66);
                            itemBuilder.AddAttribute(67, "Label", Translate("Category Wise"));
                            // Category Wise stands for true. Item Wise below stands for false.
                            itemBuilder.AddAttribute(68, "Value", "true");
                            itemBuilder.AddAttribute(69, "Name", "DepreciationLevel");
                            itemBuilder.AddAttribute(70, "Checked", AssetMaster.IsGroupWiseDepreciation);
                            itemBuilder.AddAttribute(71, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AssetMaster.IsGroupWiseDepreciation = value));
                            itemBuilder.AddAttribute(72, "CheckedExpression", (Expression<Func<bool>>)(() => AssetMaster.IsGroupWiseDepreciation));
                            itemBuilder.CloseComponent();
                            itemBuilder.AddMarkupContent(73, "\n                                        ");
                            itemBuilder.OpenComponent<SfRadioButton<bool>>(74);
                            itemBuilder.AddAttribute(75, "Label", Translate("Item Wise"));
                            itemBuilder.AddAttribute(76, "Value", "false");
                            itemBuilder.AddAttribute(77, "Name", "DepreciationLevel");
                            itemBuilder.AddAttribute(78, "Checked", AssetMaster.IsGroupWiseDepreciation);
                            itemBuilder.AddAttribute(79, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => AssetMaster.IsGroupWiseDepreciation = value));
                            itemBuilder.AddAttribute(80, "CheckedExpression", (Expression<Func<bool>>)(() => AssetMaster.IsGroupWiseDepreciation));
                            itemBuilder.CloseComponent();
                            itemBuilder.CloseElement();
                        }));
                        fieldSetBuilder.CloseComponent();
                        // Number of Years renders only for Item Wise, which matches the years
                        // check in SaveAsset. Switching back to Category Wise hides the box on the
                        // next render.
                        if (!AssetMaster.IsGroupWiseDepreciation)
                        {
                            fieldSetBuilder.OpenComponent<GridItem>(81);
                            fieldSetBuilder.AddAttribute(82, "NameTemplate", (RenderFragment)(nameBuilder =>
                            {
                                nameBuilder.AddContent(83, Translate("Number of Years"));
                            }));
                            fieldSetBuilder.AddAttribute(84, "ChildContent", (RenderFragment)(itemBuilder =>
                            {
                                // A nullable byte keeps blank input as null. SaveAsset rejects
                                // both null and 0 for item-wise depreciation.
                                itemBuilder.OpenComponent<SfNumericTextBox<byte?>>(85);
                                itemBuilder.AddAttribute(86, "Value", AssetMaster.DepreciationYears);
                                itemBuilder.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => AssetMaster.DepreciationYears = value));
                                itemBuilder.AddAttribute(88, "ValueExpression", (Expression<Func<byte?>>)(() => AssetMaster.DepreciationYears));
                                itemBuilder.CloseComponent();
                            }));
                            fieldSetBuilder.CloseComponent();
                        }
                        fieldSetBuilder.CloseElement();
                    }));
                    contentBuilder.CloseComponent();
                }
            }));
            dialogBuilder.AddAttribute(89, "FooterTemplate", (RenderFragment)(footerBuilder =>
            {
                footerBuilder.OpenElement(90, "div");
                footerBuilder.AddAttribute(91, "class", "d-flex justify-content-end");
                footerBuilder.OpenComponent<MdButton>(92);
                // Wires the button to SaveAsset through an EventCallback, so the component
                // re-renders after the save completes.
                footerBuilder.AddAttribute(93, "OnClick", EventCallback.Factory.Create(this, SaveAsset));
                footerBuilder.AddAttribute(94, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(95, "Save");
                }));
                footerBuilder.CloseComponent();
                footerBuilder.CloseElement();
            }));
            dialogBuilder.CloseComponent();
        }));
        // Replaces EditDialog with the rendered SfDialog instance. OpenDialog and SaveAsset call
        // ShowAsync and HideAsync on this instance.
        __builder.AddComponentReferenceCapture(96, value => EditDialog = (SfDialog)value);
        __builder.CloseComponent();
    }
}
