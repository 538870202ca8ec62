/*
 * Dialog code-behind that loads the dictionary entry for the menu in MenuId, lets the user edit
 * it, and saves it as either a new entry or an update. OpenDialog must run first: it sets
 * DictionaryId to the loaded entry's Id, or to 0 when none exists, and AddProRef uses that value
 * to choose between adding and updating.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Components
{
	[Authorize]
	[Route("/AddNewModuleMenuDic")]
	public partial class AddNewModuleMenuDictionary
	{
		public bool IsVisible { get; set; }
		public ModuleMenuDictionaryViewModel ModuleMenuDictionary { get; set; } 
			= new ModuleMenuDictionaryViewModel();
		private bool ShowAddButtom { get; set; }
		[Inject] public IDictionaryService DictionaryService { get; set; }  
		public int DictionaryId { get; set; }


		public int MenuId { get; set; }

		public async Task OpenDialog()
		{

			var result = await DictionaryService.GetSingleModuleMenuDictionary(MenuId);

			if (result !=null)
			{
				DictionaryId =result.Id;
				ModuleMenuDictionary=result;
				ShowAddButtom = true;
			}
			else
			{
				DictionaryId = 0;
				ModuleMenuDictionary = new ModuleMenuDictionaryViewModel();
			}
			IsVisible = true;
            StateHasChanged();
		}

		public void VisibleChanged(bool args)
		{
			IsVisible = args;
		}

		public void Discard()
		{
			IsVisible = false;
		}

		public void CheckNull()
		{
			// The add button turns on only when both Lang and KeyName are non-null; nothing here
			// turns it off again.
			if(ModuleMenuDictionary.Lang!=null && ModuleMenuDictionary.KeyName != null)
			{
				ShowAddButtom = true;
			}
		}


		
		public async Task AddProRef()
		{
			// A DictionaryId of 0 means OpenDialog found no entry, so the menu id is copied onto
			// the record before it is added.
			if(DictionaryId==0)
			{
				ModuleMenuDictionary.ModuleMenuId=MenuId;
			    await DictionaryService.AddNewModuleMenuDictionary(ModuleMenuDictionary);
				IsVisible = false;	
			}
			else{

				await DictionaryService.UpdateModuleMenuDictionary(ModuleMenuDictionary);
				IsVisible=false;
			}
            
		}
	}
}
