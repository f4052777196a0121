/*
 * Converts genders between PersonGenderEnum and the text Male, Female or Unknown, and that text
 * parses back to the same member.
 */
namespace Galvelin.Connect.Services {
    public static class PersonGenderEnumExtensions {

        private const string MALE_DESCRIPTION = "Male";
        private const string FEMALE_DESCRIPTION = "Female";
        private const string UNKNOWN_DESCRIPTION = "Unknown";

        public static PersonGenderEnum ToPersonGender(this string s) {
            if (s == null) {
                return PersonGenderEnum.Unspecified;
            }

            PersonGenderEnum personGender;
            // Case is ignored, but spaces are not removed here, so text with an inner space gives
            // Unspecified.
            if (!PersonGenderEnum.TryParse(s, true, out personGender)) {
                return PersonGenderEnum.Unspecified;
            }

            // Numbers that name no member also give Unspecified.
            return !PersonGenderEnum.IsDefined(typeof(PersonGenderEnum), personGender) ? PersonGenderEnum.Unspecified : personGender;
        }

        public static string ToPersonGenderAsString(this PersonGenderEnum personGender) {
            switch (personGender) {
                case PersonGenderEnum.Male:
                    return MALE_DESCRIPTION;
                case PersonGenderEnum.Female:
                    return FEMALE_DESCRIPTION;
                case PersonGenderEnum.Unknown:
                    return UNKNOWN_DESCRIPTION;
                // Unspecified gives null.
                default:
                    return null;
            }
        }
    }
}
