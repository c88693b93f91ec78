/*
 * Both presets and custom hours and minutes end in ArrivalTimeSelected, which raises Close, clears
 * the entries and passes the minutes to the bound ManageGameViewModel; Cancel only raises Close.
 */
using CommunityToolkit.Mvvm.Input;
using LanvaNix.Behaviors;
using LanvaNix.Features.AddGame;

namespace LanvaNix.Features.Team.AddGame;

public partial class ArrivalTimeSelectionView : ContentView
{
	public ArrivalTimeSelectionView()
	{
		InitializeComponent();
	}

	protected ManageGameViewModel ViewModel { get; set; }

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

		// Any other context leaves ViewModel unchanged.
		if (BindingContext is ManageGameViewModel viewModel)
			ViewModel = viewModel;
	}

	/// <summary>
	/// Generates ArrivalTimeSelectedCommand, which the preset cells bind to.
	/// </summary>
	[RelayCommand]
	protected virtual void ArrivalTimeSelected(int minutes)
	{
		Close?.Invoke(this, null);
		customHoursEntry.Text = string.Empty;
		customMinutesEntry.Text = string.Empty;
		ViewModel.ArrivalTimeSelected(minutes);
	}

	protected virtual void CustomArrivalTimeEntered(object sender, EventArgs e)
	{
		// An empty or unparsable entry yields 0, so hours "1" and minutes "30" give 90.
		int.TryParse(customHoursEntry.Text, out int hours);
		int.TryParse(customMinutesEntry.Text, out int minutes);
		var totalMinutes = (hours * 60) + minutes;

		// Totals of zero or less leave the view open.
		if (totalMinutes > 0)
		{
			ArrivalTimeSelected(totalMinutes);
		}
	}

	// Events
	public event EventHandler Close;

	void Label_Flash(object sender, TappedEventArgs e)
	{
		if (sender is Label label)
			label.ButtonFlashLabel();
	}

	void Cancel_Tapped(object sender, TappedEventArgs e)
	{
		Label_Flash(sender, e);
		Close?.Invoke(this, null);
	}

	void Entry_TextChanged(object sender, TextChangedEventArgs e)
	{
		// Dots are stripped so a decimal cannot make int.TryParse fail.
		if (sender is Entry entry && entry.Text.Contains("."))
			entry.Text = entry.Text.Replace(".", string.Empty);
	}
}
