// Stands in for UIKit's collection views: UICollectionView builds its cells from its data source (nib-registered
// cell classes, sizes from a flow-layout delegate) and holds them; nothing is drawn.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public class UINib : NSObject
	{
		UINib(string name, NSBundle bundle)
		{
			Name = name;
			Bundle = bundle ?? NSBundle.MainBundle;
		}

		public string Name { get; }
		public NSBundle Bundle { get; }

		public static UINib FromName(string name, NSBundle bundle) => new UINib(name, bundle);

		public NSObject[] Instantiate(NSObject ownerOrNil, NSDictionary optionsOrNil) => Bundle.LoadNib(Name, ownerOrNil, optionsOrNil).ToArray<NSObject>();
	}

	public class UICollectionViewLayout : NSObject
	{
		public int InvalidationCount { get; private set; }

		/// <summary>
		/// Only counts calls in this stub; in UIKit invalidating also marks the layout stale so the
		/// collection view recomputes it on its next layout pass.
		/// </summary>
		public virtual void InvalidateLayout() => InvalidationCount++;
	}

	public enum UICollectionViewScrollDirection : long
	{
		Vertical,
		Horizontal,
	}

	public class UICollectionViewFlowLayout : UICollectionViewLayout
	{
		public UICollectionViewScrollDirection ScrollDirection { get; set; }
		public nfloat MinimumInteritemSpacing { get; set; } = 10;
		public nfloat MinimumLineSpacing { get; set; } = 10;
		public CGSize ItemSize { get; set; } = new CGSize(50, 50);
		public UIEdgeInsets SectionInset { get; set; }
	}

	public class UICollectionReusableView : UIView
	{
		public UICollectionReusableView()
		{
		}

		protected internal UICollectionReusableView(NativeHandle handle) : base(handle)
		{
		}

		public NSString ReuseIdentifier { get; internal set; }

		public virtual void PrepareForReuse()
		{
		}
	}

	public class UICollectionViewCell : UICollectionReusableView
	{
		public UICollectionViewCell()
		{
		}

		protected internal UICollectionViewCell(NativeHandle handle) : base(handle)
		{
		}

		public UIView ContentView { get; } = new UIView();
		public virtual bool Selected { get; set; }
		public virtual bool Highlighted { get; set; }
	}

	public class UIScrollViewDelegate : NSObject
	{
		public virtual void Scrolled(UIScrollView scrollView)
		{
		}

		public virtual void DecelerationEnded(UIScrollView scrollView)
		{
		}

		public virtual void DraggingEnded(UIScrollView scrollView, bool willDecelerate)
		{
		}
	}

	public class UICollectionViewDelegate : UIScrollViewDelegate
	{
		public virtual void ItemSelected(UICollectionView collectionView, NSIndexPath indexPath)
		{
		}
	}

	public class UICollectionViewDelegateFlowLayout : UICollectionViewDelegate
	{
		public virtual CGSize GetSizeForItem(UICollectionView collectionView, UICollectionViewLayout layout, NSIndexPath indexPath)
			=> (layout as UICollectionViewFlowLayout)?.ItemSize ?? CGSize.Empty;

		public virtual UIEdgeInsets GetInsetForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
			=> (layout as UICollectionViewFlowLayout)?.SectionInset ?? UIEdgeInsets.Zero;

		public virtual nfloat GetMinimumLineSpacingForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
			=> (layout as UICollectionViewFlowLayout)?.MinimumLineSpacing ?? 0;

		public virtual nfloat GetMinimumInteritemSpacingForSection(UICollectionView collectionView, UICollectionViewLayout layout, nint section)
			=> (layout as UICollectionViewFlowLayout)?.MinimumInteritemSpacing ?? 0;
	}

	public class UICollectionViewDataSource : NSObject
	{
		public virtual nint NumberOfSections(UICollectionView collectionView) => 1;

		public virtual nint GetItemsCount(UICollectionView collectionView, nint section) => 0;

		public virtual UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath) => throw new NotImplementedException("GetCell");
	}

	public class UICollectionView : UIScrollView
	{
		readonly Dictionary<string, UINib> nibs = new();
		readonly Dictionary<string, Type> classes = new();
		readonly Dictionary<(string, NSIndexPath), UICollectionViewCell> cells = new();
		List<(NSIndexPath path, UICollectionViewCell cell)> visible = new();

		public UICollectionView(CGRect frame, UICollectionViewLayout layout) : base(frame)
		{
			CollectionViewLayout = layout;
		}

		// As a nib makes it: with a flow layout.
		protected internal UICollectionView(NativeHandle handle) : base(handle)
		{
			CollectionViewLayout = new UICollectionViewFlowLayout();
		}

		public UICollectionViewLayout CollectionViewLayout { get; set; }
		public UICollectionViewDataSource DataSource { get; set; }
		public UICollectionViewDelegate Delegate { get; set; }

		/// <summary>
		/// Every item laid out by the last ReloadData counts as visible here, whatever the bounds
		/// and offset, whereas UIKit lists only the cells currently on screen.
		/// </summary>
		public UICollectionViewCell[] VisibleCells => visible.Select(v => v.cell).ToArray();
		public NSIndexPath[] IndexPathsForVisibleItems => visible.Select(v => v.path).ToArray();

		public void RegisterNibForCell(UINib nib, string reuseIdentifier) => nibs[reuseIdentifier] = nib;

		public void RegisterNibForCell(UINib nib, NSString reuseIdentifier) => RegisterNibForCell(nib, reuseIdentifier.ToString());

		public void RegisterClassForCell(Type cellType, string reuseIdentifier) => classes[reuseIdentifier] = cellType;

		public void RegisterClassForCell(Type cellType, NSString reuseIdentifier) => RegisterClassForCell(cellType, reuseIdentifier.ToString());

		// The cell kept for this identifier and position, or a new one from the registered nib or class.
		public UICollectionReusableView DequeueReusableCell(string reuseIdentifier, NSIndexPath indexPath)
		{
			var key = (reuseIdentifier, indexPath);
			// A cell is kept per identifier and index path, so the same position always gets back
			// the same object; UIKit instead hands out any queued cell that has scrolled off
			// screen.
			if (cells.TryGetValue(key, out var cell))
			{
				cell.PrepareForReuse();
				return cell;
			}
			if (nibs.TryGetValue(reuseIdentifier, out var nib))
			{
				cell = nib.Instantiate(null, null).OfType<UICollectionViewCell>().FirstOrDefault();
			}
			else if (classes.TryGetValue(reuseIdentifier, out var type))
			{
				cell = (UICollectionViewCell)Activator.CreateInstance(type, true);
			}
			if (cell == null)
			{
				throw new InvalidOperationException($"could not dequeue a view of kind: UICollectionElementKindCell with identifier {reuseIdentifier} - must register a nib or a class for the identifier");
			}
			cell.ReuseIdentifier = new NSString(reuseIdentifier);
			cells[key] = cell;
			return cell;
		}

		public UICollectionReusableView DequeueReusableCell(NSString reuseIdentifier, NSIndexPath indexPath) => DequeueReusableCell(reuseIdentifier.ToString(), indexPath);

		public nint NumberOfSections() => DataSource?.NumberOfSections(this) ?? 0;

		public nint NumberOfItemsInSection(nint section) => DataSource?.GetItemsCount(this, section) ?? 0;

		public UICollectionViewCell CellForItem(NSIndexPath indexPath) => visible.FirstOrDefault(v => v.path.Equals(indexPath)).cell;

		// Asks the data source for every item again and lays the cells out one after another along the scroll direction.
		public virtual void ReloadData()
		{
			var newVisible = new List<(NSIndexPath, UICollectionViewCell)>();
			var source = DataSource;
			if (source != null)
			{
				var flowDelegate = Delegate as UICollectionViewDelegateFlowLayout;
				var horizontal = (CollectionViewLayout as UICollectionViewFlowLayout)?.ScrollDirection == UICollectionViewScrollDirection.Horizontal;
				nfloat offset = 0;
				var sections = source.NumberOfSections(this);
				for (nint section = 0; section < sections; section++)
				{
					var count = source.GetItemsCount(this, section);
					for (nint item = 0; item < count; item++)
					{
						var indexPath = NSIndexPath.FromItemSection(item, section);
						var cell = source.GetCell(this, indexPath);
						var size = flowDelegate?.GetSizeForItem(this, CollectionViewLayout, indexPath)
							?? (CollectionViewLayout as UICollectionViewFlowLayout)?.ItemSize ?? cell.Frame.Size;
						// Items sit edge to edge, one per row or column, with no line or interitem
						// spacing and no section insets, whereas UIKit's flow layout applies those
						// and wraps items.
						cell.Frame = horizontal ? new CGRect(offset, 0, size.Width, size.Height) : new CGRect(0, offset, size.Width, size.Height);
						offset += horizontal ? size.Width : size.Height;
						newVisible.Add((indexPath, cell));
					}
				}
				ContentSize = horizontal ? new CGSize(offset, Bounds.Height) : new CGSize(Bounds.Width, offset);
			}
			visible = newVisible;
		}

		/// <summary>
		/// The paths are ignored and every item is rebuilt; UIKit reloads only the listed items.
		/// </summary>
		public void ReloadItems(NSIndexPath[] indexPaths) => ReloadData();

		public void ScrollToItem(NSIndexPath indexPath, UICollectionViewScrollPosition scrollPosition, bool animated)
		{
			// The scroll position and animated flag are ignored and the cell's origin is placed at
			// the top left; UIKit aligns the item as the position asks and animates on request.
			var cell = CellForItem(indexPath);
			if (cell != null)
			{
				ContentOffset = new CGPoint(cell.Frame.X, cell.Frame.Y);
			}
		}

		protected override void OnScrolled() => Delegate?.Scrolled(this);

		// A user's tap on the item (the device's part): the delegate is told.
		internal void SelectItemByUser(NSIndexPath indexPath) => Delegate?.ItemSelected(this, indexPath);
	}

	[Flags]
	public enum UICollectionViewScrollPosition : ulong
	{
		None = 0,
		Top = 1 << 0,
		CenteredVertically = 1 << 1,
		Bottom = 1 << 2,
		Left = 1 << 3,
		CenteredHorizontally = 1 << 4,
		Right = 1 << 5,
	}
}
