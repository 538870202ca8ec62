/*
 * Works out which document type a journal entry page shows each time its parameters are set. An
 * existing voucher takes its type from the voucher service's header lookup, while a new entry with
 * Id 0 reuses the last type seen or falls back to 7. Setting the shouldRender flag to false
 * suppresses rendering.
 */
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Blazor.Shared.Services.AccountingServices;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages.Journals;

public class JournalEntryBase : ComponentBase
{
    [Parameter]
    public int Id { get; set; }
    public string ScreenCode => "JVR";

    [Inject]
    public JournalVoucherService JournalVoucherService { get; set; }

    public byte DocType { get; set; }
    public byte? PrevDocType { get; set; }
    public bool shouldRender { get; set; } = true;
    public bool IsLoading { get; set; }
    protected override bool ShouldRender()
    {
        return shouldRender;
    }
    protected override async Task OnParametersSetAsync()
    {
        IsLoading = true;
        // On one component instance, opening Id 0 first gives 7; after a voucher of type 3 is
        // shown, returning to Id 0 gives 3.
        if (Id == 0) DocType = PrevDocType ?? 7; else DocType = (await JournalVoucherService.GetVoucherHeader(Id)).DocumentTypeId;
        PrevDocType = DocType;
        IsLoading = false;
    }

    public async Task<ListCount> GetListCount()
    {
        return await JournalVoucherService.GetVoucherCount();
    }

}
