/*
 * Binds the injected view model, hands it this page as its view manager, hides the tab bar while
 * shown, and opens the email bottom sheet on request.
 */
namespace LanvaNix.Features;

public partial class ComposeTeamMessagePage : ContentPage
{
    protected ComposeTeamMessageViewModel ViewModel { get; set; }

    public ComposeTeamMessagePage(ComposeTeamMessageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        ViewModel = viewModel;
        // Assigned before OnPageLoaded runs, so that call already sees this page as its view
        // manager.
        ViewModel.ViewManager = this;
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
	{
		base.OnAppearing();
		Shell.SetTabBarIsVisible(this, false);
		if (ViewModel.SubjectEntryItem == null)
			ViewModel.Load();
    }
    public virtual async Task ShowEmailBottomViewAsync()
    {
        // Marshalled to the main thread because opening the sheet touches the UI and callers may
        // be on another thread.
        await MainThread.InvokeOnMainThreadAsync(emailBottomSheet.OpenBottomSheetAsync);
    }
}
