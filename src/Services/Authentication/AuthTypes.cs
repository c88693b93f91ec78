/*
 * Declares organization roles, sign-out step keys and the delegates for login, logout and
 * auth-error events.
 */
namespace LanvaNix.Services.Authentication
{
	public enum OrganizationRole
	{
		FinancialBilling = 0,
		FinancialClientAdmin,
		OrgRoleGranter,
		WebsiteAdmin,
		OrgSettingsAdmin
	}

	public enum AuthSignOutTaskKey
	{
		/// <summary>
		/// The values 5 and 10 are set explicitly and are not consecutive.
		/// </summary>
		InvalidatePushTokenKey = 5,
		InvalidateFirebaseKey = 10,
	}

	public delegate void LogOutSuccessEventHandler(object sender, LogOutSuccessEventArgs e);
	public delegate void AuthenticationSuccessEventHandler(object sender, AuthenticationSuccessEventArgs e);
	public delegate void AuthenticationErrorEventHandler(object sender, AuthenticationErrorEventArgs e);
}
