/*
 * Implements nine HTTP API interfaces as classes that turn each call into a request made by a
 * Refit request builder. Every method packs its parameters into an object array in declaration
 * order. It then asks the builder for a request function, keyed by the method name and the
 * declared parameter types. It invokes that function with the stored HttpClient and casts the
 * returned object to the task type the interface declares. Each class holds only the client and
 * builder it was built with, so instances keep no per-call state and calls need no set order.
 * Every operation appears twice, once public and once as an explicit interface member, and the two
 * bodies match.
 */
#pragma warning disable
namespace Refit.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Text.Json;
    using System.Threading.Tasks;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Diagnostics.CodeAnalysis;
    using System.Web;

    /// <summary>
    /// Serves only as a container for the per-interface classes; being static it is never
    /// instantiated. ExcludeFromCodeCoverage keeps these members out of coverage totals,
    /// EditorBrowsable(Never) hides them from IntelliSense, and DebuggerNonUserCode lets the
    /// debugger step over them by default. Being internal, nothing outside this assembly can name
    /// the container or its nested classes.
    /// </summary>
    [LanvaNixRefitInternalGenerated.Preserve]
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Reflection.Obfuscation(Exclude = true)]
    [DebuggerNonUserCode]
    internal static class Generated
    {
        /// <summary>
        /// Implements the token endpoints of IOAuthRefitService: four operations, each taking one
        /// request object and resolving to an OAuthTokenResponse. The class has no access modifier,
        /// so it is private to Generated and outside code can only hold it as the interface.
        /// Through that interface, C# interface mapping chooses the explicit members further down
        /// over the public methods with the same signatures. So those explicit bodies are the ones
        /// that actually run.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesAuthIOAuthRefitService : LanvaNix.Services.Auth.IOAuthRefitService
        {
            /// <summary>
            /// Supplies the per-method request functions; it is assigned once in the constructor
            /// and never replaced, so every call on this instance goes through the same builder
            /// configuration.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores both dependencies as given, with no null checks. A null builder shows up only
            /// as a NullReferenceException on the first method call. A null client is passed on
            /// unchecked to whatever request function the builder returns.
            /// </summary>
            public LanvaNixServicesAuthIOAuthRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// Read-only and set once, so every request this instance issues goes through the same
            /// HttpClient, with its base address and default headers.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> GetAccessTokenAsync(LanvaNix.Services.Auth.Models.OAuthTokenRequest request)
             {
                 // The single request object becomes arguments[0], and the builder's function
                 // binds arguments to interface parameters by position. A null request is
                 // therefore passed along rather than rejected here.
                 var arguments = new object[] { request };
                 // The name string and the Type array together identify the interface method; the
                 // array lists declared types, so a subclass of OAuthTokenRequest passed at run
                 // time still matches this entry.
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetAccessTokenAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.OAuthTokenRequest) } );
                 // The request function returns object; this cast assumes it produced a
                 // Task<OAuthTokenResponse>. If the interface's declared return type and this cast
                 // ever disagree, an InvalidCastException is thrown here, before the caller can
                 // await anything.
                 return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> RefreshTokenAsync(LanvaNix.Services.Auth.Models.RefreshTokenRequest request)
             {
                 // Same shape as the access-token call, but arguments[0] carries a
                 // RefreshTokenRequest and the Type array names that type, so the builder resolves
                 // the refresh operation even though the result type is shared.
                 var arguments = new object[] { request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("RefreshTokenAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.RefreshTokenRequest) } );
                 // Both refresh and access-token calls resolve to the same OAuthTokenResponse task
                 // type, so a caller can treat their results alike; any failure inside the request
                 // surfaces only when the returned task is awaited.
                 return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> DeviceTokenSignInAsync(LanvaNix.Services.Auth.Models.DeviceTokenRequest request)
             {
                 // The device-token request travels alone in the array; keeping the Type array at
                 // a single DeviceTokenRequest entry keeps it in step with the one-element
                 // argument array.
                 var arguments = new object[] { request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeviceTokenSignInAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.DeviceTokenRequest) } );
                 // The task is returned without awaiting, so this method itself stays synchronous
                 // and does not add its own async state machine; exceptions thrown inside the
                 // request function's task reach the caller only on await.
                 return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> MagicLinkSignInAsync(LanvaNix.Services.Auth.Models.MagicLinkTokenRequest request)
             {
                 // Packs the MagicLinkTokenRequest as the sole argument; like the other three
                 // token calls it relies entirely on the builder for URL, method and body
                 // handling, as nothing here inspects the request.
                 var arguments = new object[] { request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("MagicLinkSignInAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.MagicLinkTokenRequest) } );
                 // Returns the same OAuthTokenResponse task type as the other sign-in paths, so
                 // the four token operations of this class are interchangeable from the caller's
                 // side.
                 return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }
            /// <summary>
            /// Explicit implementation that IOAuthRefitService callers actually reach; its body
            /// duplicates the public GetAccessTokenAsync line for line, so a change to one must be
            /// mirrored in the other or the two entry points will send different requests.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> global::LanvaNix.Services.Auth.IOAuthRefitService.GetAccessTokenAsync(LanvaNix.Services.Auth.Models.OAuthTokenRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAccessTokenAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.OAuthTokenRequest) } );
                return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Reached through the interface for refresh calls; it repeats the public
            /// RefreshTokenAsync exactly, including the RefreshTokenRequest entry in the Type array
            /// that picks the operation.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> global::LanvaNix.Services.Auth.IOAuthRefitService.RefreshTokenAsync(LanvaNix.Services.Auth.Models.RefreshTokenRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("RefreshTokenAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.RefreshTokenRequest) } );
                return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }

            /// <summary>
            /// The interface route for device-token sign-in, with the same one-element argument and
            /// Type arrays as the public version above.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> global::LanvaNix.Services.Auth.IOAuthRefitService.DeviceTokenSignInAsync(LanvaNix.Services.Auth.Models.DeviceTokenRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeviceTokenSignInAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.DeviceTokenRequest) } );
                return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }

            /// <summary>
            /// The interface route for magic-link sign-in; the name string must keep matching the
            /// interface member name exactly, because the builder looks the method up by that
            /// string.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse> global::LanvaNix.Services.Auth.IOAuthRefitService.MagicLinkSignInAsync(LanvaNix.Services.Auth.Models.MagicLinkTokenRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("MagicLinkSignInAsync", new Type[] { typeof(LanvaNix.Services.Auth.Models.MagicLinkTokenRequest) } );
                return (Task<LanvaNix.Services.Auth.Models.OAuthTokenResponse>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements IOAuthUserRefitService: account creation and activation, magic-link requests,
        /// user status, role assignments and preferences. Several methods take the same trailing
        /// strings timestamp, authKey and clientId. They are forwarded untouched, since nothing
        /// here computes or checks them. Whatever the caller supplies reaches the request builder
        /// as is. Results come back in three shapes: bare models, BaseResponse wrappers, and one
        /// untyped Task&lt;object&gt;.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesAuthIOAuthUserRefitService : LanvaNix.Services.Auth.IOAuthUserRefitService
        {
            /// <summary>
            /// Held for the instance's lifetime; each of the nine operations asks it for a request
            /// function on every call, because this class keeps no cache of its own.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Keeps the references it is given and disposes nothing, so the HttpClient's lifetime
            /// stays with whoever passed it in.
            /// </summary>
            public LanvaNixServicesAuthIOAuthUserRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The same client goes to every request function, so default headers set on it apply
            /// to all nine operations alike.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.FirebaseTokenResponse> RequestFirebaseTokenAsync()
             {
                 // No parameters, so both the argument array and the Type array are empty; the
                 // empty Type array describes the parameterless signature the builder should
                 // match.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("RequestFirebaseTokenAsync", new Type[] {  } );
                 // Any failure raised by the request function is carried inside this task and
                 // surfaces only when the caller awaits it, not when the method returns.
                 return (Task<LanvaNix.Services.Auth.Models.FirebaseTokenResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.OAuthMeResponse> GetUserAsync()
             {
                 // Like the Firebase-token call this sends nothing from the caller; the request
                 // depends only on the builder's view of the interface and on the client's
                 // configuration.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetUserAsync", new Type[] {  } );
                 // The task yields an OAuthMeResponse directly, with no BaseResponse wrapper
                 // around it, unlike the role and preference lists further down.
                 return (Task<LanvaNix.Services.Auth.Models.OAuthMeResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.ActivateAccountResponse> ActivateAccount(string token, string timestamp, string authKey, string clientId)
             {
                 // Order matters: token, timestamp, authKey and clientId land at indexes 0 to 3,
                 // and the builder binds by index. Swapping two of these strings here would
                 // silently send each value under the other parameter's binding.
                 var arguments = new object[] { token, timestamp, authKey, clientId };
                 // Four typeof(string) entries stay aligned one to one with the four array slots;
                 // adding a parameter means extending both arrays at the same position.
                 var func = requestBuilder.BuildRestResultFuncForMethod("ActivateAccount", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } );
                 return (Task<LanvaNix.Services.Auth.Models.ActivateAccountResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<object> RequestMagicLinkAsync(string email, string timestamp, string authKey, string clientId)
             {
                 // Same four-string layout as ActivateAccount with email first; for example ("e",
                 // "t", "k", "c") becomes object[] { "e", "t", "k", "c" } and binds in that order.
                 var arguments = new object[] { email, timestamp, authKey, clientId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("RequestMagicLinkAsync", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } );
                 // The interface declares Task<object>, so the caller receives whatever the
                 // builder produces for the body, with no typed model; this cast only checks that
                 // the task is a Task<object>.
                 return (Task<object>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Auth.Models.OAuthRoleAssignment>>> GetRoleAssignmentsAsync(int id)
             {
                 // The int id is boxed into the object array; for example id 42 is stored as a
                 // boxed 42, and typeof(int) tells the builder to bind it as an int.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetRoleAssignmentsAsync", new Type[] { typeof(int) } );
                 // The result is a List<OAuthRoleAssignment> inside BaseResponse. Task<T> is a
                 // class and not covariant, so this cast must name the full nested generic type;
                 // any other T fails.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Auth.Models.OAuthRoleAssignment>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.UserStatus> GetUserStatus(string email, string timestamp, string authKey, string clientId)
             {
                 // Carries email, timestamp, authKey and clientId in that order, the same layout
                 // RequestMagicLinkAsync uses, but resolves to a typed UserStatus instead of an
                 // untyped object.
                 var arguments = new object[] { email, timestamp, authKey, clientId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetUserStatus", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } );
                 // Returns the UserStatus model bare; the caller gets no BaseResponse envelope
                 // here.
                 return (Task<LanvaNix.Services.Auth.Models.UserStatus>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Auth.Models.CreateAccountResponse> CreateAccount(LanvaNix.Services.Auth.Models.CreateUserAccountRequest user, string timestamp, string authKey, string clientId)
             {
                 // Mixes a model and three strings: the CreateUserAccountRequest is index 0, so
                 // the Type array starts with that type and the three string types follow in the
                 // same order.
                 var arguments = new object[] { user, timestamp, authKey, clientId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("CreateAccount", new Type[] { typeof(LanvaNix.Services.Auth.Models.CreateUserAccountRequest), typeof(string), typeof(string), typeof(string) } );
                 // Resolves to a CreateAccountResponse, a different result type from
                 // ActivateAccount although both take the same trailing three strings.
                 return (Task<LanvaNix.Services.Auth.Models.CreateAccountResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.UserPreference> UpdateUserPreferencesAsync(LanvaNix.Services.Models.UserPreferenceRequest userPreferenceRequest)
             {
                 // The single preference request is the only argument; the call returns a bare
                 // UserPreference, unlike GetUserPreferencesAsync below, so each cast must match
                 // its own declaration.
                 var arguments = new object[] { userPreferenceRequest };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateUserPreferencesAsync", new Type[] { typeof(LanvaNix.Services.Models.UserPreferenceRequest) } );
                 return (Task<LanvaNix.Services.Models.UserPreference>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.UserPreference>>> GetUserPreferencesAsync()
             {
                 // Parameterless like GetUserAsync, with empty argument and Type arrays describing
                 // the no-argument signature.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetUserPreferencesAsync", new Type[] {  } );
                 // The preferences arrive as a List<UserPreference> wrapped in BaseResponse, the
                 // list-shaped counterpart of the single preference returned by the update call.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.UserPreference>>>)func(Client, arguments);
             }
            /// <summary>
            /// The explicit member IOAuthUserRefitService callers reach; its body duplicates the
            /// public RequestFirebaseTokenAsync, so the two must be changed together.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.FirebaseTokenResponse> global::LanvaNix.Services.Auth.IOAuthUserRefitService.RequestFirebaseTokenAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("RequestFirebaseTokenAsync", new Type[] {  } );
                return (Task<LanvaNix.Services.Auth.Models.FirebaseTokenResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for GetUserAsync; the empty Type array here must stay in step with
            /// the public copy so both resolve the same operation.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.OAuthMeResponse> global::LanvaNix.Services.Auth.IOAuthUserRefitService.GetUserAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserAsync", new Type[] {  } );
                return (Task<LanvaNix.Services.Auth.Models.OAuthMeResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for ActivateAccount; the argument order token, timestamp, authKey,
            /// clientId has to match the public version and the interface declaration exactly.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.ActivateAccountResponse> global::LanvaNix.Services.Auth.IOAuthUserRefitService.ActivateAccount(string token, string timestamp, string authKey, string clientId)
            {
                var arguments = new object[] { token, timestamp, authKey, clientId };
                var func = requestBuilder.BuildRestResultFuncForMethod("ActivateAccount", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Auth.Models.ActivateAccountResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the magic-link request; the Task&lt;object&gt; cast matches the
            /// interface's declared return type.
            /// </summary>
            Task<object> global::LanvaNix.Services.Auth.IOAuthUserRefitService.RequestMagicLinkAsync(string email, string timestamp, string authKey, string clientId)
            {
                var arguments = new object[] { email, timestamp, authKey, clientId };
                var func = requestBuilder.BuildRestResultFuncForMethod("RequestMagicLinkAsync", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } );
                return (Task<object>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for role assignments; the int id is boxed the same way as in the
            /// public method.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Auth.Models.OAuthRoleAssignment>>> global::LanvaNix.Services.Auth.IOAuthUserRefitService.GetRoleAssignmentsAsync(int id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetRoleAssignmentsAsync", new Type[] { typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Auth.Models.OAuthRoleAssignment>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the user-status lookup, sharing its four-string layout with the
            /// magic-link and activation calls.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.UserStatus> global::LanvaNix.Services.Auth.IOAuthUserRefitService.GetUserStatus(string email, string timestamp, string authKey, string clientId)
            {
                var arguments = new object[] { email, timestamp, authKey, clientId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserStatus", new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Auth.Models.UserStatus>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for account creation; the model stays at index 0 ahead of the three
            /// strings, as in the public copy.
            /// </summary>
            Task<LanvaNix.Services.Auth.Models.CreateAccountResponse> global::LanvaNix.Services.Auth.IOAuthUserRefitService.CreateAccount(LanvaNix.Services.Auth.Models.CreateUserAccountRequest user, string timestamp, string authKey, string clientId)
            {
                var arguments = new object[] { user, timestamp, authKey, clientId };
                var func = requestBuilder.BuildRestResultFuncForMethod("CreateAccount", new Type[] { typeof(LanvaNix.Services.Auth.Models.CreateUserAccountRequest), typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Auth.Models.CreateAccountResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the preference update; it returns the bare UserPreference the
            /// interface declares.
            /// </summary>
            Task<LanvaNix.Services.Models.UserPreference> global::LanvaNix.Services.Auth.IOAuthUserRefitService.UpdateUserPreferencesAsync(LanvaNix.Services.Models.UserPreferenceRequest userPreferenceRequest)
            {
                var arguments = new object[] { userPreferenceRequest };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateUserPreferencesAsync", new Type[] { typeof(LanvaNix.Services.Models.UserPreferenceRequest) } );
                return (Task<LanvaNix.Services.Models.UserPreference>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the preference list; the cast names the BaseResponse wrapper and
            /// its List&lt;UserPreference&gt; payload in full.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.UserPreference>>> global::LanvaNix.Services.Auth.IOAuthUserRefitService.GetUserPreferencesAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserPreferencesAsync", new Type[] {  } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.UserPreference>>>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements ISEBossRefitService with one parameterless operation that returns a list of
        /// SESport wrapped in BaseResponse. Its structure matches the larger classes: a builder and
        /// client stored once, plus a public method and an explicit interface member with the same
        /// body.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesISEBossRefitService : LanvaNix.Services.ISEBossRefitService
        {
            /// <summary>
            /// The one builder this class consults; with a single operation it is queried only for
            /// the name GetSportsAsync.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores the client and builder without checks; neither is touched until
            /// GetSportsAsync runs.
            /// </summary>
            public LanvaNixServicesISEBossRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The client used for the single sports request; it is set only in the constructor.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SESport>>> GetSportsAsync()
             {
                 // No caller input is sent, so both arrays are empty. The name GetSportsAsync also
                 // appears in the roster class with a different result type. Each lookup goes
                 // through the builder this instance holds, so the name is matched within that
                 // builder's interface.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetSportsAsync", new Type[] {  } );
                 // Casts to BaseResponse<List<SESport>>; this differs from the roster class's
                 // GetSportsAsync, which yields a bare List<Sport>, so the two results are not
                 // interchangeable.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SESport>>>)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for the sports list; the body repeats the public method, and
            /// interface calls land here.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SESport>>> global::LanvaNix.Services.ISEBossRefitService.GetSportsAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSportsAsync", new Type[] {  } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SESport>>>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements IGoogleRefitService: a place lookup and a place-details lookup, each taking
        /// three strings. The two methods order their parameters differently. The key argument is
        /// at index 0 in one array and index 1 in the other, so the arrays must not be copied
        /// between methods without reordering.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesIGoogleRefitService : LanvaNix.Services.IGoogleRefitService
        {
            /// <summary>
            /// Shared by the two place operations; it is set once and never changes.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Keeps the given client and builder; the client's base address, if any, applies to
            /// both place calls.
            /// </summary>
            public LanvaNixServicesIGoogleRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The HttpClient both place requests are sent with; it is never replaced after
            /// construction.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.GooglePlaceResponse> GetGooglePlaceAsync(string key, string sessionToken, string input)
             {
                 // Argument order is key, sessionToken, input; for example ("k", "s", "park")
                 // becomes object[] { "k", "s", "park" } and binds to the three interface
                 // parameters in that order.
                 var arguments = new object[] { key, sessionToken, input };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetGooglePlaceAsync", new Type[] { typeof(string), typeof(string), typeof(string) } );
                 // Yields a GooglePlaceResponse model with no BaseResponse wrapper around it.
                 return (Task<LanvaNix.Services.Models.GooglePlaceResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.GooglePlaceDetailsResponse> GetGooglePlaceDetailsAsync(string placeId, string key, string sessionToken)
             {
                 // Here placeId comes first, then key, then sessionToken; putting key at index 0
                 // as in GetGooglePlaceAsync would bind the place id to the key parameter.
                 var arguments = new object[] { placeId, key, sessionToken };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetGooglePlaceDetailsAsync", new Type[] { typeof(string), typeof(string), typeof(string) } );
                 // Resolves to GooglePlaceDetailsResponse, a separate model from the lookup
                 // result.
                 return (Task<LanvaNix.Services.Models.GooglePlaceDetailsResponse>)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for the place lookup; the key, sessionToken, input order must stay
            /// identical to the public method.
            /// </summary>
            Task<LanvaNix.Services.Models.GooglePlaceResponse> global::LanvaNix.Services.IGoogleRefitService.GetGooglePlaceAsync(string key, string sessionToken, string input)
            {
                var arguments = new object[] { key, sessionToken, input };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetGooglePlaceAsync", new Type[] { typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Models.GooglePlaceResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for place details; placeId stays at index 0 as in the public copy.
            /// </summary>
            Task<LanvaNix.Services.Models.GooglePlaceDetailsResponse> global::LanvaNix.Services.IGoogleRefitService.GetGooglePlaceDetailsAsync(string placeId, string key, string sessionToken)
            {
                var arguments = new object[] { placeId, key, sessionToken };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetGooglePlaceDetailsAsync", new Type[] { typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Models.GooglePlaceDetailsResponse>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements ISERosterRefitService: roster reads, persona and email-address updates,
        /// invite reminders, sport positions and a sports list. Result types are drawn from two
        /// namespaces, LanvaNix.Services.Model for Roster and Sport and LanvaNix.Services.Models
        /// for the rest. Each cast has to name the right namespace. Ids are strings in most methods
        /// but ints for team instances and sports.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesISERosterRefitService : LanvaNix.Services.ISERosterRefitService
        {
            /// <summary>
            /// Consulted by every roster operation on each call; it holds all the request metadata,
            /// since this class adds none.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Captures the client and builder; later method calls use these two references and
            /// nothing else.
            /// </summary>
            public LanvaNixServicesISERosterRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The client every roster request goes through; set once in the constructor.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>> GetTeamsRosterByIdAsync(string id)
             {
                 // The string id is the only argument; a null id is placed in the array as a null
                 // reference and left for the request function to handle.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamsRosterByIdAsync", new Type[] { typeof(string) } );
                 // Roster comes from the Model namespace while BaseResponse comes from Models; the
                 // cast must name both exactly.
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.TeamInstanceRoster> GetTeamRosterByTeamInstanceIdAsync(int teamInstanceId)
             {
                 // The team-instance id is an int, unlike the string ids of the other roster
                 // reads; typeof(int) reflects that, and a value such as 7 is boxed before
                 // binding.
                 var arguments = new object[] { teamInstanceId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamRosterByTeamInstanceIdAsync", new Type[] { typeof(int) } );
                 // Returns TeamInstanceRoster bare, with no BaseResponse envelope, unlike
                 // GetTeamsRosterByIdAsync.
                 return (Task<LanvaNix.Services.Models.TeamInstanceRoster>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>> RosterInviteRemindByIdAsync(string id)
             {
                 // Only the string id is sent; the result type RosterInviteRemindResponse is the
                 // same type the two email-address methods below take as input.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("RosterInviteRemindByIdAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>> UpdateRosteredPersonaEmailAddressAsync(string id, LanvaNix.Services.Models.RosterInviteRemindResponse emailAddress)
             {
                 // The id comes first and the emailAddress object second. That object's declared
                 // type is RosterInviteRemindResponse, which is why the Type array names that type
                 // rather than string.
                 var arguments = new object[] { id, emailAddress };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateRosteredPersonaEmailAddressAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.RosterInviteRemindResponse) } );
                 // Returns the same BaseResponse<RosterInviteRemindResponse> the reminder call
                 // yields, so callers can read both results through one shape.
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>> AddRosteredPersonaEmailAddressAsync(string id, LanvaNix.Services.Models.RosterInviteRemindResponse emailAddress)
             {
                 // Same two-argument layout as the update call, with id at index 0 and the
                 // RosterInviteRemindResponse at index 1; only the name string differs, and that
                 // name is what selects the add operation.
                 var arguments = new object[] { id, emailAddress };
                 var func = requestBuilder.BuildRestResultFuncForMethod("AddRosteredPersonaEmailAddressAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.RosterInviteRemindResponse) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosteringPersona>> RosteringPersonasByIdAsync(string id)
             {
                 // Takes one string id and resolves to a single RosteringPersona in BaseResponse;
                 // the plural in the name does not change the declared result, which is not a
                 // list.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("RosteringPersonasByIdAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosteringPersona>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>> UpdateRosteringPersonaByIdAsync(string id, LanvaNix.Services.Models.RosteringPersonaRequest updatedPersona)
             {
                 // The id is at index 0 and the RosteringPersonaRequest at index 1. The result
                 // type is RosterPersona, which differs from the request type, so the cast names
                 // RosterPersona.
                 var arguments = new object[] { id, updatedPersona };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateRosteringPersonaByIdAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.RosteringPersonaRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>> AddRosteredPersonaAsync(LanvaNix.Services.Models.RosteringPersonaRequest updatedPersona)
             {
                 // Sends only the RosteringPersonaRequest, with no id, and shares its
                 // RosterPersona result type with UpdateRosteringPersonaByIdAsync.
                 var arguments = new object[] { updatedPersona };
                 var func = requestBuilder.BuildRestResultFuncForMethod("AddRosteredPersonaAsync", new Type[] { typeof(LanvaNix.Services.Models.RosteringPersonaRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SportPosition>>> GetSportPositionsAsync(int sportId)
             {
                 // The sportId int is boxed; for example 3 becomes a boxed 3 bound as typeof(int).
                 var arguments = new object[] { sportId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetSportPositionsAsync", new Type[] { typeof(int) } );
                 // Positions come back as a List<SportPosition> inside BaseResponse.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SportPosition>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>> DeleteRosteredPersonaByIdAsync(string id)
             {
                 // A delete that still yields a BaseResponse<Roster>, so the caller receives a
                 // roster-shaped payload after removal rather than a bare Task.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteRosteredPersonaByIdAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Model.Sport>> GetSportsAsync()
             {
                 // Parameterless; the empty arrays select the no-argument signature for this name
                 // within the roster interface.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetSportsAsync", new Type[] {  } );
                 // Unlike most list calls here, this returns a bare List<Sport> from the Model
                 // namespace, with no BaseResponse wrapper.
                 return (Task<List<LanvaNix.Services.Model.Sport>>)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for the roster read; interface mapping picks this member over the
            /// identically typed public method.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>> global::LanvaNix.Services.ISERosterRefitService.GetTeamsRosterByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamsRosterByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the team-instance roster; the int parameter is boxed as in the
            /// public copy.
            /// </summary>
            Task<LanvaNix.Services.Models.TeamInstanceRoster> global::LanvaNix.Services.ISERosterRefitService.GetTeamRosterByTeamInstanceIdAsync(int teamInstanceId)
            {
                var arguments = new object[] { teamInstanceId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamRosterByTeamInstanceIdAsync", new Type[] { typeof(int) } );
                return (Task<LanvaNix.Services.Models.TeamInstanceRoster>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the invite reminder; its single string argument matches the
            /// public version.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>> global::LanvaNix.Services.ISERosterRefitService.RosterInviteRemindByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("RosterInviteRemindByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the email-address update; id must stay ahead of the address
            /// object in both arrays.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>> global::LanvaNix.Services.ISERosterRefitService.UpdateRosteredPersonaEmailAddressAsync(string id, LanvaNix.Services.Models.RosterInviteRemindResponse emailAddress)
            {
                var arguments = new object[] { id, emailAddress };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateRosteredPersonaEmailAddressAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.RosterInviteRemindResponse) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for adding an email address; only the name string separates it from
            /// the update route just above.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>> global::LanvaNix.Services.ISERosterRefitService.AddRosteredPersonaEmailAddressAsync(string id, LanvaNix.Services.Models.RosterInviteRemindResponse emailAddress)
            {
                var arguments = new object[] { id, emailAddress };
                var func = requestBuilder.BuildRestResultFuncForMethod("AddRosteredPersonaEmailAddressAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.RosterInviteRemindResponse) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterInviteRemindResponse>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the rostering-persona read; its result stays the single-object
            /// BaseResponse&lt;RosteringPersona&gt;.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosteringPersona>> global::LanvaNix.Services.ISERosterRefitService.RosteringPersonasByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("RosteringPersonasByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosteringPersona>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the persona update; it keeps the id at index 0 and the request
            /// at index 1.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>> global::LanvaNix.Services.ISERosterRefitService.UpdateRosteringPersonaByIdAsync(string id, LanvaNix.Services.Models.RosteringPersonaRequest updatedPersona)
            {
                var arguments = new object[] { id, updatedPersona };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateRosteringPersonaByIdAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.RosteringPersonaRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for adding a rostered persona, with the request as the only
            /// argument.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>> global::LanvaNix.Services.ISERosterRefitService.AddRosteredPersonaAsync(LanvaNix.Services.Models.RosteringPersonaRequest updatedPersona)
            {
                var arguments = new object[] { updatedPersona };
                var func = requestBuilder.BuildRestResultFuncForMethod("AddRosteredPersonaAsync", new Type[] { typeof(LanvaNix.Services.Models.RosteringPersonaRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.RosterPersona>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for sport positions; the int sportId is boxed the same way.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SportPosition>>> global::LanvaNix.Services.ISERosterRefitService.GetSportPositionsAsync(int sportId)
            {
                var arguments = new object[] { sportId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSportPositionsAsync", new Type[] { typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SportPosition>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the persona delete, returning the roster-shaped BaseResponse.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>> global::LanvaNix.Services.ISERosterRefitService.DeleteRosteredPersonaByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteRosteredPersonaByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Roster>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the bare sports list; its cast must stay List&lt;Sport&gt; from
            /// the Model namespace.
            /// </summary>
            Task<List<LanvaNix.Services.Model.Sport>> global::LanvaNix.Services.ISERosterRefitService.GetSportsAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSportsAsync", new Type[] {  } );
                return (Task<List<LanvaNix.Services.Model.Sport>>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements ISECalendarRefitService: event lists, single events, series, games, scores,
        /// RSVPs and time zones. It contains the file's only overloaded pair, two
        /// GetCalendarEventsAsync methods. Their Type arrays of eight and ten entries are what let
        /// the builder tell them apart. The attendee and roster-detail flags are bool in some
        /// signatures and int in others, and each array mirrors its own declaration.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesISECalendarRefitService : LanvaNix.Services.ISECalendarRefitService
        {
            /// <summary>
            /// Resolves every calendar operation, including both overloads of one name; those
            /// overloads are told apart only by the Type arrays passed with the name.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores its dependencies once; the calendar operations share them and keep no other
            /// state.
            /// </summary>
            public LanvaNixServicesISECalendarRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The client all calendar requests go through; no method replaces or reconfigures it.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>> GetCalendarEventsAsync(DateTime? dateTime, bool past, bool gamesOnly, bool includeFavorites, bool showEventAttendees, bool includeTriggeredRosterDetails, int page, int perPage)
             {
                 // Eight slots in declaration order: dateTime, past, gamesOnly, includeFavorites,
                 // showEventAttendees, includeTriggeredRosterDetails, page, perPage. For example
                 // (null, false, true, false, true, false, 1, 20) becomes object[] { null, false,
                 // true, false, true, false, 1, 20 }. A null DateTime? boxes to a null reference,
                 // while the Type array still says DateTime?.
                 var arguments = new object[] { dateTime, past, gamesOnly, includeFavorites, showEventAttendees, includeTriggeredRosterDetails, page, perPage };
                 // This eight-entry Type array, with two bools at indexes 4 and 5, is what the
                 // builder matches to pick this overload rather than the ten-parameter one of the
                 // same name.
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetCalendarEventsAsync", new Type[] { typeof(DateTime?), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(int), typeof(int) } );
                 // Both GetCalendarEventsAsync overloads yield the same BaseResponse<List<Event>>,
                 // so callers handle the result identically whichever overload they call.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>> GetCalendarEventsAsync(DateTime? dateTime, bool past, bool gamesOnly, bool includeFavorites, int page, int perPage, DateTime? startDate, DateTime? endDate, int includeTriggeredRosterDetails, int showEventAttendees)
             {
                 // Ten slots: page and perPage move up to indexes 4 and 5, then startDate, endDate
                 // and two int flags follow. Note includeTriggeredRosterDetails is at index 8 and
                 // showEventAttendees at index 9. That is the reverse of their order in the
                 // eight-parameter overload.
                 var arguments = new object[] { dateTime, past, gamesOnly, includeFavorites, page, perPage, startDate, endDate, includeTriggeredRosterDetails, showEventAttendees };
                 // Ten entries with DateTime? at indexes 0, 6 and 7 and int at the last four
                 // positions; these must track the declaration exactly, as the array length and
                 // types are what separate this overload from the other.
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetCalendarEventsAsync", new Type[] { typeof(DateTime?), typeof(bool), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(DateTime?), typeof(DateTime?), typeof(int), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>> GetTeamCalendarEventsAsync(string teamId, DateTime? dateTime, DateTime? startDate, DateTime? endDate, bool past, bool gamesOnly, bool includeFavorites, int showEventAttendees, int includeTriggeredRosterDetails, int page, int perPage)
             {
                 // Eleven slots starting with the string teamId: dateTime, startDate, endDate,
                 // three bools, then four ints. Here showEventAttendees precedes
                 // includeTriggeredRosterDetails, the opposite of the ten-parameter
                 // GetCalendarEventsAsync.
                 var arguments = new object[] { teamId, dateTime, startDate, endDate, past, gamesOnly, includeFavorites, showEventAttendees, includeTriggeredRosterDetails, page, perPage };
                 // The Type array mirrors the eleven slots; an entry added to one array without
                 // the other would shift every later binding by one position.
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamCalendarEventsAsync", new Type[] { typeof(string), typeof(DateTime?), typeof(DateTime?), typeof(DateTime?), typeof(bool), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(int), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> GetCalendarEventAsync(string teamId, string eventId, bool showEventAttendees, bool includeTriggeredRosterDetails)
             {
                 // Both flags are bool here, at indexes 2 and 3, after the two string ids; for
                 // example ("t1", "e9", true, false) becomes object[] { "t1", "e9", true, false }.
                 var arguments = new object[] { teamId, eventId, showEventAttendees, includeTriggeredRosterDetails };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetCalendarEventAsync", new Type[] { typeof(string), typeof(string), typeof(bool), typeof(bool) } );
                 // A single Event comes back in BaseResponse, not the list shape of the event
                 // queries.
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.EventAttendee> UpdateRSVPAsync(LanvaNix.Services.Models.RsvpRequest request)
             {
                 // The RSVP request is the sole argument; the call resolves to one EventAttendee
                 // with no wrapper.
                 var arguments = new object[] { request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateRSVPAsync", new Type[] { typeof(LanvaNix.Services.Models.RsvpRequest) } );
                 return (Task<LanvaNix.Services.Models.EventAttendee>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SETimeZone>>> GetTimeZonesAsync()
             {
                 // Parameterless, with empty arrays.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTimeZonesAsync", new Type[] {  } );
                 // Time zones arrive as List<SETimeZone> inside BaseResponse.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SETimeZone>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> CreateSingleEventAsync(string teamId, LanvaNix.Services.Models.SingleEventRequest request)
             {
                 // teamId at index 0 and the SingleEventRequest at index 1; the created event
                 // comes back as BaseResponse<Event>.
                 var arguments = new object[] { teamId, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("CreateSingleEventAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.SingleEventRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> ModifySingleEventAsync(string teamId, string event_id, LanvaNix.Services.Models.SingleEventRequest request)
             {
                 // Three slots: teamId, event_id, then the SingleEventRequest; the request object
                 // comes last, matching the declaration, so both ids precede it in both arrays.
                 var arguments = new object[] { teamId, event_id, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("ModifySingleEventAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.SingleEventRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> AddGameScoreAsync(string teamId, string event_id, LanvaNix.Services.Models.ScoreGameRequest request)
             {
                 // Same teamId, event_id, request layout as ModifySingleEventAsync but with a
                 // ScoreGameRequest, whose type in the Type array is what differs besides the
                 // name.
                 var arguments = new object[] { teamId, event_id, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("AddGameScoreAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.ScoreGameRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>> CreateSeriesEventAsync(string teamId, LanvaNix.Services.Models.SerieEventRequest request)
             {
                 // teamId then SerieEventRequest; the result is a SerieEvent, not an Event, so
                 // this cast differs from the single-event creation above.
                 var arguments = new object[] { teamId, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("CreateSeriesEventAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.SerieEventRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>> GetEventSerieAsync(string teamId, string evemt_serie_id, bool showEvents)
             {
                 // The series id parameter is named evemt_serie_id and sits at index 1, with the
                 // bool showEvents at index 2.
                 var arguments = new object[] { teamId, evemt_serie_id, showEvents };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetEventSerieAsync", new Type[] { typeof(string), typeof(string), typeof(bool) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>> ModifySeriesEventAsync(string teamId, string evemt_serie_id, LanvaNix.Services.Models.SerieEventRequest request, string event_id, bool showEvents)
             {
                 // Five slots in declaration order: teamId, evemt_serie_id, the SerieEventRequest,
                 // event_id, showEvents. The request object sits in the middle, so arguments must
                 // follow this order rather than grouping the ids together.
                 var arguments = new object[] { teamId, evemt_serie_id, request, event_id, showEvents };
                 // The Type array keeps the request type at index 2 between the two string ids;
                 // moving it would misbind event_id and the request.
                 var func = requestBuilder.BuildRestResultFuncForMethod("ModifySeriesEventAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.SerieEventRequest), typeof(string), typeof(bool) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse> DeleteSeriesEventAsync(string teamId, string eventSerieId, string eventId)
             {
                 // Three string ids: teamId, eventSerieId, eventId. The result is the non-generic
                 // BaseResponse, which carries no typed payload.
                 var arguments = new object[] { teamId, eventSerieId, eventId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteSeriesEventAsync", new Type[] { typeof(string), typeof(string), typeof(string) } );
                 // Casts to the non-generic BaseResponse task; this is a different type from any
                 // BaseResponse<T>, so the two cannot be swapped in the cast.
                 return (Task<LanvaNix.Services.Models.BaseResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task DeleteEventAsync(string teamId, string event_id)
             {
                 // teamId and event_id are the two arguments; this operation yields a plain Task
                 // with no result value.
                 var arguments = new object[] { teamId, event_id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteEventAsync", new Type[] { typeof(string), typeof(string) } );
                 // The cast is to non-generic Task, so the caller learns only completion or
                 // failure; nothing is read from the response body through this signature.
                 return (Task)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> CreateGameAsync(string teamId, LanvaNix.Services.Models.GameRequest request)
             {
                 // teamId first, then the GameRequest; the created game comes back typed as an
                 // Event inside BaseResponse.
                 var arguments = new object[] { teamId, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("CreateGameAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.GameRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> UpdateGameAsync(string teamId, string eventId, LanvaNix.Services.Models.GameRequest request)
             {
                 // teamId, eventId, then the GameRequest, the same three-slot layout as the
                 // single-event modify call but with a GameRequest type entry.
                 var arguments = new object[] { teamId, eventId, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateGameAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.GameRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task DeleteGameAsync(string teamId, string eventId)
             {
                 // Like DeleteEventAsync, it takes two string ids and returns a plain Task; only
                 // the name string selects the game delete rather than the event delete.
                 var arguments = new object[] { teamId, eventId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteGameAsync", new Type[] { typeof(string), typeof(string) } );
                 return (Task)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task SendRsvpReminder(LanvaNix.Services.Models.RsvpRemindBody body)
             {
                 // The RsvpRemindBody is the only argument, and the call yields a plain Task with
                 // no payload.
                 var arguments = new object[] { body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("SendRsvpReminder", new Type[] { typeof(LanvaNix.Services.Models.RsvpRemindBody) } );
                 return (Task)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for the eight-parameter overload; its Type array must remain the
            /// eight-entry form so it resolves the same interface method as the public copy.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>> global::LanvaNix.Services.ISECalendarRefitService.GetCalendarEventsAsync(DateTime? dateTime, bool past, bool gamesOnly, bool includeFavorites, bool showEventAttendees, bool includeTriggeredRosterDetails, int page, int perPage)
            {
                var arguments = new object[] { dateTime, past, gamesOnly, includeFavorites, showEventAttendees, includeTriggeredRosterDetails, page, perPage };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCalendarEventsAsync", new Type[] { typeof(DateTime?), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the ten-parameter overload; the reversed order of the two int
            /// flags must stay exactly as in the public version.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>> global::LanvaNix.Services.ISECalendarRefitService.GetCalendarEventsAsync(DateTime? dateTime, bool past, bool gamesOnly, bool includeFavorites, int page, int perPage, DateTime? startDate, DateTime? endDate, int includeTriggeredRosterDetails, int showEventAttendees)
            {
                var arguments = new object[] { dateTime, past, gamesOnly, includeFavorites, page, perPage, startDate, endDate, includeTriggeredRosterDetails, showEventAttendees };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCalendarEventsAsync", new Type[] { typeof(DateTime?), typeof(bool), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(DateTime?), typeof(DateTime?), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for team calendar events; it keeps all eleven slots in the public
            /// method's order.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>> global::LanvaNix.Services.ISECalendarRefitService.GetTeamCalendarEventsAsync(string teamId, DateTime? dateTime, DateTime? startDate, DateTime? endDate, bool past, bool gamesOnly, bool includeFavorites, int showEventAttendees, int includeTriggeredRosterDetails, int page, int perPage)
            {
                var arguments = new object[] { teamId, dateTime, startDate, endDate, past, gamesOnly, includeFavorites, showEventAttendees, includeTriggeredRosterDetails, page, perPage };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamCalendarEventsAsync", new Type[] { typeof(string), typeof(DateTime?), typeof(DateTime?), typeof(DateTime?), typeof(bool), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Event>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for a single event, with both flags as bool.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> global::LanvaNix.Services.ISECalendarRefitService.GetCalendarEventAsync(string teamId, string eventId, bool showEventAttendees, bool includeTriggeredRosterDetails)
            {
                var arguments = new object[] { teamId, eventId, showEventAttendees, includeTriggeredRosterDetails };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetCalendarEventAsync", new Type[] { typeof(string), typeof(string), typeof(bool), typeof(bool) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the RSVP update; it returns EventAttendee bare.
            /// </summary>
            Task<LanvaNix.Services.Models.EventAttendee> global::LanvaNix.Services.ISECalendarRefitService.UpdateRSVPAsync(LanvaNix.Services.Models.RsvpRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateRSVPAsync", new Type[] { typeof(LanvaNix.Services.Models.RsvpRequest) } );
                return (Task<LanvaNix.Services.Models.EventAttendee>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the time-zone list.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SETimeZone>>> global::LanvaNix.Services.ISECalendarRefitService.GetTimeZonesAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTimeZonesAsync", new Type[] {  } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SETimeZone>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for single-event creation; teamId stays ahead of the request.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> global::LanvaNix.Services.ISECalendarRefitService.CreateSingleEventAsync(string teamId, LanvaNix.Services.Models.SingleEventRequest request)
            {
                var arguments = new object[] { teamId, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("CreateSingleEventAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.SingleEventRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for single-event modification, keeping teamId, event_id, request.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> global::LanvaNix.Services.ISECalendarRefitService.ModifySingleEventAsync(string teamId, string event_id, LanvaNix.Services.Models.SingleEventRequest request)
            {
                var arguments = new object[] { teamId, event_id, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("ModifySingleEventAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.SingleEventRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the score update, carrying the ScoreGameRequest at index 2.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> global::LanvaNix.Services.ISECalendarRefitService.AddGameScoreAsync(string teamId, string event_id, LanvaNix.Services.Models.ScoreGameRequest request)
            {
                var arguments = new object[] { teamId, event_id, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("AddGameScoreAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.ScoreGameRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for series creation, resolving to BaseResponse&lt;SerieEvent&gt;.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>> global::LanvaNix.Services.ISECalendarRefitService.CreateSeriesEventAsync(string teamId, LanvaNix.Services.Models.SerieEventRequest request)
            {
                var arguments = new object[] { teamId, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("CreateSeriesEventAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.SerieEventRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for reading a series, with the showEvents flag last.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>> global::LanvaNix.Services.ISECalendarRefitService.GetEventSerieAsync(string teamId, string evemt_serie_id, bool showEvents)
            {
                var arguments = new object[] { teamId, evemt_serie_id, showEvents };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetEventSerieAsync", new Type[] { typeof(string), typeof(string), typeof(bool) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for series modification; the request object stays in the middle slot
            /// as in the public version.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>> global::LanvaNix.Services.ISECalendarRefitService.ModifySeriesEventAsync(string teamId, string evemt_serie_id, LanvaNix.Services.Models.SerieEventRequest request, string event_id, bool showEvents)
            {
                var arguments = new object[] { teamId, evemt_serie_id, request, event_id, showEvents };
                var func = requestBuilder.BuildRestResultFuncForMethod("ModifySeriesEventAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.SerieEventRequest), typeof(string), typeof(bool) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.SerieEvent>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the series delete, cast to the non-generic BaseResponse task.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse> global::LanvaNix.Services.ISECalendarRefitService.DeleteSeriesEventAsync(string teamId, string eventSerieId, string eventId)
            {
                var arguments = new object[] { teamId, eventSerieId, eventId };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteSeriesEventAsync", new Type[] { typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the event delete, returning a plain Task.
            /// </summary>
            Task global::LanvaNix.Services.ISECalendarRefitService.DeleteEventAsync(string teamId, string event_id)
            {
                var arguments = new object[] { teamId, event_id };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteEventAsync", new Type[] { typeof(string), typeof(string) } );
                return (Task)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for game creation.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> global::LanvaNix.Services.ISECalendarRefitService.CreateGameAsync(string teamId, LanvaNix.Services.Models.GameRequest request)
            {
                var arguments = new object[] { teamId, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("CreateGameAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.GameRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the game update, keeping teamId, eventId, request.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>> global::LanvaNix.Services.ISECalendarRefitService.UpdateGameAsync(string teamId, string eventId, LanvaNix.Services.Models.GameRequest request)
            {
                var arguments = new object[] { teamId, eventId, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateGameAsync", new Type[] { typeof(string), typeof(string), typeof(LanvaNix.Services.Models.GameRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.Event>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the game delete; the plain Task cast matches the interface.
            /// </summary>
            Task global::LanvaNix.Services.ISECalendarRefitService.DeleteGameAsync(string teamId, string eventId)
            {
                var arguments = new object[] { teamId, eventId };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteGameAsync", new Type[] { typeof(string), typeof(string) } );
                return (Task)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the RSVP reminder, with the body as the only argument.
            /// </summary>
            Task global::LanvaNix.Services.ISECalendarRefitService.SendRsvpReminder(LanvaNix.Services.Models.RsvpRemindBody body)
            {
                var arguments = new object[] { body };
                var func = requestBuilder.BuildRestResultFuncForMethod("SendRsvpReminder", new Type[] { typeof(LanvaNix.Services.Models.RsvpRemindBody) } );
                return (Task)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements ISELocationRefitService: venue and sub-venue lists, each keyed by a single
        /// int. It follows the same pattern as the other classes, with one shared builder and
        /// client plus matching public and explicit members.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesISELocationRefitService : LanvaNix.Services.ISELocationRefitService
        {
            /// <summary>
            /// The builder both location queries draw their request functions from.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores the client and builder; the two location calls depend on nothing else.
            /// </summary>
            public LanvaNixServicesISELocationRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The client both venue requests are sent through.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Venue>>> GetVenuesAsync(int orgId)
             {
                 // The organisation id is boxed into the single slot; for example 12 becomes a
                 // boxed 12 bound as typeof(int).
                 var arguments = new object[] { orgId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetVenuesAsync", new Type[] { typeof(int) } );
                 // Venues come back as List<Venue> inside BaseResponse.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Venue>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SubVenue>>> GetSubVenuesAsync(int venueId)
             {
                 // Keyed by venueId rather than orgId. Both are plain ints, so the name string is
                 // the only thing that routes this to the sub-venue operation.
                 var arguments = new object[] { venueId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetSubVenuesAsync", new Type[] { typeof(int) } );
                 // The payload is List<SubVenue>, a separate model from Venue, so the cast differs
                 // from GetVenuesAsync.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SubVenue>>>)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for the venue list; the body matches the public copy.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Venue>>> global::LanvaNix.Services.ISELocationRefitService.GetVenuesAsync(int orgId)
            {
                var arguments = new object[] { orgId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetVenuesAsync", new Type[] { typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.Venue>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the sub-venue list.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SubVenue>>> global::LanvaNix.Services.ISELocationRefitService.GetSubVenuesAsync(int venueId)
            {
                var arguments = new object[] { venueId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSubVenuesAsync", new Type[] { typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SubVenue>>>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements ISETeamsRefitService: team lists and search, team details, stats and
        /// standings, messages, opponents, favourites, media galleries and asset uploads. Several
        /// methods take an IList&lt;string&gt; argument. The Type array names the declared
        /// IList&lt;string&gt;, so a List&lt;string&gt; or array passed by the caller still
        /// matches. Many switches are ints rather than bools and pass through as boxed ints.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesISETeamsRefitService : LanvaNix.Services.ISETeamsRefitService
        {
            /// <summary>
            /// The single builder all the team operations resolve against; with this many
            /// operations, each name string must match its interface member exactly.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores the client and builder once; no operation changes either.
            /// </summary>
            public LanvaNixServicesISETeamsRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The client every team, stats and gallery request uses.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>> GetMyTeamsAsync(int page, int perPage, IList<string> originatorSystems, int primary, int withRetired, int assign_ngin_team_permissions, int with_user_team_rolls, int includeFavorites)
             {
                 // Eight slots: page, perPage, originatorSystems, then five int switches. For
                 // example (1, 25, list, 1, 0, 1, 0, 1) is packed in that order, with the list
                 // reference placed unchanged at index 2.
                 var arguments = new object[] { page, perPage, originatorSystems, primary, withRetired, assign_ngin_team_permissions, with_user_team_rolls, includeFavorites };
                 // typeof(IList<string>) at index 2 describes the declared parameter, not the
                 // runtime collection type, so any IList<string> implementation fits.
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetMyTeamsAsync", new Type[] { typeof(int), typeof(int), typeof(IList<string>), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int) } );
                 // Teams come back as List<TSTeam> from the Model namespace, inside BaseResponse
                 // from Models.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Model.TeamsMineResponse> GetMyAdminTeamsAsync(IList<string> teamIds, IList<string> originatorSystems, int primary)
             {
                 // Two lists then an int: teamIds, originatorSystems, primary. Both lists are
                 // passed by reference, so changing them after the call but before the request is
                 // built could change what is sent.
                 var arguments = new object[] { teamIds, originatorSystems, primary };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetMyAdminTeamsAsync", new Type[] { typeof(IList<string>), typeof(IList<string>), typeof(int) } );
                 // Resolves to TeamsMineResponse, a dedicated model with no BaseResponse wrapper,
                 // unlike GetTeamsAsync, which takes the same three inputs.
                 return (Task<LanvaNix.Services.Model.TeamsMineResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Model.TeamsSearchResponse> SearchAsync(string q, int page, int perPage, IList<string> originatorSystems, bool currentSubseasonOnly, bool primary, int teamSearchOrgNameW, int teamSearchTeamNameW, int teamSearchAndW, int teamSearchProgPrimW, int teamSearchProgSecW, int teamSearchMyTeam, int with_user_team_rolls, int teamSearchMyOrgW)
             {
                 // Fourteen slots: q, page, perPage, originatorSystems, two bools
                 // (currentSubseasonOnly, primary), then eight ints. Every int switch keeps its
                 // declared position, for example with_user_team_rolls at index 12 and
                 // teamSearchMyOrgW at index 13.
                 var arguments = new object[] { q, page, perPage, originatorSystems, currentSubseasonOnly, primary, teamSearchOrgNameW, teamSearchTeamNameW, teamSearchAndW, teamSearchProgPrimW, teamSearchProgSecW, teamSearchMyTeam, with_user_team_rolls, teamSearchMyOrgW };
                 // The fourteen-entry Type array must line up one to one with the slots above:
                 // bools at indexes 4 and 5, IList<string> at 3, ints from 6 to 13.
                 var func = requestBuilder.BuildRestResultFuncForMethod("SearchAsync", new Type[] { typeof(string), typeof(int), typeof(int), typeof(IList<string>), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int) } );
                 // Yields the TeamsSearchResponse model directly.
                 return (Task<LanvaNix.Services.Model.TeamsSearchResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> GetTeamAsync(string teamId, bool withOpponents, int with_user_team_rolls)
             {
                 // teamId, the bool withOpponents, then the int with_user_team_rolls; for example
                 // ("t1", true, 1) becomes object[] { "t1", true, 1 }.
                 var arguments = new object[] { teamId, withOpponents, with_user_team_rolls };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamAsync", new Type[] { typeof(string), typeof(bool), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>> GetTeamsAsync(IList<string> teamIds, IList<string> originatorSystems, int primary)
             {
                 // Same three inputs as GetMyAdminTeamsAsync, but the result is
                 // BaseResponse<List<TSTeam>>, so the two must not share a cast.
                 var arguments = new object[] { teamIds, originatorSystems, primary };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamsAsync", new Type[] { typeof(IList<string>), typeof(IList<string>), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamInfo>> GetTeamInfoAsync(string nginteamId)
             {
                 // The single string argument is named nginteamId; it is forwarded as is.
                 var arguments = new object[] { nginteamId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamInfoAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamInfo>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.StatModules>> StatModulesAsync(int sportId)
             {
                 // One int sportId; the response is a bare List<StatModules>.
                 var arguments = new object[] { sportId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("StatModulesAsync", new Type[] { typeof(int) } );
                 return (Task<List<LanvaNix.Services.Models.StatModules>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.Standings>> GetStandings(int subSeasonId, int teamInstanceId, int formatted)
             {
                 // Three ints in order subSeasonId, teamInstanceId, formatted; formatted is an int
                 // switch, not a bool, so callers pass a number.
                 var arguments = new object[] { subSeasonId, teamInstanceId, formatted };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetStandings", new Type[] { typeof(int), typeof(int), typeof(int) } );
                 return (Task<List<LanvaNix.Services.Models.Standings>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.TeamStats> GetTeamStatsAsync(IList<string> statModules, int teamId, int subseasonId)
             {
                 // The statModules list comes first, then two ints; the result is a single
                 // TeamStats model.
                 var arguments = new object[] { statModules, teamId, subseasonId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamStatsAsync", new Type[] { typeof(IList<string>), typeof(int), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.TeamStats>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.Stat>> GetPlayerStats(IList<string> statModules, int teamId, int subseasonId)
             {
                 // Same three inputs as GetTeamStatsAsync but yields a List<Stat>; only the name
                 // and result cast differ.
                 var arguments = new object[] { statModules, teamId, subseasonId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetPlayerStats", new Type[] { typeof(IList<string>), typeof(int), typeof(int) } );
                 return (Task<List<LanvaNix.Services.Models.Stat>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.PlayerGameStats>> GetPlayerGameStatsAsync(IList<string> statModules, string playerId)
             {
                 // A statModules list and a string playerId; the result is List<PlayerGameStats>.
                 var arguments = new object[] { statModules, playerId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetPlayerGameStatsAsync", new Type[] { typeof(IList<string>), typeof(string) } );
                 return (Task<List<LanvaNix.Services.Models.PlayerGameStats>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamDetailsMenuItem>>> TeamDetailsMenuItemsAsync(string teamId, int hideForFans)
             {
                 // teamId plus the int hideForFans; menu items come back as a list inside
                 // BaseResponse.
                 var arguments = new object[] { teamId, hideForFans };
                 var func = requestBuilder.BuildRestResultFuncForMethod("TeamDetailsMenuItemsAsync", new Type[] { typeof(string), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamDetailsMenuItem>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> CreateTeamAsync(LanvaNix.Services.Models.CreateTeamRequest request)
             {
                 // The CreateTeamRequest is the only argument; the new team comes back as
                 // BaseResponse<TSTeam>.
                 var arguments = new object[] { request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("CreateTeamAsync", new Type[] { typeof(LanvaNix.Services.Models.CreateTeamRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> UpdateTeamInfoAsync(LanvaNix.Services.Models.CreateTeamRequest request, string teamId)
             {
                 // Unlike most methods here, the body object comes first and teamId second; the
                 // Type array keeps CreateTeamRequest at index 0 to match.
                 var arguments = new object[] { request, teamId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateTeamInfoAsync", new Type[] { typeof(LanvaNix.Services.Models.CreateTeamRequest), typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<HttpResponseMessage> FavoriteTeamAsync(string teamId, LanvaNix.Services.Model.FavoriteTeamRequest request)
             {
                 // The caller receives the raw HttpResponseMessage and owns it, so the caller is
                 // responsible for disposing it; no typed model is read from the body here.
                 var arguments = new object[] { teamId, request };
                 var func = requestBuilder.BuildRestResultFuncForMethod("FavoriteTeamAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Model.FavoriteTeamRequest) } );
                 return (Task<HttpResponseMessage>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<HttpResponseMessage> RemoveFavoriteTeam(string teamId)
             {
                 // Takes only the teamId and, like FavoriteTeamAsync, hands back the
                 // HttpResponseMessage for the caller to inspect and dispose.
                 var arguments = new object[] { teamId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("RemoveFavoriteTeam", new Type[] { typeof(string) } );
                 return (Task<HttpResponseMessage>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<TaskStatus> DeleteTeamAsync(string teamId)
             {
                 // A single teamId; the declared result type is Task<TaskStatus>, and this cast
                 // requires the request function to produce exactly that.
                 var arguments = new object[] { teamId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteTeamAsync", new Type[] { typeof(string) } );
                 return (Task<TaskStatus>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.AssetsPresignResponse>> PostAssetsPresignAsync(LanvaNix.Services.Models.AssetsPresignRequest body)
             {
                 // The presign request body is the sole argument; the response wraps an
                 // AssetsPresignResponse in BaseResponse.
                 var arguments = new object[] { body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PostAssetsPresignAsync", new Type[] { typeof(LanvaNix.Services.Models.AssetsPresignRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.AssetsPresignResponse>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> PutTeamAvatarImageAsync(string teamId, LanvaNix.Services.Models.UpdateTeamAvatarImageRequest body)
             {
                 // teamId then the avatar request body; the updated team comes back as
                 // BaseResponse<TSTeam>.
                 var arguments = new object[] { teamId, body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PutTeamAvatarImageAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.UpdateTeamAvatarImageRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>> GetOpponentsAsync(string teamId)
             {
                 // One teamId; opponents are returned as List<TSTeam>, the same model used for the
                 // user's own teams.
                 var arguments = new object[] { teamId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetOpponentsAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> CreateOpponentAsync(string teamId, string opponentName)
             {
                 // Two strings, teamId then opponentName; the created opponent is returned as a
                 // TSTeam.
                 var arguments = new object[] { teamId, opponentName };
                 var func = requestBuilder.BuildRestResultFuncForMethod("CreateOpponentAsync", new Type[] { typeof(string), typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamMessage>>> GetTeamMessagesAsync(int teamId, int page, int perPage, string direction, string mailFolderName, string orderBy)
             {
                 // Six slots: int teamId, page, perPage, then three strings direction,
                 // mailFolderName, orderBy. Here teamId is an int, unlike the string team ids
                 // elsewhere in this class.
                 var arguments = new object[] { teamId, page, perPage, direction, mailFolderName, orderBy };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamMessagesAsync", new Type[] { typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamMessage>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>> UpdateTeamMessageAsync(int messageId, LanvaNix.Services.Models.UpdateTeamMessage body)
             {
                 // An int messageId and an UpdateTeamMessage body, in that order; one TeamMessage
                 // comes back in BaseResponse.
                 var arguments = new object[] { messageId, body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateTeamMessageAsync", new Type[] { typeof(int), typeof(LanvaNix.Services.Models.UpdateTeamMessage) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>> PostTeamMessageAsync(LanvaNix.Services.Models.PostTeamMessage body)
             {
                 // Only the PostTeamMessage body is sent; the result shape matches
                 // UpdateTeamMessageAsync.
                 var arguments = new object[] { body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PostTeamMessageAsync", new Type[] { typeof(LanvaNix.Services.Models.PostTeamMessage) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SeasonedTeamMember>>> GetSeasonedTeamMembersAsync(int seasonId, int teamId, int perPage)
             {
                 // Three ints: seasonId, teamId, perPage. There is no page argument, so this
                 // signature offers only a page size.
                 var arguments = new object[] { seasonId, teamId, perPage };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetSeasonedTeamMembersAsync", new Type[] { typeof(int), typeof(int), typeof(int) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SeasonedTeamMember>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.TeamNewsArticle>> GetTeamNewsArticlesAsync(string teamNginId, int limit, int page)
             {
                 // teamNginId as a string, then limit and page ints; the articles come back as a
                 // bare List<TeamNewsArticle>.
                 var arguments = new object[] { teamNginId, limit, page };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamNewsArticlesAsync", new Type[] { typeof(string), typeof(int), typeof(int) } );
                 return (Task<List<LanvaNix.Services.Models.TeamNewsArticle>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.TeamPhotoGallery>> GetTeamPhotoGalleriesAsync(string objectId, string objectType)
             {
                 // objectId and objectType strings; the galleries come back as a bare list with no
                 // BaseResponse.
                 var arguments = new object[] { objectId, objectType };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamPhotoGalleriesAsync", new Type[] { typeof(string), typeof(string) } );
                 return (Task<List<LanvaNix.Services.Models.TeamPhotoGallery>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.TeamGalleryPhoto>> GetTeamPhotoGalleryAsync(string galleryId)
             {
                 // One galleryId; the call resolves to the photos of that gallery as
                 // List<TeamGalleryPhoto>.
                 var arguments = new object[] { galleryId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamPhotoGalleryAsync", new Type[] { typeof(string) } );
                 return (Task<List<LanvaNix.Services.Models.TeamGalleryPhoto>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.TeamVideoGallery>> GetTeamVideoGalleriesAsync(string objectId, string objectType)
             {
                 // Mirrors the photo-gallery lookup with the same two strings, but the result type
                 // is List<TeamVideoGallery>.
                 var arguments = new object[] { objectId, objectType };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamVideoGalleriesAsync", new Type[] { typeof(string), typeof(string) } );
                 return (Task<List<LanvaNix.Services.Models.TeamVideoGallery>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<List<LanvaNix.Services.Models.TeamGalleryVideo>> GetTeamVideoGalleryAsync(string galleryId)
             {
                 // One galleryId; returns List<TeamGalleryVideo>, the video counterpart of
                 // GetTeamPhotoGalleryAsync.
                 var arguments = new object[] { galleryId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamVideoGalleryAsync", new Type[] { typeof(string) } );
                 return (Task<List<LanvaNix.Services.Models.TeamGalleryVideo>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.AWSSignedUrl> PostS3SignedUrlAsync(string s3Key)
             {
                 // The s3Key string is the only argument and is forwarded unchanged; the result is
                 // an AWSSignedUrl model.
                 var arguments = new object[] { s3Key };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PostS3SignedUrlAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.AWSSignedUrl>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.TeamGalleryPhoto> PostGalleryPhotoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body)
             {
                 // The BaseGalleryMediaRequest body is the sole argument; the result is typed as a
                 // single TeamGalleryPhoto.
                 var arguments = new object[] { body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PostGalleryPhotoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest) } );
                 return (Task<LanvaNix.Services.Models.TeamGalleryPhoto>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.GalleryUploadedVideo> PostGalleryVideoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body)
             {
                 // Takes the same BaseGalleryMediaRequest type as the photo upload, but resolves
                 // to GalleryUploadedVideo; only the name string and the cast route it to the
                 // video operation.
                 var arguments = new object[] { body };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PostGalleryVideoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest) } );
                 return (Task<LanvaNix.Services.Models.GalleryUploadedVideo>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.TeamGalleryPhoto> UpdateGalleryPhotoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body, string mediaId)
             {
                 // The body comes first and mediaId second, the same order as UpdateTeamInfoAsync,
                 // so both arrays start with the request type.
                 var arguments = new object[] { body, mediaId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateGalleryPhotoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest), typeof(string) } );
                 return (Task<LanvaNix.Services.Models.TeamGalleryPhoto>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.GalleryUploadedVideo> UpdateGalleryVideoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body, string mediaId)
             {
                 // Same body-then-mediaId layout as the photo update, with a GalleryUploadedVideo
                 // result.
                 var arguments = new object[] { body, mediaId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateGalleryVideoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest), typeof(string) } );
                 return (Task<LanvaNix.Services.Models.GalleryUploadedVideo>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<TaskStatus> DeleteGalleryPhotoAsync(string mediaId)
             {
                 // A single mediaId, returning Task<TaskStatus> like DeleteTeamAsync.
                 var arguments = new object[] { mediaId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteGalleryPhotoAsync", new Type[] { typeof(string) } );
                 return (Task<TaskStatus>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<TaskStatus> DeleteGalleryVideoAsync(string mediaId)
             {
                 // The video counterpart of the photo delete, with the same one-string argument
                 // and TaskStatus result.
                 var arguments = new object[] { mediaId };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeleteGalleryVideoAsync", new Type[] { typeof(string) } );
                 return (Task<TaskStatus>)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for GetMyTeamsAsync; interface calls land here, so the eight-slot
            /// order must match the public copy.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>> global::LanvaNix.Services.ISETeamsRefitService.GetMyTeamsAsync(int page, int perPage, IList<string> originatorSystems, int primary, int withRetired, int assign_ngin_team_permissions, int with_user_team_rolls, int includeFavorites)
            {
                var arguments = new object[] { page, perPage, originatorSystems, primary, withRetired, assign_ngin_team_permissions, with_user_team_rolls, includeFavorites };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetMyTeamsAsync", new Type[] { typeof(int), typeof(int), typeof(IList<string>), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the admin-team lookup, which returns TeamsMineResponse.
            /// </summary>
            Task<LanvaNix.Services.Model.TeamsMineResponse> global::LanvaNix.Services.ISETeamsRefitService.GetMyAdminTeamsAsync(IList<string> teamIds, IList<string> originatorSystems, int primary)
            {
                var arguments = new object[] { teamIds, originatorSystems, primary };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetMyAdminTeamsAsync", new Type[] { typeof(IList<string>), typeof(IList<string>), typeof(int) } );
                return (Task<LanvaNix.Services.Model.TeamsMineResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the fourteen-argument search; any reordering in the public
            /// version has to be repeated here slot for slot.
            /// </summary>
            Task<LanvaNix.Services.Model.TeamsSearchResponse> global::LanvaNix.Services.ISETeamsRefitService.SearchAsync(string q, int page, int perPage, IList<string> originatorSystems, bool currentSubseasonOnly, bool primary, int teamSearchOrgNameW, int teamSearchTeamNameW, int teamSearchAndW, int teamSearchProgPrimW, int teamSearchProgSecW, int teamSearchMyTeam, int with_user_team_rolls, int teamSearchMyOrgW)
            {
                var arguments = new object[] { q, page, perPage, originatorSystems, currentSubseasonOnly, primary, teamSearchOrgNameW, teamSearchTeamNameW, teamSearchAndW, teamSearchProgPrimW, teamSearchProgSecW, teamSearchMyTeam, with_user_team_rolls, teamSearchMyOrgW };
                var func = requestBuilder.BuildRestResultFuncForMethod("SearchAsync", new Type[] { typeof(string), typeof(int), typeof(int), typeof(IList<string>), typeof(bool), typeof(bool), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Model.TeamsSearchResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the single-team read.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamAsync(string teamId, bool withOpponents, int with_user_team_rolls)
            {
                var arguments = new object[] { teamId, withOpponents, with_user_team_rolls };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamAsync", new Type[] { typeof(string), typeof(bool), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the multi-team read, cast to
            /// BaseResponse&lt;List&lt;TSTeam&gt;&gt;.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamsAsync(IList<string> teamIds, IList<string> originatorSystems, int primary)
            {
                var arguments = new object[] { teamIds, originatorSystems, primary };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamsAsync", new Type[] { typeof(IList<string>), typeof(IList<string>), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for team info, keyed by nginteamId.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamInfo>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamInfoAsync(string nginteamId)
            {
                var arguments = new object[] { nginteamId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamInfoAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamInfo>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the stat-module list.
            /// </summary>
            Task<List<LanvaNix.Services.Models.StatModules>> global::LanvaNix.Services.ISETeamsRefitService.StatModulesAsync(int sportId)
            {
                var arguments = new object[] { sportId };
                var func = requestBuilder.BuildRestResultFuncForMethod("StatModulesAsync", new Type[] { typeof(int) } );
                return (Task<List<LanvaNix.Services.Models.StatModules>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for standings, with three ints.
            /// </summary>
            Task<List<LanvaNix.Services.Models.Standings>> global::LanvaNix.Services.ISETeamsRefitService.GetStandings(int subSeasonId, int teamInstanceId, int formatted)
            {
                var arguments = new object[] { subSeasonId, teamInstanceId, formatted };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStandings", new Type[] { typeof(int), typeof(int), typeof(int) } );
                return (Task<List<LanvaNix.Services.Models.Standings>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for team stats.
            /// </summary>
            Task<LanvaNix.Services.Models.TeamStats> global::LanvaNix.Services.ISETeamsRefitService.GetTeamStatsAsync(IList<string> statModules, int teamId, int subseasonId)
            {
                var arguments = new object[] { statModules, teamId, subseasonId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamStatsAsync", new Type[] { typeof(IList<string>), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Models.TeamStats>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for player stats.
            /// </summary>
            Task<List<LanvaNix.Services.Models.Stat>> global::LanvaNix.Services.ISETeamsRefitService.GetPlayerStats(IList<string> statModules, int teamId, int subseasonId)
            {
                var arguments = new object[] { statModules, teamId, subseasonId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPlayerStats", new Type[] { typeof(IList<string>), typeof(int), typeof(int) } );
                return (Task<List<LanvaNix.Services.Models.Stat>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for per-game player stats, list first then playerId.
            /// </summary>
            Task<List<LanvaNix.Services.Models.PlayerGameStats>> global::LanvaNix.Services.ISETeamsRefitService.GetPlayerGameStatsAsync(IList<string> statModules, string playerId)
            {
                var arguments = new object[] { statModules, playerId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPlayerGameStatsAsync", new Type[] { typeof(IList<string>), typeof(string) } );
                return (Task<List<LanvaNix.Services.Models.PlayerGameStats>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for menu items, with the int hideForFans second.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamDetailsMenuItem>>> global::LanvaNix.Services.ISETeamsRefitService.TeamDetailsMenuItemsAsync(string teamId, int hideForFans)
            {
                var arguments = new object[] { teamId, hideForFans };
                var func = requestBuilder.BuildRestResultFuncForMethod("TeamDetailsMenuItemsAsync", new Type[] { typeof(string), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamDetailsMenuItem>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for team creation.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> global::LanvaNix.Services.ISETeamsRefitService.CreateTeamAsync(LanvaNix.Services.Models.CreateTeamRequest request)
            {
                var arguments = new object[] { request };
                var func = requestBuilder.BuildRestResultFuncForMethod("CreateTeamAsync", new Type[] { typeof(LanvaNix.Services.Models.CreateTeamRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the team update; the body stays ahead of teamId.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> global::LanvaNix.Services.ISETeamsRefitService.UpdateTeamInfoAsync(LanvaNix.Services.Models.CreateTeamRequest request, string teamId)
            {
                var arguments = new object[] { request, teamId };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateTeamInfoAsync", new Type[] { typeof(LanvaNix.Services.Models.CreateTeamRequest), typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for favouriting; the caller still owns the returned
            /// HttpResponseMessage.
            /// </summary>
            Task<HttpResponseMessage> global::LanvaNix.Services.ISETeamsRefitService.FavoriteTeamAsync(string teamId, LanvaNix.Services.Model.FavoriteTeamRequest request)
            {
                var arguments = new object[] { teamId, request };
                var func = requestBuilder.BuildRestResultFuncForMethod("FavoriteTeamAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Model.FavoriteTeamRequest) } );
                return (Task<HttpResponseMessage>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for removing a favourite, also returning the raw response.
            /// </summary>
            Task<HttpResponseMessage> global::LanvaNix.Services.ISETeamsRefitService.RemoveFavoriteTeam(string teamId)
            {
                var arguments = new object[] { teamId };
                var func = requestBuilder.BuildRestResultFuncForMethod("RemoveFavoriteTeam", new Type[] { typeof(string) } );
                return (Task<HttpResponseMessage>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the team delete, cast to Task&lt;TaskStatus&gt;.
            /// </summary>
            Task<TaskStatus> global::LanvaNix.Services.ISETeamsRefitService.DeleteTeamAsync(string teamId)
            {
                var arguments = new object[] { teamId };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteTeamAsync", new Type[] { typeof(string) } );
                return (Task<TaskStatus>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the asset presign request.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.AssetsPresignResponse>> global::LanvaNix.Services.ISETeamsRefitService.PostAssetsPresignAsync(LanvaNix.Services.Models.AssetsPresignRequest body)
            {
                var arguments = new object[] { body };
                var func = requestBuilder.BuildRestResultFuncForMethod("PostAssetsPresignAsync", new Type[] { typeof(LanvaNix.Services.Models.AssetsPresignRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.AssetsPresignResponse>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the avatar update.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> global::LanvaNix.Services.ISETeamsRefitService.PutTeamAvatarImageAsync(string teamId, LanvaNix.Services.Models.UpdateTeamAvatarImageRequest body)
            {
                var arguments = new object[] { teamId, body };
                var func = requestBuilder.BuildRestResultFuncForMethod("PutTeamAvatarImageAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Models.UpdateTeamAvatarImageRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the opponent list.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>> global::LanvaNix.Services.ISETeamsRefitService.GetOpponentsAsync(string teamId)
            {
                var arguments = new object[] { teamId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetOpponentsAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.TSTeam>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for opponent creation.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>> global::LanvaNix.Services.ISETeamsRefitService.CreateOpponentAsync(string teamId, string opponentName)
            {
                var arguments = new object[] { teamId, opponentName };
                var func = requestBuilder.BuildRestResultFuncForMethod("CreateOpponentAsync", new Type[] { typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.TSTeam>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for team messages; its six-slot layout starts with an int teamId.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamMessage>>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamMessagesAsync(int teamId, int page, int perPage, string direction, string mailFolderName, string orderBy)
            {
                var arguments = new object[] { teamId, page, perPage, direction, mailFolderName, orderBy };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamMessagesAsync", new Type[] { typeof(int), typeof(int), typeof(int), typeof(string), typeof(string), typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.TeamMessage>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the message update.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>> global::LanvaNix.Services.ISETeamsRefitService.UpdateTeamMessageAsync(int messageId, LanvaNix.Services.Models.UpdateTeamMessage body)
            {
                var arguments = new object[] { messageId, body };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateTeamMessageAsync", new Type[] { typeof(int), typeof(LanvaNix.Services.Models.UpdateTeamMessage) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for posting a message.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>> global::LanvaNix.Services.ISETeamsRefitService.PostTeamMessageAsync(LanvaNix.Services.Models.PostTeamMessage body)
            {
                var arguments = new object[] { body };
                var func = requestBuilder.BuildRestResultFuncForMethod("PostTeamMessageAsync", new Type[] { typeof(LanvaNix.Services.Models.PostTeamMessage) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Models.TeamMessage>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for seasoned members.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SeasonedTeamMember>>> global::LanvaNix.Services.ISETeamsRefitService.GetSeasonedTeamMembersAsync(int seasonId, int teamId, int perPage)
            {
                var arguments = new object[] { seasonId, teamId, perPage };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetSeasonedTeamMembersAsync", new Type[] { typeof(int), typeof(int), typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Models.SeasonedTeamMember>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for news articles.
            /// </summary>
            Task<List<LanvaNix.Services.Models.TeamNewsArticle>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamNewsArticlesAsync(string teamNginId, int limit, int page)
            {
                var arguments = new object[] { teamNginId, limit, page };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamNewsArticlesAsync", new Type[] { typeof(string), typeof(int), typeof(int) } );
                return (Task<List<LanvaNix.Services.Models.TeamNewsArticle>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for photo galleries.
            /// </summary>
            Task<List<LanvaNix.Services.Models.TeamPhotoGallery>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamPhotoGalleriesAsync(string objectId, string objectType)
            {
                var arguments = new object[] { objectId, objectType };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamPhotoGalleriesAsync", new Type[] { typeof(string), typeof(string) } );
                return (Task<List<LanvaNix.Services.Models.TeamPhotoGallery>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for a single photo gallery's photos.
            /// </summary>
            Task<List<LanvaNix.Services.Models.TeamGalleryPhoto>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamPhotoGalleryAsync(string galleryId)
            {
                var arguments = new object[] { galleryId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamPhotoGalleryAsync", new Type[] { typeof(string) } );
                return (Task<List<LanvaNix.Services.Models.TeamGalleryPhoto>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for video galleries.
            /// </summary>
            Task<List<LanvaNix.Services.Models.TeamVideoGallery>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamVideoGalleriesAsync(string objectId, string objectType)
            {
                var arguments = new object[] { objectId, objectType };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamVideoGalleriesAsync", new Type[] { typeof(string), typeof(string) } );
                return (Task<List<LanvaNix.Services.Models.TeamVideoGallery>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for a single video gallery's videos.
            /// </summary>
            Task<List<LanvaNix.Services.Models.TeamGalleryVideo>> global::LanvaNix.Services.ISETeamsRefitService.GetTeamVideoGalleryAsync(string galleryId)
            {
                var arguments = new object[] { galleryId };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetTeamVideoGalleryAsync", new Type[] { typeof(string) } );
                return (Task<List<LanvaNix.Services.Models.TeamGalleryVideo>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the signed-URL request.
            /// </summary>
            Task<LanvaNix.Services.Models.AWSSignedUrl> global::LanvaNix.Services.ISETeamsRefitService.PostS3SignedUrlAsync(string s3Key)
            {
                var arguments = new object[] { s3Key };
                var func = requestBuilder.BuildRestResultFuncForMethod("PostS3SignedUrlAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.AWSSignedUrl>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the photo upload.
            /// </summary>
            Task<LanvaNix.Services.Models.TeamGalleryPhoto> global::LanvaNix.Services.ISETeamsRefitService.PostGalleryPhotoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body)
            {
                var arguments = new object[] { body };
                var func = requestBuilder.BuildRestResultFuncForMethod("PostGalleryPhotoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest) } );
                return (Task<LanvaNix.Services.Models.TeamGalleryPhoto>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the video upload.
            /// </summary>
            Task<LanvaNix.Services.Models.GalleryUploadedVideo> global::LanvaNix.Services.ISETeamsRefitService.PostGalleryVideoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body)
            {
                var arguments = new object[] { body };
                var func = requestBuilder.BuildRestResultFuncForMethod("PostGalleryVideoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest) } );
                return (Task<LanvaNix.Services.Models.GalleryUploadedVideo>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the photo update, body first.
            /// </summary>
            Task<LanvaNix.Services.Models.TeamGalleryPhoto> global::LanvaNix.Services.ISETeamsRefitService.UpdateGalleryPhotoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body, string mediaId)
            {
                var arguments = new object[] { body, mediaId };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateGalleryPhotoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest), typeof(string) } );
                return (Task<LanvaNix.Services.Models.TeamGalleryPhoto>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the video update, body first.
            /// </summary>
            Task<LanvaNix.Services.Models.GalleryUploadedVideo> global::LanvaNix.Services.ISETeamsRefitService.UpdateGalleryVideoAsync(LanvaNix.Services.Models.BaseGalleryMediaRequest body, string mediaId)
            {
                var arguments = new object[] { body, mediaId };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateGalleryVideoAsync", new Type[] { typeof(LanvaNix.Services.Models.BaseGalleryMediaRequest), typeof(string) } );
                return (Task<LanvaNix.Services.Models.GalleryUploadedVideo>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the photo delete.
            /// </summary>
            Task<TaskStatus> global::LanvaNix.Services.ISETeamsRefitService.DeleteGalleryPhotoAsync(string mediaId)
            {
                var arguments = new object[] { mediaId };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteGalleryPhotoAsync", new Type[] { typeof(string) } );
                return (Task<TaskStatus>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the video delete, which ends the team operations.
            /// </summary>
            Task<TaskStatus> global::LanvaNix.Services.ISETeamsRefitService.DeleteGalleryVideoAsync(string mediaId)
            {
                var arguments = new object[] { mediaId };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeleteGalleryVideoAsync", new Type[] { typeof(string) } );
                return (Task<TaskStatus>)func(Client, arguments);
             }
        }

        /// <summary>
        /// Implements ISEUserPersonaRefitService: persona reads, a profile update, and adding,
        /// removing and re-inviting listeners. Ids are strings except in the listener delete, which
        /// takes an int. Results are mostly Persona models in BaseResponse, and the delete returns
        /// the non-generic BaseResponse.
        /// </summary>
        [LanvaNixRefitInternalGenerated.Preserve]
        [ExcludeFromCodeCoverage]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Reflection.Obfuscation(Exclude = true)]
        [DebuggerNonUserCode]
        class LanvaNixServicesISEUserPersonaRefitService : LanvaNix.Services.ISEUserPersonaRefitService
        {
            /// <summary>
            /// The builder the persona operations resolve against; set once and shared.
            /// </summary>
            private readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Keeps the given client and builder for the persona calls.
            /// </summary>
            public LanvaNixServicesISEUserPersonaRefitService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// The client every persona request goes through.
            /// </summary>
            public HttpClient Client { get; }
             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>> GetPersonaAsync()
             {
                 // Parameterless, with empty arrays; the result is a list of personas rather than
                 // a single one.
                 var arguments = new object[] {  };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetPersonaAsync", new Type[] {  } );
                 // The Persona model comes from the Model namespace, wrapped in BaseResponse from
                 // Models, as a list.
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>> GetPersonaByIdAsync(string id)
             {
                 // One string id; the result is a single Persona, while GetUserPersonasByIdAsync
                 // below takes the same input type but returns a list.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetPersonaByIdAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>> GetUserPersonasByIdAsync(string id)
             {
                 // Same single string argument as GetPersonaByIdAsync, but the result is
                 // List<Persona>, so the name string alone separates the two lookups.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("GetUserPersonasByIdAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>> UpdateUserPersonaProfileByIdAsync(string userProfileId, LanvaNix.Services.Model.Persona personaUpdateRequest)
             {
                 // userProfileId at index 0 and a full Persona at index 1. The update body has the
                 // same type as the returned payload.
                 var arguments = new object[] { userProfileId, personaUpdateRequest };
                 var func = requestBuilder.BuildRestResultFuncForMethod("UpdateUserPersonaProfileByIdAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Model.Persona) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.PersonaListener>> PostPersonaListeneesAsync(LanvaNix.Services.Models.AddGuardianRequest addGuardianRequest)
             {
                 // The AddGuardianRequest is the only argument; the created listener comes back as
                 // a PersonaListener.
                 var arguments = new object[] { addGuardianRequest };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PostPersonaListeneesAsync", new Type[] { typeof(LanvaNix.Services.Models.AddGuardianRequest) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.PersonaListener>>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse> DeletePersonaListeneesByIdAsync(int id)
             {
                 // This delete is keyed by an int id, boxed into the array, where the other
                 // persona operations use string ids.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("DeletePersonaListeneesByIdAsync", new Type[] { typeof(int) } );
                 // Returns the non-generic BaseResponse, so the caller gets a status envelope with
                 // no typed payload.
                 return (Task<LanvaNix.Services.Models.BaseResponse>)func(Client, arguments);
             }

             /// <inheritdoc />
             public Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>> PersonaListeneeInviteResendInviteByIdAsync(string id)
             {
                 // A single string id; resending the invite yields the affected Persona in
                 // BaseResponse.
                 var arguments = new object[] { id };
                 var func = requestBuilder.BuildRestResultFuncForMethod("PersonaListeneeInviteResendInviteByIdAsync", new Type[] { typeof(string) } );
                 return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>>)func(Client, arguments);
             }
            /// <summary>
            /// Interface route for the persona list; interface calls run this body rather than the
            /// public copy.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>> global::LanvaNix.Services.ISEUserPersonaRefitService.GetPersonaAsync()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPersonaAsync", new Type[] {  } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the single-persona read.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>> global::LanvaNix.Services.ISEUserPersonaRefitService.GetPersonaByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetPersonaByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the persona list keyed by id.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>> global::LanvaNix.Services.ISEUserPersonaRefitService.GetUserPersonasByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetUserPersonasByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<List<LanvaNix.Services.Model.Persona>>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the profile update, keeping userProfileId ahead of the Persona
            /// body.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>> global::LanvaNix.Services.ISEUserPersonaRefitService.UpdateUserPersonaProfileByIdAsync(string userProfileId, LanvaNix.Services.Model.Persona personaUpdateRequest)
            {
                var arguments = new object[] { userProfileId, personaUpdateRequest };
                var func = requestBuilder.BuildRestResultFuncForMethod("UpdateUserPersonaProfileByIdAsync", new Type[] { typeof(string), typeof(LanvaNix.Services.Model.Persona) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for adding a listener.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.PersonaListener>> global::LanvaNix.Services.ISEUserPersonaRefitService.PostPersonaListeneesAsync(LanvaNix.Services.Models.AddGuardianRequest addGuardianRequest)
            {
                var arguments = new object[] { addGuardianRequest };
                var func = requestBuilder.BuildRestResultFuncForMethod("PostPersonaListeneesAsync", new Type[] { typeof(LanvaNix.Services.Models.AddGuardianRequest) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.PersonaListener>>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for the listener delete, with its int id boxed as in the public
            /// version.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse> global::LanvaNix.Services.ISEUserPersonaRefitService.DeletePersonaListeneesByIdAsync(int id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("DeletePersonaListeneesByIdAsync", new Type[] { typeof(int) } );
                return (Task<LanvaNix.Services.Models.BaseResponse>)func(Client, arguments);
             }

            /// <summary>
            /// Interface route for resending a listener invite; its body matches the public copy
            /// exactly.
            /// </summary>
            Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>> global::LanvaNix.Services.ISEUserPersonaRefitService.PersonaListeneeInviteResendInviteByIdAsync(string id)
            {
                var arguments = new object[] { id };
                var func = requestBuilder.BuildRestResultFuncForMethod("PersonaListeneeInviteResendInviteByIdAsync", new Type[] { typeof(string) } );
                return (Task<LanvaNix.Services.Models.BaseResponse<LanvaNix.Services.Model.Persona>>)func(Client, arguments);
             }
        }
    }
}
#pragma warning restore
