/*
 * An empty RoutingEffect that shared code can attach to elements.
 */
using Microsoft.Maui.Controls;

namespace LanvaNix._Common
{
    public class FeedbackEffect : RoutingEffect
    {
        public FeedbackEffect()
        {
        }
    }
}
