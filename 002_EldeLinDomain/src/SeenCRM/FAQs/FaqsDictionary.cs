/*
 * Holds one translation of a question and answer in the language named by Lang, linked to its Faq
 * by FaqsId.
 */
namespace EldeLin.Domain.SeenCRM.FAQs;
public class FaqsDictionary
{
    public int Id { get; set; }
    public int FaqsId { get; set; }
    public string? ForeignQuestion { get; set; }
    public string? ForeignAnswer { get; set; }
    public string? Lang { get; set; }
    public virtual Faq? FAQ { get; set; }       
}
