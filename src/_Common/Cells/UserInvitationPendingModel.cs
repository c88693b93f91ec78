/*
 * Cell data for a pending invitation, with a localized pending note, an avatar, an email and a
 * resend command shown by default.
 */
using LanvaNix._Common.Components;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Model;

namespace LanvaNix._Common.Cells
{
    public class UserInvitationPendingModel : Cells.Models.BaseCellModel
    {
        public virtual string SubText { get; set; } = AppResources.GuardianInvitationPending;

        public virtual Avatar Avatar { get; set; }

        public virtual string EmailAddress { get; set; }

        public virtual Command ResendInviteCommand { get; set; }

        public virtual bool ShowResendAction { get; set; } = true;

        public UserInvitationPendingModel()
        {
            // The email starts as the localized blank filler text until a real address is set.
            EmailAddress = AppResources.BlankDataFiller;
        }
    }
}
