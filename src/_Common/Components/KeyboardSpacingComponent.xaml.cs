namespace LanvaNix._Common.Components;

/// <summary>Room below a form's last field so the keyboard does not cover it.</summary>
public partial class KeyboardSpacingComponent : BoxView
{
	public KeyboardSpacingComponent()
	{
		InitializeComponent();
	}
}
