/*
 * A view model that takes a WebViewItem from Shell query navigation and exposes it as an
 * observable property for binding.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common;

namespace LanvaNix.Features.WebView;

[QueryProperty(nameof(WebViewItem), nameof(WebViewItem))]

public partial class WebViewViewModel : BaseViewModel
{
    [ObservableProperty]
    protected WebViewItem webViewItem;

    public WebViewViewModel()
    {
    }
}
