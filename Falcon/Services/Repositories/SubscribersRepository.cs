/*
 * Reads subscriber email addresses from the database through two queries, each given the current
 * local time as its only parameter. Both public methods hand the same reader callback to
 * GetResultData, which gathers the Email column row by row, so each query must return a column of
 * that name. Any failure is rethrown as a FalconDatabaseException whose message holds the query
 * text built by SqlQueryHelper.GetActualQuery and the original exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;
using Galvelin.Common.Helpers;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Templates;
using Falcon.Exceptions;
using Falcon.Services.Repositories.Contracts;

namespace Falcon.Services.Repositories
{
	internal class SubscribersRepository : BaseRepository, ISubscribersRepository
	{
		public SubscribersRepository(IDbInfrastructure dbInfrastructure) : base(dbInfrastructure)
		{
		}

		public IList<string> GetSubscribersEmails()
		{
			// The time is read once per call, so the query compares against the moment of the
			// call.
			var paramList = new List<QueryParameter<SqlDbType, object>>
				                {
					                new QueryParameter<SqlDbType, object>
						                {
							                Direction = ParameterDirection.Input,
							                Name = "currentDate",
							                Type = SqlDbType.DateTime,
							                Value = DateTimeHelper.LocalDateTime
						                }
				                };

			try
			{
				return DbInfrastructure.GetResultData(SqlQueries.GetSubscribersEmails, GetOrganizationMembersEmails, paramList, -1);
			}
			catch (Exception ex)
			{
				// The failing query is rebuilt with its parameters so the message shows what was
				// run.
				var actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetSubscribersEmails, paramList, false);
				throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
			}
		}

		public IList<string> GetExpiredSubscribers()
		{
			var paramList = new List<QueryParameter<SqlDbType, object>>
								{
									new QueryParameter<SqlDbType, object>
										{
											Direction = ParameterDirection.Input,
											Name = "currentDate",
											Type = SqlDbType.DateTime,
											Value = DateTimeHelper.LocalDateTime
										}
								};

			try
			{
				return DbInfrastructure.GetResultData(SqlQueries.GetExpiredSubscribers, GetOrganizationMembersEmails, paramList, -1);
			}
			catch (Exception ex)
			{
				var actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetExpiredSubscribers, paramList, false);
				throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
			}
		}

		private IList<string> GetOrganizationMembersEmails(IDataReader reader)
		{
			var membersEmails = new List<string>();

			while (reader.Read())
			{
				// A database null becomes an empty string through ToString, so the check below
				// drops it; duplicate addresses are kept.
				var email = (reader["Email"]).ToString();

				if (!email.IsNullOrEmpty())
				{
					membersEmails.Add(email);
				}
			}

			// With no rows the list is empty, not null.
			return membersEmails;
		}
	}
}
