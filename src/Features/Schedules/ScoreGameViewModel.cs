/*
 * Fills an editable score form from an Event received through navigation and sends the chosen
 * scores and status to CalendarService. ScoreGameQueryProperty builds the query under the key
 * "Event", which matches the QueryProperty binding. Load should run after Event is assigned, since
 * it copies the status and both teams from it into the form. Saving runs on a background task. On
 * success it copies the returned scores and status onto the same Event, broadcasts
 * EventChangedMessage and navigates back.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Schedules;

public static class ScoreGameQueryProperty
{
    /// <summary>
    /// Returns null rather than an empty dictionary when no event is given.
    /// </summary>
    public static Dictionary<string, object> Create(Event @event)
        => (@event != null) 
            ? new Dictionary<string, object> { { "Event", @event } }
            : null;
}

[QueryProperty(nameof(Event), nameof(Event))]
public partial class ScoreGameViewModel : BaseViewModel
{
    private Command saveScoreCommand;
    
    [ObservableProperty]
    private List<string> statusList;
    
    [ObservableProperty]
    private string selectedStatus;
    
    [ObservableProperty]
    private TeamViewItem team1;

    [ObservableProperty]
    private TeamViewItem team2;

    public Event Event { get; set; }
    
    protected CalendarService CalendarService { get; }
    
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public ICommand SaveScoreCommand => saveScoreCommand ?? (saveScoreCommand = new Command(SaveScore));
    
    public ScoreGameViewModel(CalendarService calendarService)
    {
        CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
        // Holds the display strings made by the same converter that SaveScoreAsync compares
        // against.
        StatusList = new List<string> 
        { 
            EventExtensions.EventGameStatusToString(EventGameStatus.InProgress),
            EventExtensions.EventGameStatusToString(EventGameStatus.Final) 
        };
    }
    
    public virtual void Load()
    {
        SelectedStatus = Event?.GameDetails?.GameStatus.EventGameStatusToString();
        Team1 = new TeamViewItem(Event?.GameDetails?.Team1);
        Team2 = new TeamViewItem(Event?.GameDetails?.Team2);
    }
    
    protected virtual void SaveScore()
    {
        // The task is not awaited, so SaveScoreAsync handles its own errors and loading state.
        Task.Run(SaveScoreAsync);
    }

    protected virtual async Task SaveScoreAsync()
    {
        IsLoading = true;

        try
        {
            var teamId = Event.GetEventTeamPrincipal()?.id;
            // Any selected status other than the in-progress string is sent as the final code.
            var request = new ScoreGameRequest
            {
                GameDetail = new GameDetailRequest
                {
                    Team1 = new TeamScoreRequest
                    {
                        Id = Event.GameDetails.Team1.Id,
                        Score = Team1.Score,
                    },
                    Team2 = new TeamScoreRequest
                    {
                        Id = Event.GameDetails.Team2.Id,
                        Score = Team2.Score,
                    },
                    Status = SelectedStatus.Equals(EventGameStatus.InProgress.EventGameStatusToString())
                        ? EventGameStatus.InProgress.EventGameStatusCode() 
                        : EventGameStatus.Final.EventGameStatusCode()
                }
            };
            
            // A result that is not an Event counts as failure: loading stops and the page stays
            // open.
            if (await CalendarService.AddGameScoreAsync(teamId, Event.Id, request) is Event @event)
            {
                // Set new updated values only for this event object
                Event.GameDetails.Team1.Score = @event.GameDetails.Team1.Score;
                Event.GameDetails.Team2.Score = @event.GameDetails.Team2.Score;
                // The existing object is changed in place, so anything holding this reference sees
                // the new values.
                Event.GameDetails.Status = @event.GameDetails.Status;

                // Send message so calendar updates.
                WeakReferenceMessenger.Default.Send(new EventChangedMessage(Event));
            }
            else
            {
                IsLoading = false;
                return;
            }
        }
        catch (Exception e)
        {
            // The exception is reported and not rethrown, which keeps the user on the page.
            e.ReportNonFatalException();
            IsLoading = false;
            return;
        }

        Navigation.NavigateBack();
            
        IsLoading = false;
    }
}

public partial class TeamViewItem : _Common.Cells.Models.ViewItem<Services.Models.Team>
{
    [ObservableProperty]
    public int score;

    public string Initials => Value?.Name?.GetInitials() ?? string.Empty;
    public string Name => Value?.Name ?? string.Empty;
    /// <summary>
    /// Gray is used when the team or its color is missing.
    /// </summary>
    public Color Color => Value?.PrimaryColor?.GetTeamAvatarColor() ?? Colors.Gray;

    public TeamViewItem(Services.Models.Team value)
    {
        Value = value;

        // Text that does not parse, or a missing team, gives 0. For example "7" gives 7 and ""
        // gives 0.
        Score = int.TryParse(Value?.Score, out var score) ? score : 0;
    }
}
