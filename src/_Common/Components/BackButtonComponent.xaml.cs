/*
 * Grid-based back button view whose content is built from its XAML markup at construction.
 */
using CommunityToolkit.Maui.Behaviors;
using LanvaNix.Services;

namespace LanvaNix._Common.Components;

public partial class BackButtonComponent : Grid
{
	public BackButtonComponent()
	{
		InitializeComponent();
	}
}
