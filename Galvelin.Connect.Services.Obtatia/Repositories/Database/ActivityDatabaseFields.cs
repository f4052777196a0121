/*
 * Extends the shared activity field-name constants with lowercase column names for duration,
 * refills, route of administration, instructions and frequency details. Because it derives from
 * the base class of the same name, the inherited constants can also be reached through this type.
 */
using Galvelin.Connect.Services.Repositories.Database;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Database
{

    public class ActivityDatabaseFields : Galvelin.Connect.Services.Repositories.Database.ActivityDatabaseFields
    {
        public const string FIELD_ACTIVITY_DURATION = "activityduration";
        public const string FIELD_ACTIVITY_REFILLS = "activityrefills";
        public const string FIELD_ACTIVITY_ROUTE_OF_ADMINISTRATION = "activityrouteofadministration";
        public const string FIELD_ACTIVITY_INSTRUCTIONS = "activityinstructions";
        public const string FIELD_ACTIVITY_UNIT_PER_FREQUENCY = "activityunitperfrequency";
        public const string FIELD_ACTIVITY_FREQUENCY_VALUE = "activityfrequencyvalue";
        public const string FIELD_ACTIVITY_FREQUENCY_TYPE = "activityfrequencytype";

        public ActivityDatabaseFields()
        {

        }
    }

}
