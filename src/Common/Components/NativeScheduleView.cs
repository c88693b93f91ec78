/*
 * A MAUI view that exposes a settable IPageViewManager, and its constructor does no setup.
 */
using LanvaNix.Features;

namespace LanvaNix.Common.Components
{
    public class NativeScheduleView : View, INativeScheduleView
    {
        public IPageViewManager PageViewManager { get; set; }

        public NativeScheduleView()
        {

        }
    }
}
