/*
 * Defines internal tag-name constants for prescription XML elements, visible only inside this
 * assembly, with no state or logic.
 */
using System;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    internal class PrescriptionXmlNodes
    {
        internal const string NODE_PRESCRIPTION = "Prescription";
        internal const string NODE_ID = "ID";
        internal const string NODE_TYPE = "Type";
        internal const string NODE_PAYER_ID = "PayerID";
        internal const string NODE_CLINICIAN = "Clinician";
    }
}
