/*
 * Drives the sign-in and account-creation screens. The login page collects an email, and
 * CheckUsersEmailAsync asks AuthenticationService for that user's status, then navigates to the
 * password page or the create-account page. The password page passes the email and password to
 * AuthenticateUserAsync. The outcome comes back through the AuthenticationSuccess and
 * AuthenticationError events subscribed in the constructor, which update the password cell,
 * navigate home and clear IsLoading. EmailEC and PasswordEC are shared state read across these
 * steps, so the page load methods must run before the commands that dereference them.
 */
using System.Windows.Input;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Microsoft.Maui.Authentication;

using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Features.WebView;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;

namespace LanvaNix.Features
{
    public partial class LoginViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// The toolkit generator turns each annotated field into a public property with change
        /// notification, named with a leading capital, such as AppVersionText from appVersionText;
        /// the code below sets those properties, not the fields.
        /// </summary>
        [ObservableProperty]
        string? appVersionText;

        [ObservableProperty]
        string? appRightsText;

        [ObservableProperty]
        EntryCellModel? passwordEC;

        [ObservableProperty]
        EntryCellModel? emailEC;

        [ObservableProperty]
        string? emailActiviationMessage;

        [ObservableProperty]
        bool isOneMoreStepVisible;

        [ObservableProperty]
        bool isAgeValid;

        [ObservableProperty]
        EntryCellModel? firstNameEC;
        [ObservableProperty]
        EntryCellModel? lastNameEC;
        [ObservableProperty]
        DatePickerModel? agePicker;
        /// <summary>
        /// Backing fields for the two lazily created commands; each stays null until its property
        /// getter is first read.
        /// </summary>
        Command? checkUsersEmailCommand;
        Command? tryLogInAsyncCommand;
        #endregion

        #region Properties
        public ICommand CheckUsersEmailCommand
        {
            get
            {
                // Created on first read and reused afterwards; the action hands
                // CheckUsersEmailAsync to ExecuteLoadingTask without awaiting it, so Execute
                // returns at once.
                return checkUsersEmailCommand ??= new Command(() =>
                {
                    ExecuteLoadingTask(CheckUsersEmailAsync, true);
                });
            }
        }

        public ICommand TryLogInAsyncCommand
        {
            get
            {
                // Same lazy pattern as CheckUsersEmailCommand, wrapping TryLogInAsync.
                return tryLogInAsyncCommand ??= new Command(() =>
                {
                    ExecuteLoadingTask(TryLogInAsync, true);
                });
            }
        }
        #endregion

        #region Properties
        protected AuthenticationService AuthenticationService { get; }

        #endregion

        public LoginViewModel(AuthenticationService authenticationService)
        {
            // Throws when no service is given, so every later use of AuthenticationService can
            // rely on a value.
            AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
            // These subscriptions are how login results arrive; TryLogInAsync does not inspect a
            // return value.
            AuthenticationService.AuthenticationSuccess += AuthenticationServiceAuthenticationSuccess;
            AuthenticationService.AuthenticationError += AuthenticationServiceAuthenticationError;
        }

        #region Public/Protected Methods
        #region Password Page load
        public virtual void LoadPasswordPage()
        {
            // Starts the load without awaiting it, so the caller returns before the authentication
            // check and the cell setup finish.
            Task.Run(LoadPasswordPageAsync);
        }

        protected virtual async Task LoadPasswordPageAsync()
        {
            bool isAuthenticated = await AuthenticationService.IsAuthenticatedAsync();

            // A user who is already signed in goes straight to the home route, and no password
            // cell is built.
            if (isAuthenticated)
            {
                Navigation.NavigateTo(Routes.Instance.HomeRoute, null, true);
            }
            else
            {
                // ReturnTypeCommand reads the backing field, which holds a Command only after
                // TryLogInAsyncCommand has been read once; before that it is null.
                PasswordEC = new EntryCellModel
                {
                    IsPassword = true,
                    IsPasswordHidden = true,
                    EntryCellTitle = AppResources.PasswordEntryLabel,
                    ErrorMessage = AppResources.LoginPasswordEntryErrorMessage,
                    ReturnType = ReturnType.Go,
                    ShowError = false,
                    ReturnTypeCommand = tryLogInAsyncCommand
                };
            }
        }
        #endregion

        #region Login Page Load/Event
        public virtual void LoadLoginPage()
        {
            Task.Run(LoadLoginPageAsync);
        }
        protected virtual async Task LoadLoginPageAsync()
        {
            bool isAuthenticated = await AuthenticationService.IsAuthenticatedAsync();

            if (isAuthenticated)
            {
                Navigation.NavigateTo(Routes.Instance.HomeRoute, null, true);
            }
            else
            {
                // When AppInfo.Current is null, version falls back to "1" and build to "0"; with
                // version "2.3" and build "45", the LoginPageVersion pattern gets 2.3 as argument
                // 0 and 45 as argument 1.
                string version = AppInfo.Current?.VersionString ?? "1";
                string build = AppInfo.Current?.BuildString ?? "0";
                // The rights text takes the current year as its only format argument.
                AppRightsText = string.Format(AppResourceManager["LoginPageRights"].ToString(), DateTime.Now.Year);
                AppVersionText = string.Format(AppResourceManager["LoginPageVersion"].ToString(), version, build);
                // As with the password cell, ReturnTypeCommand comes from the backing field, so it
                // is set only if CheckUsersEmailCommand was read earlier.
                EmailEC = new EntryCellModel
                {
                    EntryCellTitle = AppResources.EmailEntryLabel,
                    ErrorMessage = AppResources.InvalidEmailAddress,
                    KeyBoardType = Microsoft.Maui.Keyboard.Email,
                    ReturnType = ReturnType.Go,
                    ReturnTypeCommand = checkUsersEmailCommand
                };
            }
        }
        #endregion

