/*
 * Code-behind for a team list page: it binds a view model, reloads it each time the page appears
 * with light status-bar content over a transparent color, and asks for more items when the last
 * loaded item scrolls into view. The file also declares messenger payloads that carry a team or a
 * string.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Platform;
using CommunityToolkit.Mvvm.Messaging.Messages;
using LanvaNix._Common;
using LanvaNix.Services.Model;

namespace LanvaNix.Features
{
    public partial class TeamListPage : BaseContentPage
    {
        protected TeamListViewModel ViewModel { get; set; }

        /// <summary>
        /// OnPageLoaded runs only once, when the page is constructed, while LoadPage in OnAppearing
        /// runs on every appearance.
        /// </summary>
        public TeamListPage(TeamListViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            ViewModel = viewModel;
            ViewModel.OnPageLoaded();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.LoadPage();
            StatusBar.SetStyle(StatusBarStyle.LightContent);
        }

        public override CommunityToolkit.Maui.Core.StatusBarStyle GetStatusBarStyle()
        {
            return StatusBarStyle.LightContent;
        }

        public override Color GetStatusBarColor()
        {
            return Colors.Transparent;
        }

        private void CollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // With 20 items, index 19 becoming visible triggers a load; checking
            // IsLoadingMoreItems keeps repeated scroll events from starting overlapping loads.
            if (e?.LastVisibleItemIndex == ViewModel?.Items?.Count - 1 && !ViewModel.IsLoadingMoreItems)
            {
                ViewModel.TryLoadMoreItems();
            }
        }
    }

    #region Messages

    public class TeamListDeleteItemMessage : ValueChangedMessage<TSTeam>
    {
        public TeamListDeleteItemMessage(TSTeam value) : base(value)
        {
        }
    }

    public class TeamListAddItemMessage : ValueChangedMessage<TSTeam>
    {
        public TeamListAddItemMessage(TSTeam value) : base(value)
        {
        }
    }

    public class TeamListUpdateItemMessage : ValueChangedMessage<TSTeam>
    {
        public TeamListUpdateItemMessage(TSTeam value) : base(value)
        {
        }
    }

    /// <summary>
    /// Unlike the three team list messages above, this one carries a string value.
    /// </summary>
    public class UserAvatarUpdateItemMessage : ValueChangedMessage<string>
    {
        public UserAvatarUpdateItemMessage(string value) : base(value)
        {
        }
    }

    #endregion Messages
}
