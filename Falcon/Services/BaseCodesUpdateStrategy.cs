/*
 * Applies a batch of downloaded code updates to a local code table, and reads or writes that
 * table's last-update date and version through the repository. Update groups updates by code and
 * keeps the latest update for each code. Within one unit of work it drops codes whose latest
 * update is a removal. It then replaces each remaining code by deleting its row and adding the
 * entity deserialized from the update value. Clinician licenses follow their own removal rule, and
 * CreateDatabase lets subclasses build the database file before updating.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Falcon.FalconWebService;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Common.UnitOfWork;

namespace Falcon.Services
{
    /// <summary>
    /// Codes update strategy. Not thread-safe.
    /// </summary>
    /// <typeparam name="TEntity">The type of the code entity.</typeparam>
    internal class BaseCodesUpdateStrategy<TEntity> : ICodesUpdateStrategy where TEntity : BaseCode
    {
        #region Protected fields
        /// <summary>
        /// Initializes an instance of the <seealso cref="BaseCodesUpdateStrategy{TEntity}" /> class.
        /// </summary>
        /// <param name="codesRepository"></param>
        /// <param name="protobufService"></param>
        /// <param name="unitOfWorkFactory"></param>
        public BaseCodesUpdateStrategy(ICodesRepository<TEntity> codesRepository, IProtobufService<TEntity> protobufService,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            CodesRepository = codesRepository;
            ProtobufService = protobufService;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Codes repository.
        /// </summary>
        protected readonly ICodesRepository<TEntity> CodesRepository;
        /// <summary>
        /// Protobuf service.
        /// </summary>
        protected readonly IProtobufService<TEntity> ProtobufService;
        #endregion

        #region Methods
        /// <summary>
        /// Updates entries by received updates. 
        /// </summary>
        /// <param name="updates">Incoming code updates.</param>
        public virtual void Update(IList<CodeUpdate> updates)
        {
            updates.ThrowIfNull();

            // An empty list returns before any unit of work is opened, so nothing is written or
            // committed.
            if (updates.Count == 0)
            {
                return;
            }

            #region Bug Id 10642
            var clinicianLicensesForRestore = new List<CodeUpdate>();
            #endregion
            var codesForDelete = new List<CodeUpdate>();

            // Each group holds every update for one code, newest UpdateEnd first, so First() is
            // the code's latest state; for code A with Removed at t3, Modified at t2 and Added at
            // t1, First() is the t3 removal.
            var groupUpdates = updates.GroupBy(x => x.Code).Select(x => x.OrderByDescending(y => y.UpdateEnd).ToList());
            foreach (var groupUpdate in groupUpdates)
            {
                #region Bug Id 10642
                // For clinician licenses whose latest update is a removal and which have older
                // updates, the newest non-removal entry is kept to be written back (the t2 entry
                // in the example); a group made only of removals contributes nothing.
                if (typeof(TEntity) == typeof(ClinicianLicense) && groupUpdate.First().ModificationFlag == CodeModificationFlags.Removed &&
                    groupUpdate.Count > 1)
                {
                    var clinicianLicenseForRestore = groupUpdate.FirstOrDefault(x => x.ModificationFlag != CodeModificationFlags.Removed);
                    if (clinicianLicenseForRestore != null)
                    {
                        clinicianLicensesForRestore.Add(clinicianLicenseForRestore);
                    }
                }
                #endregion

                // Despite the list name, this collects the latest update of every code, removals
                // and changes alike; they are split by ModificationFlag below.
                codesForDelete.Add(groupUpdate.First());
            }

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                // Only non-license types delete codes whose latest update is a removal; license
                // removals go through the restore step instead.
                if (typeof(TEntity) != typeof(ClinicianLicense))
                {
                    CodesRepository.RemoveAllCodes(codesForDelete.Where(x => x.ModificationFlag == CodeModificationFlags.Removed).Select(x => x.Code).ToList());
                }
                else
                {
                    #region Bug Id 10642
                    if (!clinicianLicensesForRestore.IsNullOrEmpty())
                    {
                        // Deleting by code before adding leaves one row per restored license.
                        CodesRepository.RemoveAllCodes(clinicianLicensesForRestore.Select(x => x.Code).ToList());
                        CodesRepository.AddAllCodes(clinicianLicensesForRestore.Select(x => ProtobufService.Deserialize(x.Value)).ToList());
                    }
                    #endregion                        
                }

                var codesForUpdate = codesForDelete.Where(x => x.ModificationFlag != CodeModificationFlags.Removed).ToList();

                // New and changed codes are handled the same way: any existing row for the code is
                // dropped, then the deserialized entity is added.
                CodesRepository.RemoveAllCodes(codesForUpdate.Select(x => x.Code).ToList());
                CodesRepository.AddAllCodes(codesForUpdate.Select(x => ProtobufService.Deserialize(x.Value)).ToList());

                // Removals and additions are committed together here, after all repository calls
                // have run.
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Returns last update date.
        /// </summary>
        /// <returns>Last update date.</returns>
        public DateTime? GetLastUpdateDate()
        {
            // The info table is created first so the read also works on a database that does not
            // yet have it.
            CodesRepository.CreateInfoTableIfNotExists();

            return CodesRepository.GetLastUpdateDate();
        }

        public int? GetVersion()
        {
            // The version column is created first so the read also works on a database that does
            // not yet have it.
            CodesRepository.CreateVersionColumnIfNotExists();

            return CodesRepository.GetVersion();
        }

        /// <summary>
        /// Updates last update date.
        /// </summary>
        /// <param name="lastUpdateDate"></param>
        public void UpdateLastUpdateDate(DateTime lastUpdateDate)
        {
            CodesRepository.UpdateLastUpdateDate(lastUpdateDate);
        }

        public void UpdateVersion(int version)
        {
            CodesRepository.UpdateVersion(version);
        }

        protected void CreateDatabase(string connectionString)
        {
            // Case Sensitive=True is appended to the given connection string, so string
            // comparisons in the new database are case-sensitive.
            using (var engine = new SqlCeEngine($"{connectionString};Case Sensitive=True"))
            {
                engine.CreateDatabase();
            }

            // Tables are created only after the engine has made the database file.
            CodesRepository.CreateTables();
        }
        #endregion

        #region Fields
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        #endregion
    }
}
