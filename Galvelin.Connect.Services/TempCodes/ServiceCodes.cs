/*
 * Supplies two fixed tables of service codes to BaseCodes, each mapping a code string to its text
 * description. The class overrides the two protected table methods and nothing else, so any lookup
 * that goes through these overrides is fed by the literals below. The two tables use different key
 * styles: the first joins code parts with hyphens, as in "17-07-01", and the second with dots, as
 * in "17.07". The tables share no state, and each method builds its dictionary anew from literals
 * on every call.
 */
using System.Collections.Generic;
using Galvelin.Common;

namespace Galvelin.Connect.Services.TempCodes
{
    /// <summary>
    /// A code in the dot style will not match a key of the hyphen table, nor the reverse: "17-01"
    /// is found only by GetHaadCodes and "17.01" only by GetObtatiaCodes. Several bare keys, such
    /// as "1" and "20", appear in both tables with different wording, so the table consulted
    /// decides the description returned. For example, "20" yields "Operating Room Services -
    /// General Classification" from one and "Operating Room including HCPCS" from the other.
    /// </summary>
    public class ServiceCodes : BaseCodes
    {
        /// <summary>
        /// Returns a newly allocated, mutable Dictionary on every call. A caller that adds or
        /// removes entries changes only its own copy, and each call builds every entry again. Keys
        /// use the default string comparer, so matches are exact and case-sensitive, with no
        /// trimming. Suffix widths vary: "17-11-1" is a key while "17-11-01" is not, and "17-12-01"
        /// is a key while "17-12-1" is not. Looking up an absent key with the indexer throws
        /// KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        protected override IDictionary<string,string> GetHaadCodes() {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException the first time the method runs. Any new code must therefore be
            // checked against the whole list, not just its neighbours. Listing order is not
            // numeric: "3-01" sits after "30". Dictionary enumeration order is not guaranteed
            // anyway, so code that needs sorted output must sort. Descriptions are returned
            // verbatim, including doubled spaces such as those in "Perdiem  - Haemodialysis
            // (HD)", so comparisons against description text must match them exactly.
            return new Dictionary<string, string> {
                { "1","Perdiem  - Ward or Shared Room - Daily Rate (Day 1 to 3)" },
                { "2","Perdiem  - Ward or Shared Room - Daily Rate (Day 4 to 8)" },
                { "3","Perdiem  - Ward or Shared Room - Daily Rate  (Day 8 and more)" },
                { "4","Perdiem - ICU/CCU - Daily Rate (Day 1 to 7)" },
                { "5","Perdiem - NICU - Daily Rate (Day 1 to 7)" },
                { "6","Perdiem - NICU - Daily Rate (Day 8 to 14)" },
                { "7","Perdiem - NICU - Daily Rate (Day 15 to 21)" },
                { "8","Perdiem - NICU - Daily Rate (Day 22 and more)" },
                { "19","Perdiem - SCBU  - Daily Rate (Day 1 to 3)" },
                { "20","Operating Room Services - General Classification" },
                { "14-01","Perdiem - Haemodialysis  (HD)" },
                { "14-02","Perdiem - Automated Peritoneal Dialysis (APD)." },
                { "14-03","Perdiem - Continuous  Ambulatory Peritoneal Dialysis (CAPD)." },
                { "17-01","Room and Board:  Suite" },
                { "17-02","Room and Board:  VIP Room" },
                { "17-03","Room and Board: First Class Room" },
                { "17-04","Room and Board: Shared Room" },
                { "17-05","Room and Board: Ward" },
                { "17-06","Room and Board: Royal Suite" },
                { "17-07","Perdiem - PICU - Daily Rate (Day 1 to 7)" },
                { "17-07-01","Perdiem - PICU - Daily Rate (Day 8 to 14)" },
                { "17-07-02","Perdiem - PICU - Daily Rate (Day 15 to 21)" },
                { "17-07-03","Perdiem - PICU - Daily Rate  (Day 22 and more)" },
                { "17-10","Room and Board: Isolation Room" },
                { "17-11","Perdiem - Non- Medical Escort accommodation - Daily Rate" },
                { "17-11-1","Perdiem - Medical Escort accommodation  - Daily Rate" },
                { "17-11-2","Perdiem - International Assistance in case of Emergency"},
                { "17-12","Perdiem - New-born Nursery  -  Daily Rate (Day 1 to 3)" },
                { "17-12-01","Perdiem - New-born Nursery  -  Daily Rate (Day 4 to 8)" },
                { "17-12-02","Perdiem - New-born Nursery  -  Daily Rate (Day 9 and more)" },
                { "17-13","Perdiem - Long Term Stay - Daily Rate - Simple Cases" },
                { "17-14","Perdiem - Long Term Stay - Daily Rate - Intermediate Cases" },
                { "17-15","Perdiem - Long Term Stay - Daily Rate - Intensive Cases" },
                { "17-16","Perdiem - Long Term Stay - Daily Rate - Severe Cases" },
                { "17-21","Emergency Room - Hourly Rate" },
                { "17-22","Short Stay Room - Hourly Rate" },
                { "17-23","Recovery Room  - Hourly Rate" },
                { "17-24","Short Stay  Room - Daily Rate" },
                { "17-25","Day Stay (Day care) Room - Daily Rate" },
                { "18","Perdiem - SCU - Daily Rate (Day 1 to 3)" },
                { "18-01","Perdiem - SCU - Daily Rate (Day 4 to 8)" },
                { "18-02","Perdiem - SCU - Daily Rate (Day 9 and more)" },
                { "19-01","Perdiem - SCBU  - Daily Rate (Day 4 to 8)" },
                { "19-02","Perdiem - SCBU  - Daily Rate  (Day 9 and more)" },
                { "20-01","Operating Room Services - Minor Surgery" },
                { "20-02","Operating Room Services - First Hour" },
                { "20-03","Operating Room Services - Every Additional 1/2 hr." },
                { "20-04","Catheterization Lab" },
                { "20-05","Delivery Room" },
                { "24","Perdiem - Short Stay" },
                { "25-01","Perdiem - Day Stay (Day care) Medical Case - Inclusive." },
                { "25-02","Perdiem - Day Stay (Day care) Surgical Case - Inclusive." },
                { "26","Perdiem - Companion Accommodation" },
                { "27","Intensive Care Unit (ICU)" },
                { "27-01","Coronary Care Unit (CCU)" },
                { "28","Neonatal Intensive Care Unit (NICU)" },
                { "29","Special Care Unit (SCU) or Adult Special-Care Unit (ASCU)" },
                { "30","Special Care Baby Unit (SCBU)" },
                { "3-01","Room Rate difference - Daily Rate  (Day 1 and more ) - Suite" },
                { "3-02","Room Rate difference - Daily Rate  (Day 1 and more ) - VIP Room" },
                { "3-03","Room Rate difference - Daily Rate   (Day 1 and more  ) - First Class Room" },
                { "3-06","Room Rate difference - Daily Rate   (Day 1 and more  ) - Royal Suite" },
                { "31","Paediatric intensive care Unit (PICU)" },
                { "3-10","Room Rate difference - Daily Rate  (Day 1 and more  ) - Isolation Room" },
                { "32","Nursery - General Classification" },
                { "4-01","Perdiem - ICU/CCU - Daily Rate (Day 8 to 14)" },
                { "4-02","Perdiem - ICU/CCU - Daily Rate (Day 15 to 21)" },
                { "4-03","Perdiem - ICU/CCU - Daily Rate (Day 22 and more)" },
                { "50-01","Comprehensive screening evaluation and management by clinician of an individual, including an age and gender appropriate history, questionnaire filling, examination, and ordering of laboratory/diagnostic procedures, new or established patient; 30-40 minutes." },
                { "50-02","Comprehensive screening by a non-physician clinician of an individual, including vital signs, an age and gender appropriate history, coordination for ordering of laboratory/diagnostic procedures and questionnaire filling, new or established patient; 30-40 minutes." },
                { "50-03","Educational services rendered by Clinician (Physician or Non-Physician) to patient opting out of the  Comprehensive Screening, new or established patient; 10-15 minutes."},
                { "51-01","Non-surgical cleansing of a wound without debridement, with or without local anesthesia, with or without the application of a surgical dressing: 16 sq inches / 100 sq centimeters or less."},
                { "51-02","Non-surgical cleansing of a wound without debridement, with or without local anesthesia, with or without the application of a surgical dressing: between 16 sq inches / 100 sq centimeters  and 48 sq inches / 300 sq centimeters ."},
                { "51-03","Non-surgical cleansing of a wound without debridement, with or without local anesthesia, with or without the application of a surgical dressing: more than 48 sq inches / 300 sq centimeters."},
                { "99","Outlier Payment" },
            };
        }

