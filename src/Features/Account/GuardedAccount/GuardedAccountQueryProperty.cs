/*
 * Builds the navigation parameters for the guarded account page: the household list goes under
 * "List" and the chosen persona under "Persona", each only when not null. When both are null the
 * result is null instead of an empty dictionary.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;

namespace LanvaNix.Features.Account.GuardedAccount
{
    public static class GuardedAccountQueryProperty
    {
        public static Dictionary<string, object> Create(List<Persona> houseHoldPersonas, Persona persona)
        {
            var properties = new Dictionary<string, object>();

            if (houseHoldPersonas is not null)
            {
                properties.Add("List", houseHoldPersonas);
            }

            if (persona is not null)
            {
                properties.Add("Persona", persona);
            }

            return properties.Count > 0
                ? properties
                : null;
        }
    }
}
