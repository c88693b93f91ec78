// Stands in for Maui.ColorPicker (namespace ColorPicker.Maui, xmlns "https://trungnt2910.github.io/schemas/maui/2022/colorpicker"):
// a view holding the picked colour and its layout settings; each change of the picked colour raises PickedColorChanged,
// as does its first showing in a page (the real view reports the colour under its pointer when it first draws).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

[assembly: XmlnsDefinition("https://trungnt2910.github.io/schemas/maui/2022/colorpicker", "ColorPicker.Maui")]

namespace ColorPicker.Maui
{
	public enum ColorFlowDirection
	{
		Horizontal,
		Vertical
	}

	public enum ColorSpectrumStyle
	{
		TintToHueToShadeStyle
	}

	public class PickedColorChangedEventArgs : EventArgs
	{
		public PickedColorChangedEventArgs(Color oldPickedColorValue, Color newPickedColorValue)
		{
			OldPickedColorValue = oldPickedColorValue;
			NewPickedColorValue = newPickedColorValue;
		}

		public Color OldPickedColorValue { get; }

		public Color NewPickedColorValue { get; }
	}

	public class ColorPicker : ContentView
	{
		public static readonly BindableProperty PickedColorProperty =
			BindableProperty.Create(nameof(PickedColor), typeof(Color), typeof(ColorPicker), Colors.Black, BindingMode.TwoWay,
				propertyChanged: (b, o, n) => ((ColorPicker)b).PickedColorChanged?.Invoke(b, new PickedColorChangedEventArgs((Color)o, (Color)n)));

		public static readonly BindableProperty ColorFlowDirectionProperty =
			BindableProperty.Create(nameof(ColorFlowDirection), typeof(ColorFlowDirection), typeof(ColorPicker), ColorFlowDirection.Horizontal);

		public static readonly BindableProperty ColorSpectrumStyleProperty =
			BindableProperty.Create(nameof(ColorSpectrumStyle), typeof(ColorSpectrumStyle), typeof(ColorPicker), ColorSpectrumStyle.TintToHueToShadeStyle);

		public static readonly BindableProperty PointerRingBorderUnitsProperty =
			BindableProperty.Create(nameof(PointerRingBorderUnits), typeof(double), typeof(ColorPicker), 0.3);

		public static readonly BindableProperty PointerRingDiameterUnitsProperty =
			BindableProperty.Create(nameof(PointerRingDiameterUnits), typeof(double), typeof(ColorPicker), 0.6);

		/// <summary>
		/// The pointer ring numbers are only stored: PickedColor does not follow them. In the real
		/// view, the colour under the ring becomes the picked colour.
		/// </summary>
		public static readonly BindableProperty PointerRingPositionXUnitsProperty =
			BindableProperty.Create(nameof(PointerRingPositionXUnits), typeof(double), typeof(ColorPicker), 0.5);

		public static readonly BindableProperty PointerRingPositionYUnitsProperty =
			BindableProperty.Create(nameof(PointerRingPositionYUnits), typeof(double), typeof(ColorPicker), 0.5);

		public event EventHandler<PickedColorChangedEventArgs> PickedColorChanged;

		bool shown;

		protected override void OnParentSet()
		{
			base.OnParentSet();
			if (Parent != null && !shown)
			{
				shown = true;
				// Old and new are both the current PickedColor here, and no colour is read from a
				// pointer. Because shown is never cleared, a later re-parenting raises nothing.
				PickedColorChanged?.Invoke(this, new PickedColorChangedEventArgs(PickedColor, PickedColor));
			}
		}

		public Color PickedColor
		{
			get => (Color)GetValue(PickedColorProperty);
			set => SetValue(PickedColorProperty, value);
		}

		public ColorFlowDirection ColorFlowDirection
		{
			get => (ColorFlowDirection)GetValue(ColorFlowDirectionProperty);
			set => SetValue(ColorFlowDirectionProperty, value);
		}

		public ColorSpectrumStyle ColorSpectrumStyle
		{
			get => (ColorSpectrumStyle)GetValue(ColorSpectrumStyleProperty);
			set => SetValue(ColorSpectrumStyleProperty, value);
		}

		public double PointerRingBorderUnits
		{
			get => (double)GetValue(PointerRingBorderUnitsProperty);
			set => SetValue(PointerRingBorderUnitsProperty, value);
		}

		public double PointerRingDiameterUnits
		{
			get => (double)GetValue(PointerRingDiameterUnitsProperty);
			set => SetValue(PointerRingDiameterUnitsProperty, value);
		}

		public double PointerRingPositionXUnits
		{
			get => (double)GetValue(PointerRingPositionXUnitsProperty);
			set => SetValue(PointerRingPositionXUnitsProperty, value);
		}

		public double PointerRingPositionYUnits
		{
			get => (double)GetValue(PointerRingPositionYUnitsProperty);
			set => SetValue(PointerRingPositionYUnitsProperty, value);
		}
	}
}
