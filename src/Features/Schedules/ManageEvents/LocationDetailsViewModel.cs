/*
 * Shows a chosen place prediction's details and lets the user name and pick a sub-venue before
 * returning the place as a Venue. The prediction arrives as a navigation query parameter, and
 * LoadPageAsync uses it to fetch details, fill the name and address, and seed the list with one
 * add row. Adding a sub-venue replaces that add row and selects the new entry. Selection is shown
 * in the titles as a check-mark prefix. SelectLocation converts the details into a Venue and
 * navigates back with it and the selected sub-venue.
 */
using System.Collections.ObjectModel;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using System.Reactive;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace LanvaNix.Features.Schedules.ManageEvents;

public static class LocationDetailsQueryProperty
{
	/// <summary>
	/// Returns null for a null place; otherwise the key is the type name that the QueryProperty
	/// attribute maps onto PlacePrediction.
	/// </summary>
	public static Dictionary<string, object>? Create(GooglePlacePrediction place)
	{
		if (place == null)
			return null;

		return new Dictionary<string, object>
		{
			{ nameof(GooglePlacePrediction), place }
		};
	}
}

[QueryProperty(nameof(PlacePrediction), nameof(GooglePlacePrediction))]
public partial class LocationDetailsViewModel : BaseViewModel
{
	/// <summary>
	/// Dereferenced without a null check, so it must be assigned before loading or adding
	/// sub-venues.
	/// </summary>
	public LocationDetailsPage ViewManager { get; set; }
	[ObservableProperty]
	string placeName;

	[ObservableProperty]
	string placeAddress;

	[ObservableProperty]
	bool showAddNewBtn;

	[ObservableProperty]
	ObservableCollection<ViewItem> subVenues;

	public GooglePlacePrediction PlacePrediction { get; set; }
	public GooglePlaceDetails GooglePlaceDetails { get; set; }

	protected GooglePlaceService GooglePlaceService { get; }

	/// <summary>
	/// Stays null until a row is selected and is passed back as-is by SelectLocation.
	/// </summary>
	protected SubVenue selectedSubVenue;

	public LocationDetailsViewModel(GooglePlaceService googlePlaceService)
	{
		GooglePlaceService = googlePlaceService ?? throw new ArgumentNullException(nameof(googlePlaceService));
		SubVenues = new ObservableCollection<ViewItem>();
	}

