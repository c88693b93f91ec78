using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.ApplicationModel;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
namespace LanvaNix.Features {
    /// <summary>
    /// Represents the view model for creating a new team.
    /// </summary>
    [QueryProperty("Team", "TSTeam")]
    [QueryProperty("Venue", "Venue")]
    [QueryProperty("Subvenue", "SubVenue")]
    [QueryProperty("TeamColor", "Color")]
    public partial class CreateTeamViewModel : BaseViewModel {
        /// <summary>
        /// Flag to indicate if we are editing a team (or creating a new team).
        /// </summary>
        [ObservableProperty]
        private bool isEditingTeam;

        /// <summary>
        /// Flag to indicate if we are creating a team (or editing a team).
        /// </summary>
        [ObservableProperty]
        private bool isCreatingTeam;

        /// <summary>
        /// The associated sports collection view item.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<SportViewItem> sportsCollectionViewItems;

        public SportViewItem selectedSport;

        /// <summary>
        /// The associated age groups collection view item.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<AgeGroupViewItem> ageGroupsCollectionViewItems;

        public AgeGroupViewItem selectedAgeGroup;

        public List<AgeGroupViewItem> ageGroupList;

        /// <summary>
        /// The displayed location name.
        /// </summary>
        [ObservableProperty]
        private string locationName;

        /// <summary>
        /// The displayed location address.
        /// </summary>
        [ObservableProperty]
        private string locationAddress;

        /// <summary>
        /// The displayed location details.
        /// </summary>
        [ObservableProperty]
        private string locationDetails;

        /// <summary>
        /// Flag to indicate if the location details are shown.
        /// </summary>
        [ObservableProperty]
        private bool showLocationDetails;

        protected int? venueId;

        /// <summary>
        /// Gets or sets the team name view item
        /// </summary>
        public GenericEntryViewItem TeamNameViewItem { get; set; }
        /// <summary>
        /// Gets or sets the sports picker view item
        /// </summary>
        public GenericPickerViewItem SportsViewItem { get; set; }
        /// <summary>
        /// Gets or sets the age group picker view item
        /// </summary>
        public GenericPickerViewItem AgeGroupViewItem { get; set; }
        /// <summary>
        /// Gets or sets the choose location view item
        /// </summary>
        public GenericInfoViewItem ChooseLocationViewItem { get; set; }
        /// <summary>
        /// Gets or sets the choose color view item
        /// </summary>
        public GenericColorPickerViewItem ColorPickerViewItem { get; set; }
        /// <summary>
        /// Gets or sets the organization name view item.
        /// </summary>
        public GenericEntryViewItem OrganizationNameViewItem { get; set; }
        /// <summary>
        /// Gets or sets the delete team view item.
        /// </summary>
        public GenericDeleteItemCellViewItem DeleteTeamViewItem { get; set; }

        /// <summary>
        /// Gets or sets the ratio height of the sports bottom view
        /// </summary>
        public double SportsBottomViewHeight { get; set; }
        /// <summary>
        /// Gets or sets the sports bottom view header's text
        /// </summary>
        public string SportsBottomViewHeader { get; set; }
        /// <summary>
        /// Gets or sets the ratio height of the age group bottom view
        /// </summary>
        public double AgeGroupBottomViewHeight { get; set; }
        /// <summary>
        /// Gets or sets the age group bottom view header's text
        /// </summary>
        public string AgeGroupBottomViewHeader { get; set; }
        /// <summary>
        /// Gets the boss service instance
        /// </summary>
        protected BossService BossService { get; }
        /// <summary>
        /// Gets the team service instance
        /// </summary>
        protected TeamService TeamService { get; }
        /// <summary>
        /// Gets the roster service instance
        /// </summary>
        protected RosterService RosterService { get; }
        protected Services.Authentication.AuthenticationService Auth { get; }
        /// <summary>
        /// Gets or sets the <see cref="CreateTeamPage"/> instance
        /// </summary>
        public CreateTeamPage ViewManager { get; set; }
        /// <summary>
        /// The teamDetails model
        /// </summary>
        public TSTeam Team { get; set; }
        /// <summary>
        /// The team's venue
        /// </summary>
        public Venue Venue { get; set; }
        /// <summary>
        /// The team's subvenue
        /// </summary>
        public SubVenue Subvenue { get; set; }
        /// <summary>
        /// The team's color
        /// </summary>
        public Color TeamColor { get; set; }
        /// <summary>
        /// Gets an <see cref="ICommand"/> instance that executes the save team command
        /// </summary>
        public ICommand SaveTeamCommand => saveTeamCommand ?? (saveTeamCommand = new Command(SaveTeam));

