/*
 * One team-detail option: its menu type, title, image and the command it runs when chosen.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
namespace LanvaNix.Features
{
	public partial class TeamDetailOptionItem : _Common.Cells.Models.ViewItem
    {
		public MenuItemsEnum Type { get; set; }
        public string Title { get; set; }
		public ImageSource ImageSource { get; set; }
		public Command OptionCommand { get; set; }
        /// <summary>
        /// The toolkit generator turns this field into a ShowDotIndicator property that raises
        /// change notifications, which is why the class is partial.
        /// </summary>
        [ObservableProperty]
		public bool showDotIndicator;

    }
}
