/*
 * Builds the update strategy for one code type. It maps the code type to an entity type, looks up
 * that type's connection, and builds one database infrastructure and unit-of-work factory. It then
 * selects a case by entity type. The manager calls it once per code type in each run, passing
 * whether that type's .dat file exists, and uses the returned strategy for version, date and data
 * updates. Every call builds a new repository, new serializers and a new strategy, and the factory
 * itself holds no state, so no strategy object is shared between calls.
 */
using System;
using Falcon.Exceptions;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Common.UnitOfWork;

namespace Falcon.Services
{
    /// <summary>
    /// Codes update strategy factory. Not thread-safe.
    /// </summary>
    internal class CodesUpdateStrategyFactory : ICodesUpdateStrategyFactory
    {
        /// <summary>
        /// Creates an instance of the <seealso cref="ICodesUpdateStrategy" />.
        /// </summary>
        /// <param name="codeType">Code type.</param>
        /// <param name="isCodeFileExisted">Is code file existed.</param>
        /// <returns>Instance of the <seealso cref="ICodesUpdateStrategy" />.</returns>
        public ICodesUpdateStrategy CreateCodeUpdateStrategy(CodeTypeEnum codeType, bool isCodeFileExisted)
        {
            // Throws for a code type with no entity mapping, before the switch is reached.
            var entityType = CommonConstants.ENTITY_TYPE_PER_COLLECTION_TYPE_MAPPER[codeType];

            // Details are resolved from the code type, not the entity type. Because the manager
            // calls this factory once per code type, each call gets the details for that code type
            // alone.
            var connectionDetails = ConnectionStringManager.GetConnectionDetailsByCodeType(codeType);

            // This one infrastructure feeds the repository and the unit-of-work factory. For a
            // missing file it also supplies the connection string that CreateDatabase uses, so the
            // database is created at the same store the repository then fills.
            var dbInfrastructure = connectionDetails.ToDbInfrastructure();

            // All repositories built here share this infrastructure, so their writes join the same
            // unit of work.
            var unitOfWorkFactory = new DbInfrastructureUnitOfWorkFactory(dbInfrastructure);

            // Each case pairs the compact protobuf serializer in the repository with the full
            // serializer in the strategy, which deserializes incoming update values.
            return Switch.On<Type, Func<ICodesUpdateStrategy>>(entityType)
                .Case(typeof(ClinicianLicense), () =>
                {
                    // An existing file gets the plain strategy; a missing file gets the strategy
                    // that first creates the database and deletes the file on failure.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy)new CodesUpdateStrategy<ClinicianLicense>(
                            new CodesRepository<ClinicianLicense>(dbInfrastructure, new ProtobufServiceCompact<ClinicianLicense>()), 
                            new ProtobufService<ClinicianLicense>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<ClinicianLicense>(new CodesRepository<ClinicianLicense>
                            (dbInfrastructure, new ProtobufServiceCompact<ClinicianLicense>()),
                                new ProtobufService<ClinicianLicense>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);
                })
                .Case(typeof(DefaultCode), () =>
                {
                    // Same shape as the clinician licence case, but removed codes are deleted on
                    // update here, because the base strategy keeps removals only for
                    // ClinicianLicense. The cast on the first branch gives the conditional
                    // operator a common type for its two different strategy classes.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy)new CodesUpdateStrategy<DefaultCode>(
                            new CodesRepository<DefaultCode>(dbInfrastructure, new ProtobufServiceCompact<DefaultCode>()), 
                            new ProtobufService<DefaultCode>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<DefaultCode>(new CodesRepository<DefaultCode>
                            (dbInfrastructure, new ProtobufServiceCompact<DefaultCode>()),
                                new ProtobufService<DefaultCode>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);
                })
                .Case(typeof(FacilityCode), () =>
                {
                    // Only the type argument changes between cases. The strategy constructors take
                    // ICodesRepository and IProtobufService of the same TEntity, so the compiler
                    // rejects a case that mixes entity types.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy)new CodesUpdateStrategy<FacilityCode>(
                            new CodesRepository<FacilityCode>(dbInfrastructure, new ProtobufServiceCompact<FacilityCode>()), 
                            new ProtobufService<FacilityCode>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<FacilityCode>(new CodesRepository<FacilityCode>
                            (dbInfrastructure, new ProtobufServiceCompact<FacilityCode>()),
                                new ProtobufService<FacilityCode>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);
                })
                .Case(typeof(DohDrgCodeV2012Q2), () =>
                {
                    // This case is chosen by entity type only, so every code type that the mapper
                    // sends to DohDrgCodeV2012Q2 gets this strategy.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy) new CodesUpdateStrategy<DohDrgCodeV2012Q2>(
                            new CodesRepository<DohDrgCodeV2012Q2>(dbInfrastructure, new ProtobufServiceCompact<DohDrgCodeV2012Q2>()), 
                            new ProtobufService<DohDrgCodeV2012Q2>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<DohDrgCodeV2012Q2>
                            (new CodesRepository<DohDrgCodeV2012Q2>(dbInfrastructure, new ProtobufServiceCompact<DohDrgCodeV2012Q2>()),
                                new ProtobufService<DohDrgCodeV2012Q2>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);
                })
                .Case(typeof(ObservationCode), () =>
                {
                    // For a missing file, the returned strategy's Update first creates the
                    // database with Case Sensitive=True and its tables, then runs the base update.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy) new CodesUpdateStrategy<ObservationCode>(
                            new CodesRepository<ObservationCode>(dbInfrastructure, new ProtobufServiceCompact<ObservationCode>()), 
                            new ProtobufService<ObservationCode>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<ObservationCode>(new CodesRepository<ObservationCode>
                            (dbInfrastructure, new ProtobufServiceCompact<ObservationCode>()),
                                new ProtobufService<ObservationCode>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);
                })
                .Case(typeof(TradeDrugCode), () =>
                {
                    // Both branches receive the same unitOfWorkFactory built above. The base
                    // Update therefore commits its remove and add steps for these codes together
                    // in one unit of work.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy) new CodesUpdateStrategy<TradeDrugCode>(
                            new CodesRepository<TradeDrugCode>(dbInfrastructure, new ProtobufServiceCompact<TradeDrugCode>()), 
                            new ProtobufService<TradeDrugCode>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<TradeDrugCode>(new CodesRepository<TradeDrugCode>
                            (dbInfrastructure, new ProtobufServiceCompact<TradeDrugCode>()),
                                new ProtobufService<TradeDrugCode>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);            
                })
                .Case(typeof(UsclsCode), () =>
                {
                    // This is the last case before Default. A code type whose entity type has no
                    // case of its own reaches Default and throws UnsupportedCodeTypeException.
                    return isCodeFileExisted
                        ? (ICodesUpdateStrategy) new CodesUpdateStrategy<UsclsCode>(
                            new CodesRepository<UsclsCode>(dbInfrastructure, new ProtobufServiceCompact<UsclsCode>()), 
                            new ProtobufService<UsclsCode>(), unitOfWorkFactory)
                        : new CodesUpdateStrategyCodingFileNotExisted<UsclsCode>(new CodesRepository<UsclsCode>
                            (dbInfrastructure, new ProtobufServiceCompact<UsclsCode>()),
                                new ProtobufService<UsclsCode>(), unitOfWorkFactory, dbInfrastructure.ConnectionString);
                })
                .Default(() =>
                {
                    // An entity type with no case here throws, even when it has a mapping.
                    throw new UnsupportedCodeTypeException(string.Format(ErrorMessages.UNSUPPORTED_CODETYPE, codeType));
                })
                .Result();
        }
    }
}
