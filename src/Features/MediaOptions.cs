/*
 * Actions offered on a media item: edit, delete, share, like, hide, save.
 */
namespace LanvaNix.Features;
public enum MediaOptions
{
    Edit,
    Delete,
    Share,
    Like,
    Hide,
    Save
}
