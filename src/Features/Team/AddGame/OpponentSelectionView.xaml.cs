/*
 * Lets the user add opponents: the bound ManageGameViewModel receives each trimmed non-blank name
 * typed into the entry, tapped labels flash, and tapping done raises Close.
 */
using LanvaNix.Behaviors;
using LanvaNix.Features.AddGame;

namespace LanvaNix.Features.Team.AddGame;

public partial class OpponentSelectionView : ContentView
{
	protected ManageGameViewModel ViewModel { get; set; }

    public OpponentSelectionView()
	{
		InitializeComponent();
	}

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // The cast yields null when the context is not a ManageGameViewModel.
        this.ViewModel = this.BindingContext as ManageGameViewModel;
    }

    public event EventHandler? Close;

    void Label_Flash(object sender, TappedEventArgs e)
    {
        if (sender is Label label)
        {
            GlobalBehaviors.ButtonFlashLabel(label);
        }
    }

    void Done_Tapped(object sender, TappedEventArgs e)
    {
        this.Label_Flash(sender, e);

        // Close is raised only if something has subscribed.
        this.Close?.Invoke(this, null);
    }

    void AddOpponentButtonClicked(object sender, EventArgs e)
    {
        // Whitespace-only input adds nothing; " Ann " is added as "Ann" and the entry is then
        // cleared.
        if (!string.IsNullOrWhiteSpace(newOpponentEntry.Text))
        {
            this.ViewModel.AddOpponent(newOpponentEntry.Text.Trim());

            newOpponentEntry.Text = string.Empty;
        }
    }
}
