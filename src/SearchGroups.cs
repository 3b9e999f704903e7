namespace Brimeto.Ribbon.OverRide
{
    /// <summary>
    /// Where the overridden elements are searched for
    /// </summary>
    public enum SearchGroups
    {
        ActiveView,
        CurrentSelection,
        AllViews
    }
}
