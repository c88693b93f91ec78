using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

/// <summary>An event status to pick from the status list.</summary>
public partial class SelectorEventStatus : ObservableObject
{
    public EventStatus Value { get; set; }

    public string EventStatus => EventExtensions.EventStatusToString(Value);

    [ObservableProperty]
    bool isSelected;
}
