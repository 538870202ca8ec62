/*
 * Pairs a status lookup row with DocumentStatuses, the fixed byte ids that code such as
 * DocumentHeader's action methods assigns.
 */
namespace EldeLin.Domain.InventoryQuavoto;

public class DocumentStatus
{
    public byte Id { get; set; }
    public string? StatusName { get; set; }

}

public static class DocumentStatuses
{
    public const byte DraftId = 1;
    public const byte Approved  = 2;
    public const byte Arrived = 6;
    public const byte Posted = 8;
    public const byte InProcess = 9;
    public const byte InTransitId = 16;
    public const byte Delivered = 17;
    public const byte DeletedId = 21;
    public const byte PartiallyPaid = 23;
    public const byte Paid = 24;
    public const byte Closed = 3;

    /// <summary>
    /// Builds a new list on every read from five ids (8, 16, 17, 9, 6) and leaves out the draft,
    /// approved, closed, deleted and paid states.
    /// </summary>
    public static IEnumerable<byte> PostedStatusIds => new List<byte> { Posted, InTransitId, Delivered, InProcess, Arrived };
}
