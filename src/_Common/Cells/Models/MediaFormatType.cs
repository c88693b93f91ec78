/*
 * Tells whether a media item is a photo or a video.
 */
namespace LanvaNix._Common.Cells.Models
{
    public enum MediaFormatType
    {
        Photo,
        Video
    }
}
