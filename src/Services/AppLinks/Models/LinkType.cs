/*
 * Lists the kinds of destination an app link can lead to, from account and sign-in flows to team,
 * chat, event, game and schedule pages.
 */
namespace LanvaNix.Services.AppLinks.Models
{
    /// <summary>
    /// Unknown is the first member and so the default value 0, which means an unset LinkType reads
    /// as Unknown. Most members pair with a template in AppLinkRoutes, for example Chat with
    /// ChatDetails and MagicLink with MagicLinkSignIn.
    /// </summary>
    public enum LinkType
    {
        /// <summary>
        /// Unknown link
        /// </summary>
        Unknown,
        /// <summary>
        /// Personal account details link
        /// </summary>
        Account,
        /// <summary>
        /// Personal account activation workflow
        /// </summary>
        AccountActivation,
        /// <summary>
        /// Generic app home link
        /// </summary>
        App,
        /// <summary>
        /// Team message link
        /// </summary>
        Chat,
        /// <summary>
        /// Event details link
        /// </summary>
        Event,
        /// <summary>
        /// Game details link
        /// </summary>
        Game,
        /// <summary>
        /// Magic link signin link
        /// </summary>
        MagicLink,
        /// <summary>
        /// Report Problem link
        /// </summary>
        ReportProblem,
        /// <summary>
        /// Team details link
        /// </summary>
        Team,
        /// <summary>
        /// User schedule link
        /// </summary>
        UserSchedule
    }
}
