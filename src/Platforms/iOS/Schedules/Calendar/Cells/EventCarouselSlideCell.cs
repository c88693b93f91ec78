/*
 * Renders one carousel day as a page holding its own vertical collection of that day's events. A
 * loading overlay with a spinner and the day number stays up while events load. SetUi binds a
 * CarouselDay and asks it, through UpdateEvents, to deliver the list to UpdateEventList. It also
 * hands the day a callback to refresh rows. Scroll and deceleration events from the inner list
 * flow from CollectionLayoutDelegate through this cell's virtual handlers to the owner's actions.
 */
using System;
using System.Linq;
using System.Threading;
using LanvaNix.Features;
using LanvaNix.Features.Schedules.Model;
using UIKit;
using Foundation;
using CoreGraphics;
using Microsoft.Maui.ApplicationModel;
using System.Collections.Generic;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells
{
    [Register ("EventCarouselSlideCell")]
	public class EventCarouselSlideCell : UICollectionViewCell
	{
        [Outlet]
        UIActivityIndicatorView activityIndicatorView { get; set; }

        [Outlet]
		UIView loadingView { get; set; }

        [Outlet]
		UICollectionView scheduleDayCollectionView { get; set; }

		public const string Key = "EventCarouselSlideCell";
		public readonly static UINib Nib;
		/// <summary>
		/// Replaced on each SetUi, and the previous one is cancelled, so a load started for an
		/// earlier day sees cancellation through its token.
		/// </summary>
		protected CancellationTokenSource cancellationTokenSource;
		protected ScheduleDayCollectionViewSource scheduleDayCollectionViewSource;
		protected CarouselDay item;
		public Action<nfloat> OnScrollingAction { protected get; set; }
		public Action OnDecelerationEndedAction { protected get; set; }

		protected EventCarouselSlideCell (IntPtr handle) : base (handle)
		{
			// Note: this .ctor should not contain any initialization logic.
		}

		static EventCarouselSlideCell ()
		{
			Nib = UINib.FromName (Key, NSBundle.MainBundle);
		}

		public override void AwakeFromNib()
		{
            this.loadingView.UserInteractionEnabled = true;
            this.loadingView.BackgroundColor = UIColor.SystemGroupedBackground.ColorWithAlpha(0.8f);

			var layout = scheduleDayCollectionView.CollectionViewLayout as UICollectionViewFlowLayout;
            layout.ScrollDirection = UICollectionViewScrollDirection.Vertical;
            // The delegate installed below returns 0 for inter-item spacing, which takes
            // precedence over this layout value.
            layout.MinimumInteritemSpacing = 4;
			scheduleDayCollectionViewSource = new ScheduleDayCollectionViewSource();
			scheduleDayCollectionViewSource.MakeRegistrations(scheduleDayCollectionView);

			// The delegate's callbacks go through this cell's virtual methods rather than directly
			// to the owner's actions, so subclasses can intercept them.
			scheduleDayCollectionView.Delegate = new CollectionLayoutDelegate { OnScrollingAction = OnScrolling, OnDecelerationEndedAction = OnDecelerationEnded };
			scheduleDayCollectionView.ShowsHorizontalScrollIndicator = false;
			scheduleDayCollectionView.ShowsVerticalScrollIndicator = false;
            scheduleDayCollectionView.AlwaysBounceVertical = true;
        }

		protected virtual void OnScrolling(nfloat y) => OnScrollingAction?.Invoke(y);

		protected virtual void OnDecelerationEnded() => OnDecelerationEndedAction?.Invoke();

		public virtual void SetUi(CarouselDay carouselDay)
		{
			cancellationTokenSource?.Cancel();
			cancellationTokenSource = new CancellationTokenSource();
            // True only on the first bind of this cell instance; it is passed to UpdateEvents as
            // the last argument.
            var firstLoading = item == null;
            item = carouselDay;
			activityIndicatorView.StartAnimating();

            // The day number is written only if the overlay's first subview is a label.
            if (loadingView.Subviews.FirstOrDefault() is UILabel dateLabel)
            {
                dateLabel.Text = item.Date.Day.ToString();
            }

			loadingView.Hidden = false;
			// Lets the day request a row refresh later through this cell.
			item.RefreshItemInPositionAction = new Action<int>(RefreshItemInPosition);
			// UpdateEvents receives UpdateEventList as the delivery callback along with the
			// current token.
			item?.UpdateEvents?.Invoke(item, UpdateEventList, cancellationTokenSource.Token, firstLoading);
		}

		protected virtual void RefreshItemInPosition(int position)
		{
			var indexPath = NSIndexPath.FromRowSection(position, section: 0);
			// The position is not used for the reload: the whole list reloads, on the main thread.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				var currentItems = scheduleDayCollectionViewSource.Items;
				scheduleDayCollectionView.ReloadData();
			});
		}

		protected virtual void UpdateEventList(List<DayWrapper> items)
		{
			scheduleDayCollectionViewSource.SetItems(items, item);
            scheduleDayCollectionView.ReloadData();
            // Scrolls back to the top without animation so a reused page does not keep the
            // previous day's offset.
            scheduleDayCollectionView.SetContentOffset(new CGPoint(0, 0), false);
            // Invalidating the layout makes the flow layout ask GetSizeForItem again for the new
            // items.
            scheduleDayCollectionView.CollectionViewLayout.InvalidateLayout();
            activityIndicatorView.StopAnimating();
            loadingView.Hidden = true;
		}

		/// <summary>
		/// Disposes each outlet that is still set and clears the reference, so a second call skips
		/// them.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (scheduleDayCollectionView != null)
			{
				scheduleDayCollectionView.Dispose();
				scheduleDayCollectionView = null;
			}

			if (loadingView != null)
			{
				loadingView.Dispose();
				loadingView = null;
			}

			if (activityIndicatorView != null)
			{
				activityIndicatorView.Dispose();
				activityIndicatorView = null;
			}
		}
	}
}
