/*
 * Builds share-sheet requests for plain text, team links and event links. The team and event
 * methods make a deep link on a background task, then go back to the main thread to show the share
 * sheet. Each method returns without waiting for the share to finish.
 */
using System;
using System.Threading.Tasks;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.AppLinks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Graphics;

namespace LanvaNix._Common.Utils
{
    public static class ShareUtil
    {
        /// <summary>
        /// The request is not awaited, so this returns before the share sheet appears.
        /// </summary>
        public static void ShareText(string sharingMessage)
        {
            Share.RequestAsync(new ShareTextRequest { Text = sharingMessage });
        }

        public static void ShareTeam(string teamId)
        {
            // The caller gets no task back, so it cannot tell when or whether sharing happened.
            Task.Run(async () =>
            {
                var teamLink = AppLinkBuilder.GetTeamDetailsUri(teamId);
                var link = await AppLinkBuilder.CreateAppLink(teamLink);
                // The link is built off the UI thread, so the share sheet is opened back on the
                // main thread.
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    // A null link gives a null Uri, and the 1×1 rect at the origin anchors the
                    // sheet on platforms that show it as a popover.
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Uri = link?.ToString(),
                        Title = AppResources.ShareTeam ,
                        PresentationSourceBounds = new Rect(0, 0, 1, 1) 
                    });
                });
            });
        }

        public static void ShareEvent(string teamId, string eventId)
        {
            Task.Run(async () =>
            {
                // This follows the same path as ShareTeam, but uses the event-details URI built
                // from both IDs.
                var teamLink = AppLinkBuilder.GetEventDetailsUri(teamId, eventId);
                var link = await AppLinkBuilder.CreateAppLink(teamLink);

                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Uri = link?.ToString(),
                        Title = AppResources.ShareEvent,
                        PresentationSourceBounds = new Rect(0, 0, 1, 1) 
                    });
                });
            });
        }
    }
}
