/*
 * Picks the date used to sort team gallery items: CreatedOn for photos, CreatedAt for every other
 * media kind, and null for null media.
 */
using LanvaNix.Services.Models;
using System;

namespace LanvaNix.ExtensionMethods;

public static class GalleryExtensions
{
    public static DateTime? GetSortByDate(this TeamGalleryMedia teamGallery)
    {
        if (teamGallery is TeamGalleryPhoto photo)
        {
            return photo.CreatedOn;
        }
        else
        {
            return teamGallery?.CreatedAt;
        }
    }
}