	protected async override Task LoadPageAsync(BaseViewModel.PageLoadArgs loadArgs)
	{
		// Nothing loads without a prediction, so the list stays empty.
		if (PlacePrediction != null)
		{
			var place = GooglePlaceDetails = await GooglePlaceService.GetPlaceDetailAsync(PlacePrediction?.PlaceId);
			PlaceName = GooglePlaceDetails?.name;
			PlaceAddress = GooglePlaceDetails?.FormattedAddress;

			// Collection replacement and the map update touch bound UI, so they run on the main
			// thread.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				SubVenues = new ObservableCollection<ViewItem> {
					new AddSubvenueViewItem() { Title = AppResourceManager["AddLocationDetail"].ToString(), TextColor = ColorUtil.GetColorFromResource("TextLinkLight"), Action = AddSubVenue }
				};

				ViewManager.UpdateMapView(GooglePlaceDetails);
			});
		}
	}

	[RelayCommand]
	void NavigateBack()
	{
		Navigation.NavigateBack(null);
	}

	/// <summary>
	/// The add row's Action; the page call runs on a pool thread without being awaited.
	/// </summary>
	protected virtual void AddSubVenue(ViewItem item)
	{
		Task.Run(ViewManager.AddSubVenueAsync);
	}

	[RelayCommand]
	void AddSubVenue()
	{
		Task.Run(ViewManager.AddSubVenueAsync);
	}

	[RelayCommand]
	void SelectLocation()
	{
		// Coordinates are required because BuildVenueFromGooglePlace reads Geometry.Location
		// unguarded.
		if (GooglePlaceDetails?.Geometry?.Location == null)
			return;

		var venue = BuildVenueFromGooglePlace(GooglePlaceDetails);
		// The "../../" route goes back two navigation levels.
		Navigation.NavigateBack(ManageEventQueryProperty.Create(null, null, venue, selectedSubVenue), "../../");
	}

	public virtual void AddSubVenue(string value)
	{
		if (string.IsNullOrWhiteSpace(value))
			return;

		value = RemoveCheckMarks(value);

		MainThread.BeginInvokeOnMainThread(() =>
		{
			// Duplicates are compared with check marks stripped, so "✓ Hall" blocks a second
			// "Hall".
			if (SubVenues.Any(s => s is GenericSimpleViewItem vi && RemoveCheckMarks(vi.Title) == value))
				return;

			// The add row is dropped only while it is still the first item, i.e. before any real
			// entry exists.
			if (SubVenues.FirstOrDefault() is AddSubvenueViewItem)
				SubVenues.Clear();

			var subvenue = new GenericSimpleViewItem()
			{
				Title = value,
				Action = SelectSubvenue
			};
			SubVenues.Add(subvenue);
			SelectSubvenue(subvenue);
		});

		ShowAddNewBtn = (SubVenues?.Count ?? 0) > 0;
	}

	private string RemoveCheckMarks(string input)
	{
		// Removes either check character plus one following whitespace anywhere, then trims: "✓
		// Hall B" becomes "Hall B".
		var cleanedInput = Regex.Replace(input, "[✔✓]\\s?", string.Empty);

		return cleanedInput.Trim();
	}

	protected virtual void SelectSubvenue(ViewItem item)
	{
		// Items that are not GenericSimpleViewItem give a sub-venue with a null Name.
		selectedSubVenue = new SubVenue()
		{
			Name = (item as GenericSimpleViewItem)?.Title is string title ? RemoveCheckMarks(title) : null
		};

		// Each row is replaced with a new instance so the list redraws; the tapped row gets the
		// check mark and black text, all others lose it and turn gray.
		for (int i = 0; i < SubVenues.Count; i++)
		{
			if (SubVenues[i] is GenericSimpleViewItem subVenue)
			{
				var isItem = SubVenues[i] == item;
				var cleanedTitle = AddOrRemoveCheckMark(subVenue.Title, '✓', isItem);
				SubVenues[i] = new GenericSimpleViewItem()
				{
					Title = cleanedTitle,
					Action = SelectSubvenue,
					TextColor = isItem
					? Colors.Black : Colors.Gray
				};
			}
		}
	}

	/// <summary>
	/// Blank text is returned unchanged. ("Hall", true) gives "✓ Hall", an already-marked title is
	/// kept, and ("✓Hall", false) gives "Hall".
	/// </summary>
	protected virtual string AddOrRemoveCheckMark(string text, char checkMark, bool addCheckMark)
	{
		if (string.IsNullOrWhiteSpace(text))
			return text;

		text = text.TrimStart();
		var checkmarkString = $"{checkMark} ";
		if (addCheckMark)
		{
			if (!text.StartsWith(checkmarkString))
				return $"{checkMark} {text}";
		}

		else
		{
			var regexPattern = $"^{Regex.Escape(checkMark.ToString())}\\s?";
			if (Regex.IsMatch(text, regexPattern))
			{
				var result = Regex.Replace(text, regexPattern, string.Empty);
				return result;
			}
		}

		return text;
	}

	/// <summary>
	/// Joins street number, route and subpremise with single spaces, skipping blanks: "12", "Main
	/// St", none gives "12 Main St". Each part comes from the first component carrying that type.
	/// </summary>
	protected Venue BuildVenueFromGooglePlace(GooglePlaceDetails place)
	{
		var streetNumber = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("street_number")))?.LongName;
		var route = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("route")))?.ShortName;
		var subPremise = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("subpremise")))?.LongName;
		var addressParts = new[] { streetNumber, route, subPremise };
		var address = string.Join(" ", addressParts.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray());
		var venue = new Venue()
		{
			Name = place.name,
			Address = new VenueAddress()
			{
				Address1 = address,
				City = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("locality")))?.LongName,
				State = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("administrative_area_level_1")))?.ShortName,
				Country = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("country")))?.ShortName,
				PostalCode = place.AddressComponents?.FirstOrDefault(x => x.Types.Exists(t => t.Equals("postal_code")))?.ShortName,
				Lat = place.Geometry.Location.Lat,
				Lng = place.Geometry.Location.Lng,
			}
		};

		return venue;
	}
}
