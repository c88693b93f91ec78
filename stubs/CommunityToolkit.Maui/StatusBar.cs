// Stands in for CommunityToolkit.Maui's status bar (StatusBarStyle, StatusBar, StatusBarBehavior): keeps the style and colour last set.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core
{
	public enum StatusBarStyle
	{
		Default,
		LightContent,
		DarkContent
	}
}

namespace CommunityToolkit.Maui.Core.Platform
{
	public static class StatusBar
	{
		internal static StatusBarStyle Style { get; private set; }
		internal static Color Color { get; private set; }

		public static void SetStyle(StatusBarStyle style) => Style = style;

		/// <summary>
		/// This is internal here, while the toolkit's StatusBar.SetColor is public, so code outside
		/// this assembly can set only the style directly.
		/// </summary>
		internal static void SetColor(Color color) => Color = color;
	}
}

namespace CommunityToolkit.Maui.Behaviors
{
	using CommunityToolkit.Maui.Core;
	using CommunityToolkit.Maui.Core.Platform;

	public class StatusBarBehavior : Behavior<Page>
	{
		public static readonly BindableProperty StatusBarColorProperty =
			BindableProperty.Create(nameof(StatusBarColor), typeof(Color), typeof(StatusBarBehavior), Colors.Transparent, propertyChanged: OnChanged);

		public static readonly BindableProperty StatusBarStyleProperty =
			BindableProperty.Create(nameof(StatusBarStyle), typeof(StatusBarStyle), typeof(StatusBarBehavior), StatusBarStyle.Default, propertyChanged: OnChanged);

		Page page;

		public Color StatusBarColor
		{
			get => (Color)GetValue(StatusBarColorProperty);
			set => SetValue(StatusBarColorProperty, value);
		}

		public StatusBarStyle StatusBarStyle
		{
			get => (StatusBarStyle)GetValue(StatusBarStyleProperty);
			set => SetValue(StatusBarStyleProperty, value);
		}

		protected override void OnAttachedTo(Page bindable)
		{
			base.OnAttachedTo(bindable);
			page = bindable;
			page.Appearing += OnAppearing;
			Apply();
		}

		protected override void OnDetachingFrom(Page bindable)
		{
			bindable.Appearing -= OnAppearing;
			page = null;
			base.OnDetachingFrom(bindable);
		}

		void OnAppearing(object sender, EventArgs e) => Apply();

		static void OnChanged(BindableObject bindable, object oldValue, object newValue) => ((StatusBarBehavior)bindable).Apply();

		void Apply()
		{
			if (page is null)
				return;
			StatusBar.SetColor(StatusBarColor);
			StatusBar.SetStyle(StatusBarStyle);
		}
	}
}
