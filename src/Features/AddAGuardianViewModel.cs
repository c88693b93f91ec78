/*
 * Drives the add-a-guardian screen. Navigation fills the household list, the account persona and
 * an optional roster persona, and page load turns household members with email addresses into
 * toggle rows. Toggling builds the set of personas to invite, which starts with the account
 * persona. The send command validates the entered email, then posts either one roster-member
 * request or one request per selected persona, broadcasts a refresh message, and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Account.GuardedAccount;
using LanvaNix.Features.Roster;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using Strings = LanvaNix.Resources.Strings.AppResources;

namespace LanvaNix.Features;

[QueryProperty(nameof(HouseHoldPersonas), "List")]
[QueryProperty(nameof(AccountPersona), "Persona")]
[QueryProperty(nameof(RosterPersona), "RosterPersona")]
public partial class AddAGuardianViewModel : BaseViewModel
{
    public GenericEntryViewItem EmailAddressViewItem { get; set; }

    public List<Persona> HouseHoldPersonas { get; set; }

    /// <summary>
    /// Personas that will receive the guardian invite. This stays null unless LoadPageAsync runs
    /// with household members and an account persona, and while it is null the household path posts
    /// nothing.
    /// </summary>
    protected List<Persona> addedGuardiansEmails;

    public Persona AccountPersona { get; set; }

    public RosterPersona RosterPersona { get; set; }

    [ObservableProperty] private ObservableCollection<AddGuardianViewItem> addGuardianItems;

    [ObservableProperty] private bool hasHouseHoldMembers;

    private Command sendInviteCommand;

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public System.Windows.Input.ICommand SendInviteCommand => this.sendInviteCommand ??= new Command(this.SendInvites);


    protected SEUserPersonaRefitProviderService PersonaProvider { get; }

    protected RosterService RosterService { get; }

    public AddAGuardianViewModel(
        SEUserPersonaRefitProviderService personaProvider,
        RosterService rosterService
        )
    {
        this.PersonaProvider = personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));
        this.RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));

        this.ShowsProgressIndicator = false;

        this.EmailAddressViewItem = new GenericEntryViewItem
        {
            Title = Strings.EmailEntryLabel,
            Placeholder = Strings.EmailEntryLabel,
            ShowMessageError = false,
            MessageError = Strings.InvalidEmailAddress,
            KeyboardType = Microsoft.Maui.Keyboard.Email
        };
    }

    protected override Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        // The work is queued on the main thread because it sets observable properties, so the
        // returned task completes before these updates run.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            this.HasHouseHoldMembers = (this.HouseHoldPersonas?.Count ?? 0) > 0;

            if (this.HasHouseHoldMembers && this.AccountPersona is not null)
            {
                this.addedGuardiansEmails = new List<Persona>()
                {
                    this.AccountPersona
                };

                // Only members with at least one email address get a row; for three members where
                // one has no addresses, two rows are shown.
                var items = this.HouseHoldPersonas
                    .Where(x => (x.EmailAddresses?.Count ?? 0) > 0)
                    .Select(this.CreateGuardian)
                    .ToList();

                this.AddGuardianItems = new ObservableCollection<AddGuardianViewItem>(items);
            }

        });

        return Task.CompletedTask;
    }

    protected virtual AddGuardianViewItem CreateGuardian(Persona persona)
    {
        // The account persona's row starts selected and disabled, so it stays in
        // addedGuardiansEmails; every other row starts unselected and passes its changes to
        // GuardianToggled.
        return new AddGuardianViewItem
        {
            Avatar = new Avatar
            {
                ImageUrl = persona.GetAvatarUrl(),
                PlaceholderLetters = persona.FirstLastName?.GetInitials()
            },

            ToggleItems =  new GenericRadioButtonViewItem
            {
                ShowSeparator = false,
                Active = persona?.Id == AccountPersona?.Id,
                Title = persona.FirstLastName,
                Enable = persona?.Id != AccountPersona?.Id,
                ValueChangedAction = (x) => this.GuardianToggled(x, persona)
            }
        };
    }

    protected virtual void GuardianToggled(bool isAdded, Persona persona)
    {
        // Personas without email addresses are ignored, as is the account persona itself (compared
        // by reference), so the starting entry cannot be removed.
        if (persona?.EmailAddresses?.Count > 0 && persona != this.AccountPersona)
        {
            if (isAdded)
            {
                this.addedGuardiansEmails?.Add(persona);
            }
            else
            {
                this.addedGuardiansEmails?.Remove(persona);
            }
        }
    }

    protected virtual void SendInvites()
    {
        this.ExecuteTaskWithLoading(async () =>
        {
            // A null or invalid address shows the error message and stops before any request or
            // navigation.
            var isEmailInputValid = this.EmailAddressViewItem?.Value?.IsValidEmailAddress() is true;
            if (!isEmailInputValid)
            {
                this.EmailAddressViewItem.ShowMessageError = true;
                return;
            }

            this.EmailAddressViewItem.ShowMessageError = false;

            // A roster persona from navigation takes precedence over the household selection.
            if(this.RosterPersona is not null)
            {
                await this.PostGuardianToRosterMemeberAsync();
            }
            else
            {
                await this.PostGuardianToHouseHoldMemberAsync();
            }
            
            Utils.Navigation.NavigateBack(relativeRoute: "..");
        });
    }

    protected virtual async Task PostGuardianToHouseHoldMemberAsync()
    {
        // Starts one post per selected persona at the same time; with no selection the list is
        // empty and WhenAll completes at once.
        var addingGuardianTasks = this.addedGuardiansEmails?.Select(this.GetPersonaListeneesAsyncTask).ToList() ?? new List<Task<PersonaListener>>();

        try
        {
            // The filter swallows failures only when at least one post succeeded; if every post
            // failed, the exception leaves this method and navigation is skipped.
            await Task.WhenAll(addingGuardianTasks);
        }
        catch (Exception) when (addingGuardianTasks.Any(x => x.IsCompletedSuccessfully))
        {
        }

        var personaListenees = addingGuardianTasks.Where(x => x.IsCompletedSuccessfully).Select(x => x.Result).ToArray();

        // With an empty task list this is false, so nothing is added or sent.
        var hasEmailSend = addingGuardianTasks.Any(x => x.IsFaulted is false);

        if (hasEmailSend && this.AccountPersona is not null)
        {
            // Only the first successful listener is added to the account persona before the update
            // message is sent.
            this.AccountPersona?.PersonaListeners?.Add(personaListenees.FirstOrDefault());

            WeakReferenceMessenger.Default.Send(new GuardedAccountUpdateItemMessage(this.AccountPersona));
        }
    }

    protected virtual Task<PersonaListener> GetPersonaListeneesAsyncTask(Persona persona)
    {
        var addGuardian = new AddGuardianToHouseHoldMemeber
        {
            Email = this.EmailAddressViewItem.Value,
            PersonaId =  persona.Id.ToString()
        };

        // Each request pairs the same entered email with a different persona id.
        return this.PersonaProvider.PostPersonaListeneesAsync(addGuardian);
    }

    protected virtual async Task PostGuardianToRosterMemeberAsync()
    {
        var addGuardian = new AddGuardianToRosterMember
        {
            Email = this.EmailAddressViewItem.Value,
            RosterPersonaId = this.RosterPersona.Id,
            PersonaId =  this.RosterPersona.PersonaId.ToString(),
            TeamId = this.RosterPersona.Team.Id
        };

        // A failure here propagates before the refresh message and navigation.
        await this.PersonaProvider.PostPersonaListeneesAsync(addGuardian);

        WeakReferenceMessenger.Default.Send(new ForceUpdateRosterMemberDetailsItemMessage(true));

    }
}

public partial class AddGuardianViewItem : ViewItem
{
    /// <summary>
    /// Radio-button state for one household member; the toolkit generator exposes it as an
    /// observable ToggleItems property.
    /// </summary>
    [ObservableProperty] private GenericRadioButtonViewItem toggleItems;
     
    public Avatar Avatar { get; set; }

}
