/*
 * Finds every IDbInfrastructure export in a fixed list of assembly files, using MEF to search the
 * application base directory and each of its immediate subdirectories. Discovery runs once, on
 * first use, through a Lazy wrapper. After that, GetAllDbInfrastructures returns new instances of
 * the discovered types on each enumeration, so callers never share the imported objects or their
 * transaction state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;

namespace Galvelin.Common.Repositories.Db
{
    public class DbInfrastructureManager
    {
        /// <summary>
        /// Assembly files' names whose infrfastructures should be loaded.
        /// </summary>
        private readonly string[] _assemblyWhiteList =
        {
            "Galvelin.Common.dll",
            "Galvelin.Common.MySql.dll",
            "Galvelin.Common.Oracle.dll",
            "Galvelin.Common.SqlCe.dll",
            "Galvelin.Common.SqlServer.dll"
        };
        readonly Lazy<IList<IDbInfrastructure>> _dbInfrastructuresLazyLoadWrapper;

        public DbInfrastructureManager()
        {
            // Lazy in its default thread-safe mode runs GetDbInfrastructures at most once, even
            // when several threads make the first call together.
            _dbInfrastructuresLazyLoadWrapper = new Lazy<IList<IDbInfrastructure>>(GetDbInfrastructures);
        }

        /// <summary>
        /// Database infrastructures imported by MEF composition.
        /// </summary>
        [ImportMany(typeof(IDbInfrastructure))]
        IEnumerable<IDbInfrastructure> _dbInfrastructures;

        public IEnumerable<IDbInfrastructure> GetAllDbInfrastructures()
        {
            // Activator.CreateInstance on each export's runtime type needs a public parameterless
            // constructor. The Select is lazy, so fresh objects are created every time the result
            // is enumerated.
            return _dbInfrastructuresLazyLoadWrapper.Value.Select(x => (IDbInfrastructure)Activator.CreateInstance(x.GetType()));
        }

        private IList<IDbInfrastructure> GetDbInfrastructures()
        {
            var aggregateCatalog = new AggregateCatalog();

            foreach (var assemblyFileName in _assemblyWhiteList)
            {
                // Relative to the application base directory, not the current working directory.
                var parentCatalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, assemblyFileName);
                aggregateCatalog.Catalogs.Add(parentCatalog);
                // Only the immediate subdirectories are scanned, not deeper levels.
                var mainDirs = Directory.GetDirectories(parentCatalog.FullPath);
                foreach (var mainDir in mainDirs)
                    aggregateCatalog.Catalogs.Add(new DirectoryCatalog(mainDir, assemblyFileName));
            }

            var container = new CompositionContainer(aggregateCatalog);
            // ComposeParts fills the ImportMany field on this instance, so it has to run before
            // that field is read on the next line.
            container.ComposeParts(this);

            return _dbInfrastructures.ToList();
        }
    }
}
