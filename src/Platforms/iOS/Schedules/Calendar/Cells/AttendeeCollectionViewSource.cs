/*
 * Feeds a single-section collection view of AttendeeAvatarViewCell items from the Items list.
 * MakeRegistrations must run before the first reload so that the nib is registered and this object
 * is the data source.
 */
using System.Collections.Generic;
using Foundation;
using LanvaNix.Features;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells;

public class AttendeeCollectionViewSource : UICollectionViewDataSource
{
    public List<AttendeeWrapper> Items { get; set; }
    /// <summary>
    /// A null list reports zero items instead of throwing.
    /// </summary>
    public int ItemCount => Items?.Count ?? 0;

    public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
    {
        var item = Items[indexPath.Row];

        var cell = collectionView.DequeueReusableCell(AttendeeAvatarViewCell.Key, indexPath) as AttendeeAvatarViewCell;
        cell.SetUi(item);
        return cell;
    }

    public override nint GetItemsCount(UICollectionView collectionView, nint section)
    {
        return ItemCount;
    }

    public override nint NumberOfSections(UICollectionView collectionView)
    {
        return 1;
    }

    /// <summary>
    /// Only swaps the list reference; the collection view must be reloaded to show the new items.
    /// </summary>
    public virtual void SetItems(List<AttendeeWrapper> items)
    {
        Items = items;
    }

    public virtual void MakeRegistrations(UICollectionView collectionView)
    {
        collectionView.RegisterNibForCell(AttendeeAvatarViewCell.Nib, AttendeeAvatarViewCell.Key);
        collectionView.DataSource = this;
    }
}
