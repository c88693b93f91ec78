// Stands in for the iOS half of MAUI's named font sizes (FontSize="Large" and the like): the sizes, in points, that
// iOS's default text styles give, registered as the dependency service MAUI asks for.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace Microsoft.Maui.Platform
{
#pragma warning disable CS0612, CS0618
	public sealed class FontNamedSizeService : IFontNamedSizeService
	{
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
		{
			NamedSize.Micro => 12,
			NamedSize.Small => 14,
			NamedSize.Medium => 17,
			NamedSize.Large => 22,
			NamedSize.Body => 17,
			NamedSize.Header => 17,
			NamedSize.Title => 28,
			NamedSize.Subtitle => 22,
			NamedSize.Caption => 12,
			_ => 17,
		};

		internal static void Install() => DependencyService.Register<IFontNamedSizeService, FontNamedSizeService>();
	}
#pragma warning restore CS0612, CS0618
}
