using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Chat;

/// <summary>The rows of the chat: messages and the load-more row.</summary>
public class ChatTemplateSelector : DataTemplateSelector
{
    public DataTemplate ChatTemplate { get; set; }
    public DataTemplate LoadMoreTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return item is LoadMoreViewItem ? LoadMoreTemplate : ChatTemplate;
    }
}