        /// <summary>
        /// Builds the dot-style table on each call, with the same fresh-copy and exact-match rules
        /// as GetHaadCodes. Keys are strings, not numbers: "17.10" and "20.10" are distinct from
        /// "17.1" and "20.1". A code parsed to a double and formatted back, so that 17.10 becomes
        /// "17.1", would miss. A bare parent and its ".01" child can coexist with identical text;
        /// "9" and "9.01" both read "Consultation GP".
        /// </summary>
        protected override IDictionary<string,string> GetObtatiaCodes() { 
            // Descriptions are not unique, so mapping a description back to a code can yield
            // several keys: "20" and "20.01" both read "Operating Room including HCPCS". The
            // numbering has gaps, for example "17.23", "20.02" to "20.04" and "61.10" are absent,
            // so probing keys by stepping through a numeric range will hit misses. As in the other
            // table, a duplicate key added here would throw ArgumentException when the dictionary
            // is built.
            return new Dictionary<string, string> {
                { "1", "Per diem Inpatient 1-3 Days" },
                { "2", "Per diem Inpatient 4-8 Days" },
                { "3", "Per diem Inpatient >8 Days" },
                { "4", "Per diem Intensive - Care Unit (ICU) and Cardiac Care Unit" },
                { "5", "Per diem Neonatal Intensive - Care Unit (N-ICU) First Week" },
                { "6", "Per diem Neonatal Intensive - Care Unit (N-ICU) Second Week" },
                { "7", "Per diem Neonatal Intensive - Care Unit (N-ICU) Third Week" },
                { "8", "Per diem Neonatal Intensive - Care Unit (N-ICU) Four weeks and plus" },
                { "9", "Consultation GP" },
                { "9.01", "Consultation GP" },
                { "9.02", "Consultation GP - Repeat" },
                { "10", "Consultation Specialist" },
                { "10.01", "Consultation Specialist" },
                { "10.02", "Consultation Specialist - Repeat" },
                { "11", "Consultation Consultant" },
                { "11.01", "Consultation Consultant" },
                { "11.02", "Consultation Consultant - Repeat" },
                { "12", "Generic code for yet undefined services" },
                { "13", "PRESCRIPTION W/O CONSULTATION" },
                { "14", "CBS Professional Fee" },
                { "15", "Per diem -Observation <6 hours" },
                { "16","Per Diem- Day care < 12 hours" },
                { "17.01","Room and Board: Per Diem - Suite"},
                { "17.02","Room and Board: Per Diem - VIP Room"},
                { "17.03","Room and Board: Per Diem - First Class Room"},
                { "17.04","Room and Board: Semi -Private (Shared Room)"},
                { "17.05","Room and Board:   Ward"},
                { "17.06","Room and Board: Per Diem - Royal Suite"},
                { "17.07","Per Diem - Pediatric Intensive-Care Unit (PICU)"},
                { "17.10","Room and Board: Per Diem - Isolation Room or Negative pressure room"},
                { "17.11","Room and Board: Per Diem - Escort Accommodation"},
                { "17.12","Room and Board: Per Diem -Newborn Nursery"},
                { "17.13","Room and Board: Per Diem - Long stay (simple cases)"},
                { "17.14","Room and Board:  Long-term Stay (Intermediate)"},
                { "17.15","Room and Board:  Long-term Stay (Intensive)"},
                { "17.16","Room and Board: Long stay"},
                { "17.17","ICU ISOLATION" },
                { "17.21","Emergency Room - Hourly Rate including HCPCS"},
                { "17.22","Emergency Room - Hourly Rate excluding HCPCS"},
                { "17.24","Short Stay - Hourly Rate"},
                { "17.25","Day Stay (Day care) - Daily Rate"},
                { "17.26","Room and Board: Per Diem - ROYAL Suite"},
                { "17.27","Room and Board: Per Diem - First Class Pediatric Room"},
                { "18","Per diem - Special-Care Unit (SCU) or Adult Special-Care Unit (ASCU)"},
                { "19","Per diem - Special-Care Baby Unit (SCBU)"},
                { "20","Operating Room including HCPCS"},
                { "20.01","Operating Room including HCPCS"},
                { "20.05","Delivery Room excluding HCPCS"},
                { "20.06","Delivery Room including HCPCS"},
                { "20.07","CARDIAC CATH LAB excluding HCPCS"},
                { "20.08","Cath Lab Charges" },
                { "20.09","Procedure Room/Minor Operating Room EXcluding  HCPCS" },
                { "20.10","Haemodialysis  (HD)" },
                { "21","Home visit - G.P consultation"},
                { "22","Home visit - Specialist consultation"},
                { "23","Home visit - Consultant consultation"},
                { "24","Per diem -Observation"},
                { "25","Per Diem- Day care" },
                { "26","Companion Accomodation"},
                { "27","Room and Board ICU including HCPCS"},
                { "27.01","Room and Board ICU excluding HCPCS"},
                { "27.02","Room and Board VIP- ICU excluding HCPCS"},
                { "27.03","Room and Board Special care Nursery excluding HCPCS"},
                { "28","Room and Board NICU including HCPCS"},
                { "28.01","Room and Board NICU excluding HCPCS"},
                { "28.02","NICU OBSERVATION" },
                { "29","Room and Board SCU including HCPCS"},
                { "29.01","Room and Board SCU excluding HCPCS"},
                { "30","Room and Board SCBU including HCPCS"},
                { "30.01","Room and Board SCBU excluding HCPCS"},
                { "31","Room and Board PICU including HCPCS"},
                { "31.01","Room and Board PICU excluding HCPCS"},
                { "32","Room and Board Nursery including HCPCS"},
                { "32.01","Room and Board Nursery excluding HCPCS"},
                { "51.01","Non-surgical cleansing with surgical dressing 16 sq inches / 100 sq centimeters or less" },
                { "51.02","Non-surgical cleansing with surgical dressing between 16 sq inches / 100 sq centimeters and 48 sq inches / 300 sq centimeters" },
                { "51.03","Non-surgical cleansing with surgical dressing more than 48 sq inches / 300 sq centimeters." },
                { "61.01","Dietician Professional Consultation" },
                { "61.02","Physiotherapsit Professional Consultation" },
                { "61.03","Cardiopulmonary Professional Consultation" },
                { "61.04","Audiologist Professional Consultation" },
                { "61.05","Occupational therapist Professional Consultation" },
                { "61.06","Speech therapist Professional Consultation" },
                { "61.07","Homecare Professional Consultation" },
                { "61.08","Emergency Consultation" },
                { "61.09","Radiology Consultation" },
                { "61.11","Specialit Consultation For Adult (Psychiatry)" },
                { "61.12","Specialit Consultation For child (Psychiatry)" },
                { "62","Complementary and Alternative Medicine Consultation (CAM)" },
                { "63","Rounding Consultation Consultant" },
                { "63.01","Inteisvist Fee" },
                { "63.02","GP ROUNDING FEE IN WARD/ICU" },
                { "63.03","NEONATALOGIST ROUNDING FEE IN NICU" },
                { "63.04","SPECIALIST ROUNDING FEE IN ICU / NICU" },
                { "63.05","SPECIALIST ROUNDING FEE IN WARD" },
                { "64","Assistant Surgeon Services" },
                { "64.01","Surgical Assistant Fee for GP" },
                { "65","Anesthesia Services – Unit" },
                { "99","Outlier Payment" },
            };
        }
    }
}
