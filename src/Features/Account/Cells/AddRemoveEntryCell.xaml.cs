/*
 * When the editor gains focus and the bound add/remove entry item is not removable, the item's
 * Action is invoked with that item.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Account.Cells;

public partial class AddEntryCell : ContentView
{
    public AddEntryCell()
	{
		InitializeComponent();
	}

	protected virtual void Editor_Focused(object sender, FocusEventArgs e)
	{
		var item = BindingContext as AddRemoveEntryViewItem;
		if (item != null && !item.IsRemovable)
		{
			item.Action?.Invoke((ViewItem)item);
		}
	}
}
