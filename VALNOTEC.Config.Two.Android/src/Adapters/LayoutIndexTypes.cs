namespace VALNOTEC.Config.Two.Android.Adapters
{
    /// <summary>
    /// Layout id an adapter returns from GetItemLayoutId for a view type it has no layout for;
    /// -1 like the adapters that return the number directly.
    /// </summary>
    public enum LayoutIndexTypes
    {
        NotSet = -1
    }
}
