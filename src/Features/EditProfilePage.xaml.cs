/*
 * Edit-profile page that registers itself with its view model as view manager, so the view model
 * can call back into it. On appearing it hides the shell tab bar and shows the nav bar; the view
 * model can then ask it to add the save button and title, or to open or close the bottom sheet,
 * all run on the main thread.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using LanvaNix.Features;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix._Common;
using LanvaNix._Common.Components;
using System;
using System.Threading.Tasks;

namespace LanvaNix.Features
{
    public partial class EditProfilePage : MauiContentPage<EditProfileViewModel>
    {

        public EditProfilePage(EditProfileViewModel viewModel)
            : base(viewModel)
        {
           
            InitializeComponent();
            // Set after InitializeComponent so view model callbacks find named controls such as
            // genericBottomSheet already created.
            ViewModel.ViewManager = this;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Shell.SetTabBarIsVisible(this, false);
            Shell.SetNavBarIsVisible(this, true);
        }

        public virtual void UpdateTitle()
        {
            // Posted rather than awaited, so the toolbar and title change after this method
            // returns.
            MainThread.BeginInvokeOnMainThread(() =>
            {

                ToolbarItems.Add(new ToolbarItem
                {
                    Text = AppResources.Save,
                    Command = ViewModel.SaveTeamCommand
                });

                Title = AppResources.EditProfile;
            });
        }

        public virtual async Task ShowGenericBottomSheetViewAsync()
        {
            // Awaits the sheet's own task, so callers resume only after opening finishes.
            await MainThread.InvokeOnMainThreadAsync(genericBottomSheet.OpenBottomSheetAsync);
        }

        public virtual async Task DismissGenericBottomSheetViewAsync()
        {
            await MainThread.InvokeOnMainThreadAsync(genericBottomSheet.CloseBottomSheetAsync);
        }
    }
}
