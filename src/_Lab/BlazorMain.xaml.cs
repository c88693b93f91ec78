using Microsoft.AspNetCore.Components.WebView.Maui;
using LanvaNix.Services.Context;
using LanvaNix.Services.Files;

namespace LanvaNix._Lab;
public partial class BlazorMain : ContentPage
{
      public BlazorMain()
	{
		InitializeComponent();
	}
}
