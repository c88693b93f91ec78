/*
 * Edits one persona's profile: names, a list of phone numbers, a list of email addresses, gender
 * and date of birth. The constructor builds the entry items on the main thread, and LoadPageAsync
 * later fills them from the Persona passed in by navigation, so that order matters because the
 * items are dereferenced without null checks. Each phone or email list ends in a non-removable
 * "add" row; its Action confirms the typed value into a removable row, while removable rows ask
 * for confirmation before deletion. SaveUpdates validates everything and copies the values back
 * into Persona, marking dropped numbers and emails with Destroy = 1. It then sends the persona
 * through PersonaProvider, broadcasts the result and navigates back.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Account.GuardedAccount;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix._Common.Utils;
using System.Diagnostics.CodeAnalysis;

namespace LanvaNix.Features;

[QueryProperty(nameof(Persona), nameof(Persona))]
public partial class EditProfileViewModel : BaseViewModel
{
    #region Properties

    /// <summary>
    /// Filled from the navigation query parameter named "Persona" by the QueryProperty attribute on
    /// the class; LoadPageAsync and SaveUpdates read and write it.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    Persona? persona;
    
    public GenericEntryViewItem? FirstNameViewItem { get; set; }
    public GenericEntryViewItem? LastNameViewItem { get; set; }
    
    [ObservableProperty]
    [NotNull]
    ObservableCollection<AddRemovePhoneNumberEntryViewItem>? phoneNumberCollectionViewItems;
    
    /// <summary>
    /// Height in layout units, kept equal to the row count times 50 after every add or remove; for
    /// example, two saved numbers plus the empty add row give 150.
    /// </summary>
    [ObservableProperty]
    int phoneNumberCollectionViewHeight;
    
    [ObservableProperty]
    [NotNull]
    ObservableCollection<AddRemoveEmailEntryViewItem>? emailCollectionViewItems;
    
    [ObservableProperty]
    int emailCollectionViewHeight;
    
    public GenericPickerViewItem? GenderViewItem { get; set; }
    public GenericDateTimeViewItem? DateOfBirthViewItem { get; set; }

    /// <summary>
    /// Items shown in the shared bottom sheet; ShowGenderBottomSheet replaces this with the gender
    /// options.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    ObservableCollection<GenericCollectionViewItem>? genericCollectionViewItems;

    [ObservableProperty] 
    double genericBottomSheetViewHeight;

    [ObservableProperty] 
    [NotNull]
    string? genericBottomSheetViewHeader;

    /// <summary>
    /// The same item instances back both the bottom sheet and the gender lookup in LoadPageAsync,
    /// so IsSelected flags set here are what the sheet displays.
    /// </summary>
    protected List<GenericCollectionViewItem> genderList = null!;

    public EditProfilePage? ViewManager { get; set; }

    /// <summary>
    /// Lazily creates a single Command bound to SaveUpdates on first access.
    /// </summary>
    public ICommand SaveTeamCommand => saveTeamCommand ??= new Command(SaveUpdates);
    Command? saveTeamCommand;

    protected SEUserPersonaRefitProviderService PersonaProvider { get; }

    #endregion

    #region Constructors
    
    public EditProfileViewModel(SEUserPersonaRefitProviderService personaProvider)
    {
        PersonaProvider = personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));

        // Converts the display height from pixels to layout units and takes 85% of it; for
        // example, 2400 px at density 3 gives 800 × 0.85 = 680.
        GenericBottomSheetViewHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density * 0.85;
        GenericBottomSheetViewHeader = AppResources.Select;

        EmailCollectionViewItems = new ObservableCollection<AddRemoveEmailEntryViewItem>();
        PhoneNumberCollectionViewItems = new ObservableCollection<AddRemovePhoneNumberEntryViewItem>();
        
        ItemsInitialization();
    }
    
    #endregion
    
    #region Base Overrides

    protected override Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        return MainThread.InvokeOnMainThreadAsync(() =>
        {
            // ViewManager must be assigned before the page loads, since it is dereferenced without
            // a check.
            ViewManager!.UpdateTitle();
            
            // With no Persona, the name fields stay empty and each list gets only its empty add
            // row.
            if (Persona is not null)
            {
                FirstNameViewItem!.Value = Persona.FirstName;
                LastNameViewItem!.Value = Persona.LastName;
                
                // set phone number items
                foreach (var phoneNumber in Persona?.PhoneNumbers ?? new List<PhoneNumber>())
                {
                    PhoneNumberCollectionViewItems?.Add(SetGetDefaultPhoneNumberItem(phoneNumber));
                }

                // set email items
                foreach (var email in Persona?.EmailAddresses ?? new List<EmailAddress>())
                {
                    EmailCollectionViewItems?.Add(SetGetDefaultEmailItem(email));
                }

                // set gender
                var personaGender = genderList?.FirstOrDefault(x => x.DisplayName.EqualsIgnoreCase(Persona?.Gender));
                if (personaGender is not null)
                {
                    personaGender.IsSelected = true;

                    GenderViewItem!.Value = personaGender.DisplayName;
                }
                
                // set date of birth
                DateOfBirthViewItem!.DateTime = DateTime.Now;
                if (DateTime.TryParse(Persona?.DateOfBirth, out DateTime parsedDate))
                {
                    DateOfBirthViewItem.DateTime = parsedDate;    
                }
            }
            
            // The empty add row is appended after the persona's entries, so it is the last row
            // that the validate-and-add methods read.
            PhoneNumberCollectionViewItems!.Add(SetGetDefaultPhoneNumberItem()); // & empty new one
            PhoneNumberCollectionViewHeight = PhoneNumberCollectionViewItems.Count * 50;
            
            EmailCollectionViewItems!.Add(SetGetDefaultEmailItem()); // & empty new one
            EmailCollectionViewHeight = EmailCollectionViewItems.Count * 50;
        });
    }

    #endregion
    
    #region Abstract Implementations
    
    /// <summary>
    /// Creates the name, gender and date-of-birth items and the gender option list on the main
    /// thread; LoadPageAsync and the validation methods depend on these being set.
    /// </summary>
    public virtual void ItemsInitialization()
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            FirstNameViewItem = new GenericEntryViewItem()
            {
                Title = AppResources.FirstName,
                Placeholder = AppResources.FirstName,
                ShowMessageError = false,
                MessageError = AppResources.NameRequired
            };

            LastNameViewItem = new GenericEntryViewItem()
            {
                Title = AppResources.LastName,
                Placeholder = AppResources.LastName,
                ShowMessageError = false,
                MessageError = AppResources.NameRequired
            };
            
            genderList = new List<GenericCollectionViewItem>
            {
                new GenericCollectionViewItem()
                {
                    DisplayName = Genders.Female.ToString(),
                },
                new GenericCollectionViewItem()
                {
                    DisplayName = Genders.Male.ToString(),
                },
                new GenericCollectionViewItem()
                {
                    DisplayName = Genders.Unspecified.ToString()
                }
            };
            
            GenderViewItem = new GenericPickerViewItem
            {
                Value = AppResources.SelectGender,
                RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
                Action = x =>
                {
                    ShowGenderBottomSheet();
                },
                ShowMessageError = false
            };

            DateOfBirthViewItem = new GenericDateTimeViewItem()
            {
                Title = AppResources.DateOfBirth,
                ShowTime = false
            };
        });
    }

    /// <summary>
    /// A null address produces the add row: empty value, plus icon, not removable. An existing
    /// address produces a removable row with a minus icon that keeps a reference to that
    /// EmailAddress.
    /// </summary>
    protected virtual AddRemoveEmailEntryViewItem SetGetDefaultEmailItem(EmailAddress? emailAddress = null)
    {
        var isNewItem = emailAddress is null;
        var value = emailAddress?.Address ?? string.Empty;
        var addRemoveIcon = isNewItem ? ImageResourceManager.PlusGreenFill : ImageResourceManager.MinusRedFill;
        
        var emailCell =  new AddRemoveEmailEntryViewItem
        {
            EmailAddress = emailAddress,
            IsRemovable = !isNewItem,
            Value = value,
            Placeholder = AppResources.AddEmail,
            ShowMessageError = false,
            MessageError = AppResources.InvalidEmailAddress,
            KeyboardType = Keyboard.Email,
            AddDeleteIcon = addRemoveIcon,
            Action = x => ViewItemClicked(x as AddRemoveEntryViewItem)
        };

        return emailCell;
    }

    /// <summary>
    /// Same shape as the email row builder, but the shown value is passed through
    /// FormatPhoneNumber, while the PhoneNumber object keeps its own Number.
    /// </summary>
    protected virtual AddRemovePhoneNumberEntryViewItem SetGetDefaultPhoneNumberItem(PhoneNumber? phoneNumber = null)
    {
        var isNewItem = phoneNumber is null;
        var value = phoneNumber?.Number?.FormatPhoneNumber() ?? string.Empty;
        var addRemoveIcon = isNewItem ? ImageResourceManager.PlusGreenFill : ImageResourceManager.MinusRedFill;
        
        var phoneNumberCell = new AddRemovePhoneNumberEntryViewItem
        {
            PhoneNumber = phoneNumber,
            IsRemovable = !isNewItem,
            Value = value,
            Placeholder = AppResources.PhoneNumber,
            ShowMessageError = false,
            MessageError = AppResources.InvalidPhoneNumber,
            KeyboardType = Keyboard.Telephone,
            AddDeleteIcon = addRemoveIcon,
            Action = x => ViewItemClicked(x as AddRemoveEntryViewItem)
        };
        
        return phoneNumberCell;
    }
    
    /// <summary>
    /// Removable rows go through a confirm-and-delete path; the add row instead validates the last
    /// row and, if valid, appends a new empty one.
    /// </summary>
    protected virtual void ViewItemClicked(AddRemoveEntryViewItem? viewItem)
    {
        if (viewItem!.IsRemovable)
        {
            _ = MainThread.InvokeOnMainThreadAsync(async () => await DeleteViewItemAsync(viewItem));
        }
        else
        {
            ValidateViewItemDataAndAddNewCell(viewItem);
        } 
    }
    
    /// <summary>
    /// Dispatches on the row's runtime type; any other row type is ignored.
    /// </summary>
    protected virtual void ValidateViewItemDataAndAddNewCell(AddRemoveEntryViewItem? viewItem)
    {
        if (viewItem is AddRemovePhoneNumberEntryViewItem)
            ValidateAndAddPhoneNumberCell(true);
        else if (viewItem is AddRemoveEmailEntryViewItem)
            ValidateAndAddEmailCell(true);
    }

    protected virtual async Task DeleteViewItemAsync(AddRemoveEntryViewItem? viewItem)
    {
        // Rows without a value are not offered for deletion.
        if (viewItem is null || viewItem?.Value is null)
            return;

        var isConfirmed = await ShowRemovingAlert(viewItem);
        if (isConfirmed)
            UpdateUiAfterRemovingViewItem(viewItem);
    }

    /// <summary>
    /// Builds a title and message for the row type; for an unknown type both stay empty strings
    /// before the alert is shown.
    /// </summary>
    protected virtual async Task<bool> ShowRemovingAlert(AddRemoveEntryViewItem? viewItem)
    {
        var title = string.Empty;
        var msg = string.Empty;
            
        if (viewItem is AddRemovePhoneNumberEntryViewItem phoneNumberEntryViewItem)
        {
            title = AppResources.AreYourSureRemovePhoneNumber;
            msg = string.Format(AppResources.RemovePhoneNumberMessage, phoneNumberEntryViewItem?.Value);
        } 
        else if (viewItem is AddRemoveEmailEntryViewItem emailEntryViewItem)
        {
            title = AppResources.AreYourSureRemoveEmail;
            msg = string.Format(AppResources.RemoveEmailMessage, emailEntryViewItem?.Value);
        }

        var result = await Alerts.DisplayActionAlertAsync(title, msg);

        return result;
    }
    
    /// <summary>
    /// Removes the row and recomputes that list's height at 50 per row.
    /// </summary>
    protected virtual void UpdateUiAfterRemovingViewItem(AddRemoveEntryViewItem? viewItem)
    {
        if (viewItem is AddRemovePhoneNumberEntryViewItem phoneNumberEntryViewItem)
        {
            PhoneNumberCollectionViewItems!.Remove(phoneNumberEntryViewItem);
            PhoneNumberCollectionViewHeight = PhoneNumberCollectionViewItems.Count * 50;
        }
        else if (viewItem is AddRemoveEmailEntryViewItem emailEntryViewItem)
        {
            EmailCollectionViewItems!.Remove(emailEntryViewItem);
            EmailCollectionViewHeight = EmailCollectionViewItems.Count * 50;
        }
    }

    /// <summary>
    /// Works on the last row, which holds the add row, not on the tapped item. A blank value
    /// returns without showing an error. A valid one gets a new PhoneNumber holding the raw typed
    /// text, a minus icon, the removable flag and a formatted display value. An invalid one only
    /// has its error flag set.
    /// </summary>
    protected virtual void ValidateAndAddPhoneNumberCell(bool addNewEmptyCell = false)
    {
        var phoneNumberCell = PhoneNumberCollectionViewItems?.LastOrDefault();
        var phoneNumber = phoneNumberCell?.Value;
        
        if (string.IsNullOrWhiteSpace(phoneNumber))
            return;
        
        var isValidPhoneNumber = phoneNumber?.IsPhoneNumber() == true;
        if (isValidPhoneNumber)
        {
            phoneNumberCell!.ShowMessageError = false;
            
            PhoneNumber newPhoneNumber = new PhoneNumber
            {
                Number = phoneNumber!
            };
            PhoneNumberCollectionViewItems.LastOrDefault().PhoneNumber = newPhoneNumber;
            PhoneNumberCollectionViewItems.LastOrDefault().AddDeleteIcon = ImageResourceManager.MinusRedFill;
            PhoneNumberCollectionViewItems.LastOrDefault().IsRemovable = true;
            PhoneNumberCollectionViewItems.LastOrDefault().Value = phoneNumber.FormatPhoneNumber();

            // Only the add button passes true; the save-time validation confirms the last row
            // without adding another.
            if (addNewEmptyCell)
            {
                PhoneNumberCollectionViewItems.Add(SetGetDefaultPhoneNumberItem());
                PhoneNumberCollectionViewHeight = PhoneNumberCollectionViewItems.Count * 50;
            }
        }
        else
        {
            phoneNumberCell!.ShowMessageError = true;
        }
    }

    /// <summary>
    /// Same flow as the phone version, but the typed address is left as entered rather than
    /// reformatted.
    /// </summary>
    protected virtual void ValidateAndAddEmailCell(bool addNewEmptyCell = false)
    {
        var emailCell = EmailCollectionViewItems?.LastOrDefault();
        var email = emailCell?.Value;
        
        if (string.IsNullOrWhiteSpace(email))
            return;
        
        var isValidEmail = email?.IsValidEmailAddress() == true;
        if (isValidEmail)
        {
            emailCell!.ShowMessageError = false;
            
            EmailAddress newEmailAddress = new EmailAddress
            {
                Address = email!
            };
            EmailCollectionViewItems.LastOrDefault().EmailAddress = newEmailAddress;
            EmailCollectionViewItems.LastOrDefault().AddDeleteIcon = ImageResourceManager.MinusRedFill;
            EmailCollectionViewItems.LastOrDefault().IsRemovable = true;
        
            if (addNewEmptyCell)
            {
                EmailCollectionViewItems.Add(SetGetDefaultEmailItem());
                EmailCollectionViewHeight = EmailCollectionViewItems.Count * 50;
            }
        }
        else
        {
            emailCell!.ShowMessageError = true;
        }
    }

    protected virtual void ShowGenderBottomSheet()
    {
        // Uses 35% of the screen height in layout units for the shorter gender list; the 85% value
        // set in the constructor applies until this runs.
        GenericBottomSheetViewHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density * 0.35;
        GenericBottomSheetViewHeader = AppResources.SelectGender;
        GenericCollectionViewItems = new ObservableCollection<GenericCollectionViewItem>(genderList);
        
        ViewManager?.ShowGenericBottomSheetViewAsync();
    }
    
    #endregion
    
    #region Validation Methods

    /// <summary>
    /// Sets the error flags as a side effect. Names must be non-blank. Blank phone and email rows
    /// are ignored, and any non-blank row failing its format check is flagged and makes the result
    /// false.
    /// </summary>
    protected bool AreAllRequiredItemsValid()
    {
        // First & Last Name
        FirstNameViewItem!.ShowMessageError = string.IsNullOrWhiteSpace(FirstNameViewItem.Value);
        LastNameViewItem!.ShowMessageError = string.IsNullOrWhiteSpace(LastNameViewItem.Value);
        
        // Phone Numbers
        ValidateAndAddPhoneNumberCell();
        var phoneNumberItems = 
            PhoneNumberCollectionViewItems?.Where(x => !string.IsNullOrWhiteSpace(x?.Value))
                ?.Where(x => !x?.Value?.IsPhoneNumber() == true)?.ToList() ?? new List<AddRemovePhoneNumberEntryViewItem>();
        if (phoneNumberItems.Any())
            phoneNumberItems.ForEach(x => x.ShowMessageError = true);
        
        // Email Addresses
        ValidateAndAddEmailCell();
        var emailAddressItems =
            EmailCollectionViewItems?.Where(x => !string.IsNullOrWhiteSpace(x?.Value))
                ?.Where(x => !x?.Value?.IsValidEmailAddress() == true)?.ToList() ?? new List<AddRemoveEmailEntryViewItem>();
        if (emailAddressItems.Any())
            emailAddressItems.ForEach(x => x.ShowMessageError = true);
        
        var valid = 
            !FirstNameViewItem.ShowMessageError 
            && !LastNameViewItem.ShowMessageError 
            && !phoneNumberItems.Any()
            && !emailAddressItems.Any();
        return valid;
    }

    /// <summary>
    /// Stops before any changes to Persona if validation fails; otherwise the field-to-persona copy
    /// and the update request run inside ExecuteLoadingTask.
    /// </summary>
    protected virtual void SaveUpdates()
    {
        if (AreAllRequiredItemsValid() == false)
            return;

        // Provide loading indicator for save request
        ExecuteLoadingTask(async () =>
        {
            // First Name
            Persona.FirstName = FirstNameViewItem!.Value;
            
            // Last Name
            Persona.LastName = LastNameViewItem!.Value;
            
            // Phone Number
            UpdatePersonaPhoneNumbers();
            
            // Email Address
            UpdatePersonaEmails();
            
            // Gender
            if (GenderViewItem?.Value.EqualsIgnoreCase(AppResources.SelectGender) == false)
                Persona.Gender = GenderViewItem?.Value;
            
            // Date Of Birth
            if (DateOfBirthViewItem!.DateTime.IsToday() == false)
                Persona.DateOfBirth = DateOfBirthViewItem?.DateTime.ToString("yyyy-MM-dd");
        
            // Save Updates
            var newPersona = await PersonaProvider!.UpdateUserPersonaProfileByIdAsync(
                Persona?.Id.ToString(), Persona!);
            // The response has its User and PersonaListeners set from the local persona before it
            // is broadcast.
            newPersona.User = Persona?.User;
            newPersona.PersonaListeners = Persona?.PersonaListeners;
        
            WeakReferenceMessenger.Default.Send(new GuardedAccountUpdateItemMessage(newPersona));
            
        });
        
        // Navigation back is requested right after the save work is handed to ExecuteLoadingTask.
        Navigation.NavigateBack(relativeRoute: "..");
    }

    /// <summary>
    /// Writes each non-blank row's displayed value back into its PhoneNumber. It then rebuilds the
    /// list from every row that holds a PhoneNumber and appends the original entries no row still
    /// holds, flagged Destroy = 1. Example: the persona had A and B, the user removed B and added
    /// C, so the result is [A, C, B] with B marked for deletion.
    /// </summary>
    protected virtual void UpdatePersonaPhoneNumbers()
    {
        // update existing entries
        PhoneNumberCollectionViewItems?.Where(x => !string.IsNullOrWhiteSpace(x?.Value))
            ?.ToList()?.ForEach(x =>
            {
                x.PhoneNumber.Number = x?.Value;
            });
        
        // build new phone number list
        var newPhoneList = PhoneNumberCollectionViewItems?.Where(x => x?.PhoneNumber is not null)
            ?.Select(x => x.PhoneNumber)?.ToList();

        // get removed phone numbers & add Destroy=1 to them
        Persona?.PhoneNumbers?.Except(newPhoneList)?.ToList()
            ?.ForEach(x =>
            {
                x.Destroy = 1;
                newPhoneList.Add(x);
            });

        Persona!.PhoneNumbers = newPhoneList;
    }

    /// <summary>
    /// Mirrors UpdatePersonaPhoneNumbers for email addresses: rows holding an EmailAddress form the
    /// new list, and original addresses no longer held are appended with Destroy = 1.
    /// </summary>
    protected virtual void UpdatePersonaEmails()
    {
        // update existing entries
        EmailCollectionViewItems?.Where(x => !string.IsNullOrWhiteSpace(x?.Value))
            ?.ToList()?.ForEach(x =>
            {
                var emailAddress = x.EmailAddress ?? new EmailAddress();
                emailAddress.Address = x?.Value;
            });
        
        // build new email list
        var newEmailList = EmailCollectionViewItems?.Where(x => x?.EmailAddress is not null)
            ?.Select(x => x.EmailAddress)?.ToList();

        // get removed email addresses & add Destroy=1 to them
        Persona?.EmailAddresses?.Except(newEmailList)?.ToList()
            ?.ForEach(x =>
            {
                x.Destroy = 1;
                newEmailList!.Add(x);
            });

        Persona!.EmailAddresses = newEmailList;
    }

    /// <summary>
    /// The RelayCommand attribute generates a BottomSheetItemSelectedCommand that the view binds to
    /// for the sheet's item taps.
    /// </summary>
    [RelayCommand]
    protected virtual void BottomSheetItemSelected(GenericCollectionViewItem selectedViewItem)
    {
        GenderViewItem!.Value = selectedViewItem.DisplayName;
        ViewManager?.DismissGenericBottomSheetViewAsync();

        // Clears every flag first so only one gender is marked selected; the match below compares
        // by reference against the shared gender items.
        foreach (var gender in genderList)
            gender.IsSelected = false;
        genderList.FirstOrDefault(x => x == selectedViewItem).IsSelected = true;
        
        GenderViewItem.ShowMessageError = false;
    }
    
    #endregion
}
