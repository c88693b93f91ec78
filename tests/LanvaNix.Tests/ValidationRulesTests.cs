/*
 * Table-driven checks of string helpers used by sign-in, profile and upload: e-mail shape,
 * password strength, phone format, media kind by extension, initials, and rearranging or parsing
 * API dates.
 */
using LanvaNix.ExtensionMethods;
using LanvaNix.Extensions;

namespace LanvaNix.Tests;

// The sign-in and profile jobs rest on these rules: the e-mail check before the status lookup,
// the password strength on account creation, and the media kind picked for an upload.
public class ValidationRulesTests
{
	[Theory]
	[InlineData("coach@team.org", true)]
	[InlineData("coach@team", false)]
	[InlineData("coach team@team.org", false)]
	public void Email_addresses_are_checked_for_shape(string email, bool valid)
		=> Assert.Equal(valid, email.IsValidEmailAddress());

	/// <summary>
	/// Each failing row lacks exactly one rule: an uppercase letter, a lowercase letter, a digit,
	/// or length, since "Abc1" has four characters.
	/// </summary>
	[Theory]
	[InlineData("Abcdefg1", true)]
	[InlineData("abcdefg1", false)]
	[InlineData("ABCDEFG1", false)]
	[InlineData("Abcdefgh", false)]
	[InlineData("Abc1", false)]
	public void Passwords_need_upper_lower_digit_and_eight_characters(string password, bool valid)
		=> Assert.Equal(valid, ValidationExtensions.IsPasswordValid(password));

	[Theory]
	[InlineData("(555) 123-4567", true)]
	[InlineData("+1 555.123.4567", true)]
	[InlineData("(555 123-4567", false)]
	public void Phone_numbers_need_balanced_parentheses(string phone, bool valid)
		=> Assert.Equal(valid, phone.IsPhoneNumber());

	[Fact]
	public void Media_kind_follows_the_file_extension()
	{
		// Extension case is ignored and only the last extension counts; a gif counts as both an
		// image and a gif.
		Assert.True("clip.MP4".IsVideoFile());
		Assert.False("clip.mp4.txt".IsVideoFile());
		Assert.True("photo.gif".IsImageFile());
		Assert.True("photo.gif".IsGifFile());
		Assert.False("photo.png".IsGifFile());
	}
}

public class StringRulesTests
{
	[Theory]
	[InlineData("jane doe", "JD")]
	[InlineData("Ann-Marie O'Neil", "AO")]
	[InlineData("x", "X")]
	[InlineData("  ", null)]
	public void Initials_come_from_the_first_two_words(string name, string initials)
		=> Assert.Equal(initials, name.GetInitials());

	[Fact]
	public void Api_dates_are_rearranged_to_month_day_year()
	{
		// yyyy-MM-dd becomes MM-dd-yyyy, and text that does not parse is returned unchanged.
		Assert.Equal("07-04-2026", "2026-07-04".RearrangeStringDate());
		Assert.Equal("soon", "soon".RearrangeStringDate());
	}

	[Fact]
	public void Api_date_strings_parse_or_give_null()
	{
		Assert.Null("not a date".ApiStringToLocalDateTime());
		var utc = new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc);
		// The trailing Z marks UTC, so the expected value is that instant converted to local time.
		Assert.Equal(utc.ToLocalTime(), "2026-05-01T12:00:00Z".ApiStringToLocalDateTime());
	}
}
