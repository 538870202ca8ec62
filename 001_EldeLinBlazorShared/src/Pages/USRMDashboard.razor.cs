/*
 * Loads the dashboard's user counts and the language dictionary with id 1. If either call throws,
 * the exception is caught, and each property keeps whatever was assigned before the failure.
 */
using EldeLin.Blazor.Shared.Services;
using Microsoft.AspNetCore.Components;
using EldeLin.Blazor.Shared.ViewModels;
using EldeLin.Blazor.Shared.Services.Contracts;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using EldeLin.Blazor.Shared.ResponseDto;

namespace EldeLin.Blazor.Shared.Pages
{
    public class USRMDashboardBase : LayoutComponentBase
    {
        [Inject]
        public UserService userService { get; set; }
        [CascadingParameter] public Dictionary<string, string> Screens { get; set; }
        public Dictionary<string,string> langDict { get; set; }
        [Inject]
        public IDictionaryService DictionaryService { get; set; }
        public UsersCount UsersCount { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
               // Starting the task here without awaiting it lets the count request run while the
               // dictionary loads. It is awaited only after the dictionary arrives.
               var userdata= userService.GetUsersCount();
                langDict = await DictionaryService.GetDictionary(1);
                UsersCount =await userdata;

            }
            catch (Exception)
            {
            }
        }
    }
}
