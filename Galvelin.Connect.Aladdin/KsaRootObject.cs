using System;
using System.Collections.Generic;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Aladdin.Transactions;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// One encounter record for the KSA exchange. Members declared with new hide their base
    /// counterparts, so code holding a RootObject reference sees the base Activities, Diagnoses and
    /// Transaction instead. The admission weight limits of 100 gram and 10 kg are 100 to 10000 in
    /// grams, and the weight applies only to patients under 28 days old. EmergencyWaitingTime is in
    /// minutes, so one and a half hours is 90, and LeaveDuration counts days. With current year Y,
    /// a birth date must fall after 1 Jan of Y minus 125. MobileNumber and NationalId are strings,
    /// so a leading zero in a 10-digit number is kept, which an int would drop. Gender and
    /// MaritalStatus codes are the letters in their enum Descriptions, not the integers. The Pccl
    /// blank value of -1 is PatientClinicalComplexityLevelEnum.None.
    /// </summary>
    public class KsaRootObject : RootObject 
    {
        #region Class Constructor(s)
        /// <summary>
        /// Both lists start empty, so they are null only after a caller assigns null.
        /// </summary>
        public KsaRootObject()
        {
            this.Activities = new List<KsaActivity>();
            this.Diagnoses = new List<KsaDiagnosis>();
        }
        #endregion // Class Constructor(s)

        #region Class Properties     
        /// <summary>
        /// validation must be rejected if null
        /// only for infants less than 28 days old
        /// Validation: #1 #2 #3 #4, min 100 gram and maximum 10 kg.
        /// </summary>
        public Sourceable<string, int?> AdmissionWeight { get; set; }

        /// <summary>
        /// Admission Specialty represents the admitting discipline or speciality.
        /// This can has be taken from a RO’s Admission Date.
        /// Encounter Metadata
        /// Validation: must exist in the Encounter Meta Data, must exist in the procedure meta data and must not come from the source order consultant.
        /// </summary>
        public Sourceable<string, string> AdmissionSpecialty { get; set; }

        /// <summary>
        /// The way in which the patient is admitted to hospital for an inpatient episode of care.
        /// ICD-10-AM 9th Edition: Eff 01 Jul 2012 The Australian Coding Standard 
        /// (AC) establishes this coding standard for admission types 
        /// and the data items Weight at Birth, Intended Length of Stay and Elective Same Day Admission.
        /// </summary>
        public Sourceable<string, AdmissionTypeEnum> AdmissionType { get; set; }

        /// <summary>
        /// Birth Country element identifies the code of the country of the patient at the date and time of birth.
        /// ISO 3166-1 alpha 3 country code
        /// Validation:
        /// #1 must exist in the lookup list and
        /// #2 is mandatory and
        /// #3 If the patient’s nationality is “Saudi Arab” the value must be “SAU”.
        /// </summary>
        public Sourceable<string, string> BirthCountry { get; set; }

        /// <summary>
        /// The birthdate of a patient.
        /// Validation:
        /// #1 Birth date must be before the last departure time of a service event(episode of care)
        /// #2 It must be after 1st Jan in the year [Current year-125]
        /// #3 and before the beginning of the encounter episode
        /// #4 if patient age (based on episode start date) > 125 warn (infant and patient age values)
        /// Date of Birth conflicts with patient age field for patient {0}
        /// #5 Admission Weight can ONLY be specified for neonatal episodes of care
        /// #6 patient age greater than 28 days, and weight entered
        /// change birth date to make patient less than 28 days old.
        /// patient must be an infant
        /// #7 Birth Date imported but was null default valued - which may have ramfications for neonatal episodes of care
        /// </summary>
        public Sourceable<string, DateTime?> BirthDate { get; set; }

        /// <summary>
        /// Category for a type of facility or institution used for overnight, acute or subacute care.
        /// 
        /// 1 = Acute Care
        /// 2 = Rehabilitation
        /// 3 = General Maintenance
        /// 4 = Complex Maintenance
        /// 5 = Border
        /// 6 = Palliative
        /// </summary>
        public Sourceable<string, CareTypeEnum> CareType { get; set; }

        /// <summary>
        /// Whether the episode was completed and as a mode of separation.
        /// 
        /// 1 = Home/Other
        /// 2 = Transferred to an Acute Hospital
        /// 3 = Transferred to a Residential Ageing Service
        /// 4 = Transferred to a Psychiatric Hospital
        /// 5 = Transferred to Other Health Care Accommodation
        /// 6 = Statistical Discharge - Type Change
        /// 7 = Left Against Medical Advice
        /// 8 = Statistical Discharge from Leave
        /// 9 = Died
        /// </summary>
        public Sourceable<string, DischargeModeEnum> DischargeMode { get; set; }

        /// <summary>
        /// Identifies the speciality of where and when a patient was discharged
        /// Validation: must exist in the Encounter metadata standard code
        /// </summary>
        public Sourceable<string, string> DischargeSpecialty { get; set; }

        /// <summary>
        /// Identifies the type of service event(episode of care).
        /// Currently, only two types have been identified.
        /// 
        /// 1 = Initial client service event
        /// 2 = Subsequent client service event
        /// </summary>
        public Sourceable<string, ServiceEventTypeEnum> ServiceEventType { get; set; }

        /// <summary>
        /// Means of transport by which a patient arrived at a health care facility in an emergency. 
        /// 
        /// 1 = Ground EMS Ambulance
        /// 2 = Ground MOH Ambulance
        /// 3 = Ground Civil Defense Ambulance
        /// 4 = Ground Military Ambulance
        /// 5 = Ground Private Ambulance
        /// 6 = EMS Air Ambulance
        /// 7 = Air Civil Defense Ambulance
        /// 8 = Air Military Ambulance
        /// 9 = Police Vehicle
        /// 10 = Other Government Vehicles
        /// 11 = Personal Vehicle
        /// 88 = Other
        /// 99 = Not Stated/Unknown
        /// </summary>
        public Sourceable<string, EmergencyArrivalCodeEnum> EmergencyArrivalCode { get; set; }

        /// <summary>
        /// Identifies the final outcome of people presenting at a hospital emergency service facility
        /// and by the way in which the emergency service events ceased.
        /// 
        /// 1 = Admitted to This Hospital 
        /// 2 = Non-admitted and Not Referred to Another Hospital
        /// 3 = Non-admitted and Referred to Another Hospital
        /// 4 = Did Not Wait
        /// 5 = Left at Own Risk
        /// 6 = Died in Emergency Department
        /// 7 = Dead on Arrival
        /// 8 = Registered and Left
        /// </summary>
        public Sourceable<string, EmergencyDispositionCodeEnum> EmergencyDispositionCode { get; set; }

        /// <summary>
        /// The organ system principally affected by an emergency service event.
        /// A list of diagnoses used in NHIC based upon the current ICD-10-AM
        /// Validation: must exist in the Emergency Major Diagnostic Block meta data
        /// </summary>
        public Sourceable<string, string> EmergencyMajorDiagnosticBlock { get; set; }

        /// <summary>
        /// The lastest edition of the ICD10-AM and patient version.
        /// 
        /// 1006 = ACHI edition 6.0 and ICD-10-AM edition 6.0
        /// 1010 = ACHI edition 10.0 and ICD-10-AM edition 10.0
        /// </summary>
        public Sourceable<string, CodeSetEditionEnum> CodeSetEdition { get; set; }

        /// <summary>
        /// The sex of the patient at birth and for people born outside Australia.
        /// 
        /// A = Changed to Male
        /// B = Changed to Female
        /// C = Unspecified
        /// F = Female
        /// K = Unknown
        /// M = Male
        /// N = Undifferentiated
        /// U = Undetermined
        /// </summary>
        public Sourceable<string, GenderEnum> Gender { get; set; }

        /// <summary>
        /// The length of stay that the clinician has predicated for this particular episode(encounter) of care.
        /// 
        /// 1 = Intended Same Day
        /// 2 = Intended overnight
        /// </summary>
        public Sourceable<string, IntendedLosEnum> IntendedLos { get; set; }

        /// <summary>
        /// The number of signed leave days during the episode of care.
        /// </summary>
        public Sourceable<string, int?> LeaveDuration { get; set; }

        /// <summary>
        /// The marital status of a living person indicates a social relationship status.
        /// 
        /// A = Separated
        /// D = Divorced
        /// M = Married
        /// S = Single
        /// U = Unknown
        /// W = Widowed
        /// </summary>
        public Sourceable<string, MaritalStatusEnum> MaritalStatus { get; set; }

        /// <summary>
        /// Major meta data MDC for Emergency Encounters
        /// </summary>
        public Sourceable<string, string> Mdc { get; set; }

        /// <summary>
        /// The mobile phone number of the patient.
        /// Validation: must exist and a 10 digit number
        /// </summary>
        public Sourceable<string, string> MobileNumber { get; set; }

        /// <summary>
        /// Saudi national ID number of a Saudi Citizen
        /// </summary>
        public Sourceable<string, string> NationalId { get; set; }

        /// <summary>
        /// 1 = Administration
        /// 2 = Agriculture
        /// 3 = Business
        /// 4 = Education
        /// 5 = Housewife
        /// 6 = Marine
        /// 7 = Medical Field
        /// 9 = Military
        /// 10 = Skilled Worker
        /// 11 = Student
        /// 12 = Oil Industries
        /// 13 = Unemployed
        /// 88 = Others
        /// 99 = Unknown
        /// </summary>
        public Sourceable<string, OccupationEnum> Occupation { get; set; }

        /// <summary>
        /// The patient is frequently used to link an item of data with a particular patient or person.
        /// Validation: must not be null
        /// </summary>
        public Sourceable<string, string> PatientId { get; set; }

        /// <summary>
        /// Type of facility under which a patient is eligible
        /// </summary>
        public Sourceable<string, PatientPrimaryEligibiltyEnum> PatientPrimaryEligibility { get; set; }

        /// <summary>
        /// Adult Clinical complexity Adjusters as defined by AIHW List of
        /// specific CC factors which may be reported with a given Diagnosis. 
        /// 
        /// #1 -1 Blank, explicit no information
        /// #2 0 No CC effect
        /// #3 1 Minor CC
        /// #4 2 Moderate CC
        /// #5 3 Major / Severe  CC
        /// #6 4 Catastrophic CC
        /// </summary>
        public Sourceable<string, PatientClinicalComplexityLevelEnum> Pccl { get; set; }

        /// <summary>
        /// 1 = Non-Pilgrim Local Living In The Area
        /// 2 = Non-Pilgrim Worker Serving In The Area
        /// 3 = Pilgrim Who Is Performing Hajj Duties
        /// 4 = Person Who Is Performing Umrah Duties
        /// </summary>
        public Sourceable<string, PilgrimTypeEnum> PilgrimType { get; set; }

        /// <summary>
        /// Code assigned by MOH to a public hospital to identify it internally within MOH
        /// </summary>
        public Sourceable<string, string> ProviderCode { get; set; }

        /// <summary>
        /// Type of facility under which a healthcare organisation falls
        /// </summary>
        public Sourceable<string, ProviderTypeEnum> ProviderType { get; set; }

        /// <summary>
        /// Codes are 0 to 9, 98 and 99. ReligionEnum.None is -1, so the enum's zero value is the
        /// real code Other rather than an unset marker.
        /// </summary>
        public Sourceable<string, ReligionEnum> Religion { get; set; }

        /// <summary>
        /// This can be replaced with regionId in future.
        /// Identifies a geographic region within a state or territory that is defined for administrative and/or planning purposes.
        /// Change Request: Need to support country in future.
        /// Validation:
        /// #1 Must exist in encounter location metadata
        /// </summary>
        public Sourceable<string, string> ResidenceCity { get; set; }

        /// <summary>
        /// Validation:
        /// #1 Must exist in the list of countries
        /// </summary>
        public Sourceable<string, string> ResidenceCountry { get; set; }

        /// <summary>
        /// The process of determining the priority of the client’s need for clinical attention in the emergency department
        /// Must contain the date on which the first treatment was provided to a person
        /// </summary>
        public Sourceable<string, DateTime?> EmergencyServiceStart { get; set; }

        /// <summary>
        /// Identifies the degree of urgency of having the service performed based on the patients condition and the hospital determined treatment prioritisation guidelines.
        /// 
        /// 1 = Immediate Resuscitation
        /// 2 = Very Urgent
        /// 3 = Urgent
        /// 4 = Standard Emergency
        /// 5 = Non Urgent
        /// </summary>
        public Sourceable<string, TriageCategoryEnum> TriageCategory { get; set; }

        /// <summary>
        /// The date that the triage of an emergency service event occurred.
        /// </summary>
        public Sourceable<string, DateTime?> TriageDate { get; set; }

        /// <summary>
        /// 1 = Hospital Inpatient
        /// 2 = Day Case
        /// 3 = Emergency
        /// 4 = Outpatient
        /// 5 = Home Health Care
        /// 6 = Primary Health Care
        /// </summary>
        public Sourceable<string, EncounterTypeEnum> Type { get; set; }

        /// <summary>
        /// The amount of time in minutes that the person waited before being seen by a suitable health professional with relevant skills.
        /// </summary>
        public Sourceable<string, int?> EmergencyWaitingTime { get; set; }

        /// <summary>
        /// The list of activities that are associated with a particular core record.
        /// </summary>
        public new IList<KsaActivity> Activities
        {
            get
            {
                // A null base list comes back as null, never as an empty list.
                return base.Activities == null ? null : base.Activities.CastList<Activity, KsaActivity>(); 
            }
            set
            {
                // Null is kept as null; AddActivity recreates the list when next called.
                base.Activities = value == null ? null : value.CastList<KsaActivity, Activity>();
            }
        }

        /// <summary>
        /// The list of diagnoses that are associated with a particular core record.
        /// </summary>
        public new IList<KsaDiagnosis> Diagnoses
        {
            get
            {
                // A null base list comes back as null, never as an empty list.
                return base.Diagnoses == null ? null : base.Diagnoses.CastList<Diagnosis, KsaDiagnosis>(); 
            }
            set
            {
                // Null is kept as null; AddDiagnosis recreates the list when next called.
                base.Diagnoses = value == null ? null : value.CastList<KsaDiagnosis, Diagnosis>(); 
            }
        }

        /// <summary>
        /// A clinical encounter for a patient receiving a medical interview, treatment, and/or care.
        /// </summary>
         public new KsaPostOfficeTransaction Transaction
        {
            get
            {
                // Throws InvalidCastException if the base holds a different PostOfficeTransaction
                // subtype; null reads back as null.
                return (KsaPostOfficeTransaction)base.Transaction;
            }

            set
            {
                // This setter only accepts a KsaPostOfficeTransaction, so values assigned here
                // always pass the getter's cast.
                base.Transaction = value;
            }
        }
        #endregion // Class Properties

        #region Class Methods
        /// <summary>
        /// Attaches an activity and returns the count read back through Activities afterwards.
        /// Steps run in order: reject null, recreate a null list, set the back-reference, append.
        /// </summary>
        public int AddActivity(KsaActivity activity)
        {
            // Checked first, so a null argument leaves the record unchanged.
            activity.ThrowIfNull("activity", "Activity must be specified.");

            // Needed because the Activities setter accepts null after construction.
            if (Activities == null)
            {
                Activities = new List<KsaActivity>();
            }

            // Parent is set before the add, so the activity already points here when it joins the
            // list; if the add throws, that link stays set.
            activity.Parent = this;
            Activities.Add(activity);

            return Activities.Count;
        }
        
        /// <summary>
        /// Same steps as AddActivity for diagnoses; returns the count read back through Diagnoses.
        /// </summary>
        public int AddDiagnosis(KsaDiagnosis diagnosis)
        {
            diagnosis.ThrowIfNull("diagnosis", "Diagnosis must be specified.");

            // Diagnoses may have been set to null after construction.
            if (Diagnoses == null)
            {
                Diagnoses = new List<KsaDiagnosis>();
            }

            // Back-reference is set before the add, as in AddActivity.
            diagnosis.Parent = this;
            Diagnoses.Add(diagnosis);

            return Diagnoses.Count;
        }
        #endregion // Class Methods
    }
}
