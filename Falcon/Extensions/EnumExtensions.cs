/*
 * Turns a code type into its collection name through CommonConstants; an unmapped type throws
 * KeyNotFoundException.
 */
namespace Falcon.Extensions
{
    public static class EnumExtensions
    {
        public static string ToPersistentCollectionName(this CodeTypeEnum codeType)
        {
            return CommonConstants.COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER[codeType];
        }
    }
}
