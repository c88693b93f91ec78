/*
 * The native calendar that ScheduleViewHandler loads from its nib. ScheduleViewModel drives it
 * through IScheduleViewManager: the month and week day lists, the month and selected-day labels,
 * the busy state and a carousel of days (the day before, the selected day, the day after), each an
 * EventCarouselSlideCell listing that day's events. Swiping the carousel moves the selected day;
 * the toolbar offers the filter, today and (for a team's schedule) back.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using LanvaNix.Features;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Platforms.iOS.Schedules.Calendar.Cells;
using LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;
using Microsoft.Maui.ApplicationModel;
using Schedule.iOS.Schedule.Calendar.Utils;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar;

/// <summary>
/// Exposes the class to Objective-C as ScheduleView, so the nib can create it and connect the
/// outlets below.
/// </summary>
[Register("ScheduleView")]
public class ScheduleView : UIView, IScheduleViewManager
{
    [Outlet]
    private UIView calendarContainer { get; set; }

    [Outlet]
    private UILabel monthLabel { get; set; }

    [Outlet]
    private UILabel selectedDayLabel { get; set; }

    [Outlet]
    private UIView todayButton { get; set; }

    [Outlet]
    private UIImageView filterImage { get; set; }

    [Outlet]
    private UIImageView backImage { get; set; }

    [Outlet]
    private UIActivityIndicatorView loadingIndicator { get; set; }

    [Outlet]
    private UICollectionView carouselCollectionView { get; set; }

    /// <summary>
    /// pageViewManager handles navigating back, and viewModel is created when a manager is first
    /// assigned. carouselSource and calendarHeight are set only in Initialize.
    /// </summary>
    protected IPageViewManager pageViewManager;
    protected ScheduleViewModel viewModel;
    protected ScheduleCarouselSource carouselSource;
    protected nfloat calendarHeight;

    /// <summary>
    /// The runtime calls this while loading the nib; outlets are not set up here, so all setup
    /// waits for Initialize.
    /// </summary>
    protected ScheduleView(IntPtr handle) : base(handle)
    {
    }

    /// <summary>
    /// The month and week lists and their middle indexes are only stored by ReloadMonthCalendar and
    /// ReloadWeekCalendar.
    /// </summary>
    public IList<CalendarDay> MonthDays { get; protected set; }
    public IList<CalendarDay> WeekDays { get; protected set; }
    public IList<CarouselDay> CarouselDays { get; protected set; }
    public int MidMonthIndex { get; protected set; }
    public int MidWeekIndex { get; protected set; }
    public bool IsWeekView { get; protected set; } = true;
    /// <summary>
    /// Set by OnLoadingError to the last reported loading failure.
    /// </summary>
    public Exception LoadingError { get; protected set; }

    /// <summary>
    /// Assigning the first non-null manager creates the ScheduleViewModel for this view and starts
    /// its Load. Later assignments only swap the manager, so the model keeps its state. The manager
    /// methods below use carouselSource, which only Initialize creates, so Initialize is expected
    /// to have run before the model calls them.
    /// </summary>
    public IPageViewManager PageViewManager
    {
        get => pageViewManager;
        set
        {
            pageViewManager = value;
            if (pageViewManager != null && viewModel == null)
            {
                viewModel = new ScheduleViewModel(this);
                viewModel.Load();
            }
        }
    }

    /// <summary>
    /// Sizes the calendar area to the given height across the full width, makes the carousel a
    /// horizontal pager and wires the toolbar taps. Call it once after the nib loads, because each
    /// call adds another set of tap recognizers.
    /// </summary>
    public virtual void Initialize(int calendarHeight)
    {
        this.calendarHeight = calendarHeight;
        calendarContainer.Frame = new CGRect(0, 0, Bounds.Width, calendarHeight);

        // Zero interitem spacing, together with the delegate's zero line spacing and full-bounds
        // item size, makes each page exactly one carousel width, so paging lands on whole days.
        var layout = carouselCollectionView.CollectionViewLayout as UICollectionViewFlowLayout;
        layout.ScrollDirection = UICollectionViewScrollDirection.Horizontal;
        layout.MinimumInteritemSpacing = 0;
        carouselCollectionView.PagingEnabled = true;
        carouselCollectionView.ShowsHorizontalScrollIndicator = false;
        carouselSource = new ScheduleCarouselSource(OnDayScrolled);
        carouselSource.MakeRegistrations(carouselCollectionView);
        // The delegate reports the page index once a swipe settles, and OnCarouselPageChanged
        // turns that index into a day move.
        carouselCollectionView.Delegate = new ScheduleCarouselLayoutDelegate(OnCarouselPageChanged);

        monthLabel.Font = monthLabel.Font.Rounded();
        selectedDayLabel.Font = selectedDayLabel.Font.Rounded();
        // The toolbar starts with the filter off and back hidden; UpdateToolbarView sets both
        // again after each carousel reload.
        filterImage.Image = ScheduleImageUtil.ImageOfFilter_Off_Light;
        backImage.Image = ScheduleImageUtil.ImageOfIc_back;
        backImage.Hidden = true;

        // Image views ignore touches by default, so interaction is enabled before the tap
        // recognizers are added.
        filterImage.UserInteractionEnabled = true;
        filterImage.AddGestureRecognizer(new UITapGestureRecognizer(OnFilterClicked));
        backImage.UserInteractionEnabled = true;
        backImage.AddGestureRecognizer(new UITapGestureRecognizer(OnBackClicked));
        todayButton.UserInteractionEnabled = true;
        todayButton.AddGestureRecognizer(new UITapGestureRecognizer(OnTodayClicked));
    }

    /// <summary>
    /// Fades the icon first, then lets the model handle filtering; before the model exists, only
    /// the fade happens.
    /// </summary>
    protected virtual void OnFilterClicked()
    {
        ScheduleUtil.AddFeedbackEffect(filterImage);
        viewModel?.OnFilterTapped();
    }

    /// <summary>
    /// Back goes through the page manager, not the model; UpdateToolbarView shows the back image
    /// only for a team schedule.
    /// </summary>
    protected virtual void OnBackClicked()
    {
        ScheduleUtil.AddFeedbackEffect(backImage);
        PageViewManager?.NavigateBack();
    }

    /// <summary>
    /// Bounces the today button, then asks the model to reset the calendar.
    /// </summary>
    protected virtual void OnTodayClicked()
    {
        ScheduleUtil.AddBouncingEffects(todayButton, BounceSpeed.Fast);
        viewModel?.ResetCalendar();
    }

    // The carousel shows the day before, the selected day and the day after; landing on a side page moves the day.
    protected virtual void OnCarouselPageChanged(int page)
    {
        // The middle page means no change. Page 0 moves back one day and page 2 moves forward one
        // day, after which ReloadCarouselItems centers page 1 again.
        if (page == ScheduleCarouselSource.SelectedDayPage)
        {
            return;
        }

        viewModel?.MoveDay(page < ScheduleCarouselSource.SelectedDayPage ? ScrollDirection.Back : ScrollDirection.Forward);
    }

    // Scrolling down a day's events folds the month calendar to its week row.
    protected virtual void OnDayScrolled(nfloat y)
    {
        // A y of zero or less does nothing, and neither does any call once IsWeekView is true.
        if (y > 0 && !IsWeekView)
        {
            CollapseToWeekView();
        }
    }

    #region IScheduleViewManager

    /// <summary>
    /// UIKit views must be touched on the main thread, so background callers go through
    /// InvokeActionOnMainThread.
    /// </summary>
    public virtual void IsBusy(bool isBusy)
    {
        if (isBusy)
        {
            loadingIndicator.StartAnimating();
        }
        else
        {
            loadingIndicator.StopAnimating();
        }
    }

    /// <summary>
    /// Records the failure and stops the spinner; nothing is shown to the user here.
    /// </summary>
    public virtual void OnLoadingError(Exception ex)
    {
        LoadingError = ex;
        loadingIndicator.StopAnimating();
    }

    /// <summary>
    /// Only stores the days and middle index for later reads.
    /// </summary>
    public virtual void ReloadMonthCalendar(IList<CalendarDay> monthDays, int midMonthIndex, bool forceRefresh)
    {
        MonthDays = monthDays;
        MidMonthIndex = midMonthIndex;
    }

    public virtual void ReloadWeekCalendar(IList<CalendarDay> weekDays, int midWeekIndex, bool forceRefresh)
    {
        WeekDays = weekDays;
        MidWeekIndex = midWeekIndex;
    }

    /// <summary>
    /// The filter icon follows IsFiltering, back shows only for a team schedule, and today hides
    /// when the selected day is already today. With a null model, the filter shows off, back hides
    /// and today shows.
    /// </summary>
    public virtual void UpdateToolbarView()
    {
        filterImage.Image = viewModel?.IsFiltering == true
            ? ScheduleImageUtil.ImageOfFilter_On_Light
            : ScheduleImageUtil.ImageOfFilter_Off_Light;
        backImage.Hidden = viewModel?.IsTeamSchedule != true;
        todayButton.Hidden = viewModel?.IsSelectedDateToday == true;
    }

    /// <summary>
    /// MAUI runs the action at once when already on the main thread; otherwise it queues the
    /// action.
    /// </summary>
    public virtual void InvokeActionOnMainThread(Action action)
    {
        MainThread.BeginInvokeOnMainThread(action);
    }

    /// <summary>
    /// Returns the calendar area to the height given to Initialize.
    /// </summary>
    public virtual void CollapseToWeekView()
    {
        IsWeekView = true;
        calendarContainer.Frame = new CGRect(0, 0, Bounds.Width, calendarHeight);
    }

    public virtual void ReloadMonthLabel(string calendarLabelText)
    {
        monthLabel.Text = calendarLabelText;
    }

    public virtual void RefreshSelectedDayLabel(string formattedDate)
    {
        selectedDayLabel.Text = formattedDate;
    }

    /// <summary>
    /// Replaces the days, reloads and jumps without animation to page 1, so the selected day is
    /// centered again after every move and a swipe can go either way. carouselDays needs at least
    /// two entries, because the scroll targets index 1. The toolbar is refreshed last because the
    /// selected day may have changed.
    /// </summary>
    public virtual void ReloadCarouselItems(IList<CarouselDay> carouselDays)
    {
        CarouselDays = carouselDays;
        carouselSource.SetItems(carouselDays);
        carouselCollectionView.ReloadData();
        carouselCollectionView.ScrollToItem(NSIndexPath.FromItemSection(ScheduleCarouselSource.SelectedDayPage, 0), UICollectionViewScrollPosition.CenteredHorizontally, false);
        UpdateToolbarView();
    }

    #endregion

    /// <summary>
    /// Serves the carousel pages from Items in order, one EventCarouselSlideCell per CarouselDay.
    /// </summary>
    public class ScheduleCarouselSource : UICollectionViewDataSource
    {
        /// <summary>
        /// Index of the selected day within Items: ReloadCarouselItems scrolls to it, and
        /// OnCarouselPageChanged compares against it.
        /// </summary>
        public const int SelectedDayPage = 1;
        protected readonly Action<nfloat> onDayScrolled;

        public ScheduleCarouselSource(Action<nfloat> onDayScrolled)
        {
            this.onDayScrolled = onDayScrolled;
        }

        public IList<CarouselDay> Items { get; protected set; }

        public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
        {
            // Cells are reused, so the scroll callback and content are set again on every dequeue.
            // The cast relies on MakeRegistrations having registered the slide cell nib under Key.
            var cell = collectionView.DequeueReusableCell(EventCarouselSlideCell.Key, indexPath) as EventCarouselSlideCell;
            cell.OnScrollingAction = onDayScrolled;
            cell.SetUi(Items[(int)indexPath.Row]);
            return cell;
        }

        public override nint GetItemsCount(UICollectionView collectionView, nint section)
        {
            // Reports zero pages until SetItems supplies a list.
            return Items?.Count ?? 0;
        }

        /// <summary>
        /// Does not reload the view; ReloadCarouselItems calls ReloadData right after this.
        /// </summary>
        public virtual void SetItems(IList<CarouselDay> items)
        {
            Items = items;
        }

        public virtual void MakeRegistrations(UICollectionView collectionView)
        {
            // Registers the nib and installs this object as the data source; this must happen
            // before the first reload so dequeueing finds the cell.
            collectionView.RegisterNibForCell(EventCarouselSlideCell.Nib, EventCarouselSlideCell.Key);
            collectionView.DataSource = this;
        }
    }

    /// <summary>
    /// Sizes every page to the carousel's bounds and reports which page a swipe settled on.
    /// </summary>
    public class ScheduleCarouselLayoutDelegate : UICollectionViewDelegateFlowLayout
    {
        protected readonly Action<int> onPageChanged;

        public ScheduleCarouselLayoutDelegate(Action<int> onPageChanged)
        {
            this.onPageChanged = onPageChanged;
        }

        public override CGSize GetSizeForItem(UICollectionView collectionView, UICollectionViewLayout layout, NSIndexPath indexPath)
        {
            // Each item fills the collection view, so one item is one page.
            return collectionView.Bounds.Size;
        }

        public override nfloat GetMinimumLineSpacingForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
        {
            return 0;
        }

        /// <summary>
        /// Runs when scrolling comes to rest after deceleration.
        /// </summary>
        public override void DecelerationEnded(UIScrollView scrollView)
        {
            var width = scrollView.Bounds.Width;
            // A zero width, as before layout, reports nothing.
            if (width > 0)
            {
                // Offset divided by width, rounded, gives the page. With a width of 375, an offset
                // of 0 gives 0, 375 gives 1 and 750 gives 2.
                onPageChanged?.Invoke((int)Math.Round((double)(scrollView.ContentOffset.X / width)));
            }
        }
    }
}
