// Stand-in for the Syncfusion package (Syncfusion.Blazor): enums shared by several components.
namespace Syncfusion.Blazor
{
    /// <summary>How an SfDataManager reaches its data.</summary>
    public enum Adaptors
    {
        BlazorAdaptor,
        UrlAdaptor,
        WebApiAdaptor,
        CustomAdaptor,
        AspNetCoreAdaptor
    }

    /// <summary>The comparison a filter or search applies.</summary>
    public enum Operator
    {
        None,
        Equal,
        LessThanOrEqual,
        GreaterThanOrEqual,
        StartsWith,
        Contains
    }

    public enum AnimationEffect
    {
        None,
        FadeIn,
        SlideLeftIn,
        SlideLeftOut,
        SlideTopIn
    }
}
