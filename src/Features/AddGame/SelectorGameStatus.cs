/*
 * Wraps an event game status so a list can show its formatted text and track whether it is
 * selected.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix.Data;
using LanvaNix.ExtensionMethods;

namespace LanvaNix.Features.AddGame
{
    public partial class SelectorGameStatus : _Common.Cells.Models.ViewItem<EventGameStatus>
    {
        public string GameStatus
        {
            get { return Value.GameStatusFormattedString(); }
        }

        /// <summary>
        /// The toolkit generates an IsSelected property from this field, which raises change
        /// notifications when set.
        /// </summary>
        [ObservableProperty]
        public bool isSelected;
    }
}
