/*
 * Dapper ITypeMap that combines several maps and queries them in the order given, returning the
 * first non-null answer for each lookup.
 */
namespace Galvelin.Submission.PRIROTIA.Mappings.Dapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using global::Dapper;

    public class FallbackTypeMapper : SqlMapper.ITypeMap
    {
        /// <summary>
        /// Enumerated on every call, so the order supplied by the caller sets priority.
        /// </summary>
        private readonly IEnumerable<SqlMapper.ITypeMap> _mappers;

        public FallbackTypeMapper(IEnumerable<SqlMapper.ITypeMap> mappers)
        {
            _mappers = mappers;
        }

        public SqlMapper.IMemberMap GetConstructorParameter(ConstructorInfo constructor, string columnName)
        {
            foreach (var mapper in _mappers)
            {
                // A map that throws NotImplementedException is skipped and the next one is tried.
                // Any other exception propagates to the caller.
                try
                {
                    var result = mapper.GetConstructorParameter(constructor, columnName);
                    if (result != null)
                    {
                        return result;
                    }
                }
                catch (NotImplementedException)
                {

                    // the mapper doesn't implement this method
                }
            }
            // Null only when every map returned null or threw NotImplementedException.
            return null;

        }

        public SqlMapper.IMemberMap GetMember(string columnName)
        {
            foreach (var mapper in _mappers)
            {
                try
                {
                    // Uses the same order and skip rule as GetConstructorParameter; for
                    // ColumnAttributeTypeMapper, attribute names are tried before default name
                    // matching.
                    var result = mapper.GetMember(columnName);
                    if (result != null)
                    {
                        return result;
                    }
                }
                catch (NotImplementedException)
                {
                    // the mapper doesn't implement this method

                }
            }
            return null;
        }

        public ConstructorInfo FindConstructor(string[] names, Type[] types)
        {
            foreach (var mapper in _mappers)
            {
                try
                {
                    // Passes the column names and types through unchanged to each map in turn.
                    var result = mapper.FindConstructor(names, types);
                    if (result != null)
                    {
                        return result;
                    }
                }
                catch (NotImplementedException)
                {

                    // the mapper doesn't implement this method
                }
            }
            return null;
        }

        public ConstructorInfo FindExplicitConstructor()
        {
            // This lookup has no catch, so a NotImplementedException from a queried map
            // propagates. Select is lazy, so maps after the first non-null result are never
            // called.
            return _mappers.Select(mapper => mapper.FindExplicitConstructor()).FirstOrDefault(result => result != null);
        }
    }
}
