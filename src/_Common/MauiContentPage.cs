/*
 * Base page that wires a BaseViewModel into the page lifecycle. The constructor that takes a view
 * model also makes it the BindingContext. On the first appearance, the page calls the view model's
 * OnPageLoaded. On every appearance, it rebuilds the status bar behavior and then calls
 * OnPageAppearing, so the screen view is logged before the first load starts. Disappearance is
 * forwarded to OnPageDissapearing.
 */
using System;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanvaNix._Common.Utils;

namespace LanvaNix._Common
{
    public class MauiContentPage<TViewModel> : ContentPage where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Guards the once-only OnPageLoaded call across repeated appearances.
        /// </summary>
        bool _pageLoaded;

        StatusBarBehavior _statusBarBehavior;

        protected TViewModel ViewModel { get; set; }

        protected bool IsLightTheme
        {
            get
            {
                return AppThemeUtil.CurrentTheme == AppTheme.Light;
            }
        }

        /// <summary>
        /// Leaves ViewModel null, so the lifecycle forwards skip the view model.
        /// </summary>
        public MauiContentPage()
        {
        }

        public MauiContentPage(TViewModel viewModel)
            : this()
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            BindingContext = viewModel;
        }

        protected virtual void OnPageLoaded()
        {
            ViewModel?.OnPageLoaded();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if(!_pageLoaded)
            {
                OnPageLoaded();
                _pageLoaded = true;
            }

            SetStatusBar();

            ViewModel?.OnPageAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ViewModel?.OnPageDissapearing();
        }

        public virtual void SetStatusBar()
        {
            // The previous behavior is removed first, so the page holds only the one it added
            // last; rebuilding on each appearance picks up a theme change.
            if (_statusBarBehavior != null)
            {
                Behaviors.Remove(_statusBarBehavior);
            }

            var statusBarBehavior = new StatusBarBehavior
            {
                StatusBarStyle = GetStatusBarStyle(),
                StatusBarColor = GetStatusBarColor(),
            };
            _statusBarBehavior = statusBarBehavior;
            Behaviors.Add(statusBarBehavior);
        }

        public virtual Color GetStatusBarColor()
        {
            return Colors.Transparent;
        }

        public virtual CommunityToolkit.Maui.Core.StatusBarStyle GetStatusBarStyle()
        {
            // A light theme gets dark status bar content, and a dark theme gets light content.
            return IsLightTheme ? CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent : CommunityToolkit.Maui.Core.StatusBarStyle.LightContent;
        }
    }
}
