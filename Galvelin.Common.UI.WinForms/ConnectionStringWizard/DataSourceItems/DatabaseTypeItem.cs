/*
 * Pairs a display Name with a DatabaseType value as one data source item of the connection string
 * wizard.
 */
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.DataSourceItems
{
    internal class DatabaseTypeItem
    {
        public string Name { get; set; }
        public DatabaseType Type { get; set; }
    }
}
