/*
 * Exception type whose constructors pass a message, and optionally a cause, straight to the base
 * Exception.
 */
using System;

namespace Galvelin.Common.Services.ConnectionStringWizard.Db {
  public class ConnectionStringWizardDatabaseException : Exception {
    /// <summary>
    /// The given cause becomes InnerException, keeping its own message and stack trace.
    /// </summary>
    public ConnectionStringWizardDatabaseException (string message, Exception innerException) : base (message, innerException) { }
    public ConnectionStringWizardDatabaseException (string message) : base (message) { }
  }
}
