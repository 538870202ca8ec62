/*
 * Blazor page for listing, searching, adding, editing and deleting FAQ entries in a Syncfusion
 * grid, with UI text taken from a language dictionary loaded at start. Double-clicking a row
 * copies it into FaqData and FaqsDictionary and opens the dialog in edit mode, while
 * ShowAddnewDialogeBox opens it with fresh objects whose Id is 0. CheckSave uses that Id to pick
 * the add or edit service call, and SaveOrUpdate attaches the foreign entry, calls the service and
 * replaces the edited row in the local list with the server's result. Deletion is two-step:
 * DeleteDictionary records the target and ConfirmDeleteDictionary carries it out.
 */
using Blazored.Toast.Services;
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.ECommerce;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.Services.ECommerce;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeLin.Blazor.Shared.ECommerce.Component;

namespace EldeLin.Blazor.Shared.ECommerce
{
	[Authorize]
	[Layout(typeof(ECommerceLayout))]
	[Route("/ECom/FAQs")]
	public partial class ECommerceFAQs
	{
		[Inject]
		public EComFAQsService eComFAQsService { get; set; }

		[Inject]
		public IDictionaryService dictionaryService { get; set; }
		[Inject]
		public IToastService toastService { get; set; }

		[Inject]
		public LanguageHelper _languageHelper { get; set; }

		[Inject]
		public IToastService ToastService { get; set; }

		public Dictionary<string, string> langDictionary { get; set; }
		public bool EditMode { get; set; }
		public bool ShowSaveConfirmation { get; set; }
		public bool ShowDeleteConfirmation { get; set; }
		public bool ShowDiscardModel { get; set; }
		public bool AddnewDialogeBox { get; set; }
		protected override async Task OnInitializedAsync()
		{
			// Copied into a List so that save and delete can update the grid's rows in place
			// without reloading from the service.
			FaqDictionary = (await eComFAQsService.GetFaqDictionaries()).ToList();
			// Later lookups use GetValueOrDefault, so a missing key gives null text instead of
			// throwing.
			langDictionary = await dictionaryService.GetDictionary(1364);
		}

		public async void OnInput(InputEventArgs args)
		{
			await this.SfGrid.SearchAsync(args.Value);
		}

		public async Task DeleteDictionary(EComFaqDictionaryView Dictionary)
		{
			// Nothing is deleted here; the stored target waits for ConfirmDeleteDictionary after
			// the user confirms.
			DictionaryToDelete = Dictionary;
			ShowDeleteConfirmation = true;

		}

		public async Task ConfirmDeleteDictionary()
		{
			// The service delete runs first, then the row is removed from the local list by
			// reference; any exception from the grid refresh is caught and ignored.
			await eComFAQsService.DeleteFaqDictionaries(DictionaryToDelete);
			FaqDictionary.Remove(DictionaryToDelete);
			try
			{
				await SfGrid.Refresh();
			}
			catch (Exception)
			{
			}
		}

		public async Task CheckSave()
		{
			ShowSaveConfirmation = false;

			// Id 0 is set only by ShowAddnewDialogeBox, while ShowDetails carries the row's real
			// Id, so edited rows take the EditFaqDictionaries path.
			if (FaqsDictionary.Id == 0)
			{
				FaqData.CompanyId = 0;
				await SaveOrUpdate(() => eComFAQsService.AddFaqDictionaries(FaqData));
			}
			else
			{
				await SaveOrUpdate(() => eComFAQsService.EditFaqDictionaries(FaqData));
			}
			ToastService.ShowSuccess(langDictionary.GetValueOrDefault("Changes have been saved successfully"));

		}

		/// <summary>
		/// Reads the shared dialog state: FaqData holds the main question and answer,
		/// FaqsDictionary the foreign entry sent inside FaqData.ForeignFAQs.
		/// </summary>
		private async Task SaveOrUpdate(Func<Task<EComFaqDictionaryView>> saveOrUpdateAction)
		{
			FaqsDictionary.Question = FaqData.Question;
			FaqsDictionary.Answer = FaqData.Answer;
			// FaqData is rebuilt with an empty ForeignFAQs list each time the dialog opens, so one
			// save sends one foreign entry.
			FaqData.ForeignFAQs.Add(FaqsDictionary);

			var result = await saveOrUpdateAction();

			AddnewDialogeBox = false;
			// Remove matches by reference and does nothing if TempFaqDictionary is not in the
			// list; the returned record is then appended.
			FaqDictionary.Remove(TempFaqDictionary);
			FaqDictionary.Add(result);

			try
			{
				await SfGrid.Refresh();
			}
			catch (Exception)
			{
			}
		}

