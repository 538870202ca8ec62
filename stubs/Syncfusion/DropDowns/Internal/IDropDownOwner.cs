// Stand-in for the Syncfusion package: how the field settings, events and templates tags reach their drop-down.
namespace Syncfusion.Blazor.DropDowns.Internal
{
    public interface IDropDownOwner
    {
        void SetFields(FieldSettingsModel fields);
        void SetEvents(object events);
        void SetTemplates(object templates);
    }
}
