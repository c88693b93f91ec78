using LanvaNix.Services.Model;
using System.Collections.Generic;

namespace LanvaNix.ExtensionMethods;

public static class PersonaExtensions
{
    public static string ShortName(this Persona persona)
    {
        var list = new List<string>();
        if (!string.IsNullOrWhiteSpace(persona?.FirstName))
        {
            list.Add(persona.FirstName.ToLower().CapitalizeFirstLetter());
        }
        if (!string.IsNullOrWhiteSpace(persona?.FirstLastName))
        {
            var lastName = string.Empty;
            if (list.Count > 0)
            {
                lastName = persona.LastName[0].ToString().ToUpper() + ".";
            }
            else
            {
                lastName = persona.LastName.ToLower().CapitalizeFirstLetter();
            }
            list.Add(lastName);
        }

        var result = string.Join(" ", list.ToArray());
        return result;
    }

    public static string FullName(this Persona persona)
    {
        var list = new List<string>();
        if (!string.IsNullOrWhiteSpace(persona.FirstName))
        {
            list.Add(persona.FirstName);
        }
        if (!string.IsNullOrWhiteSpace(persona.MiddleName))
        {
            list.Add(persona.MiddleName);
        }
        if (!string.IsNullOrWhiteSpace(persona.LastName))
        {
            list.Add(persona.LastName);
        }

        var result = string.Join(" ", list.ToArray());
        return result;
    }
}
