/*
 * Code-behind for an event details page with three tabs and an RSVP filter of all, players or
 * staff. The constructor gives the page to the view model as its ViewManager, runs the view
 * model's load hook, and maps each tab value to its header label. SwitchTab highlights the chosen
 * tab's label and sets the list's top margin. The three filter handlers recolor the buttons, slide
 * the selection box, then set the view model's three flags so only one is true and reload RSVP
 * items for that role.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace LanvaNix.Features
{
    public partial class EventDetailsPage
    {
        protected EventDetailsViewModel ViewModel { get; set; }
        protected Dictionary<EventDetailsTab, Label> Tabs { get; set; }

        public EventDetailsPage(EventDetailsViewModel viewModel)
        {
            InitializeComponent();

            BindingContext = viewModel;
            ViewModel = viewModel;
            // Set before OnPageLoaded, so the view model already holds the page when its load hook
            // runs; Tabs is filled only after that call returns.
            ViewModel.ViewManager = this;
            ViewModel.OnPageLoaded();
            
            Tabs = new Dictionary<EventDetailsTab, Label>
            {
                { EventDetailsTab.Summary, summaryBtn },
                { EventDetailsTab.Details, detailsBtn },
                { EventDetailsTab.Rsvps, rsvpsBtn }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the shell tab bar stays hidden each time the page
            // returns to view.
            Shell.SetTabBarIsVisible(this, false);
            ViewModel.OnPageAppearing();
        }

        public virtual void SwitchTab(EventDetailsTab tab)
        {
            // Indexing throws KeyNotFoundException for a tab value with no label in Tabs.
            Tabs[tab].TextColor = ColorUtil.GetColorFromResource("TextPrimaryLight");
            foreach (var key in Tabs.Keys)
            {
                if (key != tab)
                    Tabs[key].TextColor = ColorUtil.GetColorFromResource("TextSecondaryLight");
            }

            if(tab == EventDetailsTab.Rsvps)
            {
                // The RSVPs tab pushes the list 70 units lower than the other tabs (151 against
                // 81).
                collectionView.Margin = new Thickness(0, 151, 0, 0);
            }
            else
            {
                collectionView.Margin = new Thickness(0, 81, 0, 0);
            }
        }

        void PlayersBtnClicked(object sender, EventArgs e)
        {
            if (!ViewModel.IsPlayersShowing)
            {
                playersBtn.TextColor = Colors.White;
                staffBtn.TextColor = Colors.Black;
                allBtn.TextColor = Colors.Black;
                // The flags and reload wait for the 300 ms slide to finish.
                Dispatcher.Dispatch(async () =>
                {
                    // The players slot is one box width plus both side margins from the start;
                    // with width 100 and margins of 5, it slides to 110.
                    await bgSelectionBox.TranslateTo(bgSelectionBox.Width + bgSelectionBox.Margin.Left + bgSelectionBox.Margin.Right, 0, 300, Easing.Linear);
                    ViewModel.IsPlayersShowing = true;
                    ViewModel.IsStaffShowing = false;
                    ViewModel.IsAllShowing = false;

                    ViewModel.LoadRsvpsItems(RosterRole.Player);
                });
            }
        }

        void StaffBtnClicked(object sender, EventArgs e)
        {
            if (!ViewModel.IsStaffShowing)
            {
                staffBtn.TextColor = Colors.White;
                playersBtn.TextColor = Colors.Black;
                allBtn.TextColor = Colors.Black;
                Dispatcher.Dispatch(async () =>
                {
                    // The staff slot is two such steps; with width 100 and margins of 5, it slides
                    // to 220.
                    await bgSelectionBox.TranslateTo((2 * bgSelectionBox.Width) + (2 * bgSelectionBox.Margin.Left) + (2 * bgSelectionBox.Margin.Right), 0, 300, Easing.Linear);
                    ViewModel.IsStaffShowing = true;
                    ViewModel.IsPlayersShowing = false;
                    ViewModel.IsAllShowing = false;

                    ViewModel.LoadRsvpsItems(RosterRole.Staff);
                });
            }
        }

        public virtual void AllBtnClicked(object sender, EventArgs e)
        {
            if (!ViewModel.IsAllShowing)
            {
                allBtn.TextColor = Colors.White;
                playersBtn.TextColor = Colors.Black;
                staffBtn.TextColor = Colors.Black;
                Dispatcher.Dispatch(async () =>
                {
                    // The all slot sits at the start, offset 0.
                    await bgSelectionBox.TranslateTo(0, 0, 300, Easing.Linear);
                    ViewModel.IsAllShowing = true;
                    ViewModel.IsPlayersShowing = false;
                    ViewModel.IsStaffShowing = false;

                    ViewModel.LoadRsvpsItems(null);
                });
            }
        }

        public virtual void ResetAttendeeStatates()
        {
            allBtn.TextColor = Colors.White;
            playersBtn.TextColor = Colors.Black;
            staffBtn.TextColor = Colors.Black;
            // The slide is not awaited, so the flags below change at once, and no RSVP reload is
            // started here.
            Task.Run(async () =>
            {
                return await bgSelectionBox.TranslateTo(0, 0, 300, Easing.Linear);
            });
            ViewModel.IsAllShowing = true;
            ViewModel.IsPlayersShowing = false;
            ViewModel.IsStaffShowing = false;
        }

    }
}
