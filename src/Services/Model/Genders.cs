/*
 * Because Female is 0, it is also the default of an unset Genders value.
 */
namespace LanvaNix.Services.Model
{
    public enum Genders
    {
        Female = 0,
        Male = 1,
        Unspecified = 2
    }
}
