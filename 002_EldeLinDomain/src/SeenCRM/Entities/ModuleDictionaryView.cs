/*
 * Holds one dictionary key for a module in a language code; all three strings default to empty,
 * not null.
 */
namespace EldeLin.Domain.SeenCRM.Entities;
public class ModuleDictionaryView
{
    public short Id { get; set; }
    public string ModuleCode { get; set; } = string.Empty;
    public string KeyName { get; set; } = string.Empty;
    public string LangCode { get; set; } = string.Empty;
}