        private Command saveTeamCommand;
        /// <summary>
        /// Initializes a new <see cref="CreateTeamViewModel"/> instance
        /// </summary>
        /// <param name="bossService">The boss service instance to use</param>
        /// <param name="teamService">The team service instance to use</param>
        /// <param name="rosterService">The roster service instance to use</param>
        /// <param name="auth">The authentication service instance to use</param>
        public CreateTeamViewModel(BossService bossService, TeamService teamService, RosterService rosterService, Services.Authentication.AuthenticationService auth) {
            BossService = bossService ?? throw new ArgumentNullException(nameof(bossService));
            TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
            RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
            Auth = auth ?? throw new ArgumentNullException(nameof(auth));
            SportsBottomViewHeight = ((DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density) * 0.75);
            SportsBottomViewHeader = Resources.Strings.AppResources.ChooseaSport;
            AgeGroupBottomViewHeight = ((DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density) * 0.35);
            AgeGroupBottomViewHeader = Resources.Strings.AppResources.ChooseAgeGroup;
            ItemsInitialization();
        }
        /// <summary>
        /// Methods that define all the view items for the page. Must be called before loading the page
        /// </summary>
        public virtual void ItemsInitialization() {
            MainThread.BeginInvokeOnMainThread(() => {
                TeamNameViewItem = new GenericEntryViewItem() {
                    Title = Resources.Strings.AppResources.TeamName,
                    Value = IsEditingTeam ? Team?.Name : string.Empty,
                    Placeholder = Resources.Strings.AppResources.TeamName,
                    ShowMessageError = false,
                    MessageError = AppResourceManager["Valuerequired"].ToString()
                };
                SportsViewItem = new GenericPickerViewItem() {
                    Value = Resources.Strings.AppResources.ChooseaSport,
                    RightImageSource = (ImageSource)ImageResourceManager.ChevronUpDown,
                    Action = (x) => {
                        ViewManager?.ShowSportsBottomViewAsync();
                    },
                    ShowMessageError = false,
                    MessageError = AppResourceManager["Valuerequired"].ToString()
                };
                ageGroupList = new List<AgeGroupViewItem>() {
                    new AgeGroupViewItem {
                        DisplayName = Resources.Strings.AppResources._12YearsOldAndUnder,
                        Key = "12_years_and_under"
                    },
                   new AgeGroupViewItem {
                        DisplayName = Resources.Strings.AppResources._13Dash17YearOld,
                        Key = "13_to_17_years"
                    },
                   new AgeGroupViewItem {
                        DisplayName = Resources.Strings.AppResources._18AndOlder,
                        Key = "18_and_older_key"
                    }
                };
                AgeGroupsCollectionViewItems = new ObservableCollection<AgeGroupViewItem>(ageGroupList);
                this.AgeGroupViewItem = new GenericPickerViewItem() {
                    Value = Resources.Strings.AppResources.ChooseAgeGroup,
                    RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
                    Action = (x) => {
                        ViewManager?.ShowAgeGroupsBottomViewAsync();
                    },
                    ShowMessageError = false,
                    MessageError = AppResourceManager["Valuerequired"].ToString()
                };
                ChooseLocationViewItem = new GenericInfoViewItem() {
                    Title = AppResourceManager["ChooseLocation"].ToString(),
                    RightImageSource = ImageSource.FromFile(ImageResourceManager.Position),
                    Action = ShowLocationSearch,
                    ShowMessageError = false,
                    MessageError = AppResourceManager["Valuerequired"].ToString()
                };
                ColorPickerViewItem = new GenericColorPickerViewItem() {
                    Value = Resources.Strings.AppResources.TeamColor,
                    SelectedColor = new Color(255, 255, 255),
                    ShowMessageError = false,
                    MessageError = AppResourceManager["Valuerequired"].ToString(),
                    Action = SetColorPickerAction
                };
                OrganizationNameViewItem = new GenericEntryViewItem() {
                    Title = Resources.Strings.AppResources.OrganizationName,
                    Placeholder = Resources.Strings.AppResources.OrganizationName,
                    ShowMessageError = false
                };
                DeleteTeamViewItem = new GenericDeleteItemCellViewItem() {
                    IsVisible = false,
                    Title = Resources.Strings.AppResources.DeleteTeam,
                    Action = DeleteTeam
                };
            });
        }
        /// <summary>
        /// Shows the location serach page
        /// </summary>
        protected virtual void ShowLocationSearch(ViewItem location) {
            MainThread.BeginInvokeOnMainThread(() => {
                Navigation.NavigateTo(Common.Routes.Instance.LocationSearchRoute, Schedules.ManageEvents.LocationSearchQueryProperty.Create(Team?.OrgDetails?.Id), animate: true);
            });
        }
        /// <summary>
        /// Sets the team color picker's action
        /// </summary>
        protected virtual void SetColorPickerAction(ViewItem location) {
            Platforms.Helper.ColorPickerHelper.ColorPicker((selectedColor) => {
                TeamColor = selectedColor;
                UpdateTeamColor();
            }, this.TeamColor);
        }
        /// <inheritdoc/>
        protected override async Task LoadPageAsync(PageLoadArgs loadArgs) {
            IsEditingTeam = Team is not null;
            IsCreatingTeam = !IsEditingTeam;
            if (ViewManager.ToolbarItems.Count == 0) {
                ViewManager.UpdateTitle(Team);
            }
            var sportsList = await BossService.GetSportsAsync(forceUpdate: false);
            var sportsListViewItems = BuildSportsList(sportsList) ?? new List<SportViewItem>();
            SportsCollectionViewItems = new ObservableCollection<SportViewItem>(sportsListViewItems);
            if (IsEditingTeam) {
                SetTeamItems(sportsList);
            }
        }
        /// <summary>
        /// When in edition mode, loads the team info in the items.
        /// </summary>
        /// <param name="sportsList">The sports list got from the team sport key</param>
        protected virtual void SetTeamItems(List<LanvaNix.Services.Models.SESport> sportsList) {
            TeamNameViewItem.Value = Team?.Name ?? string.Empty;
            SetEditTeamSport(sportsList);
            List<ExtendedAttribute> teamAttributes = Team?.ExtendedAttributes;
            if (teamAttributes == null && teamAttributes?.Count == 0) {
                return;
            }
            SetEditTeamAgeGroup(teamAttributes);
            SetEditTeamLocation(teamAttributes);
            var teamColor = Color.FromArgb(Team?.PrimaryColor) ?? new Color();
            TeamColor = teamColor;
            ColorPickerViewItem.SelectedColor = TeamColor;
            var orgName = teamAttributes?.FirstOrDefault(x => x.Key.EqualsIgnoreCase("org_name"))?.Value;
            OrganizationNameViewItem.Value = orgName ?? string.Empty;
            DeleteTeamViewItem.IsVisible = true;
        }
        protected virtual string GetStringAttribute(string key, List<ExtendedAttribute> attributes) {
            return attributes?.FirstOrDefault(x => x.Key.EqualsIgnoreCase(key))?.Value;
        }
        /// <summary>
        /// When in edition mode, loads the team location.
        /// </summary>
        /// <param name="teamAttributes">The team's extended attributes</param>
        protected virtual void SetEditTeamLocation(List<ExtendedAttribute> teamAttributes) {
            string address = GetStringAttribute("location_address", teamAttributes);
            string city = GetStringAttribute("location_city", teamAttributes);
            string state = GetStringAttribute("location_state", teamAttributes);
            string country = GetStringAttribute("location_country", teamAttributes);
            string postalCode = GetStringAttribute("location_postal_code", teamAttributes);
            string locationName = GetStringAttribute("location_name", teamAttributes);
            string subVenueName = GetStringAttribute("location_sub_venue_name", teamAttributes);
            var venueAddress = new VenueAddress() { Address1 = address, City = city, State = state, Country = country, PostalCode = postalCode };
            Venue = new Venue() { Name = locationName, Address = venueAddress };
            this.Subvenue = Subvenue ?? new SubVenue() { Name = subVenueName, };
            UpdateLocationItems();
        }
        /// <summary>
        /// When in edition mode, loads the team age group.
        /// </summary>
        /// <param name="teamAttributes">The team's extended attributes</param>
        protected virtual void SetEditTeamAgeGroup(List<ExtendedAttribute> teamAttributes) {
            var ageGroup = teamAttributes?.FirstOrDefault(x => x.Key.EqualsIgnoreCase("age_group"))?.Value ?? string.Empty;
            if (ageGroup == null) {
                return;
            }
            string teamSelectedAgeGroup = string.Empty;
            bool is12YearsNotAvailable = ageGroup.Contains("12");
            bool is13To17YearsNotAvailable = ageGroup.Contains("13");
            bool is18AndOlderYearsNotAvailable = ageGroup.Contains("18");
            if (is12YearsNotAvailable) {
                teamSelectedAgeGroup = Resources.Strings.AppResources._12YearsOldAndUnder;
            }
            else if (is13To17YearsNotAvailable) {
                teamSelectedAgeGroup = Resources.Strings.AppResources._13Dash17YearOld;
            }
            else if (is18AndOlderYearsNotAvailable) {
                teamSelectedAgeGroup = Resources.Strings.AppResources._18AndOlder;
            }
            this.AgeGroupViewItem.Value = !string.IsNullOrWhiteSpace(teamSelectedAgeGroup) ? teamSelectedAgeGroup : Resources.Strings.AppResources.ChooseAgeGroup;
            if (this.AgeGroupsCollectionViewItems != null && this.AgeGroupsCollectionViewItems.Count > 0) {
                this.selectedAgeGroup = this.AgeGroupsCollectionViewItems?.FirstOrDefault(x => x.DisplayName.EqualsIgnoreCase(teamSelectedAgeGroup));
                if (this.selectedAgeGroup != null) {
                    this.selectedAgeGroup.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// When in edition mode, loads the team sport.
        /// </summary>
        /// <param name="sportsList">The sports list got from the team sport key</param>
        protected virtual void SetEditTeamSport(List<LanvaNix.Services.Models.SESport> sportsList) {
            var teamSportKey = Team?.Sport ?? string.Empty;
            var selectedSport = sportsList?.FirstOrDefault(x => x.SportKey.EqualsIgnoreCase(teamSportKey));
            var selectedSportName = selectedSport?.Name ?? string.Empty;
            SportsViewItem.Value = selectedSportName;
            if (SportsCollectionViewItems != null && SportsCollectionViewItems.Count > 0) {
                this.selectedSport = SportsCollectionViewItems?.FirstOrDefault(x => x.Key.EqualsIgnoreCase(teamSportKey));
                if (this.selectedSport != null) {
                    this.selectedSport.IsSelected = true;
                }
            }
        }
        /// <summary>
        /// Select the location for the team.
        /// </summary>
        [RelayCommand]
        protected virtual void SelectLocation() {
            this.ShowLocationSearch(null);
        }
        /// <summary>
        /// Navigates to the team search page.
        /// </summary>
        [RelayCommand]
        protected virtual void SearchForTeam() {
            Navigation.NavigateTo(Common.Routes.Instance.SearchTeamRoute, animate: true);
        }
        /// <summary>
        /// Builds the list of sports so we can use it in the view.
        /// </summary>
        /// <param name="sportsList">The sports list</param>
        /// <returns>The list of sport view items</returns>
        protected virtual IEnumerable<SportViewItem> BuildSportsList(List<Services.Models.SESport> sportsList) {
            var sportsViewItems = sportsList?.Select(sport => new SportViewItem() {
                DisplayName = sport.Name,
                Key = sport.SportKey
            });
            return sportsViewItems;
        }
        /// <summary>
        /// Selects the given sport.
        /// </summary>
        [RelayCommand]
        protected virtual void SportItemSelected(SportViewItem sportViewItem) {
            if (sportViewItem != null) {
                this.selectedSport = sportViewItem;
                SportsViewItem.Value = this.selectedSport?.DisplayName;
                ViewManager?.DismissSportsBottomViewAsync();
                foreach (var item in SportsCollectionViewItems) {
                    item.IsSelected = false;
                }
                this.SportsCollectionViewItems.FirstOrDefault(x => x == this.selectedSport).IsSelected = true;
                this.SportsViewItem.ShowMessageError = false;
            }
        }
        /// <summary>
        /// Selects the given age group.
        /// </summary>
        [RelayCommand]
        protected virtual void AgeGroupItemSelected(AgeGroupViewItem ageGroupViewItem) {
            if (ageGroupViewItem != null) {
                this.selectedAgeGroup = ageGroupViewItem;
                this.AgeGroupViewItem.Value = this.selectedAgeGroup?.DisplayName;
                ViewManager?.DismissAgeGroupsBottomViewAsync();
                foreach (var item in AgeGroupsCollectionViewItems) {
                    item.IsSelected = false;
                }
                this.AgeGroupsCollectionViewItems.FirstOrDefault(x => x == this.selectedAgeGroup).IsSelected = true;
                this.AgeGroupViewItem.ShowMessageError = false;
            }
        }
        /// <summary>
        /// Updates all the location items
        /// </summary>
        public virtual void UpdateLocationItems() {
            var venueAddress = this.Venue?.Address;
            var locationName = this.Venue?.Name?.CleanAddress();
            var locationAddress = venueAddress?.GetLocationWithoutStreet();
            var subVenue = this.Subvenue?.Name?.CleanAddress();
            bool hasData = !string.IsNullOrWhiteSpace(locationName) || !string.IsNullOrWhiteSpace(locationAddress) || !string.IsNullOrWhiteSpace(subVenue);
            this.ViewManager.ShowOrHideCellItem(!hasData);
            this.ShowLocationDetails = hasData;
            if (hasData) {
                this.LocationName = locationName;
                this.LocationAddress = locationAddress;
                this.LocationDetails = subVenue;
            }
        }
        /// <summary>
        /// Updates all the team color items
        /// </summary>
        public virtual void UpdateTeamColor() {
            this.ColorPickerViewItem.SelectedColor = this.TeamColor;
        }
        /// <summary>
        /// Deletes the team
        /// </summary>
        protected virtual void DeleteTeam(ViewItem viewItem) {
            Task.Run(async () => {
                string title = string.Format(Resources.Strings.AppResources.DeleteTeamTitle, Team?.Name);
                string message = string.Format(Resources.Strings.AppResources.DeleteTeamMessage, Team?.Name);
                bool isDelete = await Alerts.DisplayActionAlertAsync(title, message, Resources.Strings.AppResources.Delete);
                if (isDelete) {
                    ExecuteTaskWithLoading(async () => {
                        await TeamService.DeleteTeamAsync(Team.Id);
                        await Auth.RefreshUserPermissionAsync();
                        WeakReferenceMessenger.Default.Send(new TeamListDeleteItemMessage(Team));
                        Navigation.NavigateTo(Common.Routes.Instance.HomeRoute, animate: true);
                    });
                }
            });
        }
        /// <summary>
        /// Validates if all required items were filled.
        /// </summary>
        protected bool AreAllRequiredItemsValid() {
            bool isTeamNameEmpty = string.IsNullOrWhiteSpace(TeamNameViewItem.Value);
            TeamNameViewItem.ShowMessageError = isTeamNameEmpty;
            bool isSportNotSelected = selectedSport == null;
            SportsViewItem.ShowMessageError = isSportNotSelected;
            bool isAgeGroupNotSelected = selectedAgeGroup == null;
            this.AgeGroupViewItem.ShowMessageError = isAgeGroupNotSelected;
            bool isLocationEmpty = Venue == null;
            ChooseLocationViewItem.ShowMessageError = isLocationEmpty;
            bool result = !isTeamNameEmpty && !isSportNotSelected && !isAgeGroupNotSelected && !isLocationEmpty;
            return result;
        }
        /// <summary>
        /// Edit or creates a new team depending if we're in edit or create mode
        /// </summary>
        public virtual void SaveTeam() {
            bool areAllRequiredItemsValid = AreAllRequiredItemsValid();
            if (areAllRequiredItemsValid) {
                ExecuteLoadingTask(async () => {
                    var extendedAttributes = GetExtendedAttributes();
                    Color teamColor = this.ColorPickerViewItem?.SelectedColor ?? Colors.Black;
                    string teamColorString = teamColor.ToArgbHex(includeAlpha: true);
                    var request = new CreateTeamRequest {
                        ExtendedAttributes = extendedAttributes,
                        Name = TeamNameViewItem?.Value?.Trim(),
                        Sport = selectedSport?.Key,
                        PrimaryColor = teamColorString,
                        AddFavorites = true,
                        Status = "active"
                    };
                    TSTeam updatedTeam = new TSTeam();
                    if (this.IsEditingTeam) {
                        updatedTeam = await TeamService.UpdateTeamInfoAsync(request, Team.Id);
                        WeakReferenceMessenger.Default.Send(new TeamListUpdateItemMessage(updatedTeam));
                        Navigation.NavigateBack(TeamDetailsQueryProperty.Create(updatedTeam), "..");
                        return;
                    }
                    var createdTeam = await TeamService.CreateTeamAsync(request);
                    updatedTeam = createdTeam;
                    Services.Model.Persona persona = await Auth.GetUserSelfPersonaAsync(false);
                    string rosterId = updatedTeam?.Rosters?.FirstOrDefault()?.Id ?? string.Empty;
                    var addRosterRequest = new RosterPersona {
                        RosterId = rosterId,
                        RosterRole = Resources.Strings.AppResources.Staff.ToLower(),
                        TeamPermission = Resources.Strings.AppResources.Admin.ToLower(),
                        Name = persona?.FirstLastName,
                        PersonaId = persona?.Id ?? 0,
                    };
                    var rosterAdded = await this.RosterService.AddRosteredPersonaAsync(addRosterRequest);
                    updatedTeam = await TeamService.GetTeamByIdAsync(updatedTeam.Id);
                    await Auth.RefreshUserPermissionAsync();
                    WeakReferenceMessenger.Default.Send(new TeamListAddItemMessage(updatedTeam));
                    Navigation.NavigateTo(Common.Routes.Instance.TeamCreatedTeamRoute, TeamDetailsQueryProperty.Create(updatedTeam), concatRoute: false, animate: false);
                }, true);
            }
        }
        /// <summary>
        /// Creates a list with all extended attributes, we need to pass them to the team request
        /// </summary>
        protected virtual List<ExtendedAttribute> GetExtendedAttributes() {
            var selectedAgeGroup = AgeGroupsCollectionViewItems?.FirstOrDefault(x => x.IsSelected)?.Key;
            var locationName = Venue?.Name;
            var subVenueName = Subvenue?.Name;
            var address = Venue?.Address?.Address1;
            var city = Venue?.Address?.City;
            var state = Venue?.Address?.State;
            var postalCode = Venue?.Address?.PostalCode;
            var country = Venue?.Address?.Country;
            var orgName = OrganizationNameViewItem?.Value;
            var extendedAttributes = new List<ExtendedAttribute>() {
                GetExtendedAttribute(key: "age_group", value: selectedAgeGroup),
                GetExtendedAttribute(key: "location_city", value: city),
                GetExtendedAttribute(key: "location_state", value: state),
                GetExtendedAttribute(key: "location_address", value: address),
                GetExtendedAttribute(key: "location_country", value: country),
                GetExtendedAttribute(key: "location_postal_code", value: postalCode),
                GetExtendedAttribute(key: "location_name", value: locationName),
                GetExtendedAttribute(key: "location_sub_venue_name", value: subVenueName),
                GetExtendedAttribute(key: "org_name", value: orgName),
            };
            return extendedAttributes;
        }
        /// <summary>
        /// Creates an extended attribute
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        protected virtual ExtendedAttribute GetExtendedAttribute(string key, string value) {
            if (string.IsNullOrWhiteSpace(key)) {
                return null;
            }
            var extendedAttribute = new ExtendedAttribute() {
                Key = key,
                Value = value?.Trim() ?? string.Empty
            };
            return extendedAttribute;
        }
       
    }
}
