/*
 * Code-behind for a vertical stack cell whose views come from its paired XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class PersonaAvatarPrimarySecondaryStackedActionCell : VerticalStackLayout
{
	public PersonaAvatarPrimarySecondaryStackedActionCell()
	{
		// Loads the XAML-defined children; without this call the stack stays empty.
		InitializeComponent();
	}
}
