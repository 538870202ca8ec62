/*
 * Calls the machine endpoints. It has lookups by id or by name, a paged and searchable list, the
 * device list, the allowed-machines view, and add, update and delete. Each method is one awaited
 * HttpClientHelper call, and the service holds only the injected helper, so methods can run in any
 * order.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Machines;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class MachineService
{
    private readonly HttpClientHelper httpClientHelper;

    public MachineService(HttpClientHelper httpClientHelper)
    {
        this.httpClientHelper = httpClientHelper;
    }

    public async Task<MachineView> GetMachine(int Id)
    {
        return await httpClientHelper.Get<MachineView>($"api/Machines/{Id}", true); ;
    }

    public async Task<List<MachineDeviceView>> GetMachineDevices()
    {
        return await httpClientHelper.Get<List<MachineDeviceView>>("api/Machines/GetMachineDevices", true); ;
    }

    public async Task<MachineView> GetMachineByName(string Name)
    {
        return await httpClientHelper.Get<MachineView>("api/Machines/GetMachineByName/" + Name, true); ;
    }

    /// <summary>
    /// The search string is escaped, so "&amp;" or "#" in it stays part of the search.
    /// </summary>
    public async Task<PagedList<MachineView>> GetMachines(PaginationParams paginationParams)
    {
        // A null SearchString is sent as an empty value. PageNumber and PageSize go out unchanged,
        // so page 2 of size 20 ends the URL with "&PageNumber=2&PageSize=20".
        return await httpClientHelper.Get<PagedList<MachineView>>($"api/Machines?SearchString={Uri.EscapeDataString(paginationParams.SearchString ?? string.Empty)}&PageNumber={paginationParams.PageNumber}&PageSize={paginationParams.PageSize}", true);
    }
    public async Task<MachineView> AddMachine()
    {
        // This overload posts to api/Machines with no body; the overload below sends NewMachine as
        // the body.
        return await httpClientHelper.Add<MachineView>("api/Machines", true);
    }
    public async Task<MachineView> AddMachine(MachineView NewMachine)
    {
        return await httpClientHelper.Add<MachineView, MachineView>("api/Machines", NewMachine, true);
    }
    public async Task<MachineView> DeleteMachine (int Id)
    {
        // Deletes by the id in the path and returns the MachineView the helper reads from the
        // response.
        return await httpClientHelper.Delete<MachineView>($"api/Machines/{Id}", true);
    }
    public async Task<MachineView> UpdateMachine(MachineView machine)
    {
        return await httpClientHelper.Update<MachineView, MachineView>("api/Machines", machine, true);
    }

    public async Task<AllowedMachinesView> GetAllowedMachines()
    {
        return await httpClientHelper.Get<AllowedMachinesView>("api/Machines/AllowedMachines", true);
    }
}
