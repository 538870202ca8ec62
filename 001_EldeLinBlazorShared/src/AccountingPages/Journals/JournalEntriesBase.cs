/*
 * Holds the state a journal entries page binds to: an injected document type service, two document
 * type collections that start empty, and a filter object of status, document type and voucher
 * date.
 */
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals;


public class JournalEntriesBase : ComponentBase
{
    [Inject]
    public DocumentTypeService DocTypeService { get; set; }

    protected override async Task OnInitializedAsync()
    {

    }

    public Dictionary<byte, string> DocTypesDic { get; set; } = new();
    public List<DocType> DocTypes { get; set; } = new();

    public CustomFilters Filters { get; set; } = new();
    public class CustomFilters
    {
        public byte StatusId { get; set; } 
        public byte DocumentTypeId { get; set; } 
        /// <summary>
        /// Each new CustomFilters takes the local time at the moment it is created.
        /// </summary>
        public DateTime VoucherDate { get; set; } = DateTime.Now; 
    }

    public class DocType
    {
        public byte Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
