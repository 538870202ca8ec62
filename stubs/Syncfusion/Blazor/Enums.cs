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
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual,
        StartsWith,
        EndsWith,
        Contains
    }

    /// <summary>The colour theme a chart draws with.</summary>
    public enum Theme
    {
        Material,
        Bootstrap,
        Fabric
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

namespace Syncfusion.Blazor
{
    public static class OperatorNames
    {
        /// <summary>The operator's name as requests carry it ("equal", "contains", ...).</summary>
        public static string ToName(this Operator op) => op == Operator.None ? "equal" : op.ToString().ToLowerInvariant();
    }
}
