/*
 * Lets the user pick an event-type filter from an action sheet that marks the current choice. A
 * new choice re-runs date selection with a forced refresh so every list is rebuilt.
 */
using AsyncAwaitBestPractices;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features;

public partial class ScheduleViewModel
{
    public virtual void OnFilterTapped()
    {
        // SafeFireAndForget runs the async sheet without awaiting it from the tap handler.
        ShowOptionsAlertAsync().SafeFireAndForget();
    }

    public virtual void FilterBy(CalendarFilterType type)
    {
        if (Filter != type)
        {
            Filter = type;
            // The forced refresh makes ChangeSelectedDate rebuild everything even though the date
            // is unchanged.
            ChangeSelectedDate(SelectedDate, true); //Refresh all the list
        }
    }

    public virtual async Task ShowOptionsAlertAsync()
    {
        var options = new Dictionary<string, CalendarFilterType>
        {
            { 
                AppResources.FilterByAll, CalendarFilterType.Default 
            },
            { 
                AppResources.FilterByGames, CalendarFilterType.Games 
            },
            { 
                AppResources.FilterByEvents, CalendarFilterType.Events
            }
        };

        // The current filter's label gains a check mark prefix.
        var buttons = options.Select(FormatFilterNameBySelection);
        var result = await LanvaNix._Common.Utils.Alerts.DisplayActionSheetAsync(
            AppResources.FilterBy,
            AppResources.Cancel,
            null,
            buttons.ToArray()
            ).ConfigureAwait(true);
        
        // A prefixed label is not a key in options, so choosing the already-checked entry changes
        // nothing, the same as FilterBy would. A null result or any other text is ignored too.
        if (result is not null && options.TryGetValue(result, out var filterSelected))
        {
            FilterBy(filterSelected);
        }
    }

    protected virtual string FormatFilterNameBySelection(KeyValuePair<string, CalendarFilterType> button)
    {
        if (button.Value == Filter)
        {
            return "✓ " + button.Key;
        }

        return button.Key;
    }
}
