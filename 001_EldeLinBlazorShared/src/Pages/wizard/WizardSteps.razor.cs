using EldeLin.Blazor.Shared.helper;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.wizard
{
    public partial class WizardSteps : ComponentBase
    {

    }
}
