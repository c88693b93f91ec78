/*
 * Drives the compose-team-message page, which receives a team and, when replying, the original
 * message through navigation query parameters. Load starts LoadAsync on a background task, which
 * fetches the user's persona and the season's members concurrently, then builds the recipient
 * picker and the subject and message entries. The recipient list starts with an "all players and
 * staff" entry, followed by every member except the user, with the senders of a replied message
 * pre-selected. EmailSelected keeps the shared selectedEmails list, allMembersSelected and the
 * picker text in step. SendClickedAsync checks the subject, body and recipients, posts the
 * message, broadcasts the created item and navigates back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Message = LanvaNix.Services.Models.Message;

namespace LanvaNix.Features;

[QueryProperty(nameof(TeamInfo), nameof(TeamInfo))]

[QueryProperty(nameof(TeamMessageItem), nameof(TeamMessageItem))]
public partial class ComposeTeamMessageViewModel : BaseViewModel
{
    #region - Observable Properties -

    [ObservableProperty]
    TeamInfo teamInfo;
    [ObservableProperty]
    TeamMessageItem teamMessageItem;   //The item of the message we are transfering forward or replying to.
    [ObservableProperty]
    bool isSendable;

    [ObservableProperty]
    GenericEntryViewItem toEntryItem;
    [ObservableProperty]
    GenericEntryViewItem subjectEntryItem;
    [ObservableProperty]
    GenericEntryViewItem messageEntryItem;
    [ObservableProperty]
    string emailBottomSheetViewHeader;
    [ObservableProperty]
    string emailBottomSheetViewSubheader;
    /// <summary>
    /// Once populated, index 0 holds the all-players entry, and EmailSelected relies on that
    /// position.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<EmailBottomSheetItem> emailItems;
    [ObservableProperty]
    _Common.Cells.BottomSheetPickerModel emailBottomSheetPicker;

    #endregion

    #region - Properties -

    /// <summary>
    /// Must be assigned before the picker command runs, because ShowEmailBottomViewAsync calls
    /// through it.
    /// </summary>
    public ComposeTeamMessagePage ViewManager { get; set; }
    protected TeamService TeamService { get; }
    protected AuthenticationService AuthService { get; }
    protected List<SeasonedTeamMember> seasonedMembers;
    protected Persona userPersona;
    /// <summary>
    /// True while the all-players entry is chosen; selectedEmails then holds every entry, including
    /// that one.
    /// </summary>
    protected bool allMembersSelected;

    protected bool IsReplying { get => TeamMessageItem != null; }
    /// <summary>
    /// Uses the first season flagged Current and falls back to 0 when there is no team, no seasons
    /// or no current season.
    /// </summary>
    protected int CurrentSeasonId => TeamInfo?.Seasons?.FirstOrDefault(x => x.Current == true)?.Id ?? 0;
    protected int TeamId => TeamInfo?.Id ?? 0;

    #endregion

    #region - Local Variables -

    /// <summary>
    /// Replaced with new lists by EmailSelected, so other code should not hold a reference to it.
    /// </summary>
    protected List<EmailBottomSheetItem> selectedEmails = new List<EmailBottomSheetItem>(); //This is the list of emails that will have the message appended to it.

    #endregion

    #region - Constructor -

    public ComposeTeamMessageViewModel(TeamService teamService, AuthenticationService authService)
    {
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
        AuthService = authService ?? throw new ArgumentNullException(nameof(authService));
        EmailItems = new ObservableCollection<EmailBottomSheetItem>();

        EmailBottomSheetViewHeader = AppResources.SeasonedMembers;
        EmailBottomSheetViewSubheader = AppResources.SelectMembersToSendMessageTo;
    }

    #endregion

    #region - Public Methods -

    /// <summary>
    /// The task is not awaited, and any failure inside the try block is routed to HandleError by
    /// LoadAsync.
    /// </summary>
    public virtual void Load() => Task.Run(LoadAsync);
    protected virtual async Task LoadAsync()
    {
        IsLoading = true;

        try
        {
            // Both requests are started before awaiting, so they run concurrently.
            Task<Persona> userPersonaTask = AuthService.GetUserSelfPersonaAsync();
            Task<List<SeasonedTeamMember>> seasonedMembersTask = TeamService.GetSeasonedTeamMembersAsync(CurrentSeasonId, TeamId);

            await Task.WhenAll(userPersonaTask, seasonedMembersTask);

            // Reading Result does not block here, since WhenAll has already completed both tasks.
            userPersona = userPersonaTask.Result;

            seasonedMembers = seasonedMembersTask.Result.OrderBy(x => x.FirstName).ToList();
            // This must run after both results are stored, because building the items reads
            // seasonedMembers and userPersona.
            SetEmailBottomSheetPicker();

            // Replying to a message with the subject "Practice" pre-fills "Re: Practice"; a new
            // message starts with an empty subject.
            string defaultValue = IsReplying ? "Re: " + TeamMessageItem?.Value?.Subject : string.Empty;

            SubjectEntryItem = new GenericEntryViewItem
            {
                Title = AppResources.Subject,
                Placeholder = AppResources.Subject,
                Value = defaultValue,
                ShowMessageError = false,
                MessageError = string.Format($"{AppResourceManager[nameof(AppResources.XCanNotBeBlank)]}", AppResources.Subject)
            };

            MessageEntryItem = new GenericEntryViewItem
            {
                Title = AppResources.Message,
                Placeholder = AppResources.Message,
                ShowMessageError = false,
                MessageError = string.Format($"{AppResourceManager[nameof(AppResources.XCanNotBeBlank)]}", AppResources.Message)
            };
        }
        catch (Exception ex)
        {
            // If loading fails early, the entry items can stay null, and SendClickedAsync then
            // returns without doing anything.
            HandleError(ex);
        }
       
        // Runs after both success and a handled error, so the loading state is always cleared.
        IsLoading = false;
    }
    protected virtual void SetEmailBottomSheetPicker()
    {
        EmailBottomSheetPicker = new _Common.Cells.BottomSheetPickerModel
        {
            Title = AppResources.ReplyTo,
            ShowPickerBottomSheet = new Command(() => Task.Run(() => ShowEmailBottomViewAsync()))
        };

        SetEmailBottomSheetItems();
    }
    protected virtual void SetEmailBottomSheetItems()
    {
        // The list is filled only when it is empty, so later calls keep the existing entries and
        // selections.
        if (EmailItems?.Count == 0)
        {
            // This entry has only FirstName set, and EmailSelected recognises it by that text; its
            // PersonaId stays 0, which is why sending filters it out.
            EmailItems.Add(new EmailBottomSheetItem
            {
                SeasonedTeamMemeber = new SeasonedTeamMember
                {
                    FirstName = AppResources.AllPlayersAndStaff
                }
            });

            foreach (SeasonedTeamMember item in seasonedMembers)
            {
                // Excludes the current user; when the persona could not be loaded, no member is
                // excluded.
                if (item.PersonaId != userPersona?.Id)
                {
                    //Pre-select base on teammessageitem
                    EmailBottomSheetItem emailItem = new EmailBottomSheetItem
                    {
                        SeasonedTeamMemeber = item
                    };

                    // When replying, members among the original message's FromPersonaIds start out
                    // checked and already count as recipients.
                    if (IsReplying && TeamMessageItem?.Value?.FromPersonaIds?.Contains(item.PersonaId) == true)
                    {
                        emailItem.IsItemSelected = true;
                        selectedEmails.Add(emailItem);
                    }

                    EmailItems.Add(emailItem);
                }
            }

            // The picker shows the pre-selected members' initials, joined by SequentialCommas.
            EmailBottomSheetPicker.SelectedItemText = selectedEmails.Select(x => x.SeasonedTeamMemeber.UserInit).ToList().SequentialCommas();
        }
    }

    #endregion

    #region - Commands -

    [RelayCommand]
    protected virtual async Task ShowEmailBottomViewAsync()
    {
        await ViewManager.ShowEmailBottomViewAsync();
    }

    [RelayCommand]
    protected virtual void EmailSelected(EmailBottomSheetItem emailItem)
    {
        EmailBottomSheetPicker.ShowRequriedWarning = false;

        emailItem.IsItemSelected = !emailItem.IsItemSelected;
        // Writing the same item back to its index raises a replace notification, so the view
        // redraws the changed IsItemSelected, which EmailBottomSheetItem does not announce itself.
        EmailItems[EmailItems.IndexOf(emailItem)] = emailItem;

        if (string.Equals(emailItem.SeasonedTeamMemeber.FirstName, AppResources.AllPlayersAndStaff)) //The all players and staff was clicked.
        {
            // A second click on the all-players entry clears every selection; the toggle above has
            // already unchecked that entry.
            if (allMembersSelected)
            {
                selectedEmails = new List<EmailBottomSheetItem>();
                EmailBottomSheetPicker.SelectedItemText = string.Empty;

                allMembersSelected = !allMembersSelected;
                return;
            }

            // Unchecks the individually chosen members so that only the all-players entry appears
            // checked.
            foreach (EmailBottomSheetItem item in selectedEmails) //Set all "selected" values to not selected.
            {
                item.IsItemSelected = false;
                EmailItems[EmailItems.IndexOf(item)] = item;
            }

            // Every entry, the all-players one included, now counts as selected, and the zero
            // PersonaId filter at send time drops that entry.
            selectedEmails = EmailItems.ToList(); //Set the list to tell the function that all persons are selected.
            EmailBottomSheetPicker.SelectedItemText = AppResources.AllPlayersAndStaff;
            allMembersSelected = !allMembersSelected;
        }
        else //An individual was clicked.
        {
            // Example: with all selected, clicking one member resets the list, unchecks index 0,
            // and then adds just that member below.
            if (allMembersSelected) //Change the all players and staff values to not selected.
            {
                selectedEmails = new List<EmailBottomSheetItem>();
                EmailItems[0].IsItemSelected = false;
                EmailItems[0] = EmailItems[0];

                allMembersSelected = !allMembersSelected;
            }

            // Toggles membership, so clicking the same member twice leaves them unselected.
            if (selectedEmails.Contains(emailItem))       //Contains the item so we remove it.
                selectedEmails.Remove(emailItem);
            else                                          //Does not contain the item so we add it to the list.
                selectedEmails.Add(emailItem);

            EmailBottomSheetPicker.SelectedItemText = selectedEmails.Select(x => x.SeasonedTeamMemeber.UserInit).ToList().SequentialCommas();
        }
    }

    [RelayCommand]
    protected virtual async Task SendClickedAsync()
    {
        // Both entries are null until LoadAsync has set them.
        if (SubjectEntryItem == null || MessageEntryItem == null)
            return;

        bool subjectData = !string.IsNullOrWhiteSpace(SubjectEntryItem.Value);
        bool messageData = !string.IsNullOrWhiteSpace(MessageEntryItem.Value);
        bool selectedEmailsData = selectedEmails.Count > 0;

        bool dataCheck = subjectData && messageData && selectedEmailsData;

        // Example: with a subject but no body and no recipients, only the message error and the
        // picker warning are shown.
        if (!dataCheck)
        {
            EmailBottomSheetPicker.ShowRequriedWarning = !selectedEmailsData;
            SubjectEntryItem.ShowMessageError = !subjectData;
            MessageEntryItem.ShowMessageError = !messageData;
        }

        if (dataCheck)
        {
            EmailBottomSheetPicker.ShowRequriedWarning = !selectedEmailsData;
            SubjectEntryItem.ShowMessageError = !subjectData;
            MessageEntryItem.ShowMessageError = !messageData;

            // Drops entries with PersonaId 0, such as the all-players entry, so only real members
            // are sent as recipients.
            List<int> selectedMemberPersonaIds = selectedEmails.Where(x => x.SeasonedTeamMemeber.PersonaId != 0).Select(x => x.SeasonedTeamMemeber.PersonaId).ToList();

            PostTeamMessage messageRequest = new PostTeamMessage
            {
                SeasonId = CurrentSeasonId,
                Recipients = selectedMemberPersonaIds,
                TeamId = TeamId,
                Message = new Message
                {
                    Mode = "plaintext",
                    Subject = SubjectEntryItem?.Value,
                    Body = MessageEntryItem?.Value,
                }
            };


            TeamMessageItem item = new TeamMessageItem
            {
                Value = await TeamService.PostTeamMessageAsync(messageRequest)
            };

            //Tell the messages new item page that there has been a new message created.
            WeakReferenceMessenger.Default.Send(new TeamMessagesNewItemMessage(item));
            // Navigates up one level only after the created item has been broadcast to the
            // messages page.
            Utils.Navigation.NavigateBack(relativeRoute: "..");
        }
    }

    [RelayCommand]
    protected virtual async Task NavigateBackAsync()
    {
        // The page is left only when the alert returns true; otherwise the draft stays as it is.
        bool result = await Utils.Alerts.DisplayActionAlertAsync(AppResources.DiscardMessage, AppResources.DiscardTeamMessage, AppResources.Discard, AppResources.Stay);
        if (result) //They selected yes.
        {
            Utils.Navigation.NavigateBack(relativeRoute: "..");
        }
    }

    #endregion
}

/// <summary>
/// A plain class with no change notification; the view model replaces instances in EmailItems to
/// refresh the view.
/// </summary>
public class EmailBottomSheetItem
{
    #region - Properties -

    public SeasonedTeamMember SeasonedTeamMemeber { get; set; } //This is holds the persona and department of the other team members.
    /// <summary>
    /// Toggled by EmailSelected and set directly during pre-selection; it drives the checked state
    /// shown for the entry.
    /// </summary>
    public bool IsItemSelected { get; set; }

    #endregion

    #region - Constructors -

    public EmailBottomSheetItem()
    {

    }

    #endregion
}
