/*
 * Gives every attendee avatar in the horizontal RSVP strip a fixed size of 36 by 36 points,
 * whatever item sits at the index path.
 */
using CoreGraphics;
using Foundation;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells;

public class AttendeeCollectionLayoutDelegate : UICollectionViewDelegateFlowLayout
{
    public override CGSize GetSizeForItem(UICollectionView collectionView, UICollectionViewLayout layout, NSIndexPath indexPath)
    {
        var dataSource = collectionView.DataSource as AttendeeCollectionViewSource;
        var item = dataSource.Items[indexPath.Row];

        var height = 36;
        var width = 36;

        return new CGSize(width, height);
    }
}
