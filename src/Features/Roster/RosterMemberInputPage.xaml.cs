/*
 * Create/edit roster member page. The constructor binds the view model, registers the page as its
 * view manager and calls OnPageLoaded once. Each appearance hides Shell's bars and calls Load. The
 * view model drives the positions and gender bottom sheets through the async methods, which run on
 * the main thread.
 */
namespace LanvaNix.Features.Roster;

public partial class RosterMemberInputPage : ContentPage
{
    protected RosterMemberInputViewModel ViewModel { get; set; }

    public RosterMemberInputPage(RosterMemberInputViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.ViewManager = this;
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, false);

        ViewModel.Load();
    }

    public virtual async Task ShowPositionsBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(positionsBottomSheet.OpenBottomSheetAsync);
    }

    /// <summary>
    /// True opens the gender sheet and false closes it; the positions sheet has only an opener
    /// here.
    /// </summary>
    public virtual async Task GenderBottomViewAsync(bool isOpening)
    {
        if (isOpening)
        {
            await MainThread.InvokeOnMainThreadAsync(genderBottomSheet.OpenBottomSheetAsync);
        }
        else
        {
            await MainThread.InvokeOnMainThreadAsync(genderBottomSheet.CloseBottomSheetAsync);
        }
    }
}
