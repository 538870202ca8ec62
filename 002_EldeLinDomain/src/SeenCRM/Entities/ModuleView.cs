/*
 * Describes a module by code, name and image URL, with its dictionary entries in a set the
 * constructor creates empty.
 */
namespace EldeLin.Domain.SeenCRM.Entities;
public class ModuleView
{
    public ModuleView()
    {
        Dictionaries = new HashSet<ModuleDictionaryView>();
    }
    public string? ModuleCode { get; set; }
    public string? ModuleName { get; set; }
    public string? ImageUrl { get; set; }
    public virtual ICollection<ModuleDictionaryView> Dictionaries { get; set; }
}
