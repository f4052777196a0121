/*
 * Pairs a description with a StatusEnum value. The constants name those two properties as strings,
 * and ClaimSearchCriteria copies Value into its Status.
 */
using Galvelin.Connect;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class SearchOption
    {
        public const string DESCRIPTION_FIELD_NAME = "Description";
        public const string VALUE_FIELD_NAME = "Value";
        
        public string Description
        {
            get; 
            set;
        }

        //Value of enum Galvelin.Connect.StatusEnum
        public StatusEnum Value
        {
            get; set;
        }
    }
}
