/*
 * Carries the wizard's shared data, language strings and flags, and marks step indicators complete
 * by comparing each step number with CurrStep.
 */
using EldeLin.Blazor.Shared.ViewModels.RequestDtos;
using Microsoft.AspNetCore.Components;

namespace EldeLin.Blazor.Shared.Pages.wizard;

public partial class WizardSteps : ComponentBase
{

	[Inject] public NavigationManager navigationManager { get; set; } = null!;

	[Parameter] public WizardData wizardData { get; set; }
		= new();
	[Parameter] public Dictionary<string, string> LangDict { get; set; }
	= new();
	[Parameter] public bool TaxApplicable { get; set; }
	[Parameter] public bool IsUserRequired { get; set; }
	[Parameter] public int CurrStep { get; set; }
	/// <summary>
	/// Steps numbered below CurrStep count as complete. With CurrStep 3, steps 1 and 2 return true
	/// and step 3 returns false.
	/// </summary>
	public bool StepIsComplete(int Step)
	{
		if (CurrStep > Step)
			Console.WriteLine($"Step {Step} is complete");
		return CurrStep > Step;
	}
}
