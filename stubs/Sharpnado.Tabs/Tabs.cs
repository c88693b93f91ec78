// Stands in for Sharpnado.Tabs (TabHostView, UnderlinedTabItem, Commands.Tap/TapParameter and its xmlns "http://sharpnado.com"):
// a row of tab items; tapping a tab runs its Tap command with its TapParameter (the caller's binding sets IsSelected).
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.Tabs")]

namespace Sharpnado.Tabs
{
	public static class Commands
	{
		public static readonly BindableProperty TapProperty =
			BindableProperty.CreateAttached("Tap", typeof(ICommand), typeof(Commands), null);

		public static readonly BindableProperty TapParameterProperty =
			BindableProperty.CreateAttached("TapParameter", typeof(object), typeof(Commands), null);

		public static ICommand GetTap(BindableObject view) => (ICommand)view.GetValue(TapProperty);

		public static void SetTap(BindableObject view, ICommand value) => view.SetValue(TapProperty, value);

		public static object GetTapParameter(BindableObject view) => view.GetValue(TapParameterProperty);

		public static void SetTapParameter(BindableObject view, object value) => view.SetValue(TapParameterProperty, value);
	}

	public abstract class TabItem : ContentView
	{
		public static readonly BindableProperty IsSelectedProperty =
			BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabItem), false);

		public static readonly BindableProperty LabelProperty =
			BindableProperty.Create(nameof(Label), typeof(string), typeof(TabItem), null);

		protected TabItem()
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (s, e) => Tap();
			GestureRecognizers.Add(tap);
		}

		public bool IsSelected
		{
			get => (bool)GetValue(IsSelectedProperty);
			set => SetValue(IsSelectedProperty, value);
		}

		public string Label
		{
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}

		internal void Tap()
		{
			var command = Commands.GetTap(this);
			var parameter = Commands.GetTapParameter(this);
			if (command?.CanExecute(parameter) == true)
			{
				command.Execute(parameter);
			}
		}
	}

	public class UnderlinedTabItem : TabItem
	{
		/// <summary>
		/// This is only stored: no underline is drawn, unlike in Sharpnado's item.
		/// </summary>
		public static readonly BindableProperty UnderlineAllTabProperty =
			BindableProperty.Create(nameof(UnderlineAllTab), typeof(bool), typeof(UnderlinedTabItem), true);

		public UnderlinedTabItem()
		{
			var label = new Label { HorizontalTextAlignment = TextAlignment.Center };
			label.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Binding(nameof(Label), source: this));
			Content = label;
		}

		public bool UnderlineAllTab
		{
			get => (bool)GetValue(UnderlineAllTabProperty);
			set => SetValue(UnderlineAllTabProperty, value);
		}
	}

	/// <summary>
	/// Tabs are only laid out in a row. Nothing tracks a selected index as Sharpnado's TabHostView
	/// does, so a tap changes no tab's IsSelected.
	/// </summary>
	public class TabHostView : HorizontalStackLayout
	{
		public TabHostView()
		{
			Tabs.CollectionChanged += (s, e) =>
			{
				foreach (TabItem tab in e.OldItems ?? Array.Empty<TabItem>())
					Children.Remove(tab);
				foreach (TabItem tab in e.NewItems ?? Array.Empty<TabItem>())
					Children.Add(tab);
			};
		}

		public ObservableCollection<TabItem> Tabs { get; } = new();
	}
}
