using System.Reflection;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;

namespace LanvaNix.Tests;

public class AppResourcesTests
{
	[Fact]
	public void Every_string_the_Designer_names_reads_back_non_empty()
	{
		var properties = typeof(AppResources)
			.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
			.Where(p => p.PropertyType == typeof(string))
			.ToList();

		Assert.True(properties.Count > 400);
		var empty = properties.Where(p => string.IsNullOrWhiteSpace((string)p.GetValue(null))).Select(p => p.Name).ToList();
		Assert.Empty(empty);
	}

	[Fact]
	public void The_localization_manager_reads_the_same_strings()
	{
		Assert.Equal(AppResources.ActivePlayers, LocalizationResourceManager.Instance["ActivePlayers"]);
		Assert.Equal("Active Players", AppResources.ActivePlayers);
	}
}
