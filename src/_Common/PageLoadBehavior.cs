/*
 * Chooses whether a page loads its data only on first appearance or on every appearance.
 */
namespace LanvaNix._Common
{
    public enum PageLoadBehavior
    {
        LoadOnFirstAppearance,
        ReloadOnEveryAppearance
    }
}
