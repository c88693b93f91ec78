// Stands in for CommunityToolkit.Maui's AvatarView: a rounded border showing an image, or its text when there is no image.
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Views
{
	/// <summary>
	/// A Border whose content is a label bound to Text, TextColor and FontSize; setting a non-empty
	/// ImageSource swaps the label for the image, a null or empty one brings the text back, and
	/// changing CornerRadius replaces the stroke with a matching rounded rectangle.
	/// </summary>
	public class AvatarView : Border
	{
		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(nameof(Text), typeof(string), typeof(AvatarView), "?");

		public static readonly BindableProperty TextColorProperty =
			BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(AvatarView), Colors.Black);

		public static readonly BindableProperty FontSizeProperty =
			BindableProperty.Create(nameof(FontSize), typeof(double), typeof(AvatarView), 14d);

		public static readonly BindableProperty ImageSourceProperty =
			BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(AvatarView), propertyChanged: (b, o, n) => ((AvatarView)b).ShowImageOrText());

		public static readonly BindableProperty CornerRadiusProperty =
			BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(AvatarView), new CornerRadius(24),
				propertyChanged: (b, o, n) => ((AvatarView)b).StrokeShape = new RoundRectangle { CornerRadius = (CornerRadius)n });

		readonly Label label = new() { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
		readonly Image image = new() { Aspect = Aspect.AspectFill };

		public AvatarView()
		{
			StrokeShape = new RoundRectangle { CornerRadius = CornerRadius };
			label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
			label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
			label.SetBinding(Label.FontSizeProperty, new Binding(nameof(FontSize), source: this));
			ShowImageOrText();
		}

		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		public Color TextColor
		{
			get => (Color)GetValue(TextColorProperty);
			set => SetValue(TextColorProperty, value);
		}

		public double FontSize
		{
			get => (double)GetValue(FontSizeProperty);
			set => SetValue(FontSizeProperty, value);
		}

		public ImageSource ImageSource
		{
			get => (ImageSource)GetValue(ImageSourceProperty);
			set => SetValue(ImageSourceProperty, value);
		}

		public CornerRadius CornerRadius
		{
			get => (CornerRadius)GetValue(CornerRadiusProperty);
			set => SetValue(CornerRadiusProperty, value);
		}

		void ShowImageOrText()
		{
			image.Source = ImageSource;
			Content = ImageSource is null || ImageSource.IsEmpty ? label : image;
		}
	}
}
