/*
 * Sorts an IQueryable by a property named in a string, which may be a dotted path. Both public
 * methods hand the work to ApplyOrder, which builds a lambda such as x => x.Customer.Name and then
 * calls the matching Queryable method through reflection. Because the lambda is an expression
 * tree, a LINQ provider can translate the sort.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Galvelin.Common
{
    public static class DynamicQueryable
    {
        public static IOrderedQueryable<TEntity> OrderBy<TEntity>(this IQueryable<TEntity> source, string property)
        {
            return ApplyOrder<TEntity>(source, property, "OrderBy");
        }

        public static IOrderedQueryable<TEntity> OrderByDescending<TEntity>(this IQueryable<TEntity> source,
                                                                            string property)
        {
            return ApplyOrder<TEntity>(source, property, "OrderByDescending");
        }

        private static IOrderedQueryable<TEntity> ApplyOrder<TEntity>(
            IQueryable<TEntity> source,
            string property,
            string methodName)
        {
            // For "Customer.Name" on Order this yields ["Customer", "Name"], read from left to
            // right.
            string[] props = property.Split('.');
            System.Type type = typeof(TEntity);
            ParameterExpression arg = Expression.Parameter(type, "x");
            Expression expr = arg;
            // Select is lazy and its lambda captures type, which the loop body reassigns, so each
            // segment is looked up on the previous segment's property type. An unknown name makes
            // GetProperty return null, and Expression.Property then throws.
            foreach (PropertyInfo pi in props.Select(prop => type.GetProperty(prop)))
            {
                expr = Expression.Property(expr, pi);
                type = pi.PropertyType;
            }

            // The key type is the type of the last segment, for example string in Func<Order,
            // string>.
            System.Type delegateType = typeof(Func<,>).MakeGenericType(typeof(TEntity), type);
            var lambda = Expression.Lambda(delegateType, expr, arg);

            // Only the Queryable overload without an IComparer has two generic arguments and two
            // parameters, so Single finds exactly one match.
            var result = typeof(Queryable).GetMethods()
                .Single(method =>
                    method.Name == methodName && method.IsGenericMethodDefinition && method.GetGenericArguments().Length == 2 && method.GetParameters().Length == 2)
                .MakeGenericMethod(typeof(TEntity), type)
                .Invoke(null, new object[] { source, lambda });
            return (IOrderedQueryable<TEntity>)result;
        }
    }
}
