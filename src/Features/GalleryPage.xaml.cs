/*
 * Gallery page that receives its view model through the constructor and hands it to the
 * MauiContentPage base.
 */
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix.Services;

namespace LanvaNix.Features;

public partial class GalleryPage : MauiContentPage<BaseGalleryViewModel>
{
    public GalleryPage(BaseGalleryViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Set on each appearance, so the shell tab bar stays hidden when navigating back here.
        Shell.SetTabBarIsVisible(this, false);
    }
}
