/*
 * Extension methods on the team model that derive display data and access decisions from its
 * fields. The color helpers turn a color string into a Color and fall back to black. The role
 * checks read the admin flag, roster personas and role strings, and the tag builder relies on
 * them. TeamOriginatorType maps the originator system and type pair to a TeamType. The permission
 * methods branch on that type and check the user's team-level and organization-level permissions,
 * which they get from an authentication service resolved through the service locator.
 */
using Microsoft.Extensions.DependencyInjection;
using static LanvaNix.Features.TeamHomeItem;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LanvaNix.ExtensionMethods;

using TSTeamMessage = LanvaNix.Services.Model.TSTeam;

public static class TSTeamExtensions
{
    public static string GetTeamImage(this TSTeamMessage team)
    {
        // A null Logo or ImageUrls yields null rather than throwing, but a null team still throws.
        return team.Logo?.ImageUrls?.LargeSquare;
    }

    public static Color GetAvatarColor(this TSTeamMessage team)
    {
        // A null team passes a null color, so the result is Colors.Black.
        return GetTeamAvatarColor(team?.PrimaryColor);
    }

    /// <summary>
    /// Accepts hex, rgb(r, g, b) or rgba(r, g, b, a). Any other input, blank input or a parse
    /// exception returns Colors.Black.
    /// </summary>
    public static Color GetTeamAvatarColor(this string color)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(color))
            {
                // Regex to match #RRGGBB or #AARRGGBB formats
                if (Regex.IsMatch(color, @"^#?([a-fA-F0-9]{6}|[a-fA-F0-9]{8})$"))
                {
                    // Remove the '#' if it exists and then parse the color
                    return Color.FromArgb(color.TrimStart('#'));
                }

                // Regex to match rgb(r, g, b) where r, g, b are between 0 and 255
                var rgbMatch = Regex.Match(color, @"rgb\((\d{1,3}),\s*(\d{1,3}),\s*(\d{1,3})\)");
                if (rgbMatch.Success)
                {
                    int r = int.Parse(rgbMatch.Groups[1].Value);
                    int g = int.Parse(rgbMatch.Groups[2].Value);
                    int b = int.Parse(rgbMatch.Groups[3].Value);
                    return Color.FromRgb(r, g, b);
                }
                else // Regex to match rgba(r, g, b, a) where r, g, b are between 0 and 255, and a is between 0 and 1
                {
                    var rgbaMatch = Regex.Match(color, @"rgba\((\d{1,3}),\s*(\d{1,3}),\s*(\d{1,3}),\s*(\d*\.?\d+)\)");
                    if (rgbaMatch.Success)
                    {
                        int r = int.Parse(rgbaMatch.Groups[1].Value);
                        int g = int.Parse(rgbaMatch.Groups[2].Value);
                        int b = int.Parse(rgbaMatch.Groups[3].Value);
                        // The invariant culture makes "0.5" parse the same way on devices whose
                        // locale uses a comma as the decimal separator.
                        float a = float.Parse(rgbaMatch.Groups[4].Value, CultureInfo.InvariantCulture);
                        // The channels are scaled to the 0..1 range while alpha is passed
                        // unchanged. For example, "rgba(255, 0, 0, 0.5)" gives FromRgba(1, 0, 0,
                        // 0.5).
                        return Color.FromRgba(r / 255f, g / 255f, b / 255f, a);
                    }
                }
            }
        }
        catch
        {
            // Ignored
        }

        return Colors.Black;
    }

    public static bool IsMyTeam(this TSTeamMessage team)
    {
        // A null roster list makes the comparison null > 0, which is false.
        return team.TriggerRosterPersonas?.Count > 0;
    }

    public static bool IsFavorite(this TSTeamMessage team)
    {
        return team.IsAdmin || team.IsFan() || team.IsMyTeam();
    }

    public static bool IsFan(this TSTeamMessage team)
    {
        // A team counts as a fan only if it is not admin, has no "roster member" role and has a
        // "fan" role, with roles compared case-insensitively. For example, roles ["Fan", "Roster
        // Member"] give false, and null roles give false.
        return !team.IsAdmin && team.UserTeamRoles?.Any(IsRosteredSelector) != true &&
               team.UserTeamRoles?.Any(IsFanSelector) == true;
    }

    private static bool IsFanSelector(string teamRole)
    {
        return teamRole.EqualsIgnoreCase("fan");
    }

    public static bool IsRostered(this TSTeamMessage team)
    {
        // The null-conditional on team means a null team returns false instead of throwing.
        return team?.UserTeamRoles?.Any(IsRosteredSelector) == true;
    }

    private static bool IsRosteredSelector(string teamRole)
    {
        return teamRole.EqualsIgnoreCase("roster member");
    }

    public static IList<TagsTeamHomeItem> BuildTagsForTeam(this TSTeamMessage team)
    {
        // Tags are added in the order My Team, Fan, Admin. Fan and Admin never appear together
        // because IsFan requires IsAdmin to be false.
        var tagsList = new List<TagsTeamHomeItem>();

        if (team.IsMyTeam())
        {
            tagsList.Add(new TagsTeamHomeItem
            {
                Title = LocalizationResourceManager.Instance["MyTeam"].ToString(),
                Color = Color.FromRgb(0, 168, 70)
            });
        }

        if (team.IsFan())
        {
            tagsList.Add(new TagsTeamHomeItem
            {
                Title = LocalizationResourceManager.Instance["Fan"].ToString(),
                Color = Color.FromRgb(240, 180, 40)
            });
        }

        if (team.IsAdmin)
        {
            tagsList.Add(new TagsTeamHomeItem
            {
                Title = LocalizationResourceManager.Instance["Admin"].ToString(),
                Color = Color.FromRgb(180, 40, 70)
            });
        }

        return tagsList;
    }

    public static TeamType TeamOriginatorType(this TSTeamMessage team)
    {
        // Each pair is compared case-insensitively and the first match wins. A null team makes the
        // first Equals false, so short-circuiting stops team.OriginatorType from being
        // dereferenced. For example, "ngin" with "TEAM_INSTANCE" gives NginTeam.
        if ("Ngin".Equals(team?.OriginatorSystem, StringComparison.InvariantCultureIgnoreCase) &&
            "team_instance".Equals(team.OriginatorType, StringComparison.InvariantCultureIgnoreCase))
        {
            return TeamType.NginTeam;
        }

        if ("StatNgin".Equals(team?.OriginatorSystem, StringComparison.InvariantCultureIgnoreCase) &&
            "season_team".Equals(team.OriginatorType, StringComparison.InvariantCultureIgnoreCase))
        {
            return TeamType.SeasonTeam;
        }

        if ("TeamService".Equals(team?.OriginatorSystem, StringComparison.InvariantCultureIgnoreCase) &&
            "independent_team".Equals(team.OriginatorType, StringComparison.InvariantCultureIgnoreCase))
        {
            return TeamType.IndependentTeam;
        }

        return TeamType.Undefined;
    }

    public static bool IsNginTeam(this TSTeamMessage team)
    {
        return team.TeamOriginatorType() == TeamType.NginTeam;
    }

    public static bool IsSeasonTeam(this TSTeamMessage team)
    {
        return team.TeamOriginatorType() == TeamType.SeasonTeam;
    }

    public static bool IsIndependentTeam(this TSTeamMessage team)
    {
        return team.TeamOriginatorType() == TeamType.IndependentTeam;
    }

    public static async Task<bool> CanCreateAndEditEventOrGameAsync(this TSTeamMessage team)
    {
        // The permission is fetched fresh on every call and then handed to the synchronous
        // overload.
        var authenticationService = Locator.Current.GetService<AuthenticationService>();
        var permission = await authenticationService.GetUserPermissionAsync(false);
        return team.CanCreateAndEditEventOrGame(permission);
    }

    /// <summary>
    /// Ngin and independent teams need the team-level IsAdmin flag, and season teams need
    /// CreateAndEditGamesAllowed. An organization admin qualifies for any of the three types. An
    /// Undefined type always returns false. Only the first permission entry with a matching id is
    /// checked.
    /// </summary>
    public static bool CanCreateAndEditEventOrGame(this TSTeamMessage team, UserPermission permission)
    {
        if (team.IsNginTeam() || team.IsIndependentTeam())
        {
            if (permission?.TeamPermissions?.FirstOrDefault(x =>
                    x.TeamId.Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true ||
                permission?.OrganizationPermissions?.FirstOrDefault(x =>
                        x.OrgId.Equals(team.OrgDetails?.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true)
            {
                return true;
            }
        }
        else if (team.IsSeasonTeam())
        {
            if (permission?.TeamPermissions?.FirstOrDefault(x =>
                    x.TeamId.Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))
                    ?.CreateAndEditGamesAllowed == true ||
                permission?.OrganizationPermissions?.FirstOrDefault(x =>
                        x.OrgId.Equals(team.OrgDetails?.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This mirrors CanCreateAndEditEventOrGame but loads the permission itself, and for season
    /// teams it checks ScoreGamesAllowed instead of CreateAndEditGamesAllowed.
    /// </summary>
    public static async Task<bool> CanAddGameScoreAsync(this TSTeamMessage team)
    {
        var authenticationService = Locator.Current.GetService<AuthenticationService>();
        var permission = await authenticationService.GetUserPermissionAsync(false);
        if (team.IsNginTeam() || team.IsIndependentTeam())
        {
            if (permission?.TeamPermissions?.FirstOrDefault(x =>
                    x.TeamId.Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true ||
                permission?.OrganizationPermissions?.FirstOrDefault(x =>
                        x.OrgId.Equals(team.OrgDetails?.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true)
            {
                return true;
            }
        }
        else if (team.IsSeasonTeam())
        {
            // A season team can be scored by a user who is allowed to score games on that team,
            // even if that user is not an admin.
            if (permission?.TeamPermissions?.FirstOrDefault(x =>
                    x.TeamId.Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))
                    ?.ScoreGamesAllowed == true ||
                permission?.OrganizationPermissions?.FirstOrDefault(x =>
                        x.OrgId.Equals(team.OrgDetails?.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Both branches test IsAdmin, so for any known team type the result is team admin or
    /// organization admin, and for Undefined it is false.
    /// </summary>
    public static async Task<bool> IsTeamAdminAsync(this TSTeamMessage team)
    {
        var authenticationService = Locator.Current.GetService<AuthenticationService>();
        var permission = await authenticationService.GetUserPermissionAsync(false);
        if (team.IsNginTeam() || team.IsIndependentTeam())
        {
            if (permission?.TeamPermissions?.FirstOrDefault(x =>
                    x.TeamId.Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true ||
                permission?.OrganizationPermissions?.FirstOrDefault(x =>
                        x.OrgId.Equals(team.OrgDetails?.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true)
            {
                return true;
            }
        }
        else if (team.IsSeasonTeam())
        {
            if (permission?.TeamPermissions?.FirstOrDefault(x =>
                    x.TeamId.Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true ||
                permission?.OrganizationPermissions?.FirstOrDefault(x =>
                        x.OrgId.Equals(team.OrgDetails?.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    ?.IsAdmin == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// TeamOriginatorType returns Undefined when none of the three system and type pairs match.
    /// </summary>
    public enum TeamType
    {
        NginTeam,
        SeasonTeam,
        IndependentTeam,
        Undefined
    }
}
