namespace EldeLin.Application.Shared
{
    /// <summary>
    /// Unit types as InventoryUtilities converts them: the base unit, a package holding a number
    /// of base units, and a weight unit that is a fraction of the base unit.
    /// </summary>
    public enum eUnitType : byte
    {
        Base = 1,
        Packeging = 2,
        Weight = 3
    }
}
