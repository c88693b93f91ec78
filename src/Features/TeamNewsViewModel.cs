/*
 * Lists a team's news articles. Navigation passes the team under the "TeamInfo" query key, which
 * TeamNewsQueryProperty.Create builds and which fills TeamInfo. Load then queues LoadAsync on the
 * main thread. LoadAsync fetches the articles from TeamService and wraps each one in a
 * TeamNewsArticleViewItem holding ready-to-show text. Selecting an article navigates to the
 * article route and passes both the article and the team.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
    public static class TeamNewsQueryProperty
    {
        /// <summary>
        /// Returns null rather than a dictionary that holds a null team. The key must match the
        /// QueryProperty name on TeamNewsViewModel, or the team never reaches TeamInfo.
        /// </summary>
        public static Dictionary<string, object> Create(TeamInfo teamInfo)
        {
            if (teamInfo != null)
            {
                return new Dictionary<string, object> { { "TeamInfo", teamInfo } };
            }

            return null;
        }
    }

    [QueryProperty(nameof(TeamInfo), "TeamInfo")]
    public partial class TeamNewsViewModel : BaseViewModel
    {
        #region Fields (Partial)

        [ObservableProperty]
        private TeamInfo _teamInfo;

        [ObservableProperty]
        private ObservableCollection<TeamNewsArticleViewItem> _items;

        #endregion

        #region Constructors

        public TeamNewsViewModel(TeamService teamService)
        {
            TeamService = teamService ?? throw new System.ArgumentNullException(nameof(teamService));
        }

        #endregion

        #region Properties

        protected TeamService TeamService { get; }

        #endregion

        #region Methods

        public virtual void Load()
        {
            // LoadAsync sets the bindable Items and IsLoading, so it is started on the main
            // thread. This method returns before loading finishes, and LoadAsync catches its own
            // errors.
            MainThread.BeginInvokeOnMainThread(async () => await LoadAsync());
        }

        [RelayCommand]
        protected virtual void NewsArticleSelected(TeamNewsArticleViewItem article)
        {
            // Passes the current team along with the chosen article.
            Navigation.NavigateTo(Routes.Instance.TeamNewsArticleRoute,
                TeamNewsArticleQueryProperty.Create(article, TeamInfo));
        }

        [RelayCommand]
        protected virtual void NavigateBack()
        {
            Navigation.NavigateBack();
        }
        #endregion

        #region Methods (Protected)
        protected virtual async Task LoadAsync()
        {
            IsLoading = true;

            try
            {
                // Without a team id, nothing is fetched and the previous Items stay in place. The
                // finally block still clears IsLoading on this early return.
                if (TeamInfo?.Id == null)
                {
                    return;
                }

                // A fresh collection replaces the old one before the fetch. Repeated loads
                // therefore never duplicate articles, and the list is empty while the request is
                // pending.
                Items = new ObservableCollection<TeamNewsArticleViewItem>();

                var news = await TeamService.GetTeamNewsArticlesAsync(TeamInfo?.Id.ToString());

                foreach (var item in news)
                {
                    // The time is shown in local time, formatted with the current culture's
                    // abbreviated day and month names and a two-digit 12-hour clock with AM/PM. A
                    // missing date falls back to default(DateTime) and is still formatted rather
                    // than skipped.
                    var displayDate = (item?.NewsDate?.ToUniversalTime().ToLocalTime()).GetValueOrDefault()
                        .ToString("ddd, MMM d, yyyy 'at' hh:mm tt");

                    // PlaceholderLetters come from the team name's initials. ShowThumbnail is true
                    // only when the article has a large thumbnail.
                    Items.Add(new TeamNewsArticleViewItem
                    {
                        NewsArticle = item,
                        DisplayNewsDate = displayDate,
                        PlaceholderLetters = TeamInfo?.Name.GetInitials(),
                        DisplayByAuthor = string.Format(AppResources.ByAutor, item.Author),
                        ShowThumbnail = item.Thumbnails?.Large != null ? true : false
                    });
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including one from the fetch, goes to HandleError. Articles added
                // before the failure stay in the list.
                HandleError(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Row model for one article: the raw article plus the display strings and thumbnail flag that
    /// LoadAsync computes.
    /// </summary>
    public class TeamNewsArticleViewItem : ViewItem
    {
        #region Properties

        public TeamNewsArticle NewsArticle { get; set; }

        public string DisplayNewsDate { get; set; }

        public string PlaceholderLetters { get; set; }

        public string DisplayByAuthor { get; set; }

        public bool ShowThumbnail { get; set; }

        #endregion
    }
}
