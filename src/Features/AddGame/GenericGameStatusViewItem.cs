namespace LanvaNix.Features.AddGame
{
    /// <summary>
    /// An instance of a Game Status
    /// </summary>
    public class GenericGameStatusViewItem : _Common.Cells.Models.GenericInfoViewItem
    {
        public EventGameStatus GameStatus { get; set; }
    }
}
