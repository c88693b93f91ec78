/*
 * Code-behind for an AbsoluteLayout that only builds its XAML-declared content on construction.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells.Components;

public partial class AvatarImageComponent : AbsoluteLayout
{
	public AvatarImageComponent()
	{
		InitializeComponent();
	}
}
