/*
 * Draws an RSVP ring as four arcs that all start at AngleStart and end at cumulative angles, so
 * each later, shorter arc covers part of the one before and leaves a visible band per answer. Set
 * the counts before Draw runs.
 */
using Microsoft.Maui.Graphics;

namespace LanvaNix.Features.Schedules.Cells;

class RsvpCircleDrawable : IDrawable
{
   
    /// <summary>
    /// AngleTotal is the sweep for all responses, which leaves a 30-degree gap.
    /// </summary>
    protected int AngleTotal = 330;
    protected int AngleStart = 90;
    

    public int Yes { get; set; }
    public int No { get; set; }
    public int Maybe { get; set; }
    public int NoResponse { get; set; }
    /// <summary>
    /// Total defaults to 1, since zero would make Draw's integer divisions throw.
    /// </summary>
    public int Total { get; set; } = 1;
    
    

    public virtual void Draw(ICanvas canvas, RectF dirtyRect)
    {
        canvas.StrokeSize = 20;
        canvas.StrokeLineCap = LineCap.Round;
        
        // The math truncates: Yes=1 with Total=3 gives 33 percent, then 330*33/100=108, plus 90 is
        // 198.
        var yesPercent = Yes * 100 / Total;
        var endAngle = AngleTotal * yesPercent / 100;
        endAngle += AngleStart;

        var noPercent = No * 100 / Total;
        var noAngle = AngleTotal * noPercent / 100;
        noAngle += endAngle;

        var maybePercent = Maybe * 100 / Total;
        var maybeAngle = AngleTotal * maybePercent / 100;
        maybeAngle += noAngle;

        var noResponsePercent = NoResponse * 100 / Total;
        var noResponseAngle = AngleTotal * noResponsePercent / 100;
        noResponseAngle += maybeAngle;
        
        // Wraps ends past 360: 90+330=420 becomes 60.
        endAngle = NormalizeAngle(endAngle);
        noAngle = NormalizeAngle(noAngle);
        maybeAngle = NormalizeAngle(maybeAngle);
        noResponseAngle = NormalizeAngle(noResponseAngle);

        // No Response (Gray) draw first
        canvas.StrokeColor = Colors.Gray;
        canvas.DrawArc(16, 16, 140, 140, AngleStart, noResponseAngle, false, false);
        
        // Maybe (Yellow) draw on top
        canvas.StrokeColor = Colors.Yellow;
        canvas.DrawArc(16, 16, 140, 140, AngleStart, maybeAngle, false, false);
        
        // No (Red) Draw on top
        canvas.StrokeColor = Colors.Red;
        canvas.DrawArc(16, 16, 140, 140, AngleStart, noAngle, false, false);
        
        // Yes (Green) Draw on top
        canvas.StrokeColor = Colors.Green;
        canvas.DrawArc(16, 16, 140, 140, AngleStart, endAngle, false, false);
    }

    protected int NormalizeAngle(int angle)
    {
        // Only one wrap is applied, and exactly 360 stays as it is.
        if (angle > 360)
        {
            return angle - 360;
        }

        return angle;
    }
}
