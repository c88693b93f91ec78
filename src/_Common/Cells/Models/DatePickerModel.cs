/*
 * Date picker cell data; the max and selected dates default to the day the model is built, while
 * MinDate is kept as text.
 */
using CommunityToolkit.Maui.Behaviors;


namespace LanvaNix._Common.Cells.Models
{
    public class DatePickerModel : BaseCellModel
    {
       
        public virtual string MinDate { get; set; }
        public virtual DateTime MaxDate { get; set; } = DateTime.Today;

        public virtual DateTime SelectedDate { get; set; } = DateTime.Today;
        public virtual string HeaderTitle { get; set; }
    }
}
