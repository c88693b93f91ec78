/*
 * Builds the navigation parameter dictionary read by AddAGuardianViewModel, whose QueryProperty
 * keys are "List", "Persona" and "RosterPersona"; each argument is added only when it is not null.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class AddAGuardianQueryProperty
{
    public static Dictionary<string, object> Create(List<Persona> houseHoldPersonas = null, Persona accountPersona = null, RosterPersona rosterPersona = null)
    {
        var properties = new Dictionary<string, object>();

        if(houseHoldPersonas is not null)
        {
            properties.Add("List", houseHoldPersonas);
        }

        if(accountPersona is not null)
        {
            properties.Add("Persona", accountPersona);
        }

        if(rosterPersona is not null)
        {
            properties.Add("RosterPersona", rosterPersona);
        }

        // Returns null rather than an empty dictionary when all three arguments are null.
        return properties.Count > 0
            ? properties
            : null;
    }
}
