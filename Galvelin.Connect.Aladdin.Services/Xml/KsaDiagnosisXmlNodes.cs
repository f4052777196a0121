/*
 * Constant names for a Diagnosis XML element and its children, which must match case exactly.
 */
namespace Galvelin.Connect.Aladdin.Services.Xml;

public class KsaDiagnosisXmlNodes
{
  public const string NODE_DIAGNOSIS = "Diagnosis";
  public const string NODE_CODE = "Code";
  public const string NODE_TYPE = "Type";
  public const string NODE_CONDITION_ONSET_FLAG = "ConditionOnsetFlag";
}
