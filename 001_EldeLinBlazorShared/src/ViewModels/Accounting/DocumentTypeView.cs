/*
 * A document type, given as a byte id and a name.
 */
namespace EldeLin.Blazor.Shared.ViewModels.Accounting
{
    public class DocumentTypeView
    {
        public byte Id { get; set; }
        public string DocumentName { get; set; }
    }
}
