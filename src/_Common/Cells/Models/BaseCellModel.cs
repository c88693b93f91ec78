/*
 * Base cell model carrying the text, click hooks and layout flags shared by the cell models, and
 * inheriting the command plumbing of ViewItem; HeaderCellModel adds nothing beyond it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics.Converters;

using LanvaNix._Common.Utils;


namespace LanvaNix._Common.Cells.Models
{
    public class BaseCellModel : ViewItem
    {
        public virtual string PrimaryText { get; set; }

        public virtual string SecondaryText { get; set; }


        public virtual Action OnClickAction { get; set; }

        public virtual Command OnCellClickCommand { get; set; }

        public virtual bool IsActionIconVisible { get; set; } = true;

        public virtual TextAlignment HorizontalTextAlignment { get; set; }

        public virtual bool ShowSeparator { get; set; } = true;
        /// <summary>
        /// Defaults to uppercase, so a subclass that shows text as typed must set None.
        /// </summary>
        public virtual TextTransform TextTransform { get; set; } = TextTransform.Uppercase;
    }


    public class HeaderCellModel : BaseCellModel
    {

        public HeaderCellModel()
        {
        }
    }
}
