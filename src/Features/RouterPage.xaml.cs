/*
 * Fades out the logo and asks its RouterViewModel to choose a destination each time the page
 * appears, and disposes that view model when it disappears.
 */
using System.Runtime.CompilerServices;
using AsyncAwaitBestPractices;

namespace LanvaNix.Features;

public partial class RouterPage : ContentPage
{
    protected RouterViewModel ViewModel => BindingContext as RouterViewModel;

    public RouterPage(RouterViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The fade is not awaited, so the reload starts at once.
        AnimateLogoAsync().SafeFireAndForget();
        ViewModel.ReLoad();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        ViewModel.Dispose();
    }

    protected virtual async Task AnimateLogoAsync()
    {
        await logoImg.FadeTo(0.0, 1000);
        logoImg.CancelAnimations();
    }
}
