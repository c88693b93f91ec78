/*
 * Adds nothing to its base; only its type routes it to the banner template.
 */
namespace LanvaNix.Features
{
	public class FanViewingBannerItem : TeamDetailOptionItem
	{
		public FanViewingBannerItem()
		{
		}
	}
}
