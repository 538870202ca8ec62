/*
 * Blazor page that lists a company's info entries in a searchable grid and adds, edits or deletes
 * them, with each entry tied to an info type. On init it loads the types, the entries and a label
 * dictionary from services. Add and edit share one dialog bound to CompanyInfoData: opening for
 * add sets Id 0 and offers only unused types, while a row double-click copies that row in.
 * CheckSave checks the form and sends it through SaveOrUpdate, which syncs the local list by Id
 * and refreshes the grid. Deleting is two steps: DeleteCompanyInfo remembers the row and
 * ConfirmDeleteDictionary removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.Components;
using EldeLin.Blazor.Shared.Components.Layouts;
using EldeLin.Blazor.Shared.ECommerce.Component;
using EldeLin.Blazor.Shared.Services.ECommerce;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using EldeLin.Blazor.Shared.Components.Utilities;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using EldeLin.Blazor.Shared.Services.Contracts;
using Syncfusion.Blazor.Data;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;

namespace EldeLin.Blazor.Shared.ECommerce;

[Authorize]
[Layout(typeof(ECommerceLayout))]
[Route("/ECom/CompanyInfo")]
public partial class ECommerceCompanyInfo : ComponentBase
{
    [Inject] public EComCompanyInfoService eComCompanyInfoService { get; set; }
    [Inject] public IDictionaryService dictionaryService { get; set; }
    [Inject] public IToastService toastService { get; set; }
    [Inject] public helper.LanguageHelper _languageHelper { get; set; }
    [Inject] public IToastService ToastService { get; set; }
    public Dictionary<string, string> langDictionary { get; set; }

    private int saveInterval { get; set; } = 5000;
    public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>()
    {
        new ToolbarItemModel() { Command = ToolbarCommand.Bold },
        new ToolbarItemModel() { Command = ToolbarCommand.Italic },
        new ToolbarItemModel() { Command = ToolbarCommand.Underline },
        new ToolbarItemModel() { Command = ToolbarCommand.FontColor },
        new ToolbarItemModel() { Command = ToolbarCommand.BackgroundColor },
        new ToolbarItemModel() { Command = ToolbarCommand.Alignments },
        new ToolbarItemModel() { Command = ToolbarCommand.InsertLink },
        new ToolbarItemModel() { Command = ToolbarCommand.Image },
        new ToolbarItemModel() { Command = ToolbarCommand.CreateLink },
        new ToolbarItemModel() { Command = ToolbarCommand.Undo },
    };
    public List<EcomCompanyInfoTypeView> EcomCompanyInfoTypes { get; set; } = new();
    /// <summary>
    /// Full type list loaded once; EcomCompanyInfoTypes is a filtered copy rebuilt from it whenever
    /// the add dialog opens.
    /// </summary>
    public List<EcomCompanyInfoTypeView> OrginalEcomCompanyInfoTypes { get; set; } = new();
    public List<EcomCompanyInfoView> EcomCompanyInfo { get; set; } = new();
    public EcomCompanyInfoView TempEcomCompanyInfo { get; set; } = new();
    public SfGrid<EcomCompanyInfoView> SfGrid { get; set; } = new();
    /// <summary>
    /// Form model for the add/edit dialog; it is always a fresh object, so a grid row is not
    /// changed before it is saved.
    /// </summary>
    public EcomCompanyInfoView CompanyInfoData { get; set; } = new();
    /// <summary>
    /// Holds the chosen row between the delete prompt and its confirmation.
    /// </summary>
    public EcomCompanyInfoView EComCompanyToDelete { get; set; } = new();
    public SfRichTextEditor RteObj;
    public bool EditMode { get; set; }
    public bool IsRender { get; set; }
    public bool ShowSaveConfirmation { get; set; }
    public bool ShowDeleteConfirmation { get; set; }
    public bool ShowDiscardModel { get; set; }
    public bool AddnewDialogeBox { get; set; }
    /// <summary>
    /// Grid columns that the search box text is matched against.
    /// </summary>
    public string[] SearchCols = new string[2]
    {
        "InfoName",
        "Description",
    };

    protected override async Task OnInitializedAsync()
    {
        OrginalEcomCompanyInfoTypes = (await eComCompanyInfoService.GetAllEcomCompanyInfoTypes()).ToList();
        // ToList gives a separate list, so later filtering leaves the original intact.
        EcomCompanyInfoTypes = OrginalEcomCompanyInfoTypes.ToList();
        EcomCompanyInfo = (await eComCompanyInfoService.GetAllEcomCompanyInfo()).ToList();
        // The success toast in CheckSave looks up its text in this dictionary by its English
        // wording.
        langDictionary = await dictionaryService.GetDictionary(1366);
        // Set only after all four loads have finished.
        IsRender = true;
    }

    public async void OnInput(Syncfusion.Blazor.Inputs.InputEventArgs args)
    {
        await SfGrid.SearchAsync(args.Value);
    }

    public void DeleteCompanyInfo(EcomCompanyInfoView Information)
    {
        EComCompanyToDelete = Information;
        ShowDeleteConfirmation = true;
    }

    public async Task ConfirmDeleteDictionary()
    {
        ShowDeleteConfirmation = false;
        await eComCompanyInfoService.DeleteEcomCompanyInfo(EComCompanyToDelete);
        // Removing locally lets the grid show the deletion without reloading every entry.
        EcomCompanyInfo.Remove(EComCompanyToDelete);
        // Refresh errors are ignored, so a failure there does not undo the completed delete.
        try { await SfGrid.Refresh(); } catch (Exception) { }
    }

    public void AssignSelectedType(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EcomCompanyInfoTypeView> args)
    {
        // The dropdown value is a type Id; copying the type name into InfoName gives the entry its
        // title for the grid.
        var TextObj = EcomCompanyInfoTypes.Where(v => v.Id == args.Value).FirstOrDefault();
        CompanyInfoData.InfoName = TextObj.Name;
        CompanyInfoData.InfoTypeId = TextObj.Id;
    }

    public async Task CheckSave()
    {
        ShowSaveConfirmation = false;
        // Both fields are required; if either is empty the method returns without saving or
        // showing a toast.
        if (string.IsNullOrEmpty(CompanyInfoData.Description) || string.IsNullOrEmpty(CompanyInfoData.InfoName))
        { return; }
        // Id 0 marks a new record, as set by ShowAddnewDialogeBox; any other Id came from a grid
        // row.
        if (CompanyInfoData.Id == 0)
        {
            await SaveOrUpdate(() =>
            {
                return eComCompanyInfoService.AddEcomCompanyInfo(CompanyInfoData);
            });
        }
        else
        {
            await SaveOrUpdate(() =>
            {
                return eComCompanyInfoService.EditEcomCompanyInfo(CompanyInfoData);
            });
        }
        ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes have been saved successfully")!);
    }

    private async Task SaveOrUpdate(Func<Task<EcomCompanyInfoView>> saveOrUpdateAction)
    {
        // The service returns the stored record, and its Id decides which local entry it replaces.
        var Response = await saveOrUpdateAction.Invoke();
        EditMode = false;
        AddnewDialogeBox = false;
        // For example, saving an edit of Id 7 removes the old Id 7 entry and then adds the
        // response, while a new record's Id is not in the list yet, so it is only appended.
        if (EcomCompanyInfo.Any(v => v.Id == Response.Id))
            EcomCompanyInfo.Remove(EcomCompanyInfo.FirstOrDefault(v => v.Id == Response.Id)!);
        // The form's InfoName is copied onto the response before it goes into the list.
        Response.InfoName = CompanyInfoData.InfoName;
        EcomCompanyInfo.Add(Response);
        try { await SfGrid.Refresh(); } catch (Exception) { }
    }

    public void ShowAddnewDialogeBox()
    {
        EcomCompanyInfoTypes = OrginalEcomCompanyInfoTypes.ToList();
        // Keeps only types with no entry yet, so the add dialog never offers a used type: with
        // types 1, 2, 3 and one entry of type 2, the dropdown shows 1 and 3.
        EcomCompanyInfoTypes = EcomCompanyInfoTypes.Where(type => !EcomCompanyInfo.Any(info => info.InfoTypeId == type.Id)).ToList();
        CompanyInfoData = new EcomCompanyInfoView() { Id = 0, CompanyId = 0 };
        AddnewDialogeBox = true;
    }

    private void UpdateAnswer(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
    {
        CompanyInfoData.Description = args.Value;
    }

    public void HandleClose()
    {
        // Closing only raises the discard prompt; ConfirmHandleClose is what hides the dialog.
        ShowDiscardModel = true;
    }

    public void ConfirmHandleClose()
    {
        // CompanyInfoData is left as is; the next add or double-click replaces it.
        EditMode = false;
        AddnewDialogeBox = false;
    }

    public void ShowDetails(RecordDoubleClickEventArgs<EcomCompanyInfoView> args)
    {
        // Copying the fields keeps dialog edits off the grid row until SaveOrUpdate swaps in the
        // saved record.
        CompanyInfoData = new EcomCompanyInfoView()
        {
            Id = args.RowData.Id,
            CompanyId = args.RowData.CompanyId,
            InfoTypeId = args.RowData.InfoTypeId,
            InfoName = args.RowData.InfoName,
            Description = args.RowData.Description,
        };
        EditMode = true;
        AddnewDialogeBox = true;
    }

}
