namespace EldeLin.Domain.POSQuavoto.Machines
{
    /// <summary>
    /// Point of sale machine.
    /// </summary>
    public class Machine
    {
    }
}
