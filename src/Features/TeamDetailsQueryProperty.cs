/*
 * Wraps a given team in a one-entry dictionary keyed "TSTeam".
 */
namespace LanvaNix.Features
{
    public static class TeamDetailsQueryProperty
    {
        public static Dictionary<string, object> Create(Services.Model.TSTeam team)
        {
            if (team != null)
            {
                return new Dictionary<string, object>
                {
                    {"TSTeam", team }
                };
            }

            // A null team yields null, since default for Dictionary is null.
            return default;
        }
    }
}
