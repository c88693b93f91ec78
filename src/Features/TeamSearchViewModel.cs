/*
 * Drives the team search screen. A query goes to the search service, which is handed
 * OnSearchTeamAsync to fetch results and OnSearchTeamResult to turn them into list rows or
 * empty-state texts. The view binds to Items, the empty-state title, subtitle and icon, and the
 * busy flag. Page and query are shared by the first search and LoadMoreAsync, which appends later
 * pages to the existing Items. PerformSearch does not reset Page, so ResetPage has to be called
 * before a new query for it to start from page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services;
using LanvaNix.Services.Model;

namespace LanvaNix.Features
{
    public partial class TeamSearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the last query given to PerformSearch; LoadMoreAsync reuses it to fetch further
        /// pages.
        /// </summary>
        protected string query;
        protected const int ResultsPerPage = 50;
        protected const int MinimumQueryLength = 3;
        [ObservableProperty] private string emptyTitle;
        [ObservableProperty] private string emptySubtitle;
        [ObservableProperty] private bool isPerformingSearch;
        [ObservableProperty]private EmptySearchResultIconType emptyIconType;
        /// <summary>
        /// Replaced by a new collection after each valid search and appended to by LoadMoreAsync;
        /// set to null when a search result is not valid.
        /// </summary>
        [ObservableProperty]private System.Collections.ObjectModel.ObservableCollection<BaseTeamSearchItem> items;
        protected TeamService TeamService { get; set; }
        
        protected TeamSearchService SearchService { get; set; }

        /// <summary>
        /// Page number sent with every request; only ResetPage sets it back to 1.
        /// </summary>
        protected int Page = 1;

        public TeamSearchViewModel(TeamService teamService)
        {
            TeamService = teamService;
            EmptyTitle = AppResourceManager["EmptySearchTitle"].ToString();
            EmptySubtitle = AppResourceManager["EmptySearcSubTitle"].ToString();
            EmptyIconType = EmptySearchResultIconType.Default;
            IsPerformingSearch = false;
            
            SearchService = new TeamSearchService()
            {
                CacheResults = true,
                MinimumQueryLength = MinimumQueryLength
            };
        }

        public virtual void PerformSearch(string query = null)
        {
            // OnSearchTeamResult clears this flag again.
            IsPerformingSearch = true;
            this.query = query;
            
            // The service is handed the fetch step and the result handler as separate callbacks.
            SearchService.Search(query, OnSearchTeamAsync, OnSearchTeamResult);
        }

        protected virtual async Task<List<TSTeam>> OnSearchTeamAsync(string query)
        {
            // Uses the current Page rather than page 1, and turns a null response into an empty
            // list.
            var result = (await TeamService.SearchTeamsAsync(query, Page, ResultsPerPage))?.ToList() ?? new List<TSTeam>();
            return result;
        }

        protected virtual void OnSearchTeamResult(string query, List<TSTeam> result, bool isValid, Exception error)
        {
            // Stays empty in every branch except a non-empty result, so blank, failed and empty
            // searches all produce an empty list.
            var items = new List<BaseTeamSearchItem>();

            // The branch order sets priority: a blank query shows the default prompt even if an
            // error came back. An invalid result with no error leaves the texts unchanged.
            if (string.IsNullOrWhiteSpace(query))
            {
                EmptyTitle = AppResourceManager["EmptySearchTitle"].ToString();
                EmptySubtitle = AppResourceManager["EmptySearcSubTitle"].ToString();
                EmptyIconType = EmptySearchResultIconType.Default;
            }
            else if (error != null)
            {
                EmptyTitle = AppResourceManager["ErrorSearchTitle"].ToString();
                EmptySubtitle = AppResourceManager["ErrorSearcSubTitle"].ToString();
                EmptyIconType = EmptySearchResultIconType.Error;
            }
            else if (result?.Count > 0)
            {
                // Each team becomes a row with a 48-high avatar that shows initials only when the
                // team has no image, plus its own command to open the team's details.
                items = result?.Select<TSTeam, BaseTeamSearchItem>(team =>
                        new TeamSearchItem
                        {
                            Team = team,
                            AvatarImageModel = new()
                            {
                                ImageUrl = team.GetTeamImage(),
                                HeightRequest = 48,
                                PlaceholderLetters = team.GetTeamImage() is null ? team.Name.GetInitials() : null,
                                BackgroundColor = team.GetAvatarColor(),
                                HasShadow = false
                            },
                            ShowTeamDetailCommand = new Command<TeamSearchItem>(ShowTeamDetailAction)
                        })?.ToList()
                        ?? new List<BaseTeamSearchItem>();
            }
            else if (isValid)
            {
                EmptyTitle = AppResourceManager["NotFoundSearchTitle"].ToString();
                EmptySubtitle = AppResourceManager["NotFoundSearcSubTitle"].ToString();
                EmptyIconType = EmptySearchResultIconType.NoResult;
            }

            // The valid case installs a new collection even when there are no items; the invalid
            // case clears Items.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (isValid)
                {
                    Items = new System.Collections.ObjectModel.ObservableCollection<BaseTeamSearchItem>();

                    foreach (var item in items)
                        Items.Add(item);
                }
                else
                {
                    Items = null;
                }
            });

            // This is set right after the UI update is queued, so the flag can drop before Items
            // is replaced.
            IsPerformingSearch = false;
        }

        protected virtual void ShowTeamDetailAction(TeamSearchItem team)
        {
            // Passes the wrapped team, not the row, as the navigation data for the details route.
            Navigation.NavigateTo(Routes.Instance.TeamDetailsRoute, TeamDetailsQueryProperty.Create(team.Team), true);
        }

        public virtual void ResetPage()
        {
            Page = 1;
        }

        /// <summary>
        /// Starts LoadMoreAsync on the thread pool without waiting for it.
        /// </summary>
        public virtual void LoadMore()
        {
            Task.Run(LoadMoreAsync);
        }

        public virtual async Task LoadMoreAsync()
        {
            // Page advances before the request, so after a first search on page 1 this fetches
            // page 2. It stays advanced even when that page comes back empty.
            Page = Page + 1;
            
            var result = (await TeamService.SearchTeamsAsync(query, Page, ResultsPerPage))?.ToList() ?? new List<TSTeam>();

            if (result?.Count > 0)
            {
                // Rows are built the same way as in OnSearchTeamResult.
                var items = result?.Select<TSTeam, BaseTeamSearchItem>(team =>
                        new TeamSearchItem
                        {
                            Team = team,
                            AvatarImageModel = new()
                            {
                                ImageUrl = team.GetTeamImage(),
                                HeightRequest = 48,
                                PlaceholderLetters = team.GetTeamImage() is null ? team.Name.GetInitials() : null,
                                BackgroundColor = team.GetAvatarColor(),
                                HasShadow = false
                            },
                            ShowTeamDetailCommand = new Command<TeamSearchItem>(ShowTeamDetailAction)
                        })?.ToList()
                    ?? new List<BaseTeamSearchItem>();

                // Appends on the main thread to the current collection, which requires Items to be
                // non-null from an earlier valid search.
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    foreach (var item in items)
                        Items.Add(item);
                });
            }
        }
    }
}
