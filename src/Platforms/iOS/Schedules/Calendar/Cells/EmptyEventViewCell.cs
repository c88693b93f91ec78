/*
 * Shows a day's zero state from a ZeroStateSchedule: a title, a subtitle, a loading spinner and a
 * pill-shaped button. The static constructor loads the nib once. AwakeFromNib styles the outlets
 * and attaches the tap handler. SetUi then binds each new item. Texts and the spinner update only
 * when the state changes, but the message view fades in on every bind. A tap bounces the button
 * and runs the bound item's ButtonAction.
 */
using System;
using LanvaNix.Features.Schedules;
using Schedule.iOS.Schedule.Calendar.Utils;
using UIKit;
using Foundation;
using LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells
{
    [Register ("EmptyEventViewCell")]
	public class EmptyEventViewCell : UICollectionViewCell
	{
        [Outlet]
		UIView addEventContainer { get; set; }

        [Outlet]
		UILabel addEventLbl { get; set; }

        [Outlet]
		UIView containerView { get; set; }

        [Outlet]
		UIImageView creativeImg { get; set; }

        [Outlet]
		UIActivityIndicatorView loaderIndicatorView { get; set; }

        [Outlet]
		UILabel messagesLabel { get; set; }

        [Outlet]
		UIStackView messageView { get; set; }
        [Outlet]
		UILabel titleLbl { get; set; }

		public static readonly NSString Key = new NSString ("EmptyEventViewCell");
		public static readonly UINib Nib;
		protected ZeroStateSchedule item;

		protected EmptyEventViewCell (IntPtr handle) : base (handle)
		{
			// Note: this .ctor should not contain any initialization logic.
		}

        static EmptyEventViewCell()
		{
			Nib = UINib.FromName (nameof(EmptyEventViewCell), NSBundle.MainBundle);
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
            this.containerView.ClipsToBounds = true;
            // The rounded container is transparent, so only the corner clipping shows.
            this.containerView.Layer.CornerRadius = 14.0f;
            this.containerView.BackgroundColor = UIColor.Clear;

			this.addEventContainer.ClipsToBounds = true;
			// Half the height at nib load gives a pill shape; it is not recomputed if the height
			// changes later.
			this.addEventContainer.Layer.CornerRadius = addEventContainer.Bounds.Height / 2;
			this.addEventContainer.BackgroundColor = ScheduleImageUtil.SEBlueColor;
            this.addEventContainer.UserInteractionEnabled = true;
			// The handler reads item at tap time, so it follows whichever item SetUi bound last.
			this.addEventContainer.AddGestureRecognizer(new UITapGestureRecognizer(OnClicked));
			this.addEventLbl.TextColor = UIColor.White;
			this.addEventLbl.Font = this.addEventLbl.Font.Rounded();

			this.creativeImg.Image = ScheduleImageUtil.ImageOfCalendar_vacation;

			this.messagesLabel.Font = this.messagesLabel.Font.Rounded();

            this.loaderIndicatorView.StartAnimating();
            // With HidesWhenStopped set, StopAnimating in SetUi also hides the spinner.
            this.loaderIndicatorView.HidesWhenStopped = true;

			creativeImg.Image = ScheduleImageUtil.ImageOfCalendar_vacation;
        }

		public virtual void SetUi(ZeroStateSchedule newItem)
		{
			// Null-conditional access makes the first bind count as a state change: the old state
			// is null, which differs from any state the new item has.
			var hasDifferentState = newItem?.State != item?.State;
			item = newItem;
			var isLoading = item.State == ScheduleZeroState.Loading;

			if (hasDifferentState)
			{
				titleLbl.Text = item.Title;
				messagesLabel.Text = item.Subtitle;
				// While loading, the message block is hidden and only the spinner shows.
				messageView.Hidden = isLoading;
				addEventLbl.Text = item.ButtonText;

				if (isLoading) 
				{
                    loaderIndicatorView.StartAnimating();
				}
                else 
				{
                    loaderIndicatorView.StopAnimating();
                }
            }

            // Resetting alpha before animating makes the message fade in over 0.3 seconds on every
            // bind, even when the state did not change.
            this.messageView.Alpha = 0;

			UIView.Animate(0.3, () => messageView.Alpha = 1);
		}

		protected virtual void OnClicked()
		{
			// The bounce runs first, then the item's ButtonAction if both are set.
			ScheduleUtil.AddBouncingEffects(addEventContainer, BounceSpeed.Normal);
			item?.ButtonAction?.Invoke();
		}

		/// <summary>
		/// Disposes each outlet that is still set and clears the reference, so a repeated call does
		/// nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (addEventContainer != null)
			{
				addEventContainer.Dispose();
				addEventContainer = null;
			}

			if (addEventLbl != null)
			{
				addEventLbl.Dispose();
				addEventLbl = null;
			}

			if (containerView != null)
			{
				containerView.Dispose();
				containerView = null;
			}

			if (creativeImg != null)
			{
				creativeImg.Dispose();
				creativeImg = null;
			}

			if (loaderIndicatorView != null)
			{
				loaderIndicatorView.Dispose();
				loaderIndicatorView = null;
			}

			if (messagesLabel != null)
			{
				messagesLabel.Dispose();
				messagesLabel = null;
			}

			if (titleLbl != null)
			{
				titleLbl.Dispose();
				titleLbl = null;
			}

			if (messageView != null)
			{
				messageView.Dispose();
				messageView = null;
			}
		}
	}
}
