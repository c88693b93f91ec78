/*
 * Formats persona names, avatar, guardian list and phone numbers for display. ShortName and
 * FullName collect the non-blank name parts into a list and join it with spaces, so missing parts
 * leave no extra spaces. ShortName relies on CapitalizeFirstLetter from StringExtensions.
 */
using LanvaNix.Services.Model;
using System.Collections.Generic;

namespace LanvaNix.ExtensionMethods;

public static class PersonaExtensions
{
    public static string ShortName(this Persona persona)
    {
        var list = new List<string>();
        // With persona?. a null persona gives an empty string.
        if (!string.IsNullOrWhiteSpace(persona?.FirstName))
        {
            list.Add(persona.FirstName.ToLower().CapitalizeFirstLetter());
        }
        if (!string.IsNullOrWhiteSpace(persona?.LastName))
        {
            var lastName = string.Empty;
            // When a first name is present, the last name shrinks to an initial, so "JOHN" and
            // "smith" give "John S.". With only a last name it is written out: "smith" gives
            // "Smith".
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
        // Parts keep their original casing; "Ann", a blank middle name and "Lee" give "Ann Lee".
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
    public static string GetAvatarUrl(this Persona persona)
    {
        return LanvaNix._Common.Utils.MediaSelectionUtil.GetProfileImage(persona);
    }

    /// <summary>
    /// The names of the persona's guardians: its owning user first, then the listeners whose
    /// status is active, each once.
    /// </summary>
    public static string GetGuardiansListString(this Persona persona, Persona userPersona, Persona user)
    {
        var guardians = new List<Persona>();
        // The given user is placed first and also takes part in the Id check below, so a listener
        // with the same Id is not added again.
        if (user != null)
        {
            guardians.Add(user);
        }
        foreach (var listener in persona?.PersonaListeners ?? new List<PersonaListener>())
        {
            // With listener?. both null entries and listeners without a User are skipped.
            if (listener?.User != null && listener.Status.EqualsIgnoreCase("active") && !guardians.Exists(x => x.Id == listener.User.Id))
            {
                guardians.Add(listener.User);
            }
        }

        var names = new List<string>();
        foreach (var guardian in guardians)
        {
            var name = guardian.FirstLastName;
            // Guardians whose FirstLastName is blank are left out rather than leaving an empty
            // slot between commas.
            if (!string.IsNullOrWhiteSpace(name))
            {
                names.Add(name);
            }
        }

        return string.Join(", ", names);
    }

    public static string FormattedPhoneNumber(this LanvaNix.Services.Models.PhoneNumber phoneNumber)
    {
        // A null phone number, or a null Number, yields null rather than an empty string.
        return phoneNumber?.Number?.FormatPhoneNumber();
    }
}
