/*
 * Builds the detail screen for one guarded persona that arrives through navigation query
 * parameters. The screen has an avatar header, a contact section and a profile section of phone,
 * email, birthday and gender cells. LoadPageAsync builds these cells on the main thread into
 * GuardedAccountItems. The tab bar opens guardian add/remove choices or the edit route, passing
 * the persona along. An update message for the same persona replaces it, reloads the page and
 * rebroadcasts it as a household update, and an avatar change can send that household update too.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using System.Collections.ObjectModel;

namespace LanvaNix.Features.Account.GuardedAccount
{
    [QueryProperty(nameof(GuardedAccountpersona), nameof(Persona))]
    [QueryProperty(nameof(HouseHoldPersonas), "List")]
    public partial class GuardedAccountViewModel : BaseViewModel, IRecipient<GuardedAccountUpdateItemMessage>
    {
        /// <summary>
        /// Persona shown by the page, set from the "Persona" query parameter. The cell builders
        /// read it with null-conditional access, so a missing persona gives blank cells, but
        /// Receive expects it to be set.
        /// </summary>
        [ObservableProperty]
        Persona guardedAccountpersona;

        /// <summary>
        /// Created once by SetTabBar and null until the first load.
        /// </summary>
        [ObservableProperty]
        TabBarActionModel tabBarItems;

        /// <summary>
        /// Household personas from the "List" query parameter, used only when navigating to the
        /// add-guardian route.
        /// </summary>
        [ObservableProperty]
        List<Persona> houseHoldPersonas;

        /// <summary>
        /// Replaced with a new collection on each load instead of being edited in place.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<ViewItem> guardedAccountItems;
        /// <summary>
        /// Kept so UpdateAvatarImage can change the image of the header that AddUserProfileItems
        /// built; it is null until the first load.
        /// </summary>
        protected AvatarNavigationModel avatar;

        /// <summary>
        /// Used here only to resend invitations to pending listeners.
        /// </summary>
        protected SEUserPersonaRefitProviderService PersonaProvider { get; }

        public GuardedAccountViewModel(SEUserPersonaRefitProviderService personaProvider)
        {
            PersonaProvider = personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));
            // The messenger holds this registration weakly, so it does not keep the view model
            // alive; matching messages arrive in Receive.
            WeakReferenceMessenger.Default.Register<GuardedAccountUpdateItemMessage>(this);
            ShowsProgressIndicator = false;
        }

        protected override Task LoadPageAsync(PageLoadArgs loadArgs)
        {
            // The cells are built on the main thread, and the returned task completes without
            // waiting for that work, so the list may not be ready when the caller resumes.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SetTabBar();

                List<ViewItem> allItems = [];

                ViewItem avatarNavigationItems = AddUserProfileItems();

                IList<ViewItem> guardianItems = AddContactInformationItems();

                IList<ViewItem> personalInformationItems = AddPersonalInformationItems();

                // Section order is fixed: avatar header, then contact items, then profile items.
                allItems.Add(avatarNavigationItems);

                allItems.AddRange(guardianItems);

                allItems.AddRange(personalInformationItems);

                GuardedAccountItems = new ObservableCollection<ViewItem>(allItems);
            });

            return Task.CompletedTask;
        }

        protected virtual void SetTabBar()
        {
            // The null check keeps the same tab bar and commands across repeated loads.
            if (TabBarItems is null)
            {
                ObservableCollection<TabBarActionItem> tabBarActionItems =
                    new()
                    {
                        // Guardian
                        new TabBarActionItem
                        {
                            ActionItemTitle = AppResources.Guardian,
                            ActionItemImage = ImageResourceManager.Guardian,
                            ActionItemCommand = new Command(GuardianOptionSelected)
                        },
                        // filler space
                        new TabBarActionItem
                        {
                            IsEmptySpace = true
                        },
                        // Edit
                        new TabBarActionItem
                        {
                            ActionItemTitle = AppResources.Edit,
                            ActionItemImage = ImageResourceManager.EditPencilBlue,
                            ActionItemCommand = new Command(EditProfileOptionSelected)
                        },
                    };

                TabBarItems = new(tabBarActionItems);
            }
        }

        protected virtual ViewItem AddUserProfileItems()
        {
            // With no persona, the image, initials and name are all null.
            avatar = new AvatarNavigationModel
            {
                Avatar = new AvatarComponentModel
                {
                    ImageUrl = GuardedAccountpersona?.GetAvatarUrl(),
                    HeightRequest = 145,
                    PlaceholderLetters = GuardedAccountpersona?.FirstLastName?.GetInitials(),
                    UpdateAvatarCommand = new Command(UpdateAvatarImage),
                    ShowUpdateAvatarCameraIcon = true
                },
                SubLabel = GuardedAccountpersona?.FirstLastName,
                NavigateToBackCommand = NavigateToBackCommand,

            };

            return avatar;
        }

        protected virtual void UpdateAvatarImage()
        {
            ExecuteTaskWithLoading(async () =>
            {
                Microsoft.Maui.Storage.FileResult? fileResult = null;
                // The media picker runs on the main thread, and its result is captured into the
                // local variable for the background work that follows.
                await MainThread.InvokeOnMainThreadAsync(async () => fileResult = await MediaSelectionUtil.GetSelectedMediaFileResultAsync(false));

                // The update goes ahead whenever a file result came back; a null result skips
                // everything below.
                if (fileResult is not null || !string.IsNullOrWhiteSpace(fileResult?.FullPath))
                {
                    string? imagePath = fileResult?.FullPath;

                    // The local file path is shown at once, before the upload call returns.
                    avatar.Avatar.ImageUrl = imagePath;

                    Persona persona = await MediaSelectionUtil.UserPersonaAvatarUpdateAsync(GuardedAccountpersona?.Id.ToString(), fileResult);
                    // Looks for the profile image whose type is "crop", compared without case.
                    // Only when it exists is the local path written into it and the household
                    // update sent, so a persona without such an entry is uploaded but not
                    // broadcast.
                    var profileImage = GuardedAccountpersona?.ProfileImages?.FirstOrDefault(i => i.ImageType.EqualsIgnoreCase("crop"));

                    if (profileImage is not null)
                    {
                        profileImage.Url = imagePath;
                        WeakReferenceMessenger.Default.Send(new HouseHoldProfileUpdateItemMessage(GuardedAccountpersona));
                    }
                }
            });
        }

        protected virtual List<ViewItem> AddContactInformationItems()
        {
            List<ViewItem> viewItems = new();

            // The persona's own user is wrapped in a listener so the same card builder can show it
            // first in the contact section.
            ViewItem primaryGuardianViewItem = GetActiveGuardians(new PersonaListener { User = GuardedAccountpersona?.User });

            if (primaryGuardianViewItem is not null)
            {
                viewItems.Add(primaryGuardianViewItem);
            }

            IList<PersonaListener>? personaListeners = GuardedAccountpersona?.PersonaListeners;
            // Status is matched without case. Active listeners come before pending ones, each
            // group keeps its source order, and other statuses are left out.
            List<ViewItem>? existingPersonaListeners = personaListeners?.Where(x => x.Status.EqualsIgnoreCase("active"))?.Select(GetActiveGuardians)?.ToList();

            if (existingPersonaListeners?.Count > 0)
            {
                viewItems.AddRange(existingPersonaListeners);
            }

            List<ViewItem>? pendingGuardians = personaListeners?.Where(x => x.Status.EqualsIgnoreCase("pending"))?.Select(GetPendingGuardianItem)?.ToList();

            if (pendingGuardians?.Count > 0)
            {
                viewItems.AddRange(pendingGuardians);
            }

            if (viewItems.Count > 0)
            {
                ViewItem contactInformation = AddHeaderCell(AppResources.ContactInformation);
                // The header is inserted at index 0 so it sits above every contact card.
                viewItems.Insert(0, contactInformation);
            }

            return viewItems;
        }

        protected virtual ViewItem GetActiveGuardians(PersonaListener guardian)
        {
            Avatar avatar = new()
            {
                ImageUrl = guardian?.User?.GetAvatarUrl(),
                PlaceholderLetters = guardian?.User?.FirstLastName?.GetInitials()
            };

            string? value = guardian?.User?.FirstLastName;

            // Takes the first phone number of any kind, but only the email flagged as primary. For
            // example, a user with emails but none marked primary shows BlankDataFiller.
            string? phone = guardian?.User?.PhoneNumbers?.FirstOrDefault()?.FormattedPhoneNumber() ?? AppResources.BlankDataFiller;

            string? email = guardian?.User?.EmailAddresses?.FirstOrDefault(x => x.IsPrimary == true)?.Address ?? AppResources.BlankDataFiller;

            UserContactInfoModel userContactInfoViewItem = new()
            {
                Avatar = avatar,
                UserName = value,
                PhoneNumber = phone,
                EmailAddress = email,
            };

            return userContactInfoViewItem;
        }

        protected virtual ViewItem GetPendingGuardianItem(PersonaListener guardian)
        {
            // Tries the listener's email object, then ListeneeEmailAddress, then an empty string.
            // The initials come from that email, since a pending listener has no user name.
            string email = guardian?.EmailAddress?.Address ?? guardian?.ListeneeEmailAddress ?? string.Empty;

            Avatar avatar = new()
            {
                PlaceholderLetters = email?.GetInitials(),
            };

            // The listener id is read when the command runs, through the captured guardian.
            Command resendInviteCommand = new(() => ResendInvite(guardian.Id.ToString()));

            UserInvitationPendingModel userInvitationPendingViewItem = new()
            {
                Avatar = avatar,
                EmailAddress = email,
                ResendInviteCommand = resendInviteCommand
            };

            return userInvitationPendingViewItem;
        }

        protected virtual void ResendInvite(string memberId)
        {
            // Runs on a thread-pool thread and is not awaited. The alert shows either the sent
            // text or the generic failure text.
            Task.Run(async () =>
            {
                bool success = await PersonaProvider.PersonaListeneeInviteResendInviteByIdAsync(memberId);

                Alerts.DisplayAlert(success ? AppResources.InviteSentSuccesfully : AppResources.SomethingWentWrong, null);
            });
        }

        protected virtual List<ViewItem> AddPersonalInformationItems()
        {
            // The profile section always starts with its header and always ends with birthday and
            // gender cells, even when those values are missing.
            List<ViewItem> viewItems = new()
            {
                (AddHeaderCell(AppResources.ProfileInformation))
            };

            // Blank numbers are dropped, and each remaining number gets its own cell titled with
            // the phone-number label.
            var phoneNumbers = GuardedAccountpersona?.PhoneNumbers?.Where(x => !string.IsNullOrWhiteSpace(x?.Number))?.Select(x => AddInformationCell(AppResources.PhoneNumber, x?.Number?.FormatPhoneNumber()))?.ToList();

            if (phoneNumbers?.Count > 0)
            {
                viewItems.AddRange(phoneNumbers);
            }

            var emails = GuardedAccountpersona?.EmailAddresses?.Where(x => !string.IsNullOrWhiteSpace(x?.Address))?.Select(x => AddInformationCell(AppResources.EmailEntryLabel, x?.Address))?.ToList();

            if (emails?.Count > 0)
            {
                viewItems.AddRange(emails);
            }

            // A null persona gives a null birthday, which AddInformationCell turns into the filler
            // text.
            string? birthday = GuardedAccountpersona?.DateOfBirth.RearrangeStringDate();
            var birthdayViewItem = AddInformationCell(AppResources.DateOfBirth, birthday);
            viewItems.Add(birthdayViewItem);

            var genderstring = GuardedAccountpersona?.Gender?.CapitalizeFirstLetter();
            var genderViewItem = AddInformationCell(AppResources.Gender, genderstring);
            viewItems.Add(genderViewItem);

            return viewItems;
        }

        protected virtual ViewItem AddInformationCell(string title, string info)
        {
            // A null value shows BlankDataFiller, while an empty string is kept as it is.
            return new InformationCellModel
            {
                Title = title,
                Information = info ?? AppResources.BlankDataFiller
            };
        }

        protected virtual ViewItem AddHeaderCell(string title)
        {
            return new HeaderCellModel
            {
                PrimaryText = title,
            };
        }

        protected virtual void EditProfileOptionSelected()
        {
            // Sends the current persona to the edit route.
            Utils.Navigation.NavigateTo(Routes.Instance.EditGuardedProfileRoute, EditProfileQueryProperty.Create(GuardedAccountpersona), true);
        }

        /// <summary>
        /// Runs as the handler of a tab-bar Command, so nothing awaits its asynchronous work.
        /// </summary>
        protected virtual async void GuardianOptionSelected()
        {
            // Adding a guardian is always offered. Removing one is offered only when the persona
            // has at least one listener, whatever that listener's status.
            List<string?> selectionItems = [AppResources.AddGuardian];

            if (GuardedAccountpersona?.PersonaListeners?.Count > 0)
            {
                selectionItems.Add(AppResources.RemoveGuardian);
            }

            // The chosen key is compared with the resource strings. A dismissed sheet or any other
            // result matches neither and does nothing.
            string? key = await Alerts.DisplayActionSheetAsync(null, null, null, [.. selectionItems]);

            bool isSelectingAddGuardian = key == AppResources.AddGuardian;
            bool isSelectingRemoveGuardian = key == AppResources.RemoveGuardian;

            if (isSelectingAddGuardian)
            {
                Utils.Navigation.NavigateTo(Routes.Instance.AddGuardian, AddAGuardianQueryProperty.Create(HouseHoldPersonas, GuardedAccountpersona, null), true);
            }
            else if (isSelectingRemoveGuardian)
            {
                Utils.Navigation.NavigateTo(Routes.Instance.RemoveGuardian, RemoveGuardianQueryProperty.Create(GuardedAccountpersona), true);
            }
        }

        public virtual void Receive(GuardedAccountUpdateItemMessage updatedPersona)
        {
            // Ignores null payloads and updates for other personas by comparing ids.
            if (updatedPersona.Value is not null && GuardedAccountpersona.Id == updatedPersona.Value.Id)
            {
                GuardedAccountpersona = updatedPersona.Value;

                ReloadPage();

                // After the page reloads with the new persona, the same persona is rebroadcast as
                // a household update.
                WeakReferenceMessenger.Default.Send(new HouseHoldProfileUpdateItemMessage(GuardedAccountpersona));
            }
        }
    }
}
