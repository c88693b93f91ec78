/*
 * Picks the data template for chat list items: ChannelViewItem rows get ChatChannelTemplate, and
 * every other item is passed to the base selector.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common;

namespace LanvaNix.Features.Chat
{
    public class ChatChannelItemTemplateSelector : BaseDataTemplateSelector
    {
        public DataTemplate ChatChannelTemplate { get; set; }

        public ChatChannelItemTemplateSelector()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ChannelViewItem) return this.ChatChannelTemplate;

            return base.OnSelectTemplate(item, container);
        }
    }
}
