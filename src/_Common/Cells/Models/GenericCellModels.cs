/*
 * Defines list item models built on ViewItem, whose lazily created Command calls GenericAction,
 * which by default passes the item to its Action callback. Subclasses add display data, and the
 * partial ones use toolkit-generated observable properties so bound views update. The radio item
 * overrides GenericAction to toggle its state first, and the date-time item clamps its time span
 * to a minimum.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;

using System.Windows.Input;

namespace LanvaNix._Common.Cells.Models
{
    public class ViewItem : ObservableObject
    {
        /// <summary>
        /// Backing field created on the first read of Command, so each item reuses one Command
        /// instance.
        /// </summary>
        Command command;

        public virtual Action<ViewItem> Action { get; set; }


        /// <summary>
        /// The command ignores its parameter; the callback receives the item itself, so one handler
        /// can serve a whole list.
        /// </summary>
        public ICommand Command => command ?? (command = new Command(GenericAction));

        protected virtual void GenericAction()
        {
            Action?.Invoke(this);
        }
    }

    public class LoadMoreViewItem : ViewItem
    {

    }


    public class ViewItem<T> : ViewItem
    {
        public virtual T Value { get; set; }
    }

    public class GenericViewItem : ViewItem
    {
        public string Title { get; set; }

        public string Subtitle { get; set; }

        /// <summary>
        /// Separators are shown unless turned off per item.
        /// </summary>
        public bool ShowSeparator { get; set; } = true;
    }

    public class AdViewItem : ViewItem
    {
        public string UnitId { get; set; }
        public int Height { get; set; }
    }
    public class GenericSimpleViewItem : GenericViewItem
    {
        public Color TextColor { get; set; }

        public bool ShowIndicator { get; set; }

        public GenericSimpleViewItem()
        {
            // The color is read from the app resources once, at construction.
            TextColor = ColorUtil.GetColorFromResource("TextPrimaryLight");
        }
    }

    public partial class GenericPickerViewItem : ViewItem
    {

        public ImageSource RightImageSource { get; set; }

        [ObservableProperty]
        string value;
        [ObservableProperty]
        bool showMessageError;
        [ObservableProperty]
        string messageError;

        public GenericPickerViewItem()
        {
            ShowMessageError = false;
        }
    }

    public partial class GenericColorPickerViewItem : GenericPickerViewItem
    {
        [ObservableProperty]
        Color selectedColor;
        public GenericColorPickerViewItem()
        {
            ShowMessageError = false;
        }
    }



    public partial class GenericInfoViewItem : GenericViewItem
    {
        public ImageSource RightImageSource { get; set; }

        [ObservableProperty]
        string info;
        [ObservableProperty]
        bool showMessageError;
        [ObservableProperty]
        string messageError;

        public GenericInfoViewItem()
        {
            ShowMessageError = false;
        }
    }

    public partial class GenericRadioButtonViewItem : GenericViewItem
    {

        [ObservableProperty]
        bool active;

        public bool Enable { get; set; } = true;

        public Action<bool> ValueChangedAction { get; set; }

        /// <summary>
        /// Clicks do nothing while Enable is false; otherwise Active flips, the new value goes to
        /// ValueChangedAction, and then the base Action runs with the item.
        /// </summary>
        protected override void GenericAction()
        {
            if (Enable)
            {
                Active = !Active;

                ValueChangedAction?.Invoke(Active);

                base.GenericAction();
            }
        }
    }

    public partial class GenericDateTimeViewItem : GenericViewItem
    {
        [ObservableProperty]
        DateTime dateTime;
        [ObservableProperty]
        TimeSpan dateTimeSpan;

        TimeSpan minTimeSpan;
        public TimeSpan MinTimeSpan
        {
            get => minTimeSpan;
            set
            {
                // The field is stored before the check, so a span below the new minimum is raised
                // to it; for example, a span of 08:00 with a minimum of 09:00 becomes 09:00, while
                // a larger span is kept.
                minTimeSpan = value;

                if (DateTimeSpan < minTimeSpan)
                {
                    DateTimeSpan = minTimeSpan;
                }
            }
        }

        public bool ShowDate { get; set; } = true;

        [ObservableProperty]
        bool showTime;

        public Action<DateTime> DateTimeChangedAction { get; set; }

        public Action<TimeSpan> TimeChangedAction { get; set; }

        public GenericDateTimeViewItem()
        {
            // The default is a zero span, so any later positive minimum raises it.
            DateTimeSpan = default;
            ShowTime = true;
        }
    }


    public partial class GenericEntryViewItem : GenericViewItem
    {
        [ObservableProperty]
        string value;
        [ObservableProperty]
        string placeholder;
        [ObservableProperty]
        bool showMessageError;
        [ObservableProperty]
        string messageError;
        [ObservableProperty] Keyboard keyboardType;


        public GenericEntryViewItem()
        {
            ShowMessageError = false;
            // Entries start with the default keyboard until a caller sets a specific one.
            KeyboardType = Keyboard.Default;
        }
    }

    public class HeaderViewItem : ViewItem
    {
        public string Title { get; set; }
    }
}
