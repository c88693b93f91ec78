/*
 * Lets the user pick guardians to remove from the persona passed in under the "Persona" query key.
 * Loading turns each of the persona's listeners into a selectable row. Tapping a row flips its
 * flag and adds its listener to removingTheseGuardians or removes it from that list. Confirming
 * sends one delete request per selected listener and removes listeners whose ids come back from
 * the persona. It broadcasts a GuardedAccountUpdateItemMessage when the persona's list changed,
 * then navigates back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Features.Account.GuardedAccount;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using System.Collections.ObjectModel;
using System.Windows.Input;


namespace LanvaNix.Features;

[QueryProperty(nameof(AccountPersona), "Persona")]
public partial class RemoveGuardianViewModel : BaseViewModel
{
    [ObservableProperty]
    ObservableCollection<RemoveGuardianViewItem> removeGuardianItems;

    public Persona AccountPersona { get; set; }

    protected List<PersonaListener> removingTheseGuardians;

    Command removeGuardianCommand;

    public ICommand RemoveGuardianCommand => removeGuardianCommand ??= new Command(RemoveGuardian);

    protected SEUserPersonaRefitProviderService PersonaProvider { get; }

    //
    // - Constructors
    //

    public RemoveGuardianViewModel(
        SEUserPersonaRefitProviderService personaProvider)
    {
        PersonaProvider = personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));

        
        ShowsProgressIndicator = false;
    }

    //
    // - Inherited
    //

    protected override Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            var items = new List<RemoveGuardianViewItem>();

            // Without listeners the page shows an empty list and removingTheseGuardians keeps what
            // it held before; selection calls skip it while it is null.
            if (AccountPersona?.PersonaListeners?.Count > 0)
            {
                // A fresh list on each load clears any selection from a previous load.
                removingTheseGuardians = new List<PersonaListener>();

                foreach (var guardian in AccountPersona.PersonaListeners)
                {
                    // The display name falls back from the user's full name to the listener's
                    // email address, then to the listenee email, and can still end up null.
                    var guardianName =
                            guardian?.User?.FirstLastName ??
                            guardian?.EmailAddress?.Address ??
                            guardian?.ListeneeEmailAddress;

                    items.Add(new RemoveGuardianViewItem()
                    {
                        UserName = guardianName,
                        Selected = false,
                        Guardian = guardian,
                        Action = GuardianSelected
                    });
                }
            }

            RemoveGuardianItems = new ObservableCollection<RemoveGuardianViewItem>(items);
        });

        return Task.CompletedTask;
    }

    protected virtual void GuardianSelected(ViewItem viewItem)
    {
        if (viewItem is RemoveGuardianViewItem guardianViewItem)
        {
            var guardian = guardianViewItem?.Guardian;
            // The new state is computed first so the tracking list and the row flag change
            // together. For example, tapping an unselected row gives true and adds its listener.
            bool isSelected = !guardianViewItem.Selected;

            if (isSelected)
            {
                removingTheseGuardians?.Add(guardian);
            }
            else
            {
                removingTheseGuardians?.Remove(guardian);
            }

            guardianViewItem.Selected = isSelected;
        }
    }

    protected virtual void RemoveGuardian()
    {
        ExecuteTaskWithLoading(async () =>
        {
            // create remove requsets
            var requests = removingTheseGuardians?
                .Where(x => x != null)
                .Select(x => PersonaProvider.DeletePersonaListeneesByIdAsync(x.Id))
                .ToList() ?? new List<Task<int>>();

            // remove guardians
            if (requests.Count > 0)
            {
                var ids = await Task.WhenAll(requests);
                bool didChange = false;

                if (ids?.Length > 0)
                {
                    if (AccountPersona?.PersonaListeners is { } personaListeners)
                    {
                        // Returned ints are treated as the ids of removed listeners. With
                        // listeners 4, 7 and 9 and results [4, 9], only listener 7 is kept; null
                        // listeners are also dropped.
                        var idsSet = new HashSet<int>(ids);
                        var currentGuardianship = personaListeners.Where(x => x != null && !idsSet.Contains(x.Id)).ToList();

                        AccountPersona.PersonaListeners = currentGuardianship;

                        didChange = true;
                    }
                }

                // The update message goes out only after the persona's listener list was replaced,
                // and it carries that same persona instance.
                if (didChange)
                {
                    DeferProgressDependentAction(() =>
                    {
                        WeakReferenceMessenger.Default.Send(
                            new GuardedAccountUpdateItemMessage(AccountPersona!));
                    });
                }
            }
        });

        // Navigation back is requested right after the work is handed to ExecuteTaskWithLoading,
        // without awaiting it here.
        Navigation.NavigateBack();
    }
}
