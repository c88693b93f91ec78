/*
 * Hosts TeamGalleriesViewModel through the shared MauiContentPage base and hides the Shell tab bar
 * each time the page appears.
 */
using LanvaNix._Common;

namespace LanvaNix.Features;

public partial class TeamGalleriesPage : MauiContentPage<TeamGalleriesViewModel>
{
    public TeamGalleriesPage(TeamGalleriesViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);
    }
}
