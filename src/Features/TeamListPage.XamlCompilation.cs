using Microsoft.Maui.Controls.Xaml;

namespace LanvaNix.Features
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TeamListPage 
	{
	}
}