        #region Authentication Events
        protected virtual void AuthenticationServiceAuthenticationError(object sender, AuthenticationErrorEventArgs e)
        {
            // The cell update is queued on the main thread, while IsLoading is cleared right away
            // on the calling thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // PasswordEC is dereferenced without a null check, so the password page must have
                // loaded before this event is raised.
                PasswordEC!.ShowError = true;
            });

            IsLoading = false;
        }

        protected virtual void AuthenticationServiceAuthenticationSuccess(object sender, AuthenticationSuccessEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Null-conditional assignment: nothing happens when PasswordEC was never created.
                PasswordEC?.ShowError = false;
            });

            Navigation.NavigateTo(Routes.Instance.HomeRoute, null, true);
            IsLoading = false;
        }

        protected virtual async Task CheckUsersEmailAsync()
        {
            string? email = EmailEC?.EntryCellText?.Trim();

            // Empty and malformed input set different messages on the same cell, so ErrorMessage
            // is rewritten here instead of keeping the one from LoadLoginPageAsync.
            if (string.IsNullOrWhiteSpace(email))
            {
                EmailEC!.ErrorMessage = AppResources.LoginEmailEntryErrorMessage;
                EmailEC.ShowError = true;
            }
            else if (!email.IsValidEmailAddress())
            {
                EmailEC!.ErrorMessage = AppResources.InvalidEmailAddress;
                EmailEC.ShowError = true;
            }
            else
            {
                // The branches below test the status in this order: no status, non-primary email,
                // validated, unvalidated.
                UserStatus? status = await AuthenticationService.GetUserStatusAsync(email);

                // Unknown user so go to create account page
                if (status is null)
                {
                    // IsOneMoreStepVisible is false for an unknown email here and true for a known
                    // but unvalidated one below, the two ways of reaching the create-account
                    // route.
                    IsOneMoreStepVisible = false;
                    EmailEC!.ShowError = false;

                    Navigation.NavigateTo(Routes.Instance.CreateAccountPageRoute, null, true);
                    return;
                }

                // Can't login with secondary email
                if (!status.EmailIsPrimary)
                {
                    // IsLoading is cleared before the alert, and the message shows the masked
                    // primary address taken from the status.
                    IsLoading = false;

                    Alerts.DisplayAlert(AppResources.UnableToSignYouIn, $"Only primary email addresses can be used to sign in to LanvaNix Mobile.\nPlease try again with your primary email address:\n\n{status.MaskedPrimaryEmail}");
                    return;
                }

                if (status.EmailIsValidated)
                {
                    EmailEC!.ShowError = false;
                    Navigation.NavigateTo(Routes.Instance.LoginPasswordPageRoute ?? "", null, true);
                }
                else
                {
                    IsOneMoreStepVisible = true;
                    Navigation.NavigateTo(Routes.Instance.CreateAccountPageRoute ?? "", null, true);
                }
            }
        }

        protected virtual async Task TryLogInAsync()
        {
            // No authentication call is made for a blank password, so no success or error event
            // will come to clear IsLoading; it is cleared here instead.
            if (string.IsNullOrWhiteSpace(PasswordEC!.EntryCellText))
            {
                PasswordEC.ShowError = true;
                IsLoading = false;
            }
            else
            {
                PasswordEC.ShowError = false;

                // The email comes from EmailEC, so the login page's cell must still hold the
                // entered address; the awaited call's result is ignored, and the constructor's
                // handlers react instead.
                await AuthenticationService.AuthenticateUserAsync(EmailEC!.EntryCellText!, PasswordEC.EntryCellText);
            }
        }
        /// <summary>
        /// This goes to to webview with need help info
        /// </summary>
        [RelayCommand]
        protected virtual void NeedHelpLink()
        {
            // The generated NeedHelpLinkCommand runs this. The target page receives the item under
            // the key "WebViewItem", so that key must match what the page reads.
            WebViewItem webViewItem = new()
            {
                Title = AppResources.HowtoResetYourPassword,
                Url = AppResources.LoginNeedHelpUrl
            };
            Navigation.NavigateTo(Routes.Instance.Webview, new Dictionary<string, object> { { "WebViewItem", webViewItem } }, true);
        }
        /// <summary>
        /// Request a magic sign in link by email and go to the magic link page
        /// </summary>
        [RelayCommand]
        protected virtual void MagicLinkClicked()
        {
            // Navigation happens only after RequestMagicLinkAsync completes without throwing,
            // inside the loading task.
            ExecuteLoadingTask(async () =>
            {
                await AuthenticationService.RequestMagicLinkAsync(EmailEC!.EntryCellText);

                Navigation.NavigateTo(Routes.Instance.LoginMagicLinkPageRoute, null, true);
            }, true);
        }
        #endregion

        #region Create Account
        public virtual void Load()
        {
            // Each call rebuilds every create-account field with empty text, replacing any
            // PasswordEC built for the password page.
            FirstNameEC = new EntryCellModel
            {
                EntryCellTitle = AppResources.FirstName,
                EntryCellText = string.Empty,
                ErrorMessage = AppResources.NameRequired,
            };
            LastNameEC = new EntryCellModel
            {
                EntryCellTitle = AppResources.LastName,
                EntryCellText = string.Empty,
                ErrorMessage = AppResources.NameRequired,
            };
            PasswordEC = new EntryCellModel
            {
                IsPassword = true,
                IsPasswordHidden = true,
                EntryCellText = string.Empty,
                EntryCellTitle = AppResources.PasswordEntryLabel,
                ErrorMessage = AppResources.LoginPasswordEntryErrorMessage
            };
            // The picker starts at today, which fails the age check until an earlier date is
            // chosen.
            AgePicker = new DatePickerModel
            {
                HeaderTitle = AppResources.DateOfBirth,
                SelectedDate = DateTime.Today
            };
            // Starts true, so the age check reads as passing until CreateAccountButtonClickedAsync
            // recomputes it.
            IsAgeValid = true;
            // The email from the login step becomes argument 0 of CreateAccountEmailMessage1; a
            // null EmailEC gives a null argument.
            EmailActiviationMessage = string.Format(AppResources.CreateAccountEmailMessage1, EmailEC?.EntryCellText);
        }

        /// <summary>
        /// Load TOS into the web view
        /// </summary>
        [RelayCommand]
        protected virtual void TermsOfUse()
        {
            // Same pattern as NeedHelpLink, with the terms title and URL under the "WebViewItem"
            // key.
            WebViewItem webViewItem = new()
            {
                Title = AppResources.TermsOfUse,
                Url = AppResources.TermsofUseUrl
            };
            Navigation.NavigateTo(Routes.Instance.Webview, new Dictionary<string, object> { { "WebViewItem", webViewItem } }, true);
        }

        /// <summary>
        /// Perform basic validation and then try to create the account
        /// </summary>
        [RelayCommand]
        protected virtual async Task CreateAccountButtonClickedAsync()
        {
            // All field checks and the age check run before any error flag is set, so every
            // invalid field shows its error at once instead of stopping at the first.
            bool isFirstNameValid = !string.IsNullOrWhiteSpace(FirstNameEC.EntryCellText);
            bool isLastNameValid = !string.IsNullOrWhiteSpace(LastNameEC.EntryCellText);
            bool isPasswordValid = PasswordEC.EntryCellText.IsPasswordValid();
            // The birth date must be on or before the moment thirteen years ago. If it is now
            // 10:00, midnight on the same calendar day thirteen years earlier passes, while any
            // later day fails, and so does the default of today.
            IsAgeValid = AgePicker.SelectedDate <= DateTime.Now.AddYears(-13);

            FirstNameEC.ShowError = !isFirstNameValid;
            LastNameEC.ShowError = !isLastNameValid;
            PasswordEC.ShowError = !isPasswordValid;

            if (isFirstNameValid && isLastNameValid && isPasswordValid && IsAgeValid)
            {
                try
                {
                    CreateUserAccountRequest createUserAccountRequest = new()
                    {
                        User = new()
                        {
                            Email = EmailEC.EntryCellText,
                            Password = PasswordEC.EntryCellText,
                            DateOfBirth = AgePicker.SelectedDate.Date.ToString("yyyy/MM/dd"),
                            FirstName = FirstNameEC.EntryCellText,
                            LastName = LastNameEC.EntryCellText
                        }
                    };
                    // IsOneMoreStepVisible takes the service's result. If CreateAccountAsync
                    // throws, the exception is caught and the property keeps the value it had
                    // before this call.
                    IsOneMoreStepVisible = await AuthenticationService.CreateAccountAsync(createUserAccountRequest);
                }
                catch (Exception)
                {
                }

                // The alert shows whenever the property is false after the attempt, which covers
                // both a false result and a caught failure that left it false.
                if (!IsOneMoreStepVisible)
                    Alerts.DisplayAlert("Unable to create your account", "Something went wrong while creating your account.\nPlease check your connection and try again.");

            }
        }

        /// <summary>
        /// Opens the users default email app so they can check their email
        /// </summary>
        [RelayCommand]
        protected virtual async Task OpenEmailAppAsync()
        {
            try
            {
                // An empty mailto: URI asks the platform to open its mail handler; any launch
                // failure is caught and ignored, so the user sees nothing.
                await Launcher.OpenAsync("mailto:");
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #endregion
    }
}
