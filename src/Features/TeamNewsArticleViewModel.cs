/*
 * Backs the team news article page: Shell navigation fills TeamInfo and Article from query keys
 * named after their types, the same keys the query dictionary builder uses. Load expects Article
 * to be set, and adds a share action to the tab bar only when the article has a URL.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Services.Models;
using System.Collections.ObjectModel;

namespace LanvaNix.Features
{
    [QueryProperty(nameof(TeamInfo), nameof(TeamInfo))]
    [QueryProperty(nameof(Article), nameof(TeamNewsArticleViewItem))]
    public partial class TeamNewsArticleViewModel : BaseViewModel
    {
        [ObservableProperty]
        TeamInfo teamInfo;

        [ObservableProperty]
        TeamNewsArticleViewItem article;

        [ObservableProperty]
        TabBarActionModel tabBarItems;


        public TeamNewsArticleViewModel()
        {
        }

        public virtual void Load()
        {
            // A missing or whitespace-only URL leaves the tab bar unset, so no share button
            // appears.
            if (!string.IsNullOrWhiteSpace(Article.NewsArticle?.UrlString))
            {
                SetTabbar();
            }
        }

        protected virtual void SetTabbar()
        {
            // Later Load calls keep the existing items instead of rebuilding them.
            if (TabBarItems is null)
            {
                ObservableCollection<TabBarActionItem> tabBarItems = new() {
                    new TabBarActionItem
                    {
                        // The command reads Article when tapped, so it shares the current
                        // article's URL.
                        ActionItemImage = ImageResourceManager.ShareBlue,
                        ActionItemCommand = new Command(() => { ShareUtil.ShareText(Article.NewsArticle?.UrlString);}),
                    }
            };

                // The assignment raises property-change notifications, so it runs on the main
                // thread; it is not awaited, so SetTabbar may return before it runs.
                MainThread.InvokeOnMainThreadAsync(() =>
                {
                    TabBarItems = new(tabBarItems);
                });
            }
        }

        [RelayCommand]
        protected virtual void NavigateBack()
        {
            Navigation.NavigateBack();
        }
    }
}
