namespace LanvaNix._Common.Components;

public partial class SeparatorComponent : BoxView
{
	/// <summary>
	/// A BoxView whose constructor only loads its look from its XAML.
	/// </summary>
	public SeparatorComponent()
	{
		InitializeComponent();
	}
}
