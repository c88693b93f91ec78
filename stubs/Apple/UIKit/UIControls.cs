// Stands in for UIKit's content views: UILabel, UIImageView, UIStackView, UIActivityIndicatorView, UIScrollView,
// UITextView (with NSTextContainer) and UIKeyboard notifications. They hold their values and draw nothing.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public class UILabel : UIView
	{
		public UILabel()
		{
		}

		public UILabel(CGRect frame) : base(frame)
		{
		}

		protected internal UILabel(NativeHandle handle) : base(handle)
		{
		}

		public virtual string Text { get; set; }
		public virtual UIColor TextColor { get; set; } = UIColor.Label;
		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize(17);
		public virtual UITextAlignment TextAlignment { get; set; } = UITextAlignment.Natural;
		public nint Lines { get; set; } = 1;
		public nfloat PreferredMaxLayoutWidth { get; set; }
		public NSAttributedString AttributedText { get => Text == null ? null : new NSAttributedString(Text); set => Text = value?.Value; }

		// A nominal text size: half the point size per character, one line height per line.
		public override CGSize SizeThatFits(CGSize size)
		{
			if (string.IsNullOrEmpty(Text))
			{
				return CGSize.Empty;
			}
			var pointSize = Font?.PointSize ?? 17;
			var width = Text.Length * pointSize / 2;
			var lineCount = 1;
			var maxWidth = PreferredMaxLayoutWidth > 0 ? PreferredMaxLayoutWidth : size.Width;
			if (Lines != 1 && maxWidth > 0 && width > maxWidth)
			{
				lineCount = (int)Math.Ceiling((double)(width / maxWidth));
				if (Lines > 0)
				{
					lineCount = (int)Math.Min(lineCount, Lines);
				}
				width = maxWidth;
			}
			return new CGSize(width, lineCount * pointSize * 1.2);
		}
	}

	public class UIImageView : UIView
	{
		public UIImageView()
		{
		}

		public UIImageView(UIImage image)
		{
			Image = image;
		}

		protected internal UIImageView(NativeHandle handle) : base(handle)
		{
		}

		[Export("image")]
		public virtual UIImage Image { get; set; }
	}

	public enum UILayoutConstraintAxis : long
	{
		Horizontal,
		Vertical,
	}

	public class UIStackView : UIView
	{
		readonly List<UIView> arrangedSubviews = new();

		public UIStackView()
		{
		}

		protected internal UIStackView(NativeHandle handle) : base(handle)
		{
		}

		public UILayoutConstraintAxis Axis { get; set; }
		public nfloat Spacing { get; set; }
		public UIView[] ArrangedSubviews => arrangedSubviews.ToArray();

		public void AddArrangedSubview(UIView view)
		{
			// The views are only recorded and added; nothing positions them along Axis with
			// Spacing as UIKit's stack view does.
			AddSubview(view);
			arrangedSubviews.Add(view);
		}
	}

	public class UIActivityIndicatorView : UIView
	{
		public UIActivityIndicatorView()
		{
		}

		protected internal UIActivityIndicatorView(NativeHandle handle) : base(handle)
		{
		}

		public bool IsAnimating { get; private set; }

		bool hidesWhenStopped = true;
		public bool HidesWhenStopped
		{
			get => hidesWhenStopped;
			set
			{
				hidesWhenStopped = value;
				Hidden = value && !IsAnimating;
			}
		}

		public void StartAnimating()
		{
			IsAnimating = true;
			Hidden = false;
		}

		public void StopAnimating()
		{
			IsAnimating = false;
			if (HidesWhenStopped)
			{
				Hidden = true;
			}
		}
	}

	public class UIScrollView : UIView
	{
		public UIScrollView()
		{
		}

		public UIScrollView(CGRect frame) : base(frame)
		{
		}

		protected internal UIScrollView(NativeHandle handle) : base(handle)
		{
		}

		CGPoint contentOffset;

		public virtual CGPoint ContentOffset
		{
			get => contentOffset;
			set
			{
				contentOffset = value;
				OnScrolled();
			}
		}

		public CGSize ContentSize { get; set; }
		public UIEdgeInsets ContentInset { get; set; }
		public bool ShowsHorizontalScrollIndicator { get; set; } = true;
		public bool ShowsVerticalScrollIndicator { get; set; } = true;
		public bool AlwaysBounceVertical { get; set; }
		public bool AlwaysBounceHorizontal { get; set; }
		public bool PagingEnabled { get; set; }
		public bool ScrollEnabled { get; set; } = true;

		/// <summary>
		/// Animated is ignored: the offset jumps and one Scrolled call follows, whereas UIKit
		/// animates and reports scrolling as it goes.
		/// </summary>
		public void SetContentOffset(CGPoint contentOffset, bool animated) => ContentOffset = contentOffset;

		// A scroll tells the scroll view's delegate.
		protected virtual void OnScrolled()
		{
		}
	}

	public class NSTextContainer : NSObject
	{
		public nfloat LineFragmentPadding { get; set; } = 5;
		public CGSize Size { get; set; }
	}

	public class UITextView : UIScrollView
	{
		public UITextView() : this(CGRect.Empty)
		{
		}

		public UITextView(CGRect frame) : base(frame)
		{
		}

		protected internal UITextView(NativeHandle handle) : base(handle)
		{
		}

		string text = string.Empty;

		public virtual string Text { get => text; set => text = value ?? string.Empty; }

		public virtual NSAttributedString AttributedText
		{
			get => new NSAttributedString(Text);
			set => Text = value?.Value;
		}

		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize(12);
		public virtual UITextAlignment TextAlignment { get; set; } = UITextAlignment.Natural;
		public virtual UIColor TextColor { get; set; } = UIColor.Label;
		public bool Editable { get; set; } = true;
		public NSTextContainer TextContainer { get; } = new NSTextContainer();
		public UIEdgeInsets TextContainerInset { get; set; } = new UIEdgeInsets(8, 0, 8, 0);

		public event EventHandler Changed;
		public event EventHandler Started;
		public event EventHandler Ended;

		// Typed text: added at the end, and the view reports the change.
		public virtual void InsertText(string text)
		{
			// UIKit inserts at the current selection, replacing any selected text, not always at
			// the end.
			Text += text;
			Changed?.Invoke(this, EventArgs.Empty);
		}

		public virtual void DeleteBackward()
		{
			if (Text.Length > 0)
			{
				// The last character is removed whatever the cursor position; UIKit deletes the
				// selection or the character before the cursor.
				Text = Text.Substring(0, Text.Length - 1);
				Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		public override bool BecomeFirstResponder()
		{
			var wasFirst = IsFirstResponder;
			var result = base.BecomeFirstResponder();
			if (!wasFirst)
			{
				Started?.Invoke(this, EventArgs.Empty);
			}
			return result;
		}

		public override bool ResignFirstResponder()
		{
			var wasFirst = IsFirstResponder;
			var result = base.ResignFirstResponder();
			if (wasFirst)
			{
				Ended?.Invoke(this, EventArgs.Empty);
			}
			return result;
		}
	}

	public class NSNotificationEventArgs : EventArgs
	{
	}

	public class UIKeyboardEventArgs : NSNotificationEventArgs
	{
		public UIKeyboardEventArgs(CGRect frameBegin, CGRect frameEnd, double animationDuration)
		{
			FrameBegin = frameBegin;
			FrameEnd = frameEnd;
			AnimationDuration = animationDuration;
		}

		public CGRect FrameBegin { get; }
		public CGRect FrameEnd { get; }
		public double AnimationDuration { get; }
	}

	public static class UIKeyboard
	{
		public static class Notifications
		{
			static readonly List<EventHandler<UIKeyboardEventArgs>> willChangeFrame = new();

			// The token stops the observation when disposed.
			public static NSObject ObserveWillChangeFrame(EventHandler<UIKeyboardEventArgs> handler)
			{
				lock (willChangeFrame)
				{
					willChangeFrame.Add(handler);
				}
				return new ObserverToken(() =>
				{
					lock (willChangeFrame)
					{
						willChangeFrame.Remove(handler);
					}
				});
			}

			// The keyboard moving to frameEnd (the device's part).
			internal static void PostWillChangeFrame(CGRect frameBegin, CGRect frameEnd)
			{
				EventHandler<UIKeyboardEventArgs>[] handlers;
				lock (willChangeFrame)
				{
					handlers = willChangeFrame.ToArray();
				}
				foreach (var handler in handlers)
				{
					// The duration is fixed at 0.25 and the sender is null; UIKit reports the
					// keyboard's actual animation duration in the notification.
					handler(null, new UIKeyboardEventArgs(frameBegin, frameEnd, 0.25));
				}
			}
		}

		sealed class ObserverToken : NSObject
		{
			Action remove;

			public ObserverToken(Action remove) => this.remove = remove;

			protected override void Dispose(bool disposing)
			{
				Interlocked.Exchange(ref remove, null)?.Invoke();
				base.Dispose(disposing);
			}
		}
	}
}
