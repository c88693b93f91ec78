using CommunityToolkit.Maui.Views;

namespace LanvaNix.Library.Utilities;

/// <summary>The busy spinner that ProgressIndicator shows over the current page.</summary>
public partial class SpinnerPopup : Popup
{
	public SpinnerPopup()
	{
		InitializeComponent();
	}
}
