/*
 * Loads an organization's saved venues as a headed list, then merges them with Google place
 * predictions as the user types a query. Picking a saved venue loads its subvenues on a background
 * task, sorts them by name and asks the page to show them. Picking a prediction navigates to a
 * location details route instead. Picking or typing a subvenue navigates back with the selected
 * venue and that subvenue as parameters. Every list replacement is marshalled to the main thread,
 * and the template selectors map each item type to its data template.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Web;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using LanvaNix.Common;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Schedules.ManageEvents;

public static class LocationSearchQueryProperty
{
    /// <summary>
    /// Gives null, not an empty dictionary, when there is no id, so no parameters are passed. For
    /// example, Create(5) gives {"OrgId": 5} and Create(null) gives null.
    /// </summary>
    public static Dictionary<string,object> Create(int? OrgId)
    {
        return OrgId switch
        {
            not null => new()
            {
                { "OrgId", OrgId }
            },
            _ => null
        };
    }
}


[QueryProperty("OrgId", "OrgId")]
public partial class LocationSearchViewModel : BaseViewModel
{
    [ObservableProperty] private ObservableCollection<ViewItem> items;
    [ObservableProperty] private string selectedLocationTitle = string.Empty;
    [ObservableProperty] private string selectedLocationAddress = string.Empty;
    [ObservableProperty] private ObservableCollection<SESubvenueViewItem> subvenues;

    public LocationSearchPage ViewManager { get; set; }
    /// <summary>
    /// Filled by the QueryProperty attribute from the "OrgId" navigation parameter. A value of zero
    /// or less skips loading saved venues.
    /// </summary>
    public int OrgId { get; set; }
    private LanvaNix.Services.LocationService LocationService { get; }
    protected LocationSearchService SearchService { get; }
    protected GooglePlaceService GooglePlaceService { get; }
    protected const int MinimumQueryLength = 3;
    protected string query;
    protected SELocationsViewItem selectedLocation;
    /// <summary>
    /// Loaded once in LoadPageAsync and reused by every search result to filter local venues by
    /// name. It stays null when OrgId is not positive.
    /// </summary>
    protected List<Venue> MyLocations { get; set; }

    public LocationSearchViewModel(LanvaNix.Services.LocationService locationService, GooglePlaceService googlePlaceService
        )
    {
        LocationService = locationService ?? throw new ArgumentNullException(nameof(locationService));
        GooglePlaceService = googlePlaceService ?? throw new ArgumentNullException(nameof(googlePlaceService));
        // Built here rather than injected, with result caching on and the same minimum query
        // length as this class.
        SearchService = new LocationSearchService {CacheResults = true, MinimumQueryLength = MinimumQueryLength};
    }

    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        if (OrgId > 0)
        {
            MyLocations = await LocationService.GetOrganizationLocationsAsync(OrgId);
            if (MyLocations != null && MyLocations.Count > 0)
            {
                var items = new List<ViewItem>();
                // Null venues are dropped, and each row's Action is wired to LocationSelected so a
                // tap loads its subvenues.
                items.AddRange(MyLocations?.Where(x => x is not null).Select(BuildLocationViewItem).ToList() ?? new List<SELocationsViewItem>());
                // The header is inserted at index 0 so it sits above the venue rows.
                items.Insert(0,new LocationHeaderViewItem { Title = AppResourceManager["YourLocations"].ToString() });
                // Items is bound to the view, so it is replaced on the main thread. If no venues
                // were returned, Items is left untouched.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Items = new ObservableCollection<ViewItem>(items);
                });
            }
        }
    }

    protected SELocationsViewItem BuildLocationViewItem(Venue venue)
    {
        return new SELocationsViewItem
        {
            Value = venue,
            Action = LocationSelected
        };
    }

    protected GooglePredictionViewItem BuildLocationViewItem(GooglePlacePrediction place)
    {
        return new GooglePredictionViewItem
        {
            Value = place,
            Action = LocationSelected
        };
    }


    /// <summary>
    /// Dispatches on the concrete item type. Saved venues load subvenues, and predictions open the
    /// details route. Headers and any other type do nothing.
    /// </summary>
    protected virtual void LocationSelected(ViewItem item)
    {
        if (item is SELocationsViewItem locationItem)
        {
            // Runs on a background task, so this method returns before the subvenues arrive.
            Task.Run(() => LoadVenuesAsync(locationItem));
        }
        else if (item is GooglePredictionViewItem googleLocationItem)
        {
            Navigation.NavigateTo(LanvaNix.Common.Routes.Instance.LocationDetailsRoute,
                LocationDetailsQueryProperty.Create(googleLocationItem.Value), true);
        }
    }

    protected virtual async Task LoadVenuesAsync(SELocationsViewItem locationItem)
    {
        // Kept so that AddSubVenue and SubvenueSelected can attach the venue later, which means it
        // must be set before either runs.
        selectedLocation = locationItem;
        SelectedLocationTitle = selectedLocation?.Title;
        SelectedLocationAddress = selectedLocation?.Address;
         // A missing item or venue falls back to id 0.
         var result = await LocationService.GetSubvenuesAsync(locationItem?.Value?.Id ?? 0);
         // Null entries are dropped, rows are sorted by name, and a null result gives an empty
         // list. For example, "Hall B" and "Annex" come out as Annex, then Hall B.
         var subvenueViewItems =  result?.Where(x => x != null)?.Select(CreateSubvenuesViewItem)?.OrderBy(x => x.Value.Name)?.ToList() ?? new List<SESubvenueViewItem>();
         MainThread.BeginInvokeOnMainThread(() =>
         {
             Subvenues = new ObservableCollection<SESubvenueViewItem>(subvenueViewItems);
             // Called from inside the main-thread block, after Subvenues has been replaced, so the
             // page shows the new list.
             ViewManager.ShowSubvenuesAsync();
         });
    }

    [RelayCommand]
    private  void AddSubVenue() => Task.Run(ViewManager.AddSubVenueAsync);

    /// <summary>
    /// Blank or whitespace names are ignored. The new subvenue takes the selected venue's id, or 0
    /// when none is selected. It is selected at once, so it leads straight to navigation rather
    /// than being added to Subvenues.
    /// </summary>
    public void AddSubVenue(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return;

        MainThread.BeginInvokeOnMainThread(() =>
        {
            var subVenue = new SESubvenueViewItem()
            {
                Value = new SubVenue { VenueId = selectedLocation?.Value?.Id ?? 0, Name = value } ,
                ItemSelectedAction = SubvenueSelected
            };
            subVenue.ItemSelectedAction(subVenue.Value);
        });
    }

    protected virtual SESubvenueViewItem CreateSubvenuesViewItem(SubVenue venue)
    {
        return new SESubvenueViewItem()
        {
            Value = venue,
            ItemSelectedAction = SubvenueSelected
        };
    }

    protected virtual void SubvenueSelected(SubVenue subvenue)
    {
        // Returns to the previous page, passing the selected venue and this subvenue. The first
        // two arguments are null.
        Navigation.NavigateBack(ManageEventQueryProperty.Create(null, null, selectedLocation?.Value, subvenue), "..");
    }

    /// <summary>
    /// The query is stored, and results come back asynchronously through OnSearchTeamResult rather
    /// than as a return value.
    /// </summary>
    public virtual void PerformSearch(string query = null)
    {
        this.query = query;
        SearchService.Search(query, OnSearchTeamAsync, OnSearchTeamResult);
    }

    protected virtual async Task<List<GooglePlacePrediction>> OnSearchTeamAsync(string query)
    {
        var places = await GooglePlaceService.GetGooglePlaceAsync(query)  ;
        // A null response becomes an empty list, so the result callback never receives null from
        // here.
        return places ?? new List<GooglePlacePrediction>();
    }

    /// <summary>
    /// Builds matching saved venues under a "YourLocations" header, followed by predictions under a
    /// "GoogleSearch" header. A section with no rows gets no header, and a failed search still
    /// shows the local matches.
    /// </summary>
    protected virtual void OnSearchTeamResult(string query, List<GooglePlacePrediction> result, bool isValid,
        Exception error)
    {
        var googleLocationViewItems = new List<GooglePredictionViewItem>();
        if (error == null && result is { Count: > 0 })
            googleLocationViewItems =
                result.Select(BuildLocationViewItem).ToList();


        var myLocationsViewItems = new List<SELocationsViewItem>();
        if (MyLocations?.Count > 0)
             myLocationsViewItems = MyLocations
            .Where(x => x.Name?.Contains(query ?? string.Empty,StringComparison.InvariantCultureIgnoreCase) == true)
            .Select(BuildLocationViewItem).ToList();

        var finalResult = new List<ViewItem>();
        if (myLocationsViewItems?.Count > 0)
        {
            finalResult.AddRange(myLocationsViewItems);
            finalResult.Insert(0,new LocationHeaderViewItem { Title = AppResourceManager["YourLocations"].ToString() });
        }

        if (googleLocationViewItems?.Count > 0)
        {
            finalResult.Add(new LocationHeaderViewItem { Title = AppResourceManager["GoogleSearch"].ToString() });
            finalResult.AddRange(googleLocationViewItems);
        }

        MainThread.BeginInvokeOnMainThread(() =>
        {
            // An empty finalResult clears the visible list.
            Items = new ObservableCollection<ViewItem>(finalResult);
        });
    }
}

public class LocationItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate LocationTemplate { get; set; }
    public DataTemplate HeaderTemplate { get; set; }

    /// <summary>
    /// Both location item kinds share one template. Any other type throws, so each new row type put
    /// into Items needs a branch here.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is SELocationsViewItem || item is GooglePredictionViewItem)
            return LocationTemplate;
        if (item is LocationHeaderViewItem)
            return HeaderTemplate;

        throw new InvalidDataException($"Template not found for: {item.GetType()}");
    }
}

public class SubvenuesItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate SubvenueTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is SESubvenueViewItem)
            return SubvenueTemplate;

        throw new InvalidDataException($"Template not found for: {item.GetType()}");
    }
}

public class LocationSearchService : BasicSearchService<List<GooglePlacePrediction>>
{
    protected override int GetItemCount(List<GooglePlacePrediction> result)
    {
        // A null result counts as zero items.
        return result?.Count ?? 0;
    }
}

public class LocationHeaderViewItem : ViewItem
{
    public string Title { get; set; }
}

public class LocationViewItem<T> : ViewItem<T>, ILocationData
{
    public virtual string Title { get; }
    public virtual string Address { get; }
}

public class SELocationsViewItem : LocationViewItem<Venue>
{
    /// <summary>
    /// Falls back to the localized "Empty" text when the venue, its name or its address is missing.
    /// </summary>
    public override string Title => Value?.Name ?? LocalizationResourceManager.Instance["Empty"].ToString();
    public override string Address => Value?.Address?.ShortAddress() ?? LocalizationResourceManager.Instance["Empty"].ToString();
}

public class GooglePredictionViewItem : LocationViewItem<GooglePlacePrediction>
{
    /// <summary>
    /// Reads the main and secondary text from the prediction's structured formatting. Missing
    /// formatting yields null, not the "Empty" text.
    /// </summary>
    public override string Title => Value.StructuredFormatting?.MainText;
    public override string Address => Value.StructuredFormatting?.SecondaryText;
}

public partial class SESubvenueViewItem : ViewItem<SubVenue>
{
    public string Title => Value?.Name ?? string.Empty;
    public Action<SubVenue> ItemSelectedAction { set; get; }
    [ObservableProperty] private bool selected;
    private Command selectItemCommand;
    /// <summary>
    /// Created on first access and reused afterwards. It invokes ItemSelectedAction with Value as
    /// it stands at execution time, and does nothing when no action is set.
    /// </summary>
    public System.Windows.Input.ICommand SelectItemCommand
    {
        get
        {
            return selectItemCommand ??
                   (selectItemCommand = new Command(() => { ItemSelectedAction?.Invoke(Value); }));
        }
    }
}
