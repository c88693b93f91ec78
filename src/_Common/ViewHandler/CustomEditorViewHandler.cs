/*
 * Links the cross-platform ICustomEditor to a UIKit PlaceholderTextView, adding text, font size,
 * corner radius and text color to the standard view mappings. The mapper pushes each property to
 * the native view when it changes, and the native view receives its VirtualView when it is
 * created. ConnectHandler and DisconnectHandler pair the native view's Connect and Disconnect
 * calls, and the native view is disposed on disconnect.
 */
using System;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using UIKit;

namespace LanvaNix._Common.ViewHandler
{
	public class CustomEditorViewHandler : ViewHandler<ICustomEditor, Platforms.Views.PlaceholderTextView>
	{
		/// <summary>
		/// Declared with new to hide the base mapper; the constructor passes it to the base so
		/// these added keys take effect.
		/// </summary>
		public static new IPropertyMapper<ICustomEditor, CustomEditorViewHandler> PropertyMapper =
			new PropertyMapper<ICustomEditor, CustomEditorViewHandler>(Microsoft.Maui.Handlers.ViewHandler.ViewMapper)
			{
				[nameof(ICustomEditor.Text)] = MapTextProperty,
				[nameof(ICustomEditor.FontSizeValue)] = MapFontSizeValueProperty,
				[nameof(ICustomEditor.CornerRadius)] = MapCornerRadiusProperty,
				[nameof(ICustomEditor.TextColor)] = MapTextColorProperty,
			};

		public static new CommandMapper<ICustomEditor, CustomEditorViewHandler> CommandMapper =
			new (Microsoft.Maui.Handlers.ViewHandler.ViewCommandMapper) { };


		public CustomEditorViewHandler ()
			: base (PropertyMapper, CommandMapper)
		{
		}

		protected override Platforms.Views.PlaceholderTextView CreatePlatformView ()
		{
			Platforms.Views.PlaceholderTextView platformView = new ();
			platformView.SetVirtualView (VirtualView);

			return platformView;
		}

		protected override void ConnectHandler (Platforms.Views.PlaceholderTextView platformView)
		{
			platformView.Connect ();
		}

		protected override void DisconnectHandler (Platforms.Views.PlaceholderTextView platformView)
		{
			platformView.Disconnect ();
			platformView.Dispose ();
		}

		private static void MapTextProperty (CustomEditorViewHandler handler, ICustomEditor editor)
		{
			handler.PlatformView.SetContentText (editor.Text);
		}

		private static void MapFontSizeValueProperty (CustomEditorViewHandler handler, ICustomEditor editor)
		{
			// Only the size comes from the editor; the font is always the system font.
			handler.PlatformView.Font = UIFont.SystemFontOfSize ((nfloat)editor.FontSizeValue);
		}

		private static void MapCornerRadiusProperty (CustomEditorViewHandler handler, ICustomEditor editor)
		{
			handler.PlatformView.Layer.CornerRadius = (nfloat)editor.CornerRadius;
		}

		private static void MapTextColorProperty (CustomEditorViewHandler handler, ICustomEditor editor)
		{
			// A null TextColor passes null to the native view rather than keeping the current
			// color.
			handler.PlatformView.TextColor = editor.TextColor?.ToPlatform ();
		}
	}
}
