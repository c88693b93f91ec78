/*
 * Builds the add-team screen's list. Load replaces Items with a search-team card, a create-team
 * card and a help entry, each holding a command that navigates through the shared Navigation
 * service. The help entry's command wraps a title and URL in a WebViewItem and passes it as a
 * named parameter to the web view route. Items has no initial value, so the list has nothing to
 * show until Load runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.Features.WebView;
using LanvaNix.Resources.Strings;
using System.Collections.ObjectModel;
using Command = Microsoft.Maui.Controls.Command;

namespace LanvaNix.Features
{
    public partial class AddTeamViewModel : BaseViewModel
    {

        /// <summary>
        /// The generated Items property raises change notification, so assigning a new collection
        /// in Load updates the bound list.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<BaseAddTeamItem> items;

        /// <summary>
        /// RelayCommand generates a NavigateBackCommand for binding; virtual so subclasses can
        /// override it.
        /// </summary>
        [RelayCommand]
        protected virtual void NavigateBack()
        {
            Navigation.NavigateBack();
        }

        public virtual void Load()
        {
            // A new collection on each call keeps repeated Load calls from duplicating entries.
            Items = new ObservableCollection<BaseAddTeamItem>();
            Items.Clear();

            // Insertion order is display order: search card, create card, then help entry.
            Items.Add(new AddTeamCardViewItem()
            {
                ImageSource = ImageResourceManager.MagnifyingGlass,
                CardTitle = AppResources.TeamSearch,
                CardDescription = AppResources.TeamSearchCardDescription,
                ButtonText = AppResources.TeamSearchButtonText,
                ButtonCommand = new Command(() => Navigation.NavigateTo(Common.Routes.Instance.SearchTeamRoute, animate: true))
            });

            Items.Add(new AddTeamCardViewItem()
            {
                ImageSource = ImageResourceManager.TeamRoster,
                CardTitle = AppResources.NewTeam,
                CardDescription = AppResources.CreateTeamCardDescription,
                ButtonText = AppResources.CreateTeam,
                ButtonCommand = new Command(() => Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditTeamRoute, animate: true))
            });

            Items.Add(new AddTeamHelpItem()
            {
                Line1Text = AppResources.StillLookingForMoreInformation,
                Line2Text = AppResources.TakeaLookAtOur,
                HyperLinkText = AppResources.HelpArticle,
                HyperLinkCommand = new Command(()=> NavigateToHelpWebView())

            });

        }

        /// <summary>
        /// Reached from the help entry's hyperlink command set up in Load.
        /// </summary>
        protected virtual void NavigateToHelpWebView()
        {
            var webViewItem = new WebViewItem()
            {
                Title = AppResources.FindAndFollowTeams,
                Url = AppResources.FindFollowTeamsUrl
            };

            // The WebViewItem is passed under the string key "WebViewItem", so whatever reads it
            // after navigation must use that exact key.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
            { "WebViewItem", webViewItem },
            };

            Navigation.NavigateTo(Common.Routes.Instance.Webview, parameters, animate: true);
        }


    }
}
