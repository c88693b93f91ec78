/*
 * Lets the user pick a game length from preset options, whose taps run DurationSelectedCommand
 * with their minutes, or by typing hours and minutes that are totalled on Completed. Both paths
 * reach DurationSelected, which raises Close, clears the entries and passes the minutes to the
 * ManageGameViewModel taken from the binding context.
 */
using CommunityToolkit.Mvvm.Input;
using LanvaNix.Behaviors;
using LanvaNix.Features.AddGame;

namespace LanvaNix.Features.Team.AddGame;

public partial class DurationSelectionView : ContentView
{
    public event EventHandler Close;
    protected ManageGameViewModel ViewModel { get; set; }

    public DurationSelectionView()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // ViewModel is only set here, so DurationSelected needs a ManageGameViewModel binding
        // context first.
        if (BindingContext is ManageGameViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }

    [RelayCommand]
    protected virtual void DurationSelected(int minutes)
    {
        Close?.Invoke(this, null);

        customHoursEntry.Text = string.Empty;
        customMinutesEntry.Text = string.Empty;

        ViewModel.DurationSelected(minutes);
    }

    protected virtual void CustomDurationEntered(object sender, EventArgs e)
    {
        var hours = 0;
        var minutes = 0;

        // Empty or unparsable text leaves 0, so 1 hour and 30 minutes give 90.
        int.TryParse(customHoursEntry.Text, out hours);
        int.TryParse(customMinutesEntry.Text, out minutes);

        var totalMinutes = (hours * 60) + minutes;

        // A total of zero or less is ignored and the panel stays open.
        if (totalMinutes > 0)
        {
            DurationSelected(totalMinutes);
        }
    }

    private void Label_Flash(object sender, TappedEventArgs e)
    {
        if (sender is Label label)
        {
            GlobalBehaviors.ButtonFlashLabel(label);
        }
    }

    private void Cancel_Tapped(object sender, TappedEventArgs e)
    {
        Label_Flash(sender, e);
        Close?.Invoke(this, null);
    }

    private void EntryTextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender is Entry entry)
        {
            // Removing dots keeps the input whole, so "1.5" becomes "15".
            if (entry.Text.Contains('.'))
            {
                entry.Text = entry.Text.Replace(".", string.Empty);
            }
        }
    }
}
