/*
 * Saves one RxRequestTransaction to a database inside a single database transaction. It writes the
 * header, then the first root object's authorization and its first encounter, then the root
 * object's diagnoses, and then each activity followed by that activity's observations. All child
 * repositories share one infrastructure object, so their inserts join the same transaction. A
 * missing root object or encounter commits what was written so far, and any exception rolls back
 * and is rethrown. ParseDataReader throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Connect.Services.Repositories.Database;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Database
{

    [Obsolete("RxRequestDatabaseRepository is obsolete and not used anymore")]
    public class RxRequestDatabaseRepository : DatabaseRepositoryBase
    {

        public override IList<PostOfficeTransaction> ParseDataReader(IDataReader dataReader)
        {
            throw new NotSupportedException();
        }

        public override void SaveTransaction(PostOfficeTransaction transaction, DbConnectionDetails dbConnectionDetails)
        {

            if (transaction == null)
            {
                throw new ArgumentNullException("transaction");
            }

            if (dbConnectionDetails == null)
            {
                throw new ArgumentNullException("dbConnectionDetails");
            }

            // Only null is rejected here; an empty connection string passes on to Initialize.
            if (dbConnectionDetails.ConnectionString == null)
            {
                throw new ArgumentNullException("dbConnectionDetails", "Connecting string to the database must be specified.");
            }

            // Created before the try block so that the catch block can call RollBackTransaction on
            // it.
            var dbInfra = DbInfrastructureFactory.Create(dbConnectionDetails.DatabaseType);

            try
            {
                dbInfra.Initialize(dbConnectionDetails.ConnectionString, 30);

                // Other transaction types throw here, before any insert is attempted.
                if (!(transaction is RxRequestTransaction))
                {
                    throw new Exception(string.Format("Transaction type {0} is not supported.", transaction.GetType()));
                }

                // Each repository gets the same dbInfra, so every insert runs on the one
                // connection and transaction started below.
                var headerRepository = new HeaderRepository { DbInfrastructure = dbInfra };
                var authorizationRepository = new AuthorizationRepository { DbInfrastructure = dbInfra };
                var encounterRepository = new EncounterRepository { DbInfrastructure = dbInfra };
                var diagnosisRepository = new DiagnosisRepository { DbInfrastructure = dbInfra };
                var activityRepository = new ActivityRepository { DbInfrastructure = dbInfra };
                var observationRepository = new ObservationRepository { DbInfrastructure = dbInfra };

                var postOfficeTransaction = (RxRequestTransaction)transaction;

                // From this point on, a failure in any insert reaches the catch block and undoes
                // every earlier insert.
                dbInfra.StartTransaction();

                headerRepository.Insert(postOfficeTransaction);

                // Only the first root object is saved, and any further entries in RootObjects are
                // skipped.
                var rootObject = ((ObtatiaPostOfficeTransaction)postOfficeTransaction).RootObjects.FirstOrDefault();

                if (rootObject == null)
                {
                    // With no root object, only the header row is committed.
                    dbInfra.CommitTransaction();
                    return;
                }

                authorizationRepository.Insert(rootObject);

                // Only the first encounter is saved. Diagnoses and activities below come from the
                // root object, not from this encounter.
                var encounter = rootObject.Encounters.FirstOrDefault();

                if (encounter == null)
                {
                    // Without an encounter, the header and authorization are committed, and
                    // diagnoses and activities are not written.
                    dbInfra.CommitTransaction();
                    return;
                }

                encounterRepository.Insert(encounter);

                if (rootObject.HasDiagnosis())
                {
                    foreach (var diagnosis in rootObject.Diagnoses)
                    {
                        diagnosisRepository.Insert(diagnosis);
                    }
                }

                if (rootObject.HasActivity())
                {
                    // Each activity's observations are inserted right after that activity and
                    // before the next activity.
                    foreach (var activity in rootObject.Activities)
                    {
                        activityRepository.Insert(activity);

                        if (activity.HasObservation())
                        {
                            foreach (var observation in activity.Observations)
                            {
                                observationRepository.Insert(observation);
                            }
                        }
                    }
                }

                dbInfra.CommitTransaction();
            }

            catch (Exception)
            {
                dbInfra.RollBackTransaction();
                // Using "throw;" rethrows the original exception with its stack trace once the
                // rollback is done.
                throw;
            }
        }

    }

}
