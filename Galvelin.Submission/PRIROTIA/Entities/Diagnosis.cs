/*
 * Represents a diagnosis code tied to an encounter. Column attributes map the DiagnosisID,
 * DiagnosisCode, DiagnosisType and fkDiagnosisEncounterID columns onto its properties.
 */
using System.Data.Linq.Mapping;
using Galvelin.Submission.PRIROTIA.Enums;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class Diagnosis : BaseControlledItem
    {
        [Column(Name = "DiagnosisID")]
        public string Id
        {
            get; set;
        }

        [Column(Name = "DiagnosisCode")]
        public string Code
        {
            get; set;
        }

        [Column(Name = "DiagnosisType")]
        public string Type
        {
            get; 
            set;
        }

        /// <summary>
        /// No attribute binds this to a column, and nothing here keeps it in step with the string
        /// Type.
        /// </summary>
        public DiagnosisType DiagnosisType
        {
            get; 
            set;
        }

        [Column(Name = "fkDiagnosisEncounterID")]
        public string EncounterId
        {
            get; set;
        }
    }
}
