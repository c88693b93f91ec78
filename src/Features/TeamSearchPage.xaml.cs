/*
 * Search page that sends trimmed search-bar text to its view model and hides the keyboard whenever
 * the result list scrolls.
 */
using LanvaNix._Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Platforms.Helper;

namespace LanvaNix.Features;

public partial class TeamSearchPage : MauiContentPage<TeamSearchViewModel>
{
	public TeamSearchPage(TeamSearchViewModel viewModel)
		: base(viewModel)
	{
		InitializeComponent();

		// Removing the handler before adding it keeps it subscribed only once.
		collectionView.Scrolled -= CollectionViewScrolled;
		collectionView.Scrolled += CollectionViewScrolled;
	}

	protected override void OnPageLoaded()
	{
		base.OnPageLoaded();

		containerView.CorrectFullScreenHeightiOSHack(44f, 0f);
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();

		Shell.SetNavBarIsVisible(this, true);
		Shell.SetTabBarIsVisible(this, false);
	}

	private void SearchBarTextChanged(object sender, TextChangedEventArgs e)
	{
		// Null text stays null; otherwise surrounding whitespace is dropped, so " ab " searches
		// "ab".
		ViewModel.PerformSearch(searchBar.Text?.Trim());
	}

	protected virtual void CollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
	{
		KeyboardHelper.HideKeyboard();
	}
}
