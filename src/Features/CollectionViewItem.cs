/*
 * Extends ViewItem<string> with a selection flag, a display name and a key.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features
{
  public partial class CollectionViewItem : ViewItem<string>
  {
    /// <summary>
    /// The toolkit generates an IsSelected property that raises change notifications; DisplayName
    /// and Key do not raise them.
    /// </summary>
    [ObservableProperty] private bool isSelected;
    public string DisplayName { get; set; }
    public string Key { get; set; }
  }
}
