/*
 * Builds the edit-profile navigation parameters: the persona under "Persona", or null when there
 * is no persona.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;

namespace LanvaNix.Features;

public static class EditProfileQueryProperty
{
    public static Dictionary<string, object> Create(Persona persona)
    {
        return persona is not null
            ? new Dictionary<string, object> { { "Persona", persona } }
            : null;
    }
}
