// Stands in for UIKit's view tree: UIResponder, UIView and its plain subclasses, layout anchors and gesture recognizers.
// Views hold their values (frames, colours, text, subviews, gestures) and draw nothing.
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public class UIResponder : NSObject
	{
		public UIResponder()
		{
		}

		protected internal UIResponder(NativeHandle handle) : base(handle)
		{
		}

		public bool IsFirstResponder { get; private set; }

		/// <summary>
		/// This always succeeds and leaves any other responder's flag set, whereas in UIKit a
		/// window has a single first responder and the call can return false.
		/// </summary>
		public virtual bool BecomeFirstResponder()
		{
			IsFirstResponder = true;
			return true;
		}

		public virtual bool ResignFirstResponder()
		{
			IsFirstResponder = false;
			return true;
		}

		public virtual void TouchesBegan(NSSet touches, UIEvent evt)
		{
		}

		public virtual void TouchesMoved(NSSet touches, UIEvent evt)
		{
		}

		public virtual void TouchesEnded(NSSet touches, UIEvent evt)
		{
		}

		public virtual void TouchesCancelled(NSSet touches, UIEvent evt)
		{
		}
	}

	public class UIEvent : NSObject
	{
	}

	public class UITouch : NSObject
	{
		public CGPoint Location { get; set; }
		public UIView View { get; set; }

		/// <summary>
		/// This returns the stored point whatever view is passed, whereas UIKit converts the touch
		/// into that view's coordinate system.
		/// </summary>
		public CGPoint LocationInView(UIView view) => Location;
	}

	public class UIView : UIResponder
	{
		readonly List<UIView> subviews = new();
		readonly List<UIGestureRecognizer> gestureRecognizers = new();
		CGRect frame;

		static UIView()
		{
			// A nib connects its view outlets inside their owning view.
			NSBundle.NibLoaded = (parent, child) =>
			{
				if (parent is UIView parentView && child is UIView childView && childView.Superview == null)
				{
					parentView.AddSubview(childView);
				}
			};
		}

		public UIView() : this(CGRect.Empty)
		{
		}

		public UIView(CGRect frame)
		{
			Frame = frame;
		}

		protected internal UIView(NativeHandle handle) : base(handle)
		{
		}

		public CALayer Layer { get; } = new CALayer();

		public virtual CGRect Frame
		{
			get => frame;
			set
			{
				frame = value;
				Layer.Frame = value;
			}
		}

		/// <summary>
		/// Here the bounds origin is always zero, and setting Bounds keeps the frame origin, so the
		/// view grows from its top-left corner; in UIKit a bounds origin can be nonzero, and a size
		/// change keeps the center fixed.
		/// </summary>
		public virtual CGRect Bounds
		{
			get => new CGRect(0, 0, frame.Width, frame.Height);
			set => Frame = new CGRect(frame.X, frame.Y, value.Width, value.Height);
		}

		public CGPoint Center
		{
			get => new CGPoint(frame.X + frame.Width / 2, frame.Y + frame.Height / 2);
			set => Frame = new CGRect(value.X - frame.Width / 2, value.Y - frame.Height / 2, frame.Width, frame.Height);
		}

		public CGAffineTransform Transform { get; set; } = CGAffineTransform.MakeIdentity();
		public virtual UIColor BackgroundColor { get; set; }
		public virtual UIColor TintColor { get; set; }
		public bool ClipsToBounds { get => Layer.MasksToBounds; set => Layer.MasksToBounds = value; }
		public virtual bool Hidden { get; set; }
		public virtual nfloat Alpha { get; set; } = 1;
		public virtual bool UserInteractionEnabled { get; set; } = true;
		public virtual UIViewContentMode ContentMode { get; set; }
		public nint Tag { get; set; }
		public bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;
		public UIView Superview { get; private set; }
		public UIView[] Subviews => subviews.ToArray();
		public UIGestureRecognizer[] GestureRecognizers => gestureRecognizers.ToArray();
		public List<NSLayoutConstraint> Constraints { get; } = new();
		public bool NeedsDisplay { get; private set; }

		public NSLayoutXAxisAnchor LeftAnchor => new NSLayoutXAxisAnchor(this, "left");
		public NSLayoutXAxisAnchor RightAnchor => new NSLayoutXAxisAnchor(this, "right");
		public NSLayoutXAxisAnchor LeadingAnchor => new NSLayoutXAxisAnchor(this, "leading");
		public NSLayoutXAxisAnchor TrailingAnchor => new NSLayoutXAxisAnchor(this, "trailing");
		public NSLayoutXAxisAnchor CenterXAnchor => new NSLayoutXAxisAnchor(this, "centerX");
		public NSLayoutYAxisAnchor TopAnchor => new NSLayoutYAxisAnchor(this, "top");
		public NSLayoutYAxisAnchor BottomAnchor => new NSLayoutYAxisAnchor(this, "bottom");
		public NSLayoutYAxisAnchor CenterYAnchor => new NSLayoutYAxisAnchor(this, "centerY");
		public NSLayoutDimension WidthAnchor => new NSLayoutDimension(this, "width");
		public NSLayoutDimension HeightAnchor => new NSLayoutDimension(this, "height");

		public virtual void AddSubview(UIView view)
		{
			view.RemoveFromSuperview();
			subviews.Add(view);
			view.Superview = this;
		}

		public void InsertSubview(UIView view, nint index)
		{
			view.RemoveFromSuperview();
			subviews.Insert((int)Math.Min(index, subviews.Count), view);
			view.Superview = this;
		}

		public void BringSubviewToFront(UIView view)
		{
			if (subviews.Remove(view))
			{
				subviews.Add(view);
			}
		}

		public void SendSubviewToBack(UIView view)
		{
			if (subviews.Remove(view))
			{
				subviews.Insert(0, view);
			}
		}

		public virtual void RemoveFromSuperview()
		{
			Superview?.subviews.Remove(this);
			Superview = null;
		}

		public virtual void AddGestureRecognizer(UIGestureRecognizer gestureRecognizer)
		{
			gestureRecognizer.View?.RemoveGestureRecognizer(gestureRecognizer);
			gestureRecognizers.Add(gestureRecognizer);
			gestureRecognizer.View = this;
		}

		public virtual void RemoveGestureRecognizer(UIGestureRecognizer gestureRecognizer)
		{
			if (gestureRecognizer != null && gestureRecognizers.Remove(gestureRecognizer))
			{
				gestureRecognizer.View = null;
			}
		}

		public virtual void Draw(CGRect rect)
		{
		}

		// The next display pass draws the view (here: Draw runs over the bounds right away).
		public virtual void SetNeedsDisplay()
		{
			NeedsDisplay = true;
			Draw(Bounds);
			NeedsDisplay = false;
		}

		public virtual void LayoutSubviews()
		{
		}

		/// <summary>
		/// This runs LayoutSubviews at once, while UIKit only marks the view and lays it out on the
		/// next layout pass.
		/// </summary>
		public void SetNeedsLayout() => LayoutSubviews();

		/// <summary>
		/// This lays out on every call, while UIKit does so only when a layout is pending.
		/// </summary>
		public void LayoutIfNeeded() => LayoutSubviews();

		public virtual CGSize SizeThatFits(CGSize size) => Bounds.Size;

		public virtual void SizeToFit()
		{
			var size = SizeThatFits(Bounds.Size);
			Frame = new CGRect(frame.X, frame.Y, size.Width, size.Height);
		}

		public virtual bool EndEditing(bool force)
		{
			var ended = IsFirstResponder && ResignFirstResponder();
			foreach (var view in subviews.ToArray())
			{
				ended |= view.EndEditing(force);
			}
			return ended;
		}

		// Animations end at once: the changes are applied and the completion runs.
		public static void Animate(double duration, Action animation) => animation?.Invoke();

		public static void Animate(double duration, Action animation, Action completion)
		{
			animation?.Invoke();
			completion?.Invoke();
		}

		public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
			=> Animate(duration, animation, completion);

		public static void AnimateNotify(double duration, double delay, nfloat springWithDampingRatio, nfloat initialSpringVelocity, UIViewAnimationOptions options, Action animations, Action<bool> completion)
		{
			animations?.Invoke();
			completion?.Invoke(true);
		}
	}

	[Flags]
	public enum UIViewAnimationOptions : ulong
	{
		LayoutSubviews = 1 << 0,
		AllowUserInteraction = 1 << 1,
		BeginFromCurrentState = 1 << 2,
		Repeat = 1 << 3,
		Autoreverse = 1 << 4,
		CurveEaseInOut = 0 << 16,
		CurveEaseIn = 1 << 16,
		CurveEaseOut = 2 << 16,
		CurveLinear = 3 << 16,
	}

	public enum UIViewContentMode : long
	{
		ScaleToFill,
		ScaleAspectFit,
		ScaleAspectFill,
		Redraw,
		Center,
		Top,
		Bottom,
		Left,
		Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
	}

	public enum UITextAlignment : long
	{
		Left,
		Center,
		Right,
		Justified,
		Natural,
	}

	public class NSLayoutConstraint : NSObject
	{
		internal NSLayoutConstraint(NSLayoutAnchor first, NSLayoutAnchor second, nfloat constant)
		{
			FirstAnchor = first;
			SecondAnchor = second;
			Constant = constant;
		}

		public NSLayoutAnchor FirstAnchor { get; }
		public NSLayoutAnchor SecondAnchor { get; }
		public NSObject FirstItem => FirstAnchor.Item;
		public NSObject SecondItem => SecondAnchor?.Item;
		public nfloat Constant { get; set; }

		bool active;
		/// <summary>
		/// The constraint is stored on the first anchor's view and is never solved, so frames do
		/// not change; UIKit installs it on the two views' nearest common ancestor and lays them
		/// out.
		/// </summary>
		public bool Active
		{
			get => active;
			set
			{
				active = value;
				var owner = FirstAnchor.Item;
				if (value && !owner.Constraints.Contains(this))
				{
					owner.Constraints.Add(this);
				}
				else if (!value)
				{
					owner.Constraints.Remove(this);
				}
			}
		}
	}

	public class NSLayoutAnchor : NSObject
	{
		internal NSLayoutAnchor(UIView item, string attribute)
		{
			Item = item;
			Attribute = attribute;
		}

		public UIView Item { get; }
		public string Attribute { get; }

		public NSLayoutConstraint ConstraintEqualTo(NSLayoutAnchor anchor) => new NSLayoutConstraint(this, anchor, 0);

		public NSLayoutConstraint ConstraintEqualTo(NSLayoutAnchor anchor, nfloat constant) => new NSLayoutConstraint(this, anchor, constant);
	}

	public class NSLayoutXAxisAnchor : NSLayoutAnchor
	{
		internal NSLayoutXAxisAnchor(UIView item, string attribute) : base(item, attribute) { }
	}

	public class NSLayoutYAxisAnchor : NSLayoutAnchor
	{
		internal NSLayoutYAxisAnchor(UIView item, string attribute) : base(item, attribute) { }
	}

	public class NSLayoutDimension : NSLayoutAnchor
	{
		internal NSLayoutDimension(UIView item, string attribute) : base(item, attribute) { }

		public NSLayoutConstraint ConstraintEqualTo(nfloat constant) => new NSLayoutConstraint(this, null, constant);
	}

	public enum UIGestureRecognizerState : long
	{
		Possible,
		Began,
		Changed,
		Ended,
		Cancelled,
		Failed,
		Recognized = Ended,
	}

	public class UIGestureRecognizer : NSObject
	{
		readonly Action action;

		public UIGestureRecognizer(Action action)
		{
			this.action = action;
		}

		public UIView View { get; internal set; }
		public bool Enabled { get; set; } = true;
		public UIGestureRecognizerState State { get; protected set; }

		// What the touch system does when the gesture is recognized: the action runs.
		internal void Recognize()
		{
			if (Enabled)
			{
				State = UIGestureRecognizerState.Recognized;
				action?.Invoke();
				State = UIGestureRecognizerState.Possible;
			}
		}
	}

	public class UITapGestureRecognizer : UIGestureRecognizer
	{
		public UITapGestureRecognizer(Action action) : base(action)
		{
		}

		public nuint NumberOfTapsRequired { get; set; } = 1;
	}

	public class UILongPressGestureRecognizer : UIGestureRecognizer
	{
		public UILongPressGestureRecognizer(Action action) : base(action)
		{
		}

		public double MinimumPressDuration { get; set; } = 0.5;
	}
}
