/*
 * A UITextView that shows a grey multi-line placeholder label while it holds no text, and bridges
 * its text and focus to a cross-platform editor. Every path that changes the text, font or
 * alignment calls UpdatePlaceholderText. LayoutSubviews positions the label over the first text
 * line. Connect and Disconnect hook and unhook the editor events, and SetVirtualView stores the
 * editor weakly. While focused, it watches keyboard frame changes and passes the keyboard height,
 * less the bottom safe area, to the editor's focus command.
 */
using System;
using System.ComponentModel;
using CoreGraphics;
using Foundation;
using Microsoft.Maui;
using LanvaNix._Common.Components;
using UIKit;

namespace LanvaNix.Platforms.Views
{
    public class PlaceholderTextView : UITextView, IPlaceholderTextView
    {
        private NSObject _keyboardWillChangeFrame;
        /// <summary>
        /// Set when native typing has pushed text to the editor, so the next SetContentText skips
        /// writing it back.
        /// </summary>
        protected bool isEditingNative;
        protected int keyBoardHeight;
        /// <summary>
        /// Weak, so this view doesn't keep the editor alive.
        /// </summary>
        protected WeakReference<ICustomEditor> virtualView;

        protected UILabel PlaceholderLabel { get; set; }

        [Export("Placeholder"), Browsable(true)]
        public string PlaceholderText
        {
            get => PlaceholderLabel.Text;
            set => PlaceholderLabel.Text = value;
        }

        [Export("PlaceholderColor"), Browsable(true)]
        public UIColor PlaceholderTextColor
        {
            get => PlaceholderLabel.TextColor;
            set => PlaceholderLabel.TextColor = value;
        }

