/*
 * Compile-time string constants: three subfolder names and the KSA literal, inlined into any
 * assembly that uses them.
 */
namespace Galvelin.Connect.Aladdin
{
    public class Constants
    {
        public const string GALVELIN_SUBFOLDER = "Galvelin";

        public const string GCF_SUBFOLDER = "GCF";

        public const string SCHEMAS_SUBFOLDER = "Schemas";

        public const string KSA = "KSA";
    }
}
