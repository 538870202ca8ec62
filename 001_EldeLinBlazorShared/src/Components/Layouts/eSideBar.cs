namespace EldeLin.Blazor.Shared.Components.Layouts
{
    /// <summary>
    /// The side bar of a module (LayoutTemplate's SideBarId), under which the items the user pins
    /// there are stored. The other modules' layouts pass their number directly.
    /// </summary>
    public enum eSideBar : byte
    {
        CRM = 10
    }
}