        /// <summary>
        /// Assigning text in code doesn't raise UIKit's Changed event, so this override and the
        /// ones below refresh the placeholder themselves.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                UpdatePlaceholderText();
            }
        }

        public override NSAttributedString AttributedText
        {
            get => base.AttributedText;
            set
            {
                base.AttributedText = value;
                UpdatePlaceholderText();
            }
        }

        public override UIFont Font
        {
            get => base.Font;
            set
            {
                base.Font = value;
                UpdatePlaceholderText();
            }
        }

        public override UITextAlignment TextAlignment
        {
            get => base.TextAlignment;
            set
            {
                base.TextAlignment = value;
                UpdatePlaceholderText();
            }
        }

        public override void InsertText(string text)
        {
            base.InsertText(text);
            UpdatePlaceholderText();
        }

        public PlaceholderTextView() : this(CGRect.Empty)
        {
        }

        /// <summary>
        /// Used when the runtime wraps an existing native instance. It must run Initialize too, or
        /// PlaceholderLabel would be null for the properties above.
        /// </summary>
        public PlaceholderTextView(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        public PlaceholderTextView(CGRect frame) : base(frame)
        {
            Initialize();
        }

        protected virtual void Initialize()
        {
            PlaceholderLabel = new UILabel();

            PlaceholderLabel.ContentMode = UIViewContentMode.TopLeft;
            PlaceholderLabel.Lines = 0;
            AddSubview(PlaceholderLabel);

            PlaceholderText = null;
            PlaceholderTextColor = UIColor.LightGray;
            base.Changed += TextChanged;
        }

        protected virtual void UpdatePlaceholderText()
        {
            // hasText is true when the placeholder should show: one is set and the view's text is
            // empty. Font and alignment are copied each time so the placeholder matches the typed
            // text.
            var hasText = PlaceholderText != null && Text.Length == 0;
            if (hasText)
            {
                PlaceholderLabel.Font = Font;
                PlaceholderLabel.TextAlignment = TextAlignment;
                PlaceholderLabel.Alpha = 1;
            }
            else
            {
                // Hidden through alpha rather than removal, so the label stays in place, ready to
                // reappear.
                PlaceholderLabel.Alpha = 0;
            }

            PlaceholderLabel.SizeToFit();
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            var frame = PlaceholderRectForBounds(Bounds);
            PlaceholderLabel.Frame = frame;
            PlaceholderLabel.PreferredMaxLayoutWidth = frame.Width;

            UpdatePlaceholderText();
        }

        /// <summary>
        /// Aligns the label with where the first typed glyph would sit. Example: bounds 200 by 100,
        /// no content inset, container inset 8 top and bottom, and padding 5. After the insets: y
        /// 8, height 84. Adding padding and the 3-point lift gives x 5, y 5, width 190, height 90.
        /// Without a container, fixed 5-point offsets are used.
        /// </summary>
        protected CGRect PlaceholderRectForBounds(CGRect bounds)
        {
            var newBounds = ContentInset.InsetRect(bounds);
            if (TextContainer != null)
            {
                nfloat padding = TextContainer.LineFragmentPadding;

                nfloat topOffset = 3;
                newBounds = TextContainerInset.InsetRect(newBounds);
                newBounds.X += padding;
                newBounds.Y -= topOffset;
                newBounds.Width -= (padding * 2);
                newBounds.Height += (topOffset * 2);
            }
            else
            {
                if (ContentInset.Left.Equals(0f))
                {
                    newBounds.X += 5;
                }

                newBounds.Y += 5;
            }

            return newBounds;
        }

        protected virtual void TextChanged(object sender, EventArgs e)
        {
            UpdatePlaceholderText();
        }

        public override bool BecomeFirstResponder()
        {
            _keyboardWillChangeFrame?.Dispose();
            _keyboardWillChangeFrame = UIKeyboard.Notifications.ObserveWillChangeFrame(KeyboardWillChangeFrame);
            var became = base.BecomeFirstResponder();
            if (!became)
            {
                _keyboardWillChangeFrame.Dispose();
                _keyboardWillChangeFrame = null;
            }

            return became;
        }

        public override bool ResignFirstResponder()
        {
            _keyboardWillChangeFrame?.Dispose();
            return base.ResignFirstResponder();
        }

        private void KeyboardWillChangeFrame(object sender, UIKeyboardEventArgs args)
        {
            var keyboardFrame = args.FrameEnd;
            nfloat bottomSafeAreaInset = UIApplication.SharedApplication.KeyWindow?.SafeAreaInsets.Bottom ?? 0;
            // Example: a 336-point keyboard over a 34-point bottom inset gives 302. With no key
            // window, the inset counts as 0.
            keyBoardHeight = (int)(keyboardFrame.Height - (double)bottomSafeAreaInset);
            Console.WriteLine($"Keyboard height from CustomTextView: {keyboardFrame.Height} => {bottomSafeAreaInset}");
            // Re-runs the focus command with the measured height, which the earlier call from
            // Started may not have had yet.
            PlaceholderTextViewFocused(this, EventArgs.Empty);
        }

        public virtual void Connect()
        {
            Changed += PlaceholderTextViewChanged;
            Started += PlaceholderTextViewFocused;
            Ended += PlaceholderTextViewUnfocused;
        }

        public virtual void Disconnect()
        {
            virtualView = null;
            Changed -= PlaceholderTextViewChanged;
            Started -= PlaceholderTextViewFocused;
            Ended -= PlaceholderTextViewUnfocused;
        }

        /// <summary>
        /// Null when no editor was set, Disconnect cleared it, or the editor was collected.
        /// </summary>
        protected ICustomEditor VirtualView =>
            virtualView == null || !virtualView.TryGetTarget(out var target) ? null : target;

        public virtual void SetVirtualView(ICustomEditor virtualView)
        {
            this.virtualView = new WeakReference<ICustomEditor>(virtualView);
        }

        public virtual void SetContentText(string text)
        {
            // Skips the write after a native edit so typing isn't overwritten. The flag is cleared
            // either way, so only one call is skipped.
            if (!isEditingNative)
            {
                Text = text;
            }

            isEditingNative = false;
        }

        protected virtual void PlaceholderTextViewChanged(object sender, EventArgs e)
        {
            if (VirtualView is not null)
            {
                // The editor must implement ITextInput or the cast throws.
                isEditingNative = true;
                ((ITextInput)VirtualView).Text = Text;
            }
        }

        protected virtual void PlaceholderTextViewUnfocused(object sender, EventArgs e)
            => VirtualView?.EditorUnfocusedCommand?.Execute(null);

        /// <summary>
        /// Passes the last measured keyboard height, which stays 0 until a keyboard frame change
        /// has been seen.
        /// </summary>
        protected virtual void PlaceholderTextViewFocused(object sender, EventArgs e)
            => VirtualView?.EditorFocusedCommand?.Execute(keyBoardHeight);
    }
}
