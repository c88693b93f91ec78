/*
 * Builds navigation parameters for guardian removal under the "Persona" key, returning null when
 * no persona is given.
 */
using LanvaNix.Services.Model;


namespace LanvaNix.Features;

public static class RemoveGuardianQueryProperty
{
    public static Dictionary<string, object> Create(
        Persona? accountPersona = null)
    {
        Dictionary<string, object> routeOptions = new();

        if (accountPersona != null)
        {
            routeOptions.Add("Persona", accountPersona);
        }

        return routeOptions.Count > 0 ? routeOptions : null;
    }
}
