/*
 * Entry types for the add-team list: an empty base type for the collection, a card with image,
 * text and a button command, and a two-line help entry with a hyperlink command.
 */
namespace LanvaNix.Features
{
    public class BaseAddTeamItem { }

    public class AddTeamCardViewItem : BaseAddTeamItem
    {
        public string ImageSource { get; set; }
        public string CardTitle { get; set; }
        public string CardDescription { get; set; }
        public string ButtonText { get; set; }


        public Command ButtonCommand { get; set; }
    }

    public class AddTeamHelpItem : BaseAddTeamItem
    {
        public string Line1Text { get; set; }
        public string Line2Text { get; set; }

        public string HyperLinkText { get; set; }

        public Command HyperLinkCommand { get; set; }
    }

}
