/*
 * Supplies a Blazor page base with a two-entry document-type list, Generated and Manual, with Ids
 * 17 and 32, and a filter for the chosen status and document type. OnInitialized fills the list
 * with English or right-to-left names depending on LanguageHelper.IsRTL.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class DisbursementsBase : ComponentBase
    {
        [Inject]
        public LanguageHelper LanguageHelper { get; set; }

        /// <summary>
        /// Empty until OnInitialized fills it.
        /// </summary>
        public List<DocumentTypeViewModel> documentTypes { get; set; } = new List<DocumentTypeViewModel>();

        protected override void OnInitialized()
        {
            if (!LanguageHelper.IsRTL)
            {
                // The Ids are the same in both branches, so only the shown names depend on the
                // language.
                documentTypes = new List<DocumentTypeViewModel>
                {
                    new() { Id = 17, DocumentName = "Generated" },
                    new() { Id = 32, DocumentName = "Manual" },
                };
            }
            else
            {
                documentTypes = new List<DocumentTypeViewModel>
                {
                    new() { Id = 17, DocumentName = "منشأ" },
                    new() { Id = 32, DocumentName = "يدوي" },
                };
            }
        }
        public CustomFilter Filter { get; set; } = new CustomFilter();


        public class CustomFilter
        {
            public byte StatusId { get; set; }
            public byte DocumentTypeId { get; set; }
        }
    }
}
