/*
 * Supplies a single-section collection view whose rows are either event cards or zero-state
 * placeholders, choosing the cell by the runtime type of each DayWrapper. MakeRegistrations
 * registers both nibs and installs this object as the data source. SetItems stores the day's list
 * together with its CarouselDay, and a reload is needed afterwards to show them.
 */
using System;
using System.Collections.Generic;
using Foundation;
using LanvaNix.Features;
using LanvaNix.Features.Schedules.Model;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells;

public class ScheduleDayCollectionViewSource : UICollectionViewDataSource
{
    public CarouselDay ItemDay { get; set; }

    public List<DayWrapper> Items { get; set; }
    public int ItemCount => Items?.Count ?? 0;

    public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
    {
        var item = Items[indexPath.Row];

        // Handling single/zero state cells
        if (item is EventWrapper eve)
        {
            var cell = collectionView.DequeueReusableCell(EventViewCell.Key, indexPath) as EventViewCell;
            cell.SetUi(eve);
            return cell;
        }
        else if (item is ZeroStateEventWrapper zs)
        {
            var cell = collectionView.DequeueReusableCell(EmptyEventViewCell.Key, indexPath) as EmptyEventViewCell;
            cell.SetUi(zs.State);
            return cell;
        }

        // Any other wrapper type, or a null entry, throws; for a null entry the message ends right
        // after the colon because the type name is null.
        throw new TypeLoadException("Unnespected type:" + item?.GetType()?.FullName);
    }

    public override nint GetItemsCount(UICollectionView collectionView, nint section)
    {
        return ItemCount;
    }

    public override nint NumberOfSections(UICollectionView collectionView)
    {
        return 1;
    }

    public virtual void SetItems(List<DayWrapper> items, CarouselDay itemDay)
    {
        Items = items;
        ItemDay = itemDay;
    }

    public virtual void MakeRegistrations(UICollectionView collectionView)
    {
        collectionView.RegisterNibForCell(EventViewCell.Nib, EventViewCell.Key);
        collectionView.RegisterNibForCell(EmptyEventViewCell.Nib, EmptyEventViewCell.Key);
        collectionView.DataSource = this;
    }
}
