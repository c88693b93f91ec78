/*
 * Builds and maintains the account screen's list of view items from the signed-in user's personas.
 * LoadPageAsync splits the personas into the "self" persona and the "other" household profiles. It
 * then fills AccountItems with, in order, a header avatar item, the personal-information cells and
 * the household cells. The header's commands lead to UpdateAvatarImage and EditProfile, and each
 * household cell navigates to a guarded-account page. A logout event empties the list, and both
 * messenger messages trigger a page reload.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Model;
using LanvaNix.Features.WebView;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;

namespace LanvaNix.Features.Account
{
    public record UpdatedAvatarItem(Persona Persona, string? UpdatedAvatarPath);

    /// <summary>
    /// Receipt of this message reloads the page; Receive does not read the persona it carries.
    /// </summary>
    public class HouseHoldProfileUpdateItemMessage : ValueChangedMessage<Persona?>
    {
        public HouseHoldProfileUpdateItemMessage(Persona? value) : base(value)
        {
        }
    }

    /// <summary>
    /// Receipt of this message also reloads the page; its bool value is not read by Receive.
    /// </summary>
    public class ForceUpdateAccountViewMessage : ValueChangedMessage<bool>
    {
        public ForceUpdateAccountViewMessage(bool value) : base(value)
        {
        }
    }

    public partial class AccountViewModel : BaseViewModel,
        IRecipient<HouseHoldProfileUpdateItemMessage>, IRecipient<ForceUpdateAccountViewMessage>
    {
        #region Fields and Properties

        /// <summary>
        /// Null means the list has not been built yet, and LoadPageAsync then rebuilds it even when
        /// no forced reload was asked for.
        /// </summary>
        [ObservableProperty] private ObservableCollection<ViewItem>? accountItems;

        /// <summary>
        /// The first persona whose Type equals "self", ignoring case; null when there is none or no
        /// personas came back.
        /// </summary>
        [ObservableProperty] private Persona? userPersona;

        /// <summary>
        /// The personas typed "other"; the whole list is handed to the guarded-account page along
        /// with the tapped persona.
        /// </summary>
        protected List<Persona>? householdProfiles;

        /// <summary>
        /// Holds the header item from the latest AddUserProfileItems call, so it is replaced on
        /// every rebuild.
        /// </summary>
        protected AvatarNavigationModel avatar;

        protected readonly string CacheUserPersonasKey = "CacheUserPersonasKey";

        protected AuthenticationService AuthenticationService { get; }

        protected SEUserPersonaRefitProviderService PersonaProvider { get; }

        #endregion

        #region Contructors

        public AccountViewModel(AuthenticationService authenticationService,
            SEUserPersonaRefitProviderService personaProvider)
        {
            AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
            PersonaProvider = personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));

            // Removing this instance's handler first means that running this code again cannot
            // attach it twice, so one logout runs the handler once.
            AuthenticationService.LogOutSuccess -= AuthenticationServiceLogOutSuccess;

            AuthenticationService.LogOutSuccess += AuthenticationServiceLogOutSuccess;

            // The messenger keeps only weak references, so registering here does not keep this
            // view model alive; the two Receive overloads handle these registrations.
            WeakReferenceMessenger.Default.Register<HouseHoldProfileUpdateItemMessage>(this);
            WeakReferenceMessenger.Default.Register<ForceUpdateAccountViewMessage>(this);
        }

        #endregion

        #region BaseViewModel Overrides

        protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
        {
            var isAuthenticated = await AuthenticationService.IsAuthenticatedAsync();
            // When signed out, the page is flagged for a later load and any existing items are
            // left unchanged.
            if (!isAuthenticated)
            {
                SetNeedsPageLoad();
                return;
            }

            // Without a forced reload, an already built list is reused as is.
            if (loadArgs.ForceDataReload || AccountItems == null)
            {
                var personas = await AuthenticationService.GetAuthenticatedUserPersonasAsync();
                // If the persona list is null, both UserPersona and householdProfiles become null;
                // the builders below then show filler text and no household section.
                UserPersona = personas
                    ?.FirstOrDefault(u => u.Type.EqualsIgnoreCase("self"));

                householdProfiles = personas?.Where(u => u.Type.EqualsIgnoreCase("other"))
                    .ToList();

                // These builders read UserPersona and householdProfiles, so they must run after
                // both are assigned above.
                var userProfileHeaderItem = AddUserProfileItems();
                var personalInformationItems = AddPersonalInformationItems();
                var householdInformationItems = AddHouseholdInformationItems();

                var accountItems = new List<ViewItem>()
                {
                    userProfileHeaderItem,
                };

                accountItems.AddRange(personalInformationItems);
                accountItems.AddRange(householdInformationItems);

                // Assigning a new collection raises the generated property-change notification, so
                // the view rebinds to the rebuilt list.
                AccountItems = new ObservableCollection<ViewItem>(accountItems
                );
            }
        }
        #endregion

        #region Load information into collection

        [RelayCommand]
        protected virtual void NavigateToSettings()
        {
            Utils.Navigation.NavigateTo(Common.Routes.Instance.Settings);
        }

        protected virtual ViewItem AddUserProfileItems()
        {
            avatar = new AvatarNavigationModel()
            {
                Avatar = new AvatarComponentModel
                {
                    ImageUrl = UserPersona?.GetAvatarUrl(),
                    HeightRequest = 145,
                    PlaceholderLetters = UserPersona?.FirstLastName?.GetInitials(),
                    ShowUpdateAvatarCameraIcon = true,
                    HasShadow = false,
                    UpdateAvatarCommand = new Command(UpdateAvatarImage)
                },
                SubLabel = UserPersona?.FirstLastName,
                IsEditVisible = true,
                EditCommand = new Command(EditProfile),
            };

            return avatar;
        }

        protected virtual void UpdateAvatarImage()
        {
            ExecuteTaskWithLoading(async () =>
            {
                FileResult? fileResult = null;
                // The media picker is awaited on the main thread, and its result reaches the outer
                // task through the captured variable.
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    fileResult = await Utils.MediaSelectionUtil.GetSelectedMediaFileResultAsync();
                });

                // A cancelled pick or a result without a path leaves the avatar and persona
                // untouched.
                if (fileResult == null || string.IsNullOrWhiteSpace(fileResult?.FullPath))
                {
                    return;
                }

                var updatedAvatarPath = fileResult?.FullPath;
                var updatingAccountItem = AccountItems?.OfType<AvatarNavigationModel>().FirstOrDefault();

                if (updatingAccountItem is not null)
                {
                    // IndexOf gives -1 when the item is absent; a null collection falls back to 0.
                    var pos = AccountItems?.IndexOf(updatingAccountItem) ?? 0;
                    updatingAccountItem.Avatar.ImageUrl = updatedAvatarPath;

                    if (pos >= 0 && pos <= AccountItems?.Count)
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            // Putting the same item back at its index raises a replace
                            // notification, so the cell redraws with the new image path.
                            AccountItems[pos] = updatingAccountItem;
                        });
                    }

                    // The upload runs after the local image is shown, and the returned persona
                    // replaces UserPersona.
                    UserPersona = await Utils.MediaSelectionUtil.UserPersonaAvatarUpdateAsync(UserPersona?.Id.ToString(),
                        fileResult!);

                    // Broadcasts the local path so other recipients can show the new avatar as
                    // well.
                    WeakReferenceMessenger.Default.Send(new UserAvatarUpdateItemMessage(updatedAvatarPath));
                }
            });
        }

        protected virtual List<ViewItem> AddPersonalInformationItems()
        {
            // Takes the first phone number in the list; when there is none, AddInformationCell
            // shows the filler text.
            var mobilePhone = UserPersona?.PhoneNumbers?.FirstOrDefault()?.FormattedPhoneNumber();
            var mobilePhoneNumberItem = AddInformationCell(AppResources.MobilePhoneNumber, mobilePhone);

            // An address whose IsPrimary is null counts as not primary here.
            var primaryEmailAddress = UserPersona?.EmailAddresses?.FirstOrDefault(e => e.IsPrimary ?? false)?.Address;
            var primaryEmailAddressItem = AddInformationCell(AppResources.PrimaryEmailAddress, primaryEmailAddress);
            var accountItems = new List<ViewItem>()
            {
                new HeaderCellModel
                {
                    PrimaryText = AppResources.ProfileInformation,
                },
                mobilePhoneNumberItem,
                primaryEmailAddressItem
            };

            if (UserPersona?.EmailAddresses?.Count > 1)
            {
                var altPrimaryEmailAddress =
                    UserPersona?.EmailAddresses?.FirstOrDefault(x => !x.IsPrimary ?? false)?.Address;
                var altPrimaryEmailAddressItem = AddInformationCell(AppResources.SecondaryEmailAddress, altPrimaryEmailAddress);

                accountItems.Add(altPrimaryEmailAddressItem);
            }

            return accountItems;
        }

        /// <summary>
        /// A null info value becomes the blank-data filler, so every cell shows some text.
        /// </summary>
        protected virtual ViewItem AddInformationCell(string title, string? info)
        {
            var item = new InformationCellModel
            {
                Title = title,
                Information = info ?? AppResources.BlankDataFiller
            };

            return item;
        }

        protected virtual List<ViewItem> AddHouseholdInformationItems()
        {
            var householdItems = new List<ViewItem>();

            // A null or empty list returns an empty list, so no household header appears.
            if (householdProfiles?.Count > 0)
            {
                householdItems.Add(new HeaderCellModel
                {
                    PrimaryText = AppResources.HouseHoldInformation
                });

                foreach (var householdMember in householdProfiles)
                {
                    var personaCell = GetHouseHoldMembersItems(householdMember);
                    householdItems.Add(personaCell);
                }
            }

            return householdItems;
        }

        protected virtual PersonaAvatarPrimarySecondaryStackedActionCellModel GetHouseHoldMembersItems(
            Persona persona)
        {
            // The guardian text falls back to an empty string before it is formatted into the
            // GuardiansLists template.
            var guardianList = persona?.GetGuardiansListString(UserPersona!, persona?.User) ?? string.Empty;
            var item = new PersonaAvatarPrimarySecondaryStackedActionCellModel
            {
                Persona = persona,
                PrimaryText = persona.FirstLastName,
                SecondaryText = string.Format(AppResources.GuardiansLists, guardianList),
                OnCellClickCommand = NavigateToGuardedAccount(persona!),
                Avatar = new _Common.Components.Avatar
                {
                    HeightRequest = 45,
                    ImageUrl = persona?.GetAvatarUrl(),
                    PlaceholderLetters = persona?.UserInitials,
                },
            };

            return item;
        }

        /// <summary>
        /// The lambda reads householdProfiles when the command runs, so a tap passes the list as it
        /// is at that moment, not as it was when the cell was built.
        /// </summary>
        protected virtual Command NavigateToGuardedAccount(Persona guardedPersona) =>
            new(() =>
                Utils.Navigation.NavigateTo(Common.Routes.Instance.GuardedAccount,
                    GuardedAccount.GuardedAccountQueryProperty.Create(householdProfiles, guardedPersona)));

        protected virtual void EditProfile()
        {
            // A fixed sign-in address with an encoded return parameter, opened in the in-app web
            // view.
            var editProfileLoginChildAccountUrl =
                "https://user.teamportal.example/users/sign_in?user_return_to=https%3A%2F%2Flogin.teamportal.example%2Faccount%3Flayout%3Dpl";

            var webViewItem = new WebViewItem
            {
                Title = AppResources.EditProfile,
                Url = editProfileLoginChildAccountUrl
            };

            // The WebViewItem is passed as a navigation parameter under the key "WebViewItem".
            Utils.Navigation.NavigateTo(Common.Routes.Instance.Webview, new Dictionary<string, object>
                    { { "WebViewItem", webViewItem } });
        }
        #endregion

        #region On Authentication Service Log Out Success

        protected virtual void AuthenticationServiceLogOutSuccess(object sender, LogOutSuccessEventArgs e)
        {
            // Clearing first notifies anything still bound to the old collection. Setting the
            // field to null makes the next LoadPageAsync rebuild the list.
            AccountItems?.Clear();
            AccountItems = null;
            SetNeedsPageLoad();
        }

        #endregion

        #region WeakMessengers

        public virtual void Receive(HouseHoldProfileUpdateItemMessage updatedPersona)
        {
            ReloadPage();
        }

        public virtual void Receive(ForceUpdateAccountViewMessage forceUpdate)
        {
            ReloadPage();
        }

        #endregion
    }
}
