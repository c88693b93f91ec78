/*
 * Schedule page that registers itself as view manager with its view model and native schedule
 * view, and on each appearance reloads data and sets its layout by whether a team is set.
 */
using LanvaNix._Common;
using LanvaNix._Common.Utils;

namespace LanvaNix.Features;

public partial class SchedulesPage : BaseContentPage, IPageViewManager
{
    public SchedulesPage(SchedulePageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.ViewManager = this;
        ViewModel.OnPageLoaded();
        nativeScheduleView.PageViewManager = this;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        ViewModel.LoadPage();

        // With a team, the shell tab bar is hidden and a 38-unit bottom margin is kept; without
        // one, the page's own tabbar is hidden instead and the margin resets to zero.
        if (ViewModel.Team is not null)
        {
            Shell.SetTabBarIsVisible(this, false);
            nativeScheduleView.Margin = new Thickness(0, 0, 0, 38);
            return;
        }

        Shell.SetTabBarIsVisible(this, true);
        tabbar.IsVisible = false;
        tabbar.BackgroundColor = Colors.Transparent;
        nativeScheduleView.Margin = new Thickness(0, 0, 0, 0);
    }

    public override CommunityToolkit.Maui.Core.StatusBarStyle GetStatusBarStyle()
    {
        return CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent;
    }

    public async virtual Task ShowAttendeeBottomViewAsync()
    {
        // Opening the sheet touches UI, so it is marshalled to the main thread.
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            return attendeesBottomSheet.OpenBottomSheetAsync(this);
        });
    }

    public SchedulePageViewModel ViewModel { get; set; }
    public ScheduleViewModel CalendarViewModel { get; set; }

    public virtual void NavigateBack()
    {
        LanvaNix._Common.Utils.Navigation.NavigateBack(null, "..");
    }
}
