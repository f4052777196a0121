/*
 * Adds column names for the authorization clinician and reference number to the shared
 * authorization field constants, inheriting the rest from the base class.
 */
using Galvelin.Connect.Services.Repositories.Database;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Database
{

    public class AuthorizationDatabaseFields : Galvelin.Connect.Services.Repositories.Database.AuthorizationDatabaseFields
    {
        public const string FIELD_AUTHORIZATION_CLINICIAN = "authorizationclinician";
        public const string FIELD_AUTHORIZATION_REFERENCE_NUMBER = "authorizationreferencenumber";

        public AuthorizationDatabaseFields()
        {

        }

    }

}
