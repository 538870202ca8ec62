/*
 * Holds the parameters of a container that shows child content under a title or title template,
 * with a width, a font size and one of three card styles, defaulting to FieldSet.
 */
namespace EldeLin.Blazor.Shared.Components.Layouts;

public partial class MdFieldSet
{
    [Parameter] public RenderFragment? ChildContent { get; set; }
	[Parameter] public string Width { get; set; } = "100%";
	[Parameter] public string Title { get; set; } = string.Empty;
	[Parameter] public string FontSize { get; set; } = "unset";
	[Parameter] public CardTypes CardType { get; set; } = CardTypes.FieldSet;
	[Parameter] public RenderFragment? TitleTemplate { get; set; }

	public enum CardTypes
	{
		FieldSet,
		Card,
		Accorion
	}
}
