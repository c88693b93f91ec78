/*
 * Drives the form for adding a roster member (player or staff) or editing an existing one, with
 * its inputs filled from navigation query properties. Load runs LoadAsync, which resolves the
 * team's sport, fetches that sport's positions and then rebuilds Items in order: avatar, name
 * fields, email (adding only), jersey and staff-role or positions fields, gender picker, and for
 * staff a team-manager toggle. The edit-field and picker models are also kept in fields, so
 * validation and the save request read the same instances the page shows. When a picker selection
 * changes, a new picker model replaces the old one at the same index in Items. SaveProfile
 * validates, sends an update or add request through RosterService, refreshes the team roster and
 * navigates back.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix.Features.CreateOrganization.Models;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using Keyboard = Microsoft.Maui.Keyboard;
using LanvaNix.ExtensionMethods;
using CommunityToolkit.Mvvm.Messaging;
using System.Globalization;

namespace LanvaNix.Features.Roster;

[QueryProperty(nameof(Team), nameof(TSTeam))]
[QueryProperty(nameof(TeamInfo), nameof(TeamInfo))]
[QueryProperty(nameof(IsStaff), nameof(IsStaff))]
[QueryProperty(nameof(IsEditProfile), nameof(IsEditProfile))]
[QueryProperty(nameof(EditProfileAvatar), nameof(AvatarComponentModel))]
[QueryProperty(nameof(EditingPersona), nameof(RosterPersona))]
[QueryProperty(nameof(RosterId), nameof(RosterId))]

public partial class RosterMemberInputViewModel : BaseViewModel
{
    /// <summary>
    /// Cell models the page renders in order; LoadAsync replaces the whole collection on every
    /// load.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<ViewItem> items = null!;

    [ObservableProperty]
    string buttonText = null!;

    [ObservableProperty]
    string positionsViewHeader = null!;

    [ObservableProperty]
    string positionsViewSubheader = null!;

    [ObservableProperty]
    ObservableCollection<PickerItemModel> positions = null!;

    /// <summary>
    /// Bottom-sheet height for positions; starts at 420 and is recalculated from the position count
    /// when the sheet is first filled.
    /// </summary>
    [ObservableProperty]
    double positionsViewHeight;

    [ObservableProperty]
    string genderHeader = null!;

    [ObservableProperty]
    string genderSubheader = null!;

    [ObservableProperty]
    ObservableCollection<PickerItemModel> genders = null!;

    [ObservableProperty]
    double genderViewHeight;

    private Command saveProfileCommand;
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public ICommand SaveProfileCommand => saveProfileCommand ??= new Command(SaveProfile);

    //ui text
    protected string pageTitle;

    //props
    protected bool isTeamAdmin;

    /// <summary>
    /// Holds the picker instance currently placed in Items, so GenderSelected can find its index
    /// with IndexOf and swap in a replacement.
    /// </summary>
    protected BottomSheetPickerModel genderPicker;
    /// <summary>
    /// Same role as genderPicker, for the positions picker; SetGetPositionsPickerModel updates it
    /// each time it builds a new model.
    /// </summary>
    protected BottomSheetPickerModel positionsPicker;

    /// <summary>
    /// Abbreviations of the chosen positions; PositonSelected toggles entries and
    /// UpdateOrAddRosterMember sends the list as Positions.
    /// </summary>
    List<string> selectedPositions = new();
    /// <summary>
    /// Positions for the resolved sport; filled in LoadAsync before the cells are built, because
    /// AddProfileInfoField uses its count to decide whether to add a positions picker.
    /// </summary>
    List<SportPosition> sportPositions = new();

    EditFieldModel jerseyNumberEF = new();
    EditFieldModel staffRoleEF = new();
    EditFieldModel firstNameEF = new();
    EditFieldModel lastNameEF = new();
    EditFieldModel emailEF = new();
    /// <summary>
    /// GetExtendedAttributes compares its SelectedDate with today to decide whether to send a date
    /// of birth.
    /// </summary>
    DatePickerModel birthDatePicker = new();

    /// <summary>
    /// Gets the roster service.
    /// </summary>
    /// <value>The roster service.</value>
    protected RosterService RosterService { get; }
    public RosterMemberInputPage ViewManager { get; set; }
    public TSTeam Team { get; set; }
    public TeamInfo TeamInfo { get; set; }
    public bool IsStaff { get; set; }
    public bool IsEditProfile { get; set; }
    public AvatarComponentModel EditProfileAvatar { get; set; }
    public string RosterId { get; set; }
    public RosterPersona EditingPersona { get; set; }
    public GenericRadioButtonViewItem TeamManagerToggle { get; set; }
    /// <summary>
    /// True when no TeamInfo was passed in; LoadAsync then resolves the sport from Team.Sport
    /// instead of TeamInfo.SportId.
    /// </summary>
    protected bool IsIndependentTeam => TeamInfo == null;

    /// <summary>
    /// Builds one gender picker item per name in the Genders enum and sets fixed sheet heights (420
    /// for positions, 250 for gender).
    /// </summary>
    public RosterMemberInputViewModel(RosterService rosterService)
    {
        this.RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
        Positions = new ObservableCollection<PickerItemModel>();
        PositionsViewHeader = AppResources.Positions;
        PositionsViewSubheader = AppResources.SelectPosition;
        PositionsViewHeight = 420;

        var genderValues = Enum.GetNames(typeof(Genders)).ToList();
        Genders = new ObservableCollection<PickerItemModel>();

        foreach (var item in genderValues)
        {
            Genders.Add(new PickerItemModel()
            {
                ItemTitle = item
            });
        }

        GenderHeader = AppResources.Gender;
        GenderSubheader = AppResources.SelectGender;
        GenderViewHeight = 250;
    }

    /// <summary>
    /// Load this instance.
    /// </summary>
    public virtual void Load()
    {
        ExecutePageLoadTask(LoadAsync);
    }

    /// <summary>
    /// Loads the async.
    /// </summary>
    /// <returns><see cref="Task" />A task representing the asynchronous operation.</returns>
    protected virtual async Task LoadAsync()
    {
        sportPositions.Clear();
        // Fallback sport id, used when the sports list is null or no entry's Key matches
        // Team.Sport.
        var sportId = 30;

        if (IsIndependentTeam)
        {
            var sports = await RosterService.GetSportsAsync();
            sportId = sports?.FirstOrDefault(x => x.Key.Equals(Team?.Sport))?.Id ?? 30;
        }
        else
        {
            sportId = TeamInfo.SportId;
        }

        sportPositions = await RosterService.GetSportPositionsAsync(sportId);

        // Items is replaced rather than cleared. Positions is emptied so GetandOpenPositionsAsync
        // refills it from the newly fetched sportPositions the next time the sheet opens.
        Items = new ObservableCollection<ViewItem>();
        Positions.Clear();

        // SetPageText must run before SetAvatar, because the avatar cell's SubLabel reads
        // pageTitle.
        SetPageText();
        SetAvatar();
        AddNameFields();

        if (!IsEditProfile)
        {
            AddEmailField();
        }

        // Seeds the toggle list with the persona's saved positions, so deselecting in the sheet
        // removes an existing position instead of adding a duplicate.
        if (IsEditProfile && EditingPersona.Positions != null)
        {
            selectedPositions = EditingPersona.Positions.ToList();
        }

        AddProfileInfoField();
        AddGenderPicker();

        if (IsStaff)
        {
            // Only staff get the toggle, so isTeamAdmin stays false for newly added players and
            // the request sends an empty TeamPermission.
            AddTeamMangerToggle();
        }
    }

    /// <summary>
    /// Sets the page text.
    /// </summary>
    protected virtual void SetPageText()
    {
        // Later checks override earlier ones: edit mode wins over staff, and staff wins over
        // player. For example, editing a staff member shows the persona's name as the title and
        // SaveUpdates on the button.
        pageTitle = AppResources.AddNewPlayer;
        ButtonText = pageTitle;

        if (IsStaff)
        {
            pageTitle = AppResources.AddNewStaff;
            ButtonText = pageTitle;
        }

        if (IsEditProfile)
        {
            pageTitle = EditingPersona?.Name;
            ButtonText = AppResources.SaveUpdates;
        }
    }
    protected virtual void AddTeamMangerToggle()
    {
        Items.Add(new HeaderCellModel());
        // Starts from the persona's permission matched against "admin" ignoring case. The toggle's
        // callback writes back into isTeamAdmin, which the request maps to "admin" or an empty
        // string.
        isTeamAdmin = (EditingPersona?.TeamPermission).EqualsIgnoreCase("admin");
        var toggle = new TeamManagerToggleViewItem()
        {
            Title = AppResources.TeamManager,
            Active = isTeamAdmin,
            ValueChangedAction = (bool toggleChanged) =>
            {
                isTeamAdmin = toggleChanged;
            }
        };
        Items.Add(toggle);
    }

    /// <summary>
    /// Sets the avatar.
    /// </summary>
    protected virtual void SetAvatar()
    {
        // Edit mode reuses the avatar passed in and changes it in place (no camera icon, height
        // 60) instead of building a new one.
        if (IsEditProfile)
        {
            EditProfileAvatar.ShowUpdateAvatarCameraIcon = false;
            EditProfileAvatar.HeightRequest = 60;

            Items.Add(new AvatarNavigationModel()
            {
                Avatar = EditProfileAvatar,
                SubLabel = pageTitle,
                NavigateToBackCommand = NavigateToBackCommand
            });

            return;
        }

        // Add mode shows the team's image, with the team name's initials as the placeholder.
        Items.Add(new AvatarNavigationModel
        {
            Avatar = new AvatarComponentModel
            {
                ImageUrl = Team?.GetTeamImage(),
                HeightRequest = 60,
                PlaceholderLetters = Team?.Name?.GetInitials()
            },
            SubLabel = pageTitle,
            NavigateToBackCommand = NavigateToBackCommand
        });
    }

    /// <summary>
    /// Adds the name fields.
    /// </summary>
    protected virtual void AddNameFields()
    {
        // A header separator is added here only for players.
        if (!IsStaff)
        {
            Items.Add(new HeaderCellModel());
        }

        // In edit mode EditingPersona is dereferenced without a null check, so it must be supplied
        // whenever IsEditProfile is true.
        firstNameEF = new EditFieldModel()
        {
            EditFieldTitle = AppResources.FirstName,
            EditableText = IsEditProfile ? EditingPersona.FirstName : string.Empty,
        };

        lastNameEF = new EditFieldModel()
        {
            EditFieldTitle = AppResources.LastName,
            EditableText = IsEditProfile ? EditingPersona.LastName : string.Empty,
        };

        Items.Add(firstNameEF);
        Items.Add(lastNameEF);
    }

    /// <summary>
    /// Adds the email field.
    /// </summary>
    protected virtual void AddEmailField()
    {
        Items.Add(new HeaderCellModel());

        // Shown only when adding; its text becomes the invitation email address in the request.
        emailEF = new EditFieldModel()
        {
            EditFieldTitle = AppResources.Email,
            KeyboardType = Keyboard.Email,
        };

        Items.Add(emailEF);
    }

    /// <summary>
    /// Adds the profile info field.
    /// </summary>
    protected virtual void AddProfileInfoField()
    {
        Items.Add(new HeaderCellModel());

        jerseyNumberEF = new EditFieldModel()
        {
            EditFieldTitle = AppResources.JerseyNumber,
            KeyboardType = Keyboard.Numeric,
            EditableText = IsEditProfile ? EditingPersona.JerseyNumber : string.Empty,
        };
        Items.Add(jerseyNumberEF);

        if (IsStaff)
        {
            // The staff role is read from the extended attribute whose key is "title" or the
            // localized StaffRole text, ignoring case. GetExtendedAttributes saves it back under
            // "title", so a saved role is found again on the next edit.
            staffRoleEF = new EditFieldModel()
            {
                EditFieldTitle = AppResources.StaffRole,
                EditableText = IsEditProfile
                    ? EditingPersona
                        ?.ExtendedAttributes
                        ?.FirstOrDefault(x =>
                            x.Key.EqualsIgnoreCase("title") || x.Key.EqualsIgnoreCase(AppResources.StaffRole)
                        )
                        ?.Value
                    : string.Empty
            };

            Items.Add(staffRoleEF);
        }

        // Only players get a positions picker, and only when the sport has positions; otherwise no
        // cell is added.
        if (!IsStaff)
        {
            var model = SetGetPositionsPickerModel();

            if (model is not null)
            {
                Items.Add(model);
            }
        }
    }

    /// <summary>
    /// Sets the get positions picker model.
    /// </summary>
    /// <returns>The get positions picker model.</returns>
    protected virtual BottomSheetPickerModel SetGetPositionsPickerModel(string? selectedItemText = null)
    {
        // Returns null when there are no sport positions. Otherwise it records the new model in
        // positionsPicker, so the next replacement can locate it in Items.
        if (sportPositions?.Count > 0)
        {
            // A null selectedItemText means the first build; in edit mode the text then comes from
            // the persona's saved positions joined with SequentialCommas.
            if (selectedItemText is null && IsEditProfile)
            {
                selectedItemText = EditingPersona?.Positions?.ToList()?.SequentialCommas();
            }

            var positionsModel = new BottomSheetPickerModel()
            {
                Title = AppResources.Positions,
                ShowPickerBottomSheet = new Command(async () =>
                {
                    try
                    {
                        await GetandOpenPositionsAsync();
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex);
                    }
                }),
                SelectedItemText = selectedItemText,
            };

            positionsPicker = positionsModel;

            return positionsModel;
        }

        return null;
    }

    /// <summary>
    /// Positon selected.
    /// </summary>
    /// <returns>The selected.</returns>
    /// <param name="position">Position.</param>
    [RelayCommand]
    protected virtual void PositonSelected(PickerItemModel position)
    {
        // Flips the selection state, then reassigns the same item at its index so the collection
        // raises a replace notification.
        position.IsItemSelected = !position.IsItemSelected;
        Positions[Positions.IndexOf(position)] = position;

        // Toggles by abbreviation: if A is already in the list, tapping A removes it, and tapping
        // B appends B.
        if (selectedPositions.Contains(position.ItemAbbrev))
        {
            selectedPositions.Remove(position.ItemAbbrev);
        }
        else
        {
            selectedPositions.Add(position.ItemAbbrev);
        }

        // Builds a new picker showing the updated comma-separated selection and puts it at the old
        // picker's index. Because positionsPicker now points to the new instance, the next toggle
        // finds it again.
        Items[Items.IndexOf(positionsPicker)] = SetGetPositionsPickerModel(selectedPositions.SequentialCommas());
    }

    /// <summary>
    /// Gets the andOpen positions asynchronous.
    /// </summary>
    /// <returns>The andOpen positions asynchronous.</returns>
    [RelayCommand]
    protected virtual async Task GetandOpenPositionsAsync()
    {
        // Fills the sheet items only while Positions is empty, so once per load. Preselection
        // comes from the persona's saved positions.
        if (Positions?.Count is 0)
        {
            var editingPositions = EditingPersona?.Positions?.ToList();

            foreach (var position in sportPositions)
            {
                Positions.Add(new PickerItemModel
                {
                    ItemTitle = position.Name,
                    ItemAbbrev = position.Abbrev,
                    IsItemSelected = editingPositions?.Contains(position.Abbrev) ?? false
                });
            }

            // 40 per position plus 100, capped at 600: five positions give 300, and thirteen give
            // 640, which is capped to 600.
            var calculatedPositionsHeightDouble = (sportPositions.Count * 40) + 100;
            var finalHeight = calculatedPositionsHeightDouble >= 600 ? 600 : calculatedPositionsHeightDouble;

            PositionsViewHeight = finalHeight;
        }

        // ViewManager must have been assigned before this command runs.
        await ViewManager.ShowPositionsBottomViewAsync();
    }

    /// <summary>
    /// Adds the gender picker.
    /// </summary>
    protected virtual void AddGenderPicker()
    {
        Items.Add(new HeaderCellModel());
        Items.Add(SetGetGenderPickerModel());
    }

    /// <summary>
    /// Sets the gender picker model.
    /// </summary>
    /// <returns>The gender picker model.</returns>
    protected virtual BottomSheetPickerModel SetGetGenderPickerModel(string? selectedItemText = null)
    {
        // On the first build in edit mode, the gender comes from the extended attribute keyed by
        // the localized Gender text (any case), or an empty string if there is none.
        if (selectedItemText is null && IsEditProfile)
        {
            selectedItemText = EditingPersona?.ExtendedAttributes?.FirstOrDefault(x => string.Equals(x.Key, AppResources.Gender, StringComparison.InvariantCultureIgnoreCase))?.Value ??
                              string.Empty;
        }

        var model = new BottomSheetPickerModel()
        {
            Title = AppResources.Gender,
            ShowPickerBottomSheet = new Command(() =>
            {
                Task.Run(async () =>
                {
                    await ViewManager.GenderBottomViewAsync(true);
                });
            }),
            SelectedItemText = selectedItemText
        };

        genderPicker = model;

        return model;
    }

    /// <summary>
    /// Genders the selected.
    /// </summary>
    /// <param name="gender">Gender.</param>
    [RelayCommand]
    protected virtual void GenderSelected(PickerItemModel gender)
    {
        // Replaces the gender cell with a model showing the chosen title, then asks the view to
        // close the sheet by passing false.
        Items[Items.IndexOf(genderPicker)] = SetGetGenderPickerModel(gender.ItemTitle);
        Task.Run(() => ViewManager.GenderBottomViewAsync(false));
    }

    /// <summary>
    /// Adds the birth date picker.
    /// </summary>
    protected virtual void AddBirthDatePicker()
    {
        // Defaults to today. GetExtendedAttributes treats today as "no date", so an untouched
        // picker sends no date of birth.
        var dateTimeSelected = DateTime.Today;

        if (IsEditProfile)
        {
            var dateOfBirth = EditingPersona?.ExtendedAttributes?.FirstOrDefault(x => string.Equals(x.Key, AppResources.DateOfBirth, StringComparison.InvariantCultureIgnoreCase))?.Value ?? string.Empty;

            // Parses with the invariant culture, matching the invariant MM/dd/yyyy text
            // GetExtendedAttributes writes; unparseable text leaves today selected.
            if (DateTime.TryParse(dateOfBirth, CultureInfo.InvariantCulture, DateTimeStyles.None, out var sameDate))
            {
                dateTimeSelected = sameDate;
            }
        }

        birthDatePicker = new DatePickerModel()
        {
            HeaderTitle = AppResources.DateOfBirth,
            SelectedDate = dateTimeSelected
        };

        Items.Add(birthDatePicker);
    }

    /// <summary>
    /// Ares all fields valid.
    /// </summary>
    /// <returns><c>true</c>, if all fields valid was aresed, <c>false</c> otherwise.</returns>
    protected virtual bool AreAllFieldsValid()
    {
        // First and last names are required in both modes.
        var isFirstNameValid = EditFeildUtil.IsRequiredEditFieldValid(Items, firstNameEF);
        var isLastNameValid = EditFeildUtil.IsRequiredEditFieldValid(Items, lastNameEF);

        var isEmailValid = true;
        if (!IsEditProfile)
        {
            // Email is checked only when adding. It must have a valid format and pass the
            // required-field check, which also receives whether the format failed.
            var isEmailFormatValid = emailEF?.EditableText?.IsValidEmailAddress() ?? false;
            var isEmailEmpty = EditFeildUtil.IsRequiredEditFieldValid(Items, emailEF, !isEmailFormatValid);
            isEmailValid = isEmailFormatValid && isEmailEmpty;
        }

        // Each check is evaluated into a variable before they are combined, so short-circuiting
        // cannot skip any of them.
        return  isEmailValid && isFirstNameValid && isLastNameValid;
    }

    /// <summary>
    /// Saves the profile.
    /// </summary>
    protected virtual void SaveProfile()
    {
        // If validation fails, nothing is sent and the page stays open.
        if (!AreAllFieldsValid())
        {
            return;
        }

        ExecuteTaskWithLoading(async () =>
        {
            await UpdateOrAddRosterMember();
            // In edit mode, EditingPersona has just been replaced by the updated persona, so the
            // previous page receives the saved data.
            Navigation.NavigateBack(RosterMemberDetailQueryProperty.Create(rosterPersona: EditingPersona));
        });
    }

    /// <summary>
    /// Updates the or add roster member.
    /// </summary>
    /// <returns><see cref="Task" />A task representing the asynchronous operation.</returns>
    protected virtual async Task UpdateOrAddRosterMember()
    {
        // Name is first and last joined by a space: "Ann" and "Lee" give "Ann Lee". RosterRole is
        // "staff" or "player" depending on IsStaff.
        var request = new RosteringPersonaRequest
        {
            JerseyNumber = jerseyNumberEF?.EditableText,
            Positions = selectedPositions,
            TeamPermission = isTeamAdmin ? "admin" : string.Empty,
            RosterRole = IsStaff ? "staff" : "player",
            Invitation = new RosterInvitation
            {
                EmailAddress = emailEF?.EditableText
            },
            Name = $"{firstNameEF?.EditableText} {lastNameEF?.EditableText}",
            ExtendedAttributes = GetExtendedAttributes()
        };

        if (IsEditProfile)
        {
            // The server's returned persona replaces EditingPersona and is broadcast through the
            // messenger so other listeners can update that item.
            var updatedPersona = await RosterService.UpdateRosteringPersonaByIdAsync(EditingPersona.Id, request);
            EditingPersona = updatedPersona;
            WeakReferenceMessenger.Default.Send(new RosterMemberUpdateItemMessage(updatedPersona));
        }
        else
        {
            // assign rosterId
            request.RosterId = RosterId;

            await RosterService.AddRosteredPersonaAsync(request);
        }

        // when new user is created on a roster, load team rosters to refresh list
        _ = await RosterService.GetTeamRosterByIdAsync(Team?.Rosters?.FirstOrDefault()?.Id, true);
    }

    /// <summary>
    /// Gets the extended attributes.
    /// </summary>
    /// <returns>The extended attributes.</returns>
    protected virtual List<ExtendedAttribute> GetExtendedAttributes()
    {
        var attrs = new List<ExtendedAttribute>();
        // Gender is sent only when the picker has non-blank text.
        if (!string.IsNullOrWhiteSpace(genderPicker?.SelectedItemText))
        {
            attrs.Add(new ExtendedAttribute
            {
                Key = AppResources.Gender,
                Value = genderPicker.SelectedItemText
            });
        }

        // A date of birth is sent only when the selected date differs from today, formatted as
        // MM/dd/yyyy with the invariant culture.
        if (birthDatePicker?.SelectedDate != DateTime.Today)
        {
            attrs.Add(new ExtendedAttribute
            {
                Key = AppResources.DateOfBirth,
                Value = birthDatePicker?.SelectedDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)
            });
        }

        // The staff role is stored under the "title" key, which the lookup in AddProfileInfoField
        // also accepts.
        if (IsStaff)
        {
            if (!string.IsNullOrWhiteSpace(staffRoleEF?.EditableText))
            {
                attrs.Add(new ExtendedAttribute
                {
                    Key = "title",
                    Value = staffRoleEF?.EditableText
                });
            }
        }

        return attrs;
    }
}
