/*
 * Builds the developer-mode settings list. Load empties the collection and then fills it with
 * three entries, whose actions show a crash confirmation, show an in-development alert, or
 * navigate to the test home page. Errors while filling the list are passed to HandleError.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features.Settings.DeveloperMode
{
    public class DeveloperModeViewModel : BaseViewModel
    {
        public ObservableCollection<ViewItem> DeveloperModeSettings { get; } = new ObservableCollection<ViewItem>();

        public virtual void Load()
        {
            DeveloperModeSettings.Clear();
            // The task is discarded rather than awaited; because the method body has no await, all
            // three items are added before Load returns.
            _ = LoadDeveloperModeSettingsAsync();
        }

        protected virtual async Task LoadDeveloperModeSettingsAsync()
        {
            try
            {
                // Each action ignores its argument; this one starts the confirmation flow without
                // awaiting it.
                DeveloperModeSettings.Add(new SimpleSettingItem
                {
                    Title = AppResources.SimulatedCrash, 
                    Action = (_) => ShowSimulatedCrashAlertAsync()
                });
                
                DeveloperModeSettings.Add(new SimpleSettingItem
                {
                    Title = AppResources.DeviceLogs, 
                    Action = (_) => Alerts.DisplayAlert(AppResources.StillInDevelopment)
                });

                DeveloperModeSettings.Add(new SimpleSettingItem
                {
                    Title = "Test Home Page",
                    Action = (_) => Navigation.NavigateTo(Routes.Instance.TestHomePage)
                });
            }
            catch (Exception e)
            {
                HandleError(e);
            }
        }

        protected virtual async Task ShowSimulatedCrashAlertAsync()
        {
            var response = await Alerts.DisplayActionAlertAsync(AppResources.Areyousure, "This will cause a crash in AppCenter for Debug only");
            // Only a true answer goes on; any other response ends here.
            if (response is true)
            {
                try
                {

                }
                catch (Exception e)
                {
                    HandleError(e);
                }
            }
        }
    }
}
