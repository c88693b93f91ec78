/*
 * MAUI page for entering a game score: the constructor binds the view model, adds a localized Save
 * toolbar button wired to its save command and sets a localized title, and each appearance adjusts
 * Shell chrome and reloads the view model.
 */
using Microsoft.Maui.Controls;

namespace LanvaNix.Features.Schedules
{
    public partial class ScoreGamePage : ContentPage
    {
        protected ScoreGameViewModel ViewModel { get; }

        public ScoreGamePage(ScoreGameViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;

            ViewModel = viewModel;
            // Runs once per page instance, unlike Load, which runs on every appearance.
            ViewModel.OnPageLoaded();

            var save = ViewModel.AppResourceManager["Save"].ToString();
            ToolbarItems.Add(new ToolbarItem() { Text = save, Command = ViewModel.SaveScoreCommand });

            Title = ViewModel.AppResourceManager["QuickScore"].ToString();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // These Shell settings apply only to this page.
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, true);

            ViewModel.Load();
        }
    }
}