		public void ShowAddnewDialogeBox()
		{
			AddnewDialogeBox = true;
			// Both objects start at Id 0, which is what CheckSave checks to choose the add path.
			FaqData = new EComFAQViewV2
			{
				Id = 0,
				ForeignFAQs = new List<EComFaqDictionaryView>()
			};
			FaqsDictionary = new EComFaqDictionaryView
			{
				Id = 0,
				EComFAQId = 0
			};
		}

		private void UpdateForeignAnswer(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
		{
			// Rich text editor changes write straight into the shared objects that SaveOrUpdate
			// later reads.
			FaqsDictionary.ForeignAnswer = args.Value;
		}
		private void UpdateAnswer(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs args)
		{
			FaqData.Answer = args.Value;
		}

		public void HandleClose()
		{
			// Only shows the discard prompt; ConfirmHandleClose is what actually closes the
			// dialog.
			ShowDiscardModel = true;
		}

		public void ConfirmHandleClose()
		{
			EditMode = false;
			AddnewDialogeBox = false;
			return;
		}

		public void ShowDetails(RecordDoubleClickEventArgs<EComFaqDictionaryView> args)
		{
			// New objects are built so dialog edits do not change the grid row before saving;
			// TempFaqDictionary keeps the original row so SaveOrUpdate can replace it.
			FaqData = new EComFAQViewV2
			{
				Id = args.RowData.EComFAQId,
				Question = args.RowData.Question,
				Answer = args.RowData.Answer,
				ForeignFAQs = new List<EComFaqDictionaryView>()
			};
			FaqsDictionary = new EComFaqDictionaryView
			{
				Id = args.RowData.Id,
				EComFAQId = args.RowData.EComFAQId,
				Lang = args.RowData.Lang,
				Question = args.RowData.Question,
				Answer = args.RowData.Answer,
				ForeignQuestion = args.RowData.ForeignQuestion,
				ForeignAnswer = args.RowData.ForeignAnswer
			};
			TempFaqDictionary = args.RowData;
			EditMode = true;
			AddnewDialogeBox = true;

		}

		private int saveInterval { get; set; } = 5000;

		public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>() {
			new ToolbarItemModel() { Command = ToolbarCommand.Bold },
			new ToolbarItemModel() { Command = ToolbarCommand.Italic },
			new ToolbarItemModel() { Command = ToolbarCommand.Underline },
			new ToolbarItemModel() { Command = ToolbarCommand.FontColor },
			new ToolbarItemModel() { Command = ToolbarCommand.BackgroundColor },
			new ToolbarItemModel() { Command = ToolbarCommand.Undo },
			new ToolbarItemModel() { Command = ToolbarCommand.Redo },
			new ToolbarItemModel() { Command = ToolbarCommand.FontName },
			new ToolbarItemModel() { Command = ToolbarCommand.FontSize },
			new ToolbarItemModel() { Command = ToolbarCommand.FormatPainter },
		  };
		/// <summary>
		/// Local copy of the entries, kept in step with the service by the add, edit and delete
		/// handlers.
		/// </summary>
		public List<EComFaqDictionaryView> FaqDictionary { get; set; } = new List<EComFaqDictionaryView>();
		public EComFaqDictionaryView TempFaqDictionary { get; set; } = new EComFaqDictionaryView();

		public SfRichTextEditor RteObj;
		public SfRichTextEditor RteObjAR;
		public SfGrid<EComFaqDictionaryView> SfGrid { get; set; } = new SfGrid<EComFaqDictionaryView>();
		public EComFAQViewV2 FaqData { get; set; } = new EComFAQViewV2();
		public EComFaqDictionaryView FaqsDictionary { get; set; } = new EComFaqDictionaryView();


		public EComFaqDictionaryView DictionaryToDelete { get; set; } = new EComFaqDictionaryView();
		public string[] SearchCols = new string[]
	   {
			"Answer",
			"Question",
			"ForeignQuestion",
			"ForeignAnswer",
			"ModuleCode"
		};

	}


}
