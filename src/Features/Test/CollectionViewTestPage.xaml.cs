/*
 * Fills the test CollectionView with twenty items whose Key and Value run from "1" to "20",
 * labelled "Item 1" to "Item 20". Each item's Action flips that item's IsSelected.
 */
namespace LanvaNix.Features.Test;

public partial class CollectionViewTestPage : ContentPage
{
    public CollectionViewTestPage()
    {
        InitializeComponent();

        collectionView.ItemsSource = new ObservableCollection<CollectionViewItem>(Enumerable.Range(1, 20).Select(i => new CollectionViewItem
        {
            Key = i.ToString(),
            Value = i.ToString(),
            DisplayName = $"Item {i}",
            Action = item => ((CollectionViewItem)item).IsSelected = !((CollectionViewItem)item).IsSelected
        }));
    }
}
