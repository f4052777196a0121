/*
 * Codes for how a patient reached the emergency department, with values equal to the reported
 * codes and each Description pairing the code with its label.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum EmergencyArrivalCodeEnum
    {
        /// <summary>
        /// Zero, shared by None, NotKnown and NotSet, lies outside the reported codes, so it cannot
        /// collide with a real arrival mode.
        /// </summary>
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Ground EMS Ambulance")]
        GroundEmsAmbulance = 1,
        [Description("2 = Ground MOH Ambulance")]
        GroundMohAmbulance = 2,
        [Description("3 = Ground Civil Defense Ambulance")]
        GroundCivilDefenseAmbulance = 3,
        [Description("4 = Ground Military Ambulance")]
        GroundMilitaryAmbulance = 4,
        [Description("5 = Ground Private Ambulance")]
        GroundPrivateAmbulance = 5,
        [Description("6 = EMS Air Ambulance")]
        EmsAirAmbulance = 6,
        [Description("7 = Air Civil Defense Ambulance")]
        AirCivilDefenseAmbulance = 7,
        [Description("8 = Air Military Ambulance")]
        AirMilitaryAmbulance = 8,
        [Description("9 = Police Vehicle")]
        PoliceVehicle = 9,
        [Description("10 = Other Government Vehicles")]
        OtherGovernmentVehicle = 10,
        [Description("11 = Personal Vehicle")]
        PersonalVehicle = 11,
        /// <summary>
        /// Other and NotStatedOrUnknown jump to 88 and 99, leaving 12 to 87 unassigned.
        /// </summary>
        [Description("88 = Other")]
        Other = 88,
        [Description("99 = Not Stated/Unknown")]
        NotStatedOrUnknown = 99,
    }
}
