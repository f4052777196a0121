/*
 * Dapper type map for T that first matches a column to the property whose Column attribute has
 * exactly that name, and otherwise falls back to Dapper's DefaultTypeMap.
 */
namespace Galvelin.Submission.PRIROTIA.Mappings.Dapper
{
    using System.Data.Linq.Mapping;
    using System.Linq;
    using global::Dapper;

    public class ColumnAttributeTypeMapper<T> : FallbackTypeMapper
    {
        /// <summary>
        /// FirstOrDefault means that if two properties declare the same column name, the one listed
        /// first by GetProperties wins.
        /// </summary>
        public ColumnAttributeTypeMapper() : base(new SqlMapper.ITypeMap[] {
            new CustomPropertyTypeMap(typeof(T), (type, columnName) =>
            type.GetProperties().FirstOrDefault(prop =>
            prop.GetCustomAttributes(false).OfType<ColumnAttribute>().Any(attr => attr.Name == columnName))),
            new DefaultTypeMap(typeof(T))
        })
        {

        }
    }
}
