/*
 * Converts encounter types to and from text, lists them for display, and sorts them into inpatient
 * and outpatient. ToEncounterType works on member names rather than on the descriptions below: it
 * removes spaces and ignores case, but keeps every other character. A description containing + or
 * - therefore does not parse back and gives Unspecified. IsOutpatient is the negation of
 * IsInpatient, so for any value exactly one of the two is true.
 */
using System.Collections.Generic;

namespace Galvelin.Connect.Services {
    public static class EncounterTypeEnumExtensions {

        /// <summary>
        /// Each description is used twice, once in the switch of ToEncounterTypeAsString and once
        /// in GetAllEncounterTypes, so editing one here changes both outputs.
        /// </summary>
        private const string NO_BED_NO_EMERGENCY_ROOM_DESCRIPTION = "No Bed + No emergency room";
        private const string NO_BED_EMERGENCY_ROOM_DESCRIPTION = "No Bed + Emergency room";
        private const string INPATIENT_BED_NO_EMERGENCY_ROOM_DESCRIPTION = "Inpatient Bed + No emergency room";
        private const string INPATIENT_BED_EMERGENCY_ROOM_DESCRIPTION = "Inpatient Bed + Emergency room";
        private const string DAYCASE_BED_NO_EMERGENCY_ROOM_DESCRIPTION = "Daycase Bed + No emergency room";
        private const string DAYCASE_BED_EMERGENCY_ROOM_DESCRIPTION_DESCRIPTION = "Daycase Bed + Emergency room";
        private const string NATIONALS_SCREENING_DESCRIPTION = "Nationals Screening";
        private const string NEW_VISA_SCREENING_DESCRIPTION = "New Visa Screening";
        private const string RENEWAL_VISA_SCREENING_DESCRIPTION = "Renewal Visa Screening";
        private const string HOME_DESCRIPTION = "Home";
        private const string ASSISTED_LIVING_FACILITY_DESCRIPTION = "Assisted Living Facility";
        private const string MOBILE_UNIT_DESCRIPTION = "Mobile Unit";
        private const string AMBULANCE_LAND_DESCRIPTION = "Ambulance - Land";
        private const string AMBULANCE_AIR_OR_WATER_DESCRIPTION = "Ambulance - Air or Water";

        public static EncounterTypeEnum ToEncounterType(this string s) {
            if (s == null) {
                return EncounterTypeEnum.Unspecified;
            }

            // "Assisted Living Facility" becomes AssistedLivingFacility and parses. "No Bed +
            // Emergency room" becomes NoBed+Emergencyroom, which matches no name, so it returns
            // Unspecified.
            s = s.Replace(" ", "");

            EncounterTypeEnum encounterType;
            if (!EncounterTypeEnum.TryParse(s, true, out encounterType)) {
                return EncounterTypeEnum.Unspecified;
            }

            // IsDefined turns numeric text that names no member into Unspecified.
            return !EncounterTypeEnum.IsDefined(typeof(EncounterTypeEnum), encounterType) ? EncounterTypeEnum.Unspecified : encounterType;
        }

        public static string ToEncounterTypeAsString(this EncounterTypeEnum encounterType) {
            switch (encounterType) {
                case EncounterTypeEnum.NoBedNoER:
                    return NO_BED_NO_EMERGENCY_ROOM_DESCRIPTION;
                case EncounterTypeEnum.NoBedER:
                    return NO_BED_EMERGENCY_ROOM_DESCRIPTION;
                case EncounterTypeEnum.InpatientBedNoER:
                    return INPATIENT_BED_NO_EMERGENCY_ROOM_DESCRIPTION;
                case EncounterTypeEnum.InpatientBedER:
                    return INPATIENT_BED_EMERGENCY_ROOM_DESCRIPTION;
                case EncounterTypeEnum.DaycaseBedNoER:
                    return DAYCASE_BED_NO_EMERGENCY_ROOM_DESCRIPTION;
                case EncounterTypeEnum.DaycaseBedER:
                    return DAYCASE_BED_EMERGENCY_ROOM_DESCRIPTION_DESCRIPTION;
                case EncounterTypeEnum.NationalsScreening:
                    return NATIONALS_SCREENING_DESCRIPTION;
                case EncounterTypeEnum.NewVisaScreening:
                    return NEW_VISA_SCREENING_DESCRIPTION;
                case EncounterTypeEnum.RenewalVisaScreening:
                    return RENEWAL_VISA_SCREENING_DESCRIPTION;
                case EncounterTypeEnum.Home:
                    return HOME_DESCRIPTION;
                case EncounterTypeEnum.AssistedLivingFacility:
                    return ASSISTED_LIVING_FACILITY_DESCRIPTION;
                case EncounterTypeEnum.MobileUnit:
                    return MOBILE_UNIT_DESCRIPTION;
                case EncounterTypeEnum.AmbulanceLand:
                    return AMBULANCE_LAND_DESCRIPTION;
                case EncounterTypeEnum.AmbulanceAirOrWater:
                    return AMBULANCE_AIR_OR_WATER_DESCRIPTION;
                // Unspecified has no description and gives null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a new list on each call with the fourteen described types, in the same order as
        /// the switch above. Unspecified is left out.
        /// </summary>
        public static IList<EnumPresenter> GetAllEncounterTypes() {
            return new List<EnumPresenter> {
                new EnumPresenter(EncounterTypeEnum.NoBedNoER, NO_BED_NO_EMERGENCY_ROOM_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.NoBedER, NO_BED_EMERGENCY_ROOM_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.InpatientBedNoER, INPATIENT_BED_NO_EMERGENCY_ROOM_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.InpatientBedER, INPATIENT_BED_EMERGENCY_ROOM_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.DaycaseBedNoER, DAYCASE_BED_NO_EMERGENCY_ROOM_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.DaycaseBedER, DAYCASE_BED_EMERGENCY_ROOM_DESCRIPTION_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.NationalsScreening, NATIONALS_SCREENING_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.NewVisaScreening, NEW_VISA_SCREENING_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.RenewalVisaScreening, RENEWAL_VISA_SCREENING_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.Home, HOME_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.AssistedLivingFacility, ASSISTED_LIVING_FACILITY_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.MobileUnit, MOBILE_UNIT_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.AmbulanceLand, AMBULANCE_LAND_DESCRIPTION),
                new EnumPresenter(EncounterTypeEnum.AmbulanceAirOrWater, AMBULANCE_AIR_OR_WATER_DESCRIPTION)
            };
        }

        /// <summary>
        /// Only the two InpatientBed types count as inpatient. Daycase beds, no-bed visits and
        /// every other type do not.
        /// </summary>
        public static bool IsInpatient(this EncounterTypeEnum encounterType) {
            return 
                encounterType == EncounterTypeEnum.InpatientBedNoER ||
                encounterType == EncounterTypeEnum.InpatientBedER
                ;
        }

        /// <summary>
        /// Everything that is not inpatient counts as outpatient, including Unspecified and
        /// DaycaseBedER. A string that failed to parse therefore ends up outpatient.
        /// </summary>
        public static bool IsOutpatient(this EncounterTypeEnum encounterType) {
            return !IsInpatient(encounterType);
        }
    }
}
