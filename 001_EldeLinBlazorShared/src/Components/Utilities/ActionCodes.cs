namespace EldeLin.Blazor.Shared.Components.Utilities
{
	/// <summary>
	/// The permission keys Perm hands to its content.
	/// </summary>
	public static class ActionCodes
	{
		public const string ADD = "ADD";
	}
}
