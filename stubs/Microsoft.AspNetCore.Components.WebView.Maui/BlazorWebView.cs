// Stands in for Microsoft.AspNetCore.Components.WebView.Maui (BlazorWebView, RootComponent): a view that holds its host page and
// root components and renders nothing. Both are put in the default MAUI XAML namespace, where the XAML names them.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "Microsoft.AspNetCore.Components.WebView.Maui")]

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
	public class RootComponent
	{
		public string Selector { get; set; }

		public Type ComponentType { get; set; }
	}

	public class BlazorWebView : View
	{
		public string HostPage { get; set; }

		public ObservableCollection<RootComponent> RootComponents { get; } = new();
	}
}
