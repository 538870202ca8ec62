// Stand-in for the Syncfusion package (Syncfusion.Blazor.Data): the data manager placed inside a grid or a drop-down.
namespace Syncfusion.Blazor.Data
{
    /// <summary>See Syncfusion.Blazor.DataManager: reads the parent's records from its Url, adaptor or Data.</summary>
    public class SfDataManager : DataManager
    {
    }
}
