/*
 * Code-behind for the avatar header view; it only loads the markup and never sets a binding
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace LanvaNix._Common.Cells;

public partial class LargeAvatarNavigationCell : ContentView
{
	public LargeAvatarNavigationCell()
	{
		InitializeComponent();
	}
}
