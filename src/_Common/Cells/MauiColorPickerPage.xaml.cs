/*
 * Page where the user picks a color and returns it to the previous page. The starting color
 * arrives through the "Color" query parameter and is shown in OnAppearing. Each later picker
 * change updates SelectedColor and the preview. The Select toolbar item navigates back with
 * SelectedColor under the same key.
 */
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common.Utils;

namespace LanvaNix._Common.Cells;


[QueryProperty(nameof(SelectedColor), "Color")]
public partial class MauiColorPickerPage : ContentPage
{
	/// <summary>
	/// The first PickedColorChanged event only sets this flag, so it does not replace the color
	/// received by query.
	/// </summary>
	protected bool init = false;
   public Color SelectedColor { get; set; }
	public MauiColorPickerPage()
	{
		InitializeComponent();

		ToolbarItems.Add(new ToolbarItem { Text = LanvaNix.Resources.Strings.AppResources.Select, Command = ClosePickerCommand });
		Title = LanvaNix.Resources.Strings.AppResources.SelectColor;
	}

	
	protected override void OnAppearing()
	{
		base.OnAppearing();
		Shell.SetTabBarIsVisible(this, false);
		Shell.SetNavBarIsVisible(this, true);

		if (SelectedColor != null)
		{
			UpdateColorItems(SelectedColor);
		}
	}

	

	[RelayCommand]
	protected virtual void ClosePicker()
	{
		// Uses the "Color" key that the QueryProperty also reads.
		_Common.Utils.Navigation.NavigateBack(new Dictionary<string, object>{
			{ "Color", this.SelectedColor }
		}, "..");
	}

	private void ColorPicker_PickedColorChanged(object sender, ColorPicker.Maui.PickedColorChangedEventArgs e)
	{
		if (init)
		{
			UpdateColorItems(e.NewPickedColorValue);
		}
		init = true;
	}
	protected virtual void UpdateColorItems(Color color)
	{
		// A null color leaves SelectedColor and the preview unchanged.
		if (color == null)
		{
			return;
		}
		SelectedColor = color;

		// Each preview control is updated only if a control with that name and type is found.
		if (this.FindByName("colorBox") is Frame colorBox)
		{
			colorBox.BackgroundColor = SelectedColor;
		}
		if (this.FindByName("colorHex") is Label colorHex)
		{
			// Dark colors get white text and light ones black; for example, a luminosity of 0.2 is
			// below 0.5, so the text is white.
			var grayThreshold = 0.5;
			var color2 = SelectedColor.GetLuminosity() < grayThreshold ? Colors.White : Colors.Black;
			colorHex.TextColor = color2;
			colorHex.Text = SelectedColor.ToHex();
		}
	}
}
