/*
 * Converts text to and from the observation-type enum. Parsing strips spaces and ignores case,
 * returning Empty when nothing matches. Formatting gives a display name for each listed member and
 * null otherwise. The two are paired, so a formatted name such as "Universal Dental" parses back
 * to the member it came from.
 */
using System;
using Galvelin.Connect.Obtatia;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class ObtatiaObservationTypeEnumExtensions
    {

        public static ObtatiaObservationTypeEnum ToObtatiaObservationType(this string s)
        {

            if (s == null)
            {
                return ObtatiaObservationTypeEnum.Empty;
            }

            // Removing spaces lets "Universal Dental", "universal dental" and "UniversalDental"
            // all parse to UniversalDental.
            s = s.Replace(" ", "");

            ObtatiaObservationTypeEnum type;

            if (!Enum.TryParse(s, true, out type))
            {
                return ObtatiaObservationTypeEnum.Empty;
            }

            // Enum.TryParse succeeds on any integer string, so a number with no matching member is
            // turned into Empty here.
            if (!Enum.IsDefined(typeof(ObtatiaObservationTypeEnum), type))
            {
                return ObtatiaObservationTypeEnum.Empty;
            }

            return type;
        }

        public static string ToObtatiaObservationTypeAsString(this ObtatiaObservationTypeEnum observationType)
        {

            switch (observationType)
            {
                case ObtatiaObservationTypeEnum.LOINC:
                    return "LOINC";

                case ObtatiaObservationTypeEnum.Text:
                    return "Text";

                case ObtatiaObservationTypeEnum.File:
                    return "File";

                case ObtatiaObservationTypeEnum.UniversalDental:
                    // The space here is kept on purpose, and ToObtatiaObservationType strips it again
                    // when parsing.
                    return "Universal Dental";

                case ObtatiaObservationTypeEnum.Financial:
                    return "Financial";

                case ObtatiaObservationTypeEnum.Grouping:
                    return "Grouping";
                
                case ObtatiaObservationTypeEnum.ERX:
                    return "ERX";

                case ObtatiaObservationTypeEnum.Result:
                    return "Result";

                case ObtatiaObservationTypeEnum.ROM:
                    return "ROM";

                case ObtatiaObservationTypeEnum.ExcludeFromDRG:
                    return "ExcludeFromDRG";

                // Empty and any unlisted member return null, and parsing null back gives Empty.
                default:
                    return null;
            }
        }

    }
}
