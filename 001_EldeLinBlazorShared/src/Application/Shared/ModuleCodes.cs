namespace EldeLin.Application.Shared
{
    /// <summary>
    /// The module codes the screens receive as their ModuleCode (the module's menu code).
    /// </summary>
    public enum ModuleCodes
    {
        ACC,
        PUR,
        SAL,
    }
}
