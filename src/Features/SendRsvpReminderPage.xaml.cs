/*
 * Shows the RSVP reminder screen: construction binds the view model, runs its page-loaded hook and
 * adds a Send toolbar button bound to its command, and each appearance hides the tab bar and
 * reloads the view model.
 */
namespace LanvaNix.Features;

public partial class SendRsvpReminderPage : ContentPage
{
    protected SendRsvpReminderViewModel ViewModel { get; set; }
    
	public SendRsvpReminderPage(SendRsvpReminderViewModel viewModel)
	{
		InitializeComponent();
        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.OnPageLoaded();
        UpdateTitle();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);
        ViewModel.Load();
    }

    public virtual void UpdateTitle()
    { 
        MainThread.BeginInvokeOnMainThread(
            () =>
            {
                // Every call to UpdateTitle adds another Send button; the constructor calls it
                // once.
                ToolbarItems.Add(new ToolbarItem() {
                    Text = LanvaNix.Resources.Strings.AppResources.Send,
                    Command = ViewModel.SendRsvpReminderCommand
                });
                Title = LanvaNix.Resources.Strings.AppResources.SendRSVPReminder;
            });
    }
}
