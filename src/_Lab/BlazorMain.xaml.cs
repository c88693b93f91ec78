/*
 * Content page whose constructor loads its XAML-defined layout through InitializeComponent.
 */
using Microsoft.AspNetCore.Components.WebView.Maui;

namespace LanvaNix._Lab;
public partial class BlazorMain : ContentPage
{
      public BlazorMain()
	{
		InitializeComponent();
	}
}
