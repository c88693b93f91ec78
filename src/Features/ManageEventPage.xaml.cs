/*
 * Code-behind for an event add/edit page that hands itself to its view model as ViewManager, so
 * the view model can drive the page through the public virtual methods: opening and closing the
 * time zone, frequency and status bottom sheets, toggling named cells, setting the title and
 * toolbar, and animating an error message. Most of these calls are moved onto the main thread. The
 * frequency picker handler shows the week-day, month-day and end containers that fit the chosen
 * frequency and sets a default end date.
 */
using LanvaNix._Common;
using LanvaNix._Common.Components;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules.Cells;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public partial class ManageEventPage : BaseContentPage
{
    public ManageEventViewModel ViewModel
    {
        get;
        set;
    }

    public ManageEventPage(ManageEventViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        ViewModel = viewModel;
        // Gives the view model a reference back to this page, which the page's public methods rely
        // on.
        ViewModel.ViewManager = this;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);
        // Runs on every appearance, not only the first, so the page reloads whenever it is shown
        // again.
        ViewModel.LoadPage();
        
        ViewModel.UpdateLocationItems();
    }

    public virtual async Task ShowTimeZoneBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(timeZonesBottomSheet.OpenBottomSheetAsync);
    }

    public virtual async Task DismissTimeZoneBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(timeZonesBottomSheet.CloseBottomSheetAsync);
    }
    
    public virtual async Task ShowFrequencyBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(frequencyBottomSheet.OpenBottomSheetAsync);
        // Reruns the picker handler so the containers match the current frequency. The handler
        // overwrites EndsFrequency with a default or the series end, so the value held before it
        // runs is saved and restored.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            var endsFrequency = ViewModel.EndsFrequency;
            FrequencyPicker_SelectedIndexChanged(null, EventArgs.Empty);
            ViewModel.EndsFrequency = endsFrequency;
        });
    }

    public virtual async Task DismissFrequencyBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(frequencyBottomSheet.CloseBottomSheetAsync);
    }

    public virtual void ShowOrHideCellItem(bool show, string cellName)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // If no element has this name, or it is not a ContentView, nothing changes and no
            // error is raised.
            if (FindByName(cellName) is Microsoft.Maui.Controls.ContentView item)
            {
                item.IsVisible = show;
            }
        });
    }

    protected virtual void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
    }

    protected virtual void FrequencyPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Falls back to -1 when the view model, list or selection is missing. No case matches -1,
        // so the containers keep their current visibility.
        var option = ViewModel?.FrequencyList?.IndexOf(ViewModel?.SelectedFrequency) ?? -1;
        // True only when an existing series has the same frequency as the selected option.
        var repeating =
            ViewModel.EventSerie != null &&
            (int) ManageEventViewModel.FrequencyCode(ViewModel.EventSerie.Frequency) == option;
        
        switch (option)
        {
            case (int) FrequencyOption.None:
                weekDaysContainer.IsVisible = false;
                monthDaysContainer.IsVisible = false;
                EndsContainer.IsVisible = false;
                break;

            case (int) FrequencyOption.Daily:
                weekDaysContainer.IsVisible = false;
                monthDaysContainer.IsVisible = false;
                EndsContainer.IsVisible = true;
                // The default end keeps the start's time of day. A start at 10:00 gives an end at
                // 10:00 five days later; weekly uses 35 days, bi-weekly 70 days and monthly one
                // year.
                ViewModel.EndsFrequency = ViewModel.StartDateTimeViewItem.DateTime.AddDays(5);
                break;

            case (int) FrequencyOption.Weekly:
                weekDaysContainer.IsVisible = true;
                monthDaysContainer.IsVisible = false;
                EndsContainer.IsVisible = true;
                ViewModel.EndsFrequency = ViewModel.StartDateTimeViewItem.DateTime.AddDays(35);
                break;

            case (int) FrequencyOption.BiWeekly:
                weekDaysContainer.IsVisible = true;
                monthDaysContainer.IsVisible = false;
                EndsContainer.IsVisible = true;
                ViewModel.EndsFrequency = ViewModel.StartDateTimeViewItem.DateTime.AddDays(70);
                break;

            case (int) FrequencyOption.Monthly:
                weekDaysContainer.IsVisible = false;
                monthDaysContainer.IsVisible = true;
                EndsContainer.IsVisible = true;
                ViewModel.EndsFrequency = ViewModel.StartDateTimeViewItem.DateTime.AddYears(1);
                break;
        }

        // For an existing series whose frequency is still selected, its own end, converted to the
        // event's local time zone, replaces the default.
        if (repeating && ViewModel.EventSerie?.EndDateTime != null)
        {
            var endDateTime = ViewModel.EventSerie?.EndDateTime?
                .DateTimeInTimeZone(ViewModel.Event.LocalTimezone, ViewModel.SETimeZones);
            if (endDateTime != null)
            {
                ViewModel.EndsFrequency = (DateTime)endDateTime;
            }
        }
    }

    public virtual void UpdateTitle(Event item)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // A null item means a new event, so the "Add" and "NewEvent" resource strings are
            // used. Otherwise "Update" and "EditEvent" are used.
            var title = item == null ? ViewModel.AppResourceManager["Add"].ToString() : ViewModel.AppResourceManager["Update"].ToString();
            ToolbarItems?.Clear();
            ToolbarItems?.Add(new()
            {
                Text = title,
                Command = ViewModel.CreateEventCommand
            });
            
            Title = item == null ? ViewModel.AppResourceManager["NewEvent"].ToString() : ViewModel.AppResourceManager["EditEvent"].ToString();

            // Depends on the view model's Event, not on the item argument.
            if (ViewModel?.Event == null)
            {
                eventStatusItemView.IsVisible = false;
            }
        });
    }
    
    public virtual void ShowEventStatusBottomView()
    {
        // The returned task is not awaited, so the method returns before the sheet has opened.
        MainThread.InvokeOnMainThreadAsync(eventStatusWrapper.OpenBottomSheetAsync);
    }

    public virtual void CloseEventStatusBottomView()
    {
        MainThread.InvokeOnMainThreadAsync(eventStatusWrapper.CloseBottomSheetAsync);
    }

    public virtual void HideDeleteEventOption()
    {
        // nameof gives the string that FindByName looks up, so it only works if the element's
        // x:Name matches the field name.
        ShowOrHideCellItem(false, nameof(deleteEventViewItem));
    }
    
    public virtual void AnimateErrorMessage()
    {
         MainThread.InvokeOnMainThreadAsync(async () =>
        {
            // Resetting to 0 makes each call play the full 300 ms fade from invisible.
            weekDaysErrorMessage.Opacity = 0;
            await weekDaysErrorMessage.FadeTo(1, 300);
        });
    }
}
