/*
 * Chooses which icon an empty search result shows: default, no-result or error.
 */
namespace LanvaNix.Features;

public enum EmptySearchResultIconType
{
    Default,
    NoResult,
    Error
}
