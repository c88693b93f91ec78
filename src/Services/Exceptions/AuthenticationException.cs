namespace LanvaNix.Services.Exceptions
{
	/// <summary>Signing in to a backing service failed.</summary>
	public class AuthenticationException : Exception
	{
		public AuthenticationException(string message) : base(message)
		{
		}
	}
}
