/*
 * Compile-time string constants naming the Activity XML element and its child elements; XML names
 * are case-sensitive.
 */
namespace Galvelin.Connect.Aladdin.Services.Xml;

public class KsaActivityXmlNodes
{
  public const string NODE_ACTIVITY = "Activity";
  public const string NODE_ID = "Id";
  public const string NODE_CODE = "Code";
  public const string NODE_ORDERING_CLINICIAN_CODE = "OrderingClinicianCode";
  public const string NODE_QUANTITY = "Quantity";
  public const string NODE_TYPE = "Type";
}
