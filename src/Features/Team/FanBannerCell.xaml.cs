/*
 * A content view whose layout comes entirely from its XAML, loaded in the constructor.
 */
namespace LanvaNix.Features.Team;

public partial class FanBannerCell : ContentView
{
	public FanBannerCell()
	{
		InitializeComponent();
	}
}
