/*
 * Empty event arguments: the events only signal sign-in, failure or sign-out.
 */
namespace LanvaNix.Services.Authentication
{
	public class AuthenticationSuccessEventArgs : EventArgs
	{
	}

	public class AuthenticationErrorEventArgs : EventArgs
	{
	}

	public class LogOutSuccessEventArgs : EventArgs
	{
	}
}
