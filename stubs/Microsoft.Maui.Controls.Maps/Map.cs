// Stands in for Microsoft.Maui.Controls.Maps and Microsoft.Maui.Maps (Map, Pin, PinType, MapSpan): a map view that keeps its pins
// and the region it was moved to (nothing is drawn). Map is put in the default MAUI XAML namespace, where the XAML names it.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "Microsoft.Maui.Controls.Maps")]

namespace Microsoft.Maui.Maps
{
	public class MapSpan
	{
		public MapSpan(Location center, double latitudeDegrees, double longitudeDegrees)
		{
			Center = center;
			LatitudeDegrees = latitudeDegrees;
			LongitudeDegrees = longitudeDegrees;
		}

		public Location Center { get; }

		public double LatitudeDegrees { get; }

		public double LongitudeDegrees { get; }
	}
}

namespace Microsoft.Maui.Controls.Maps
{
	using Microsoft.Maui.Maps;

	public enum PinType
	{
		Generic,
		Place,
		SavedPin,
		SearchResult
	}

	public class Pin : Element
	{
		public static readonly BindableProperty TypeProperty =
			BindableProperty.Create(nameof(Type), typeof(PinType), typeof(Pin), PinType.Generic);

		public static readonly BindableProperty LocationProperty =
			BindableProperty.Create(nameof(Location), typeof(Location), typeof(Pin), null);

		public static readonly BindableProperty LabelProperty =
			BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin), null);

		public PinType Type
		{
			get => (PinType)GetValue(TypeProperty);
			set => SetValue(TypeProperty, value);
		}

		public Location Location
		{
			get => (Location)GetValue(LocationProperty);
			set => SetValue(LocationProperty, value);
		}

		public string Label
		{
			get => (string)GetValue(LabelProperty);
			set => SetValue(LabelProperty, value);
		}
	}

	public class Map : View
	{
		public static readonly BindableProperty IsShowingUserProperty =
			BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

		public static readonly BindableProperty IsScrollEnabledProperty =
			BindableProperty.Create(nameof(IsScrollEnabled), typeof(bool), typeof(Map), true);

		public static readonly BindableProperty IsZoomEnabledProperty =
			BindableProperty.Create(nameof(IsZoomEnabled), typeof(bool), typeof(Map), true);

		public Map()
		{
			// Pins with a null Label are accepted here, whereas MAUI's Map throws an
			// ArgumentException when such a pin is added.
			Pins.CollectionChanged += (s, e) =>
			{
				foreach (Pin pin in e.NewItems ?? Array.Empty<Pin>())
					pin.Parent = this;
				foreach (Pin pin in e.OldItems ?? Array.Empty<Pin>())
					pin.Parent = null;
			};
		}

		public bool IsShowingUser
		{
			get => (bool)GetValue(IsShowingUserProperty);
			set => SetValue(IsShowingUserProperty, value);
		}

		public bool IsScrollEnabled
		{
			get => (bool)GetValue(IsScrollEnabledProperty);
			set => SetValue(IsScrollEnabledProperty, value);
		}

		public bool IsZoomEnabled
		{
			get => (bool)GetValue(IsZoomEnabledProperty);
			set => SetValue(IsZoomEnabledProperty, value);
		}

		public System.Collections.ObjectModel.ObservableCollection<Pin> Pins { get; } = new();

		public MapSpan VisibleRegion { get; private set; }

		/// <summary>
		/// VisibleRegion takes the span at once here. In MAUI it is set by the map handler once the
		/// platform map has moved.
		/// </summary>
		public void MoveToRegion(MapSpan mapSpan)
		{
			VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
		}
	}
}
