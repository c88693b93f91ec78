/*
 * Implements the auth base over the native Firebase Auth default instance and turns native users
 * into FirebaseUser. Initialize registers a state listener that completes the shared sign-in task
 * and raises AuthChanged on each change; Dispose removes that listener. The sign-in and sign-out
 * calls also complete or reset the shared task directly, so a waiter is released even if the
 * listener has not fired yet.
 */
using LanvaNix.Services.Exceptions;
using FAuth = Firebase.Auth.Auth;
namespace LanvaNix.Services.Firebase
{
    public class FirebaseAuthImpl : BaseFirebaseAuthImpl
    {
        Foundation.NSObject? _authStateListener;
        /// <summary>
        /// Gives null when nobody is signed in. Otherwise it awaits the native user's ID token and
        /// attaches it, so each call waits on a token request.
        /// </summary>
        public override async Task<FirebaseUser> GetCurrentUserAsync()
        {
            var user = FAuth.DefaultInstance.CurrentUser;
            var firebaseUser = user?.AsUser();
            if (firebaseUser != null)
            {
                firebaseUser.IdToken = user == null ? null : await user.GetIdTokenAsync();
            }
            return firebaseUser;
        }
        public override async Task<bool> IsAuthenticatedAsync()
        {
            var firebaseUser = await GetCurrentUserAsync();
            return firebaseUser != null;
        }
        public override void Initialize()
        {
            // The returned handle is kept so that Dispose can unregister it. AuthChanged gets a
            // null user on sign-out, but only SignOutAsync resets the sign-in wait; this listener
            // does not.
            _authStateListener = FAuth.DefaultInstance.AddAuthStateDidChangeListener((sender, user) =>
            {
                FirebaseUser? firebaseUser = user == null ? null : user.AsUser();
                if (firebaseUser != null)
                {
                    SignInCompleted();
                }
                AuthChanged?.Invoke(this, new FirebaseUserEventArgs(firebaseUser));
            });
        }
        public override async Task<FirebaseUser> SignInWithCustomTokenAsync(string firebaseJwtToken)
        {
            var authResult = await FAuth.DefaultInstance.SignInWithCustomTokenAsync(firebaseJwtToken);
            // A missing result or user becomes an AuthenticationException, so a successful task
            // always carries a non-null user.
            var firebaseUser = authResult?.User?.AsUser();
            if (firebaseUser == null)
            {
                throw new AuthenticationException("Unable to sign into firebase with the specified token");
            }
            SignInCompleted();
            return firebaseUser;
        }
        public override Task SignOutAsync()
        {
            // SignOut reports failure through its return value and an out error. The failure comes
            // back as a faulted task instead of being thrown, and the sign-in wait is left as it
            // is.
            if (!FAuth.DefaultInstance.SignOut(out Foundation.NSError error))
            {
                return Task.FromException(new AuthenticationException(error?.LocalizedDescription ?? "Unable to sign out of firebase"));
            }
            SignOutCompleted();
            return Task.CompletedTask;
        }
        public override event FirebaseAuthChangedHandler? AuthChanged;
        public override void Dispose()
        {
            if (_authStateListener != null)
            {
                FAuth.DefaultInstance.RemoveAuthStateDidChangeListener(_authStateListener);
                _authStateListener = null;
            }
        }
    }
    static class FirebaseUserExtensions
    {
        /// <summary>
        /// Copies only identity fields. IdToken stays unset here and is filled in by
        /// GetCurrentUserAsync.
        /// </summary>
        public static FirebaseUser AsUser(this global::Firebase.Auth.User user)
        {
            return new FirebaseUser
            {
                Uid = user.Uid,
                ProviderId = user.ProviderId,
                DisplayName = user.DisplayName,
                Email = user.Email
            };
        }
    }
}
