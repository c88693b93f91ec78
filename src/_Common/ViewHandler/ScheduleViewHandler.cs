/*
 * Hosts a native iOS ScheduleView, loaded from a nib named ScheduleView, behind the cross-platform
 * INativeScheduleView. Apart from the standard view mappings, only PageViewManager is forwarded to
 * the native view when it changes.
 */
using Microsoft.Maui.Handlers;
using LanvaNix.Common.Components;
using LanvaNix.Platforms.iOS;
using PlatformView = LanvaNix.Platforms.iOS.Schedules.Calendar.ScheduleView;

namespace LanvaNix._Common.ViewHandler
{
	public class ScheduleViewHandler : ViewHandler<INativeScheduleView, PlatformView>
	{
		public static new IPropertyMapper<INativeScheduleView, ScheduleViewHandler> PropertyMapper =
			new PropertyMapper<INativeScheduleView, ScheduleViewHandler>(Microsoft.Maui.Handlers.ViewHandler.ViewMapper)
			{
				[nameof(INativeScheduleView.PageViewManager)] = MapPageManager
			};

		public static new CommandMapper<INativeScheduleView, ScheduleViewHandler> CommandMapper =
			new (Microsoft.Maui.Handlers.ViewHandler.ViewCommandMapper) { };


		public ScheduleViewHandler ()
			: base (PropertyMapper, CommandMapper)
		{
		}

		protected override PlatformView CreatePlatformView ()
		{
			var nativeView = UIUtil.LoadViewFromNib<PlatformView> ("ScheduleView");
			// The view is initialized with a fixed value before MAUI maps any property, so
			// PageViewManager is assigned later by MapPageManager.
			nativeView.Initialize (270);
			return nativeView;
		}

		static void MapPageManager (ScheduleViewHandler handler, INativeScheduleView view)
		{
			handler.PlatformView.PageViewManager = view.PageViewManager;
		}
	}
}
