/*
 * Contract for finding and creating the rules of a given type in an assembly.
 */
using System.Collections.Generic;
using System.Reflection;
using Wolverine.Entities.Contracts;

namespace Wolverine.Services
{
    public interface IAssemblyService
    {
        IList<T> GetRulesList<T>(Assembly assembly) where T : IRule;
    }
}
