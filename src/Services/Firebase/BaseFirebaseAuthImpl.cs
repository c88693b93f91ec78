/*
 * Base class that lets callers await sign-in. WaitUntilAuthenticated hands out a task that
 * subclasses complete through SignInCompleted and replace through SignOutCompleted. After a
 * sign-out, a new waiter blocks until the next sign-in.
 */
namespace LanvaNix.Services.Firebase
{
    public abstract class BaseFirebaseAuthImpl : IFirebaseAuth, IDisposable
    {
        private TaskCompletionSource authTaskSource = new TaskCompletionSource();
        public abstract event FirebaseAuthChangedHandler? AuthChanged;
        public abstract void Initialize();
        public abstract Task<bool> IsAuthenticatedAsync();
        public Task WaitUntilAuthenticated()
        {
            return authTaskSource.Task;
        }
        public abstract Task<FirebaseUser> GetCurrentUserAsync();
        public abstract Task<FirebaseUser> SignInWithCustomTokenAsync(string firebaseJwtToken);
        public abstract Task SignOutAsync();
        protected virtual void SignInCompleted()
        {
            // TrySetResult is used because sign-in can be reported more than once, from the
            // listener and from the sign-in call, without throwing.
            authTaskSource.TrySetResult();
        }
        protected virtual void SignOutCompleted()
        {
            // A completed task cannot be reset, so a new source replaces it. Callers still holding
            // the old task keep seeing it as completed.
            authTaskSource = new TaskCompletionSource();
        }
        public virtual void Dispose() { }
    }
}
