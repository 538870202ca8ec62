namespace EldeLin.Blazor.Shared.ViewModels.Machines
{
    /// <summary>
    /// Compares the number of registered machines with the licensed limit.
    /// </summary>
    public class AllowedMachinesView
    {
        /// <summary>
        /// Gets or sets the number of existing machines.
        /// This property tracks the total count of machines currently in the system.
        /// </summary>
        public int ExistingMachines { get; set; }

        /// <summary>
        /// Gets or sets the number of devices allowed for the machine.
        /// A value of -1 indicates unlimited devices allowed.
        /// </summary>
        public int AllowedNumberofDevices { get; set; } = -1; // -1 if unlimited

        /// <summary>
        /// Gets a value indicating whether the existing number of machines is
        /// within the allowed limit of devices.
        /// </summary>
        public bool IsWithinAllowedLimit => AllowedNumberofDevices == -1 || ExistingMachines < AllowedNumberofDevices;
    }
}
