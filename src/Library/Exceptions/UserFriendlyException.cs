using System;

namespace LanvaNix.Library.Exceptions {
    /// <summary>
    /// The API library throws this exception when an API call fails
    /// and the response includes a human-readable failure reason that can
    /// be directly displayed in the error message box. The application can catch
    /// this exception to handle the error though, typically using the UserFriendlyReason
    /// and UserFriendlyDescription properties.
    /// </summary>
    public class UserFriendlyException : Exception {
        /// <example>
        /// Example: "Registration Failed"
        /// </example>
        public string UserFriendlyReason { get; }
        
        /// <example>
        /// Example: "Sorry, you are not currently eligible 
        /// to register for this individual episode."
        /// </example>
        public string UserFriendlyDescription { get; }

        public UserFriendlyException(string userFriendlyReason, string userFriendlyDescription, Exception innerException)
            : base(userFriendlyReason, innerException) {
            UserFriendlyReason = userFriendlyReason;
            UserFriendlyDescription = userFriendlyDescription;
        }
    }
}
