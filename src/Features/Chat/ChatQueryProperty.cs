/*
 * Builds a dictionary holding the given channel under the "ChannelViewItem" key, or no dictionary
 * at all when the channel is absent.
 */
using System.Collections.Generic;

namespace LanvaNix.Features.Chat
{
    public static class ChatQueryProperty
    {
        public static Dictionary<string, object> Create(ChannelViewItem channel = null)
        {
            Dictionary<string, object> dic = null;

            if(channel is not null)
            {
                dic ??= new Dictionary<string, object>();
                dic.Add("ChannelViewItem", channel);
            }

            // Callers get null, not an empty dictionary, when channel is null.
            return dic;
        }
    }
}
