/*
 * Constructs this page by loading its XAML-defined layout.
 */
using CommunityToolkit.Maui.Views;
using LanvaNix._Common;
using LanvaNix.Features.AddGame;

namespace LanvaNix.Features.Team.AddGame;

public partial class ManageGamePage : BaseContentPage
{
	public ManageGamePage()
	{
		// Controls declared in XAML exist only after this call.
		InitializeComponent();
	}
}
