/*
 * Code-behind for a reusable XAML view whose constructor only builds the markup-defined content.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace LanvaNix.Features.Team;

public partial class PrivateTeamCell : ContentView
{
	public PrivateTeamCell()
	{
		InitializeComponent();
	}
}
