/*
 * Adds no members and reuses CollectionViewItem's selection flag, display name and key.
 */
using LanvaNix.Features;

namespace LanvaNix.Features
{
    public class SportViewItem : CollectionViewItem
    {
    }
}
