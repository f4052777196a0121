/*
 * Parses text into the encounter start type enum, ignoring spaces and letter case, and returns
 * Empty for null, unknown names or numbers naming no member.
 */
using System;
using Galvelin.Connect.Obtatia;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class ObtatiaEncounterStartTypeEnumExtensions
    {

        public static ObtatiaEncounterStartTypeEnum ToObtatiaEncounterStartType(this string s)
        {

            if (s == null)
            {
                return ObtatiaEncounterStartTypeEnum.Empty;
            }

            s = s.Replace(" ", "");

            ObtatiaEncounterStartTypeEnum type;

            if (!Enum.TryParse(s, true, out type))
            {
                return ObtatiaEncounterStartTypeEnum.Empty;
            }

            // Enum.TryParse accepts any integer string, so this rejects values without a member.
            if (!Enum.IsDefined(typeof(ObtatiaEncounterStartTypeEnum), type))
            {
                return ObtatiaEncounterStartTypeEnum.Empty;
            }

            return type;
        }

    }

}
