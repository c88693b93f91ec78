/*
 * A ViewItem whose generated Title and IsVisible properties raise change notifications when set.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace LanvaNix._Common.Cells.Models;

public partial class GenericDeleteItemCellViewItem: ViewItem
{
	[ObservableProperty] 
	string _title;

	[ObservableProperty] 
	bool _isVisible;
}
