/*
 * Holds an insurance license id, license and name, with constants giving those field names as
 * strings.
 */
namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class InsuranceLicense
    {
        public const string INSURANCE_LICENSE_ID = "ID";
        public const string INSURANCE_LICENSE_FIELD = "License";

        public const string INSURANCE_NAME_FIELD = "Name";

        public string Id
        {
            get; 
            set;
        }

        public string License
        {
            get; 
            set;
        }

        public string Name
        {
            get; 
            set;
        }

        public override string ToString()
        {
            // An Id of "@" shows only the License. Any other Id gives License and Name, e.g. "L1 :
            // NameA".
            return Id == "@" ? string.Format("{0}", License) : $"{License} : {Name}";
        }
    }
}
