namespace LanvaNix._Common
{
    /// <summary>No data reload options: the page reloads all its data.</summary>
    public enum NullDataReloadOptions
    {
        None
    }
}
