/*
 * Binds the page to its view model and, on every appearance, shows the nav bar, hides the tab bar
 * and reloads the settings.
 */
using Microsoft.Maui.Controls;

namespace LanvaNix.Features.Settings.DeveloperMode
{
    public partial class DeveloperModePage : ContentPage
    {
        protected virtual DeveloperModeViewModel vm { get; set; }
        public DeveloperModePage()
        {
            InitializeComponent();
        }

        public DeveloperModePage(DeveloperModeViewModel viewModel)
        {
            InitializeComponent();
            vm = viewModel;
            BindingContext = vm;
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Shell.SetNavBarIsVisible(this, true);
            Shell.SetTabBarIsVisible(this, false);
            // Load clears the list before refilling it, so repeated appearances do not duplicate
            // entries.
            vm.Load();
        }
    }
}
