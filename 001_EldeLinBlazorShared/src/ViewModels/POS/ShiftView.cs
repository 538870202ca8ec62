/*
 * Hold a shift and the users working in it. ShiftView carries the sequence, start date, opening
 * balance, location and the list of its shift users. ShiftUserView carries one user's machine,
 * status, dates and opening balance broken down by denomination. EndShiftResponseDto pairs a shift
 * user with a pending invoice flag. ShiftUsersOpeningBalanceView holds one denomination's count
 * and value.
 */
namespace EldeLin.Blazor.Shared.ViewModels.POS
{
    public class ShiftView
    {
        public int Id { get; set; }

        public byte Sequence { get; set; }

        public DateTime StartingDate { get; set; }

        public double OpeningBalance { get; set; }

        public int CurrUsers { get; set; }

        public bool IsClosed { get; set; }

        public int? PosInventoryId { get; set; }

        public string SequenceName { get; set; } = string.Empty;

        public string LocationName { get; set; } = string.Empty;

        /// <summary>
        /// Starts empty so callers can add shift users without a null check.
        /// </summary>
        public List<ShiftUserView> ShiftUsers { get; set; } = [];
    }

    public class ShiftUserView
    {
        public int Id { get; set; }

        public int Sequence { get; set; }

        public string? ShiftLocation { get; set; }

        public int ShiftId { get; set; }

        public int? UserId { get; set; }

        public int? MachineId { get; set; }

        public string? MachineName { get; set; }

        public double OpeningBalance { get; set; }

        public byte StatusId { get; set; }

        /// <summary>
        /// Current date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Start date for the shift
        /// </summary>
        public DateTime ShiftStartDate { get; set; }

        public string SequenceName { get; set; } = string.Empty;

        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// Temp guid used for serial grid records
        /// </summary>
        public Guid TempKey { get; set; } = Guid.NewGuid();

        public List<ShiftUsersOpeningBalanceView> OpeningBalaceByDenomination { get; set; } = [];

        /// <summary>
        /// Memberwise copy: the clone keeps the same TempKey as the original, and
        /// OpeningBalaceByDenomination is the same list, not a copy.
        /// </summary>
        public ShiftUserView Clone()
        {
            return (ShiftUserView)MemberwiseClone();
        }

    }
    
    /// <summary>
    /// Returned after ending a shift: the shift user record, and whether any invoice is still
    /// pending.
    /// </summary>
    public class EndShiftResponseDto
    {
        public ShiftUserView ShiftUser { get; set; }
        public bool HasPendingInvoice { get; set; } 
    }

    /// <summary>
    /// Holds one denomination row of a shift user's opening balance.
    /// </summary>
    public class ShiftUsersOpeningBalanceView
    {
        public int Id { get; set; }

        public int ShiftUserId { get; set; }

        public byte PosCurrencyDenominationsId { get; set; }

        public int Count { get; set; }

        public double DenominationValue { get; set; }
        public string? DenominationUnit { get; set; }

        /// <summary>
        /// Memberwise copy; all members are values or strings, so the copy is independent of the
        /// original.
        /// </summary>
        public ShiftUsersOpeningBalanceView Clone()
        {
            return (ShiftUsersOpeningBalanceView)MemberwiseClone();
        }
    }

   

   
}
