/*
 * Base for photo and video messages. Gallery, comment element and creator ids are read through
 * StringOrIntConverter, and the approval flag is read through StringOrBoolConverter.
 * MediaResourceId is ResourceId under another name and is not serialized.
 */
using System.Text.Json.Serialization;
using LanvaNix.Library.JsonConverters;

namespace LanvaNix.Services.Notifications.Messages
{
    public abstract class MediaPushNotificationMessage : TeamPushNotificationMessage
    {
        [JsonPropertyName("gallery_id"), JsonConverter(typeof(StringOrIntConverter))]
        public string GalleryId { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        [JsonPropertyName("comment_element_id"), JsonConverter(typeof(StringOrIntConverter))]
        public string CommentElementId { get; set; }

        [JsonPropertyName("gallery_name")]
        public string GalleryName { get; set; }

        [JsonIgnore]
        public string MediaResourceId => ResourceId;

        [JsonPropertyName("creator_id"), JsonConverter(typeof(StringOrIntConverter))]
        public string CreatorId { get; set; }

        [JsonPropertyName("is_approved"), JsonConverter(typeof(StringOrBoolConverter))]
        public bool IsApproved { get; set; }
    }
}
