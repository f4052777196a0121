using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Wolverine.Entities.Contracts;

namespace Wolverine.Services
{
    public class AssemblyService : IAssemblyService
    {
        public IList<T> GetRulesList<T>(Assembly assembly) where T : IRule
        {
            if (assembly == null)
            {
                LoggingService.Log.Error("Assembly is null in RulesApplierService.GetRulesList method!");
                throw new ArgumentNullException("assembly");
            }
            var assemblyName = assembly.GetName();
            // The assembly is loaded again by name, so the types come from whatever assembly the
            // loader resolves for that name.
            var allTypesInAssembly = Assembly.Load(assemblyName).GetTypes();
            if (allTypesInAssembly.IsNullOrEmpty())
            {
                LoggingService.Log.Warn($"Assembly '{assemblyName}' does not has any types. Check the name of the assembly.");
            }
            // Every concrete type that implements or derives from T is created with its public
            // parameterless constructor. A type without such a constructor makes Activator throw.
            return new List<T>(allTypesInAssembly.Where(t => !t.IsAbstract && (t.GetInterfaces().Contains(typeof(T)) || t.IsSubclassOf(typeof(T)))).Select(t => (T)Activator.CreateInstance(t)));
        }
    }
}
