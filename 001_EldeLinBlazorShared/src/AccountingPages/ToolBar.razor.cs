using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.AccountingPages
{
	[Route("/toolbar")]
	public partial class ToolBar : ComponentBase
	{
	}
}
