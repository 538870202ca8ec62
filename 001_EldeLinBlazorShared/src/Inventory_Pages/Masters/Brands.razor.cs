/*
 * Brand master page logic: on load it fetches the brands and translation dictionary 39, then
 * drives a grid whose edit and delete requests are intercepted and sent to dialogs instead. Edits
 * go through EditDialog and SaveBrand, which rejects duplicate names and then adds or updates the
 * brand on the server. A delete is blocked when products use the brand; otherwise DeleteDialog
 * asks for confirmation and OkClick performs it. EditingBrand, DeletedBrand and DeletedBrandId
 * carry the selected record from the grid handlers to the dialog actions, so the handlers must run
 * before the dialog buttons are pressed. Image upload fills EditingBrand.NewImage as Base64, and
 * DisableSave is raised while the file is being read.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.Services.InventoryServices.ProductSetups;
using EldeLin.Blazor.Shared.Shared;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto.Masters;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System.Text.RegularExpressions;

namespace EldeLin.Blazor.Shared.Inventory_Pages.Masters
{
    public class BrandsBase : ComponentBase
    {
        [CascadingParameter]
        public string ApiAddress { get; set; }
        [Inject]
        public IMastersService BrandService { get; set; }
        [Inject]
        public IDictionaryService Dictionary { get; set; }
        [Inject]
        public IToastService ToastService { get; set; }
        [Inject]
        public LanguageHelper languageHelper { get; set; }
        [Parameter]
        public string ModuleCode { get; set; } = string.Empty;
        [CascadingParameter]
        public Error Error { get; set; } = new Error();
        public List<BrandDto> BrandsListDto { get; set; }

        /// <summary>
        /// Returns null for any key missing from BDictionary, including before OnInitializedAsync
        /// has loaded it, because the property starts as an empty dictionary.
        /// </summary>
        public string TranslateTxt(string Txt)
        {
            return BDictionary.GetValueOrDefault(Txt);
        }

        public int DeletedBrandId { get; set; }
        
        public BrandDto DeletedBrand { get; set; } = new BrandDto();

        public bool RenderPage { get; set; }
        public Dictionary<string, string> BDictionary { get; set; } = new();

        /// <summary>
        /// RenderPage becomes true only when both the brand list and dictionary 39 load; any
        /// exception is written to the console and leaves it false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                BrandsListDto = (await BrandService.GetBrands()).ToList();
                BDictionary = await Dictionary.GetDictionary(39);

                RenderPage = true;

            }
            catch (Exception E)
            {
                Console.WriteLine(E.Message);
            }
        }

        public SfGrid<BrandDto> BrandsGrid { get; set; } = new();

        public async void OnSearch(string args)
        {
            await BrandsGrid.SearchAsync(args);
        }

        public async Task OnClicked(ClickEventArgs Args)
        {
            if (Args.Item.Id == "add")
            {
                await BrandsGrid.AddRecordAsync();
            }
        }

        public async Task ActionBeginHandler(ActionEventArgs<BrandDto> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.BeginEdit)
            {
                // Cancelling BeginEdit stops the grid's own editor, so the row opens in EditDialog
                // instead, and the dialog edits the grid's row object itself.
                Args.Cancel = true;
                OpenEditDialog(Args.Data);
            }
            else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
            {
                // The grid's own delete is cancelled, so the row leaves the grid only after the
                // server delete in OkClick and a reload.
                Args.Cancel = true;

                // The server is asked first whether any product references this brand; if one
                // does, only a warning is shown and no dialog opens.
                if (await BrandService.CheckBrandProducts(Args.Data.Id))
                {
                    ToastService.ShowWarning(TranslateTxt("Cannot Delete This Brand Because There are products under it"));
                }
                else
                {
                    // OkClick and the dialog read these values, so they must be set before
                    // ShowAsync.
                    Name = Args.Data.BrandName;
                    DeletedBrand = Args.Data;
                    DeletedBrandId = Args.Data.Id;
                    await DeleteDialog.ShowAsync();
                }
            }

        }

        public SfDialog DeleteDialog { get; set; } = new SfDialog();

        public SfDialog EditDialog { get; set; } = new SfDialog();

        public string Name { get; set; } = string.Empty;

        public string EditDialogHeader { get; set; } = string.Empty;

        public BrandDto EditingBrand = new BrandDto();

        /// <summary>
        /// A null argument, which is the default, prepares a fresh BrandDto under a "New Brand"
        /// header; any other argument is edited in place, with a header such as "Editing Acme".
        /// </summary>
        public async void OpenEditDialog(BrandDto BrandToEdit = null)
        {
            if (BrandToEdit == null)
            {
                EditDialogHeader = TranslateTxt("New Brand");
                EditingBrand = new BrandDto();
            }
            else
            {
                EditDialogHeader = TranslateTxt("Editing") + " " + BrandToEdit.BrandName;
                EditingBrand = BrandToEdit;
            }

            await EditDialog.ShowAsync();
        }
        public async Task SaveBrand()
        {
            try
            {
                // The name is cleaned before both the duplicate check and the save, so the cleaned
                // form is what gets stored.
                EditingBrand.BrandName = EditingBrand.BrandName.RemoveSpecialCharacters();

                // An existing name counts as a match when its lowercased, trimmed form equals the
                // edited name lowercased, trimmed and stripped of every character in the bracketed
                // range; the Id test lets a brand keep its own name. Example: existing "Acme" with
                // Id 3 and a new "  ACME " with Id 0 both reduce to "acme", so the warning shows,
                // while editing brand 3 to "ACME" passes.
                if (BrandsListDto.Any(b => b.BrandName.ToLower().Trim() ==
                                           Regex.Replace(
                                               EditingBrand.BrandName.ToLower().Trim(),
                                               "[ً-ْ]", "") &&
                                           b.Id != EditingBrand.Id

                ))
                {
                    ToastService.ShowWarning(TranslateTxt("Brand Already Exists"));


                }
                else
                {
                    // Id 0 marks a brand not yet saved; any other Id is sent as an update for that
                    // Id.
                    if (EditingBrand.Id == 0)
                    {
                        await BrandService.AddBrand(EditingBrand);
                    }
                    else
                    {
                        await BrandService.UpdateBrand(EditingBrand.Id, EditingBrand);
                    }

                    // The list is reloaded from the server rather than patched, so the grid shows
                    // the values the server assigned.
                    BrandsListDto = (await BrandService.GetBrands()).ToList();
                    await BrandsGrid.Refresh();
                    await EditDialog.HideAsync();
                }
            }
            catch (Exception error)
            {
                // Failures from the check, the save or the reload go to the cascading Error
                // handler along with the current RTL flag; HideAsync is never reached, so the
                // dialog stays open.
                await Error.ProcessError(error, languageHelper.IsRTL);

            }
        }

        /// <summary>
        /// Deletes the brand whose Id ActionBeginHandler stored, then reloads the list, refreshes
        /// the grid and closes DeleteDialog; on failure the dialog stays open and the error goes to
        /// Error.
        /// </summary>
        public async void OkClick()
        {
            try
            {
                await BrandService.DeleteBrand(DeletedBrandId);
                BrandsListDto = (await BrandService.GetBrands()).ToList();
                BrandsListDto.Remove(DeletedBrand);
                await InvokeAsync(StateHasChanged);
                await BrandsGrid.Refresh();
                await DeleteDialog.HideAsync();
            }
            catch (Exception error)
            {
                await Error.ProcessError(error, languageHelper.IsRTL);
            }
        }

        public async void CancelClick()
        {
            await DeleteDialog.HideAsync();
        }


        /// <summary>
        /// When a grid-driven Save completes, the list is reloaded from the server and the grid is
        /// refreshed.
        /// </summary>
        public async Task OnActionCompleteHandler(ActionEventArgs<BrandDto> args)
        {
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
            {
                BrandsListDto = new List<BrandDto>();
                BrandsListDto = (await BrandService.GetBrands()).ToList();
                await BrandsGrid.Refresh();
            }
        }
        /// <summary>
        /// Raised by BeforeUploadHandler and cleared after a successful read or a failed upload, so
        /// saving can be held off until NewImage is filled.
        /// </summary>
        public bool DisableSave { get; set; } = false;

        public void BeforeUploadHandler(BeforeUploadEventArgs args) {
            DisableSave = true;
        }

        public void ImageUploadFailed(FailureEventArgs args)
        {
            DisableSave = false;
        }
        /// <summary>
        /// Only the first file in args.Files is read, because the break ends the loop after it. Its
        /// bytes are copied into memory and stored Base64-encoded in EditingBrand.NewImage; for
        /// example, 3 bytes become 4 characters.
        /// </summary>
        public async Task BrandImageUpload(UploadChangeEventArgs args)
        {
            try
            {
                foreach (UploadFiles file in args.Files)
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // Passing long.MaxValue as the size limit stops OpenReadStream from
                        // rejecting files larger than its default maximum.
                        using (var fileStream = file.File.OpenReadStream(long.MaxValue))
                        {
                            await fileStream.CopyToAsync(memoryStream);
                            byte[] convertedFile = memoryStream.ToArray();
                            EditingBrand.NewImage = Convert.ToBase64String(convertedFile);
                        }

                        break;
                    }
                }

                DisableSave = false;
            }
            catch (Exception)
            {

                throw;
            }
        }

        public SfUploader Uploader { get; set; } = new SfUploader();
    }
}
