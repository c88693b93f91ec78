/*
 * Adds a parameterless overload that draws the vacation calendar icon in a default frame by
 * calling the overload that takes a rectangle and a resizing behavior.
 */
using CoreGraphics;
using UIKit;
using Foundation;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
    public partial class ScheduleImageUtil: NSObject
    {

        //------------------------------------------------------------------------
        //% 休みアイコン作成
        //------------------------------------------------------------------------
        // DrawCalendar_vacation
        public static void DrawCalendar_vacation()
        {
            // The default frame is a 130 by 130 square at the origin, with AspectFit resizing.
            ScheduleImageUtil.DrawCalendar_vacation(new CGRect(0, 0, 130, 130), ResizingBehavior.AspectFit);
        }

    }




}
