using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Falcon.FalconWebService;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using Galvelin.Common.UnitOfWork;

namespace Falcon.Services
{
    /// <summary>
    /// Codes update strategy used when coding file not existed. Not thread-safe.
    /// </summary>
    /// <typeparam name="TEntity">The type of the code entity.</typeparam>
    internal class CodesUpdateStrategyCodingFileNotExisted<TEntity> : BaseCodesUpdateStrategy<TEntity> where TEntity : BaseCode
    {
        #region Public methods
        /// <summary>
        /// Initializes an instance of the <seealso cref="CodesUpdateStrategyCodingFileNotExisted{TEntity}" /> class.
        /// </summary>
        /// <param name="codesRepository"></param>
        /// <param name="protobufService"></param>
        /// <param name="unitOfWorkFactory"></param>
        /// <param name="connectionString"></param>
        public CodesUpdateStrategyCodingFileNotExisted(ICodesRepository<TEntity> codesRepository, IProtobufService<TEntity> protobufService,
            IUnitOfWorkFactory unitOfWorkFactory, string connectionString)
            : base(codesRepository, protobufService, unitOfWorkFactory)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Updates entities by received updates. 
        /// </summary>
        /// <param name="updates">Incoming code updates.</param>
        public override void Update(IList<CodeUpdate> updates)
        {
            try
            {
                // For a new coding file the database is created first, then filled through the
                // base update.
                CreateDatabase(_connectionString);

                base.Update(updates);
            }
            catch (Exception)
            {
                // On any failure the partly created file is deleted so the next run sees no file
                // and starts a full rebuild. The first update's CodingFileId gives the code type.
                var codeType = (CodeTypeEnum)updates.First().CodingFileId;

                string codingFileName;
                // TryGetValue leaves the name null for an unmapped type, and then no file is
                // deleted.
                CommonConstants.COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER.TryGetValue(codeType, out codingFileName);

                if (codingFileName != null)
                {
                    var pathToCodingFile = Path.Combine(CommonConstants.PATH_TO_DATA_FILES, $"{codingFileName}.dat");
                    if (File.Exists(pathToCodingFile))
                    {
                        File.Delete(pathToCodingFile);
                    }
                }

                // The original exception is rethrown with its stack trace so the manager records
                // it.
                throw;
            }
        }
        #endregion

        #region Fields
        private readonly string _connectionString;
        #endregion
    }
}
