/*
 * Shows player or team stats. The constructor binds the injected view model and notifies it of the
 * page load, and each appearance hides the tab bar and reloads. The two toggle buttons swap text
 * colours, slide a selection box, then switch mode and reload.
 */
using LanvaNix.Features.Stats.Cells;

namespace LanvaNix.Features;

public partial class StatsPage : ContentPage
{
	protected StatsViewModel ViewModel { get; set; }
	public StatsPage(StatsViewModel viewModel)
	{
		InitializeComponent();

        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.OnPageLoaded();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);
		ViewModel?.LoadPage();
	}

    private void PlayerStatsBtnClicked(object sender, EventArgs e)
    {
        playersStatsBtn.TextColor = Colors.White;
        teamStatsBtn.TextColor = Colors.Black;

        // Loading is flagged at once, but the mode switch and reload run on a background task only
        // after the 300 ms slide finishes.
        ViewModel.IsLoading = true;

        Task.Run(async () =>
        {
            await bgSelectionBox.TranslateTo(0, 0, 300, Easing.Linear);
            ViewModel.IsOnTeamStats = false;

            ViewModel.ReloadStats();
        });
    }

    private void TeamStatsBtnClicked(object sender, EventArgs e)
    {
        playersStatsBtn.TextColor = Colors.Black;
        teamStatsBtn.TextColor = Colors.White;

        ViewModel.IsLoading = true;

        Task.Run(async () =>
        {
            // Offset is one box width plus both horizontal margins, moving the box one slot right.
            await bgSelectionBox.TranslateTo(bgSelectionBox.Width + bgSelectionBox.Margin.Left + bgSelectionBox.Margin.Right, 0, 300, Easing.Linear);
            ViewModel.IsOnTeamStats = true;

            ViewModel.ReloadStats();
        });
    }
}
