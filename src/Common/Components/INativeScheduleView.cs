/*
 * A MAUI view carrying a settable IPageViewManager, giving it view models and back navigation.
 */
using LanvaNix.Features;

namespace LanvaNix.Common.Components;

public interface INativeScheduleView : IView
{
    IPageViewManager PageViewManager { get; set; }
}
