/*
 * Supplies a Blazor page base with a two-entry document-type list, Generated and Manual, and a
 * filter holding the chosen status and document-type IDs. OnInitialized swaps the list's display
 * names for right-to-left ones when LanguageHelper reports RTL.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.ViewModels.InventoryQuavoto;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace EldeLin.Blazor.Shared.AccountingPages
{
    public class DisburesmentSalesBase : ComponentBase
    {
        [Inject]
        public LanguageHelper LanguageHelper { get; set; }
        /// <summary>
        /// This starting list matches the English one and is replaced in OnInitialized in both
        /// language branches, so it only matters before initialization runs.
        /// </summary>
        public List<DocumentTypeViewModel> documentTypes { get; set; } = new List<DocumentTypeViewModel>()
        {
            new DocumentTypeViewModel(){Id= 18 ,DocumentName="Generated"},
            new DocumentTypeViewModel(){Id= 33 ,DocumentName="Manual"},
        };

        protected override void OnInitialized()
        {
            if (!LanguageHelper.IsRTL)
            {
                // Both branches keep Ids 18 and 33, so a selected document type means the same
                // whatever the language; only DocumentName changes.
                documentTypes = new List<DocumentTypeViewModel>
                {
                    new() { Id=18,DocumentName = "Generated" },
                    new() { Id=33,DocumentName = "Manual" }
                };
            }
            else
            {
                documentTypes = new List<DocumentTypeViewModel>
                {
                    new() { Id=18,DocumentName = "منشأ" },
                    new() { Id=33,DocumentName = "يدوي" }
                };
            }
        }

        public CustomFilter Filter { get; set; } = new CustomFilter();


        public class CustomFilter
        {
            /// <summary>
            /// Both IDs are bytes, so they hold values 0 to 255 only.
            /// </summary>
            public byte StatusId { get; set; }
            public byte DocumentTypeId { get; set; }
        }
    }
}
