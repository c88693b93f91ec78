namespace LanvaNix._Common.Components;

using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Services;
using System.Diagnostics.CodeAnalysis;
using Command = Microsoft.Maui.Controls.Command;

/// <summary>
/// Represents a custom view.
/// </summary>
public partial class AvatarComponent : ContentView
{
    #region Fields & Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="AvatarComponent"/> class.
    /// </summary>
    public AvatarComponent()
    {
        this.InitializeComponent();
        this.BindingContext = new AvatarComponentModel();
    }
    #endregion
}

/// <summary>
/// Represents a view binding context and content that supports model-view-viewModel (MVVM) pattern.
/// </summary>
public partial class AvatarComponentModel : BaseCellModel
{
    [ObservableProperty]
    private string imageUrl;

    [ObservableProperty]
    private bool showUpdateAvatarCameraIcon;

    /// <summary>
    /// Gets or sets the height of the object.
    /// </summary>
    /// <value>The height of the object.</value>
    public int HeightRequest { get; set; }

    /// <summary>
    /// Gets the corner radius.
    /// </summary>
    /// <value>
    /// The corner radius.
    /// </value>
    public int CornerRadius => HeightRequest / 2;

    /// <summary>
    /// Gets the PlaceHolderTextSize.
    /// </summary>
    /// <value>
    /// The size of the PlaceHolder text.
    /// </value>
    public int PlaceHolderTextSize => CornerRadius - 5;

    /// <summary>
    /// Gets or sets the placeholder letters.
    /// </summary>
    /// <value>
    /// The placeholder letters.
    /// </value>
    public string PlaceholderLetters { get; set; }

    /// <summary>
    /// Gets a value indicating whether ShowImage.
    /// </summary>
    public bool ShowImage => !string.IsNullOrWhiteSpace(this.ImageUrl);

    /// <summary>
    /// Gets or sets the color of the background.
    /// </summary>
    /// <value>
    /// The color of the background.
    /// </value>
    public Color BackgroundColor { get; set; }

    /// <summary>
    /// Gets or sets the update avatar command.
    /// </summary>
    /// <value>
    /// The update avatar command.
    /// </value>
    public Command UpdateAvatarCommand { get; set; }

    /// <summary>
    /// Gets the margin of the avatar camera icon.
    /// </summary>
    /// <value>
    /// The avatar camera icon margin.
    /// </value>
    public Thickness AvatarCameraIconMargin => new(this.HeightRequest * 0.75, this.HeightRequest * 0.75, 0, 0);

    public bool HasShadow { get; set; } = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="AvatarComponentModel"/> class.
    /// </summary>
    public AvatarComponentModel()
    {
        this.ShowUpdateAvatarCameraIcon = false;

        if (Application.Current.Resources.TryGetValue("PrimaryLight", out var backgroundColor))
        {
            this.BackgroundColor = (Color)backgroundColor;
        }
        else
        {
            this.BackgroundColor = Colors.LightGray;
        }
    }
}
