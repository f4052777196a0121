using System;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Connect.Services.Repositories.Database
{
    /// <summary>
    /// <see cref="EntityRepositoryBase"/> holds common database commands for CUD operations.
    /// </summary>
    [Obsolete("EntityRepositoryBase is obsolete and not used anymore.")]
    public class EntityRepositoryBase
	{
		#region Fields

		/// <summary>
		/// SQL Server marks named parameters with '@' and Oracle with ':'. The statements are
		/// written with '@'.
		/// </summary>
		private const char SQL_SERVER_PARAMETER_PREFIX = '@';
		private const char ORACLE_PARAMETER_PREFIX = ':';

		protected const string ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL = "DbInfrastructure may not be null.";

		#endregion

		#region Properties

		/// <summary>
		/// Gets a reference to the <see cref="IDbInfrastructure"/> instance, which holds the database connection and provides database operations.
		/// </summary>
		public IDbInfrastructure DbInfrastructure { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Checks the SQL statement parameters.
		/// </summary>
		/// <param name="sql">The SQL.</param>
		protected void CheckSqlStatementParameters(ref string sql)
		{
			// DbInfrastructure must be set before this is called; this method does not check it.
			if (this.DbInfrastructure.DatabaseType != DatabaseType.Oracle)
			{
				return;
			}

			// This swaps every '@' character in the text, not just parameter markers, so an '@'
			// inside a literal is changed as well.
			sql = sql.Replace(EntityRepositoryBase.SQL_SERVER_PARAMETER_PREFIX, EntityRepositoryBase.ORACLE_PARAMETER_PREFIX);
		}

		/// <summary>
		/// Creates the name of the database parameter.
		/// </summary>
		/// <param name="parameterName">Name of the parameter.</param>
		/// <returns></returns>
		protected string CreateDatabaseParameterName(string parameterName)
		{
			// Any database type other than Oracle gets the '@' prefix, e.g. "diagnosiscode"
			// becomes "@diagnosiscode".
			if (this.DbInfrastructure.DatabaseType != DatabaseType.Oracle)
			{
				return "@" + parameterName;
			}

			return ":" + parameterName;
		}

		#endregion
	}
}
