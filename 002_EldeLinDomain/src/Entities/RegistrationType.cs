namespace EldeLin.Domain.Entities
{
    /// <summary>
    /// How a POS customer was registered.
    /// </summary>
    public class RegistrationType
    {
    }
}
