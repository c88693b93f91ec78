/*
 * Implements a circular avatar as an AbsoluteLayout whose XAML binds to bindable properties for
 * image, size, border, placeholder letters, shadow, colour and an optional top badge. Three
 * read-only properties are computed from those values instead of being stored. The
 * OnPropertyChanged override raises their change notifications whenever their source property
 * changes, so bindings to them stay current.
 */
using LanvaNix._Common.Utils;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace LanvaNix._Common.Components;

public partial class Avatar : AbsoluteLayout, INotifyPropertyChanged
{
    public static BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(Avatar), default);
    public static BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(int), typeof(Avatar), 48);
    public static BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Brush), typeof(Avatar), default);
    public static BindableProperty PlaceholderLettersProperty = BindableProperty.Create(nameof(PlaceholderLetters), typeof(string), typeof(Avatar), default);
    public static BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Avatar), false);
    /// <summary>
    /// The default colour is resolved through ColorUtil once, when these static fields are
    /// initialized, not each time an Avatar is created.
    /// </summary>
    public static BindableProperty AvatarColorProperty = BindableProperty.Create(nameof(AvatarColor), typeof(Color), typeof(Avatar), ColorUtil.GetColorFromResource("PrimaryLight"));
    public static BindableProperty ShowTopBadgeProperty = BindableProperty.Create(nameof(ShowTopBadge), typeof(bool), typeof(Avatar));
    public static BindableProperty TopBadgeColorProperty = BindableProperty.Create(nameof(TopBadgeColor), typeof(Color), typeof(Avatar));
    public static BindableProperty TopBadgeHeightProperty = BindableProperty.Create(nameof(TopBadgeHeight), typeof(int), typeof(Avatar), 14);
    public static BindableProperty TopBadgeImageSourceProperty = BindableProperty.Create(nameof(TopBadgeImageSource), typeof(ImageSource), typeof(Avatar));
    

    public Avatar()
	{
		InitializeComponent();
	}

    public string ImageUrl { get => (string)GetValue(ImageUrlProperty); set => SetValue(ImageUrlProperty, value); }
    
    public int Size { get => (int)GetValue(SizeProperty); set => SetValue(SizeProperty,  value); }

    public Brush BorderColor { get => (Brush)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }

    /// <summary>
    /// Half the size, using integer division, so the frame becomes a circle: Size 48 gives 24, and
    /// an odd Size 45 gives 22.
    /// </summary>
    public int FrameCornerRadius { get => Size / 2; }
    
    public string PlaceholderLetters { get => (string)GetValue(PlaceholderLettersProperty); set => SetValue(PlaceholderLettersProperty, value); }

    public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }

    public Color AvatarColor { get => (Color)GetValue(AvatarColorProperty); set => SetValue(AvatarColorProperty, value); }

    public bool ShowTopBadge { get => (bool)GetValue(ShowTopBadgeProperty); set => SetValue(ShowTopBadgeProperty, value); }

    public Color TopBadgeColor { get => (Color)GetValue(TopBadgeColorProperty); set => SetValue(TopBadgeColorProperty, value); }

    public int TopBadgeHeight { get => (int)GetValue(TopBadgeHeightProperty); set => SetValue(TopBadgeHeightProperty, value); }

    /// <summary>
    /// Same rule as FrameCornerRadius: the default height 14 gives a radius of 7, making the badge
    /// pill-shaped.
    /// </summary>
    public int TopBadgeCornerRadius { get => TopBadgeHeight / 2; }

    public ImageSource TopBadgeImageSource { get => (ImageSource)GetValue(TopBadgeImageSourceProperty); set => SetValue(TopBadgeImageSourceProperty, value); }

    /// <summary>
    /// True when ImageUrl is null, empty or only whitespace, so the letters replace a missing
    /// image.
    /// </summary>
    public bool ShowPlaceHolderLetters { get => string.IsNullOrWhiteSpace(ImageUrl); }

    /// <summary>
    /// SetValue reports changes under each bindable property's own name, which is why the nameof
    /// comparisons below match.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Derived properties have no backing store, so without these forwarded notifications their
        // bindings would keep their first value.
        if (propertyName == nameof(Size)) base.OnPropertyChanged(nameof(FrameCornerRadius));
        if (propertyName == nameof(TopBadgeHeight)) base.OnPropertyChanged(nameof(TopBadgeCornerRadius));
        if (propertyName == nameof(ImageUrl)) base.OnPropertyChanged(nameof(ShowPlaceHolderLetters));
    }
}
