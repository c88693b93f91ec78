/*
 * Wraps a chat channel as a bindable list item. Most display values fall back to empty text, light
 * gray or false when the channel is missing. Two generated commands let the list start actions
 * without knowing what they do: a long press calls ShowOptionsAction, and selecting the row calls
 * the inherited Action.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Chat;

namespace LanvaNix.Features.Chat
{
    public partial class ChannelViewItem : ViewItem<ChatChannel>
    {
        public string Title => this.Value?.Title ?? string.Empty;

        public string Initials => this.Title?.GetInitials() ?? string.Empty; 

        public string Subtitle => this.Value?.Description ?? string.Empty;

        public int UnreadMessageCount => this.Value.UnreadMessageCount;

        public string AvatarUrl => this.Value?.ImageUrl;
        
        public Color AvatarColor => this.Value?.Color ?? Colors.LightGray;

        public bool IsMuted => this.Value?.IsMuted ?? false;

        /// <summary>
        /// The stored timestamp is converted to local time before it is formatted, so the shown
        /// time follows the device's time zone.
        /// </summary>
        public string LastMessageDateTimeFormatted => DateTimeExtensions.FormatDateTimeForChat(this.Value.LastMessageTimestamp.ToLocalTime());

        public List<ChatParticipantViewItem> Participants { get; set; }

        /// <summary>
        /// This is 0 when Participants has not been set.
        /// </summary>
        public int ParticipantCount => this.Participants?.Count ?? 0;

        public Action<ChannelViewItem> ShowOptionsAction { get; set; }

        /// <summary>
        /// RelayCommand generates LongPressCommand from this method, and the view binds that
        /// command to the long-press gesture.
        /// </summary>
        [RelayCommand]
        protected virtual void LongPress()
        {
            this.ShowOptionsAction?.Invoke(this);
        }

        [RelayCommand]
        protected virtual void SelectChannel()
        {
            this.Action?.Invoke(this);
        }
    }
}
