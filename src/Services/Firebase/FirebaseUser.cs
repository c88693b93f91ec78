namespace LanvaNix.Services.Firebase
{
	public class FirebaseUser
	{
		public string Uid { get; set; }

		/// <summary>
		/// Firebase auth token.
		/// </summary>
		public string IdToken { get; set; }

		/// <summary>
		/// Id of auth provider.
		/// </summary>
		public string ProviderId { get; set; }

		/// <summary>
		/// User display name.
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// User email.
		/// </summary>
		public string Email { get; set; }
	}
}
