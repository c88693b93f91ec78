/*
 * Shows a roster page that switches between a players list and a staff list using two buttons. The
 * constructor binds the view model and calls its page-loaded hook once, and every appearance hides
 * the shell tab bar and reloads. Each button recolors both buttons and slides a selection box,
 * then flips IsStaffView and reloads.
 */
namespace LanvaNix.Features.Roster;

public partial class RosterPage : ContentPage
{
    protected RosterViewModel ViewModel { get; set; }

    public RosterPage(RosterViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        ViewModel = viewModel;
        // Runs once per page instance, before the first OnAppearing calls Load.
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Shell.SetTabBarIsVisible(this, false);

        ViewModel.Load();
    }

    void PlayersBtnClicked(object sender, EventArgs e)
    {
        // Acts only when switching views, so tapping the already selected button does nothing.
        if (ViewModel.IsStaffView)
        {
            playersBtn.TextColor = Colors.White;
            staffBtn.TextColor = Colors.Black;
            Dispatcher.Dispatch(async () =>
            {
                // The flag flips and data reloads only after the 300 ms slide finishes.
                await bgSelectionBox.TranslateTo(0, 0, 300, Easing.Linear);
                ViewModel.IsStaffView = false;
                ViewModel.Load();
            });
        }
    }

    void StaffBtnClicked(object sender, EventArgs e)
    {
        if (!ViewModel.IsStaffView)
        {
            playersBtn.TextColor = Colors.Black;
            staffBtn.TextColor = Colors.White;
            Dispatcher.Dispatch(async () =>
            {
                // The offset is the box width plus both horizontal margins, so width 150 with
                // margins 5 and 5 moves the box 160 units right.
                await bgSelectionBox.TranslateTo(
                    bgSelectionBox.Width +
                    bgSelectionBox.Margin.Left +
                    bgSelectionBox.Margin.Right,
                    0,
                    300,
                    Easing.Linear);
                ViewModel.IsStaffView = true;
                ViewModel.Load();
            });
        }
    }
}
