/*
 * Wraps a ChatUser as a participant list item and keeps the entry key from the channel's Users
 * collection as Id. FullName joins the non-empty name parts.
 */
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Services.Chat;

namespace LanvaNix.Features.Chat
{
    public class ChatParticipantViewItem : ViewItem<ChatUser>
    {
        public string Id { get; set; }

        public string FullName
        {
            get
            {
                // For example, "Ana" with no last name gives "Ana", "Ana" with "Ruiz" gives "Ana
                // Ruiz", and two empty parts give an empty string, never a stray space.
                if (string.IsNullOrEmpty(this.Value.FirstName) && string.IsNullOrEmpty(this.Value.LastName))
                {
                    return string.Empty;
                }
                else if (string.IsNullOrEmpty(this.Value.FirstName))
                {
                    return this.Value.LastName;
                }
                else if (string.IsNullOrEmpty(this.Value.LastName))
                {
                    return this.Value.FirstName;
                }
                else
                {
                    return $"{this.Value.FirstName} {Value.LastName}";
                }
            }
        }

        public string ImageUrl => this.Value.ImageUrl;
    }
}
