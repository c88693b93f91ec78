/*
 * A BoxView whose constructor only loads its look from its XAML.
 */
namespace LanvaNix._Common.Components;

public partial class LineSeparatorComponent : BoxView
{
	public LineSeparatorComponent()
	{
		InitializeComponent();
	}
}
