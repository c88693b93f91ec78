/*
 * Immutable record pairing a media file's path, name and type.
 */
namespace LanvaNix._Common.Utils;

public record SelectedMedia(string MediaPath, string MediaName, string MediaType);
