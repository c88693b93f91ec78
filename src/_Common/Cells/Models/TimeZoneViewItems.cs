using LanvaNix.Services.Models;

namespace LanvaNix._Common.Cells.Models
{
    /// <summary>A time zone of the time zone list.</summary>
    public partial class TimeZoneViewItem : ViewItem<SETimeZone>
    {
        Command selectItemCommand;

        [ObservableProperty]
        bool selected;

        public string Title => Value?.DisplayName ?? string.Empty;

        public Action<SETimeZone> ItemSelectedAction { get; set; }

        public ICommand SelectItemCommand => selectItemCommand ??= new Command(() => ItemSelectedAction?.Invoke(Value));
    }

    public class TimeZoneHeader : ViewItem
    {
        public string Title { get; set; }
    }

    /// <summary>The form row that shows the picked time zone.</summary>
    public partial class GenericTimeZoneViewItem : GenericInfoViewItem
    {
        [ObservableProperty]
        SETimeZone timeZone;
    }

    /// <summary>The form row that shows the picked event status.</summary>
    public partial class GenericEventStatusViewItem : GenericInfoViewItem
    {
        [ObservableProperty]
        EventStatus eventStatus;
    }
}
