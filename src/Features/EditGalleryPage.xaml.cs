/*
 * Hosts the media edit screen: the constructor links the injected view model to this page as its
 * ViewManager and binding context, then fires the view model's page-loaded hook. Each appearance
 * asks the view model to load, which calls back into UpdateTitle, and the tab bar is hidden while
 * the navigation bar is shown.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;
using Microsoft.Maui.ApplicationModel;

namespace LanvaNix.Features
{
    public partial class ManageMediaPage : ContentPage
    {
        protected ManageMediaViewModel ViewModel { get; set; }

        public ManageMediaPage(ManageMediaViewModel viewmodel)
        {
            InitializeComponent();

            ViewModel = viewmodel;
            // ViewModel.Load calls ViewManager.UpdateTitle, so this link has to be set before
            // OnAppearing runs.
            ViewModel.ViewManager = this;
            BindingContext = viewmodel;
            
            ViewModel.OnPageLoaded();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.Load();

            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, true);
        }

        public virtual void UpdateTitle()
        {
            // Toolbar items and Title are page UI, so the change is posted to the main thread; the
            // check item runs the view model's save command.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = ImageResourceManager.Instance.Check,
                    Command = ViewModel.SaveMediaCommand
                });

                Title = AppResources.Edit;
            });
        }
    }
}
