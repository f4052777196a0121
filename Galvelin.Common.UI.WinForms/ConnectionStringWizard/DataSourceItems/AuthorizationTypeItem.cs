/*
 * Pairs a display Name with an AuthorizationTypeEnum value as one data source item of the
 * connection string wizard.
 */
using Galvelin.Common.Services.ConnectionStringWizard;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.DataSourceItems
{
    internal class AuthorizationTypeItem
    {
        public string Name { get; set; }
        public AuthorizationTypeEnum Type { get; set; }
    }
}
