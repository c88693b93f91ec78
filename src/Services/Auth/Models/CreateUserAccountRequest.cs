/*
 * The body of a create-account request, with the new user's fields nested under User. Date of
 * birth and names are plain strings.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class CreateUserAccountRequest
	{
		public CreateUserAccount User { get; set; }
	}

	public class CreateUserAccount
	{
		public string Email { get; set; }
		public string Password { get; set; }
		public string DateOfBirth { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
	}
}
