/*
 * Checks rules on model types with no app or backend running. The tests cover how a persona's
 * short and full names are built from its name parts, which date each kind of gallery item sorts
 * by, and how gallery requests serialize when typed as their base class. They also check that team
 * roles compare without regard to letter case.
 */
using System.Text.Json;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Tests;

// The roster, household and gallery jobs show people by these name rules, order media by these dates and send media in this shape.
public class PersonaAndGalleryRulesTests
{
	[Fact]
	public void Short_name_is_first_name_and_last_initial()
		=> Assert.Equal("John D.", new Persona { FirstName = "JOHN", FirstLastName = "Doe", LastName = "doe" }.ShortName());

	[Fact]
	public void Short_name_without_first_name_is_the_capitalised_last_name()
		=> Assert.Equal("Doe", new Persona { FirstLastName = "Doe", LastName = "dOE" }.ShortName());

	[Fact]
	public void Full_name_skips_blank_parts()
		=> Assert.Equal("Ann Lee", new Persona { FirstName = "Ann", MiddleName = " ", LastName = "Lee" }.FullName());

	[Fact]
	public void Photos_sort_by_creation_date_other_media_by_upload_date()
	{
		var taken = new DateTime(2026, 3, 1);
		var uploaded = new DateTime(2026, 4, 1);

		// A photo holds both dates and sorts by CreatedOn, the March date, even though CreatedAt
		// is later.
		Assert.Equal(taken, new TeamGalleryPhoto { CreatedOn = taken, CreatedAt = uploaded }.GetSortByDate());
		Assert.Equal(uploaded, new GalleryUploadedVideo { CreatedAt = uploaded }.GetSortByDate());
	}

	[Fact]
	public void Gallery_requests_sent_as_their_base_type_carry_the_photo_or_video_members()
	{
		var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
		var media = new GalleryMedia { Description = "Huddle", S3Key = "tmp_photo/1" };

		// Serialize<BaseGalleryMediaRequest> fixes the declared type to the base class. The
		// expected JSON still holds the derived members, and the Web defaults give camelCase names
		// and write null values as null.
		var photo = JsonSerializer.Serialize<BaseGalleryMediaRequest>(new GalleryPhotoMediaRequest { PhotoGalleryId = "12", GalleryPhoto = media }, options);
		var video = JsonSerializer.Serialize<BaseGalleryMediaRequest>(new GalleryVideoMediaRequest { VideoGalleryId = "13", UploadedVideo = media }, options);

		Assert.Equal("""{"galleryPhoto":{"description":"Huddle","filename":null,"s3Key":"tmp_photo/1"},"photoGalleryId":"12"}""", photo);
		Assert.Equal("""{"uploadedVideo":{"description":"Huddle","filename":null,"s3Key":"tmp_photo/1"},"videoGalleryId":"13"}""", video);
	}

	[Theory]
	[InlineData("Roster Member", "roster member", true)]
	[InlineData("fan", "admin", false)]
	public void Team_roles_compare_without_case(string role, string expected, bool same)
		=> Assert.Equal(same, role.EqualsIgnoreCase(expected));
}
