/*
 * Registers a ColumnAttributeTypeMapper with Dapper for every class in the executing assembly
 * whose namespace equals the given name exactly. Classes in nested namespaces are not included.
 */
using System;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Galvelin.Submission.PRIROTIA.Mappings.Dapper
{
    public static class TypeMapper
    {
        public static void Initialize(string namespaceName)
        {
            Assembly
                .GetExecutingAssembly()
                .GetTypes()
                .Where(type => type.IsClass && type.Namespace == namespaceName)
                .ToList()
                .ForEach(type => { 
                    // MakeGenericType builds the closed type, e.g.
                    // ColumnAttributeTypeMapper<Claim> for Claim. SetTypeMap then replaces any map
                    // previously registered for that type.
                    var typeMapper = (SqlMapper.ITypeMap)Activator.CreateInstance(typeof(ColumnAttributeTypeMapper<>).MakeGenericType(type));
                    SqlMapper.SetTypeMap(type, typeMapper);
                });
        }
    }
}
