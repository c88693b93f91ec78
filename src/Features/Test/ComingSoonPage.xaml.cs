/*
 * A page that only loads its markup and has no other code.
 */
namespace LanvaNix.Features.Test;

public partial class ComingSoonPage : ContentPage
{
    public ComingSoonPage()
    {
        InitializeComponent();
    }
}
