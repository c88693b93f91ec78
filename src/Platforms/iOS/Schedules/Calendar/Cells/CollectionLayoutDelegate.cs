/*
 * Sizes the rows of a vertical day-of-events collection and passes its scroll and deceleration
 * events on to callbacks. GetSizeForItem reads the item at the row from the collection view's data
 * source. A zero-state item gets a large fixed block. An event item gets a height built from a
 * base plus one block per section it shows, where each block carries a trailing separator. The
 * flow-layout overrides give each section 10-point top and bottom insets and zero spacing between
 * cells.
 */
using System;
using CoreGraphics;
using Foundation;
using LanvaNix.Features;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells
{
	// Helps to determine the correct cell size
	public class CollectionLayoutDelegate : UICollectionViewDelegateFlowLayout
	{
		/// <summary>
		/// Set by the owner to receive the vertical content offset on every scroll.
		/// </summary>
		public Action<nfloat> OnScrollingAction { protected get; set; }
		public Action OnDecelerationEndedAction { protected get; set; }

		public override CGSize GetSizeForItem(UICollectionView collectionView, UICollectionViewLayout layout, NSIndexPath indexPath)
		{
			// Requires the data source to be a ScheduleDayCollectionViewSource, because the Items
			// lookup below runs on the cast result.
			var datasource = collectionView.DataSource as ScheduleDayCollectionViewSource;
			var currentItem = datasource.Items[indexPath.Row];

			nfloat firstSpacingForSeparator = 36, attandeesSection = 48, showScoreSection = 48,
					locationSection = 42, attanSection2 = 24, eventActionCellSection = 36;

			var bSize = (indexPath.Section == 0) ? collectionView.Bounds.Width : collectionView.Bounds.Width;

            var collViewWidth = collectionView.Bounds.Width;
			var collViewHeight = collectionView.Bounds.Height;

            var attendeeCellHeight = 18f;
            var vitalSpacing = 32;

            var s = new CGSize(collViewWidth, attendeeCellHeight + vitalSpacing);
            nfloat separatorSpacing = 8;

            // A zero-state item fills 80% of the visible height, for example 480 points in a
            // 600-point view, and skips all event sections.
            if (currentItem is ZeroStateEventWrapper)
            {
                return new CGSize(collViewWidth, collViewHeight * 0.8);
            }

            // Any item that is neither zero state nor EventWrapper leaves eventWrapper null, so
            // later property reads depend on one of the two types being present.
            var eventWrapper = currentItem as EventWrapper;

            // Worked example: base 18 + 32 = 50, plus 36 + 8 = 94, plus 48 + 8 for score or
            // attendees = 150, plus 42 + 8 for a location = 200, plus 36 + 8 for the action row of
            // a future event = 244, then minus 8 at the end = 236.
            s.Height += AddSpacing(firstSpacingForSeparator, separatorSpacing);

            if (eventWrapper.ShowScore)
            {
                s.Height += AddSpacing(showScoreSection, separatorSpacing);
            }
            else
            {
                s.Height += AddSpacing(attandeesSection, separatorSpacing);
            }

            var e = eventWrapper.Event;
            var hasLocationName = !string.IsNullOrWhiteSpace(eventWrapper.LocationName);
            var hasLocationAddress = !string.IsNullOrWhiteSpace(e.LocationAddress);
            var hasLocation = hasLocationName || hasLocationAddress;

            if (hasLocation)
            {
                s.Height += AddSpacing(locationSection, separatorSpacing);
            }

            // Past events get no action or attendee-link row; for future events the action row
            // takes priority, and the 24-point link row is added only when that row is absent.
            if (!eventWrapper.IsPastEvent)
            {
                if (eventWrapper.ShowAttendeeSection)
                {
                    s.Height += AddSpacing(eventActionCellSection, separatorSpacing);
                }
                else
                {
                    if (eventWrapper.ShowAttendeeLink)
                    {
                        s.Height += AddSpacing(attanSection2, separatorSpacing);
                    }
                }
            }

            // Each AddSpacing call adds a separator after its block, so removing one keeps
            // separators between blocks only.
            s.Height -= separatorSpacing;

            return new CGSize(bSize, s.Height);
		}

		/// <summary>
		/// Virtual so a subclass can change how each section block and its separator add up.
		/// </summary>
		protected virtual nfloat AddSpacing(nfloat newHeight, nfloat separatorSpacing) 
		{
			return newHeight + separatorSpacing;
		}

        public override void Scrolled(UIScrollView scrollView)
		{
			// Reports 0 when the scroll view is null.
			OnScrollingAction?.Invoke(scrollView?.ContentOffset.Y ?? 0);
		}

		public override void DecelerationEnded(UIScrollView scrollView) => OnDecelerationEndedAction?.Invoke();

        public override UIEdgeInsets GetInsetForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
        {
            return new UIEdgeInsets(10, 0, 10, 0);
        }

        /// <summary>
        /// Returning 0 here takes precedence over the flow layout's own spacing properties, so rows
        /// sit flush.
        /// </summary>
        public override nfloat GetMinimumLineSpacingForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
        {
            return 0;
        }

        public override nfloat GetMinimumInteritemSpacingForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
        {
            return 0;
        }
    }
}
