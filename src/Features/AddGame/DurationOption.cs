using LanvaNix.Services.Model;

namespace LanvaNix.Features.AddGame;

/// <summary>A game length or arrival time in minutes, e.g. "1 h 30 min early".</summary>
public partial class DurationOption : ObservableObject
{
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DurationString))]
    int minutes;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DurationString))]
    string postText;

    [ObservableProperty]
    bool isSelected;

    public string DurationString
    {
        get
        {
            var hours = Minutes / 60;
            var rest = Minutes % 60;
            var text = hours > 0 ? (rest > 0 ? $"{hours} h {rest} min" : $"{hours} h") : $"{rest} min";
            return string.IsNullOrWhiteSpace(PostText) ? text : $"{text} {PostText}";
        }
    }
}

/// <summary>The options of one pick list; one at most is selected.</summary>
public class DurationOptions
{
    public ObservableCollection<DurationOption> Options { get; }

    public DurationOptions(ObservableCollection<DurationOption> options)
    {
        Options = options;
    }

    public void SelectOption(int minutes)
    {
        foreach (var option in Options)
        {
            option.IsSelected = option.Minutes == minutes;
        }
    }
}

/// <summary>An opponent team to pick.</summary>
public partial class TeamSelector : ObservableObject
{
    public TSTeam Team { get; set; }

    [ObservableProperty]
    string teamName;

    [ObservableProperty]
    bool isSelected;
}
