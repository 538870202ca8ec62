namespace EldeLin.Application.Shared.SharedClasses
{
    /// <summary>
    /// ConfirmationObject.ConfirmationLevel as the document details read it: the change was made,
    /// it needs the user's confirmation (sent back with this level to apply it), or it was refused
    /// with a report of what is missing.
    /// </summary>
    public enum ConfirmationLevelEnum
    {
        DDLNormal = 0,
        DDLConfirmation = 1,
        DDLErrorReport = 2,
    }

    /// <summary>
    /// ConfirmationObject.ConfirmationLevel under the names of the goods received details; the
    /// same levels as ConfirmationLevelEnum.
    /// </summary>
    public enum EConfirmationLevel
    {
        FrontNoChange = ConfirmationLevelEnum.DDLNormal,
        FrontWarning = ConfirmationLevelEnum.DDLConfirmation,
        FrontError = ConfirmationLevelEnum.DDLErrorReport,
    }
}
