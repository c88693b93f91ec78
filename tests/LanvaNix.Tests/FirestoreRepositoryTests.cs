/*
 * Runs the push registration repository through its whole life against Firestore. Each test builds
 * a repository under a fresh random user id and a fixed device name, so records from one test or
 * run stay apart from all others. The tests create, read, list, update and delete records, and
 * check that an update to a named record merges into what is stored. A last check covers how
 * ToJsonDictionary writes a fractional number.
 */
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Notifications;

namespace LanvaNix.Tests;

// O4: the push registration record is kept in Firestore through the app's PushDeviceMetadataRepository
// (a FirestoreRepository on users/{user}/{device}).
public class FirestoreRepositoryTests
{
	/// <summary>
	/// Guid format N gives 32 hex digits with no hyphens, and each call makes a new one, so every
	/// repository gets its own user path and GetAllAsync starts empty.
	/// </summary>
	static PushDeviceMetadataRepository NewRepository() => new(Guid.NewGuid().ToString("N"), "device-1");

	[Fact]
	public async Task A_record_is_created_read_listed_updated_and_deleted()
	{
		var repository = NewRepository();

		var id = await repository.CreateAsync(new PushDeviceMetadata { Token = "t1", Platform = "ios", Version = "1.0" });

		var created = await repository.GetAsync(id);
		Assert.Equal(id, created.Id);
		Assert.Equal(("t1", "ios", "1.0"), (created.Token, created.Platform, created.Version));
		Assert.Equal(new[] { id }, (await repository.GetAllAsync()).Select(r => r.Id));

		await repository.UpdateAsync(id, new PushDeviceMetadata { Token = "t2", Platform = "ios", Version = "1.1" });
		var updated = await repository.GetAsync(id);
		Assert.Equal(("t2", "1.1"), (updated.Token, updated.Version));

		await repository.DeleteAsync(id);
		Assert.Null(await repository.GetAsync(id));
		Assert.Empty(await repository.GetAllAsync());
	}

	[Fact]
	public async Task An_update_writes_the_named_record_and_keeps_fields_it_does_not_carry()
	{
		var repository = NewRepository();

		await repository.UpdateAsync("deviceMetaData", new PushDeviceMetadata { Token = "t1", Platform = "ios", Version = "1.0" });
		// An update without a token: the merge leaves the stored one in place.
		await repository.UpdateAsync("deviceMetaData", new PushDeviceMetadata { Token = null, Platform = "ios", Version = "2.0" });

		var record = await repository.GetAsync("deviceMetaData");
		Assert.Equal(("deviceMetaData", "t1", "2.0"), (record.Id, record.Token, record.Version));
		// A second repository gets a different random user, so its empty list shows that the named
		// record was written under the first user only.
		Assert.Empty(await NewRepository().GetAllAsync());
	}

	[Fact]
	public void A_fractional_number_is_written_at_double_precision()
	{
		// Assert.Equal<object> compares the boxed values, so this passes only if the dictionary
		// holds a double 0.1 and not a float or decimal of the same value.
		Assert.Equal<object>(0.1, new { Lat = 0.1 }.ToJsonDictionary()["Lat"]);
	}
}
