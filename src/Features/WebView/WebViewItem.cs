/*
 * Holds the title and URL of one web view entry.
 */
namespace LanvaNix.Features.WebView;

public class WebViewItem
{
    #region Properties (2) 

    public string Title { get; set; }

    public string Url { get; set; }

    #endregion Properties 
}
