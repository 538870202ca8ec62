/*
 * Stores one question and answer for a module, with its translations in ForeignFAQs, a set the
 * constructor creates empty. Module is an optional reference sitting beside the ModuleCode string.
 */
using EldeLin.Domain.SeenCRM.Entities;

namespace EldeLin.Domain.SeenCRM.FAQs;
public class Faq
{
    public Faq()
    {
        ForeignFAQs = new HashSet<FaqsDictionary>();
    }
    public int Id { get; set; }
    public string? ModuleCode { get; set; }
    public string? Question { get; set; }
    public string? Answer { get; set; }
    public virtual ICollection<FaqsDictionary> ForeignFAQs { get; set; }
    public virtual ModuleView? Module { get; set; }
}
