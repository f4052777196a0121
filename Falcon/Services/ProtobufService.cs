/*
 * Builds the full protobuf-net type model for the code entities, including each type's
 * AdditionalFields, compiles it and stores it in CompiledModel for the base class's Serialize and
 * Deserialize. Every type is registered with default member discovery off, so the wire format is
 * exactly the numbered fields listed here. CodesHistoryUnitOfWork creates a new instance for each
 * repository it builds, and each instance builds and compiles its own model, so this constructor's
 * cost is paid per repository.
 */
using ProtoBuf.Meta;

namespace Falcon.Services
{
    /// <summary>
    /// Service to serialize or deserialize entities.
    /// </summary>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public class ProtobufService<TEntity> : ProtobufServiceBase<TEntity>
        where TEntity : BaseCode
    {
        #region public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtobufService{TEntity}"/> class.
        /// </summary>
        public ProtobufService()
        {
            // A separate model from protobuf-net's default, owned by this instance.
            var model = TypeModel.Create();

            // Field numbers, not member names, identify values in the bytes, so renumbering or
            // reusing a number here changes how stored data is read back.
            model.Add(typeof(StatusChangeInfo), false)
                .Add(1, nameof(StatusChangeInfo.EffectiveDate))
                .Add(2, nameof(StatusChangeInfo.FacilityLicense))
                .Add(3, nameof(StatusChangeInfo.IsActive));

            // AdditionalFields takes field 4 and pushes ClinicianType and StatusChangeDates to 5
            // and 6, one higher than in ProtobufServiceCompact.
            model.Add(typeof(ClinicianLicense), false)
                .Add(1, nameof(ClinicianLicense.Code))
                .Add(2, nameof(ClinicianLicense.Description))
                .Add(3, nameof(ClinicianLicense.FacilityLicense))
                .Add(4, nameof(ClinicianLicense.AdditionalFields))
                .Add(5, nameof(ClinicianLicense.ClinicianType))
                .Add(6, nameof(ClinicianLicense.StatusChangeDates));

            // For DefaultCode, FacilityCode, DohDrgCodeV2012Q2 and ObservationCode,
            // AdditionalFields takes the last number, so the earlier fields line up with
            // ProtobufServiceCompact.
            model.Add(typeof(DefaultCode), false)
                .Add(1, nameof(DefaultCode.Code))
                .Add(2, nameof(DefaultCode.Description))
                .Add(3, nameof(DefaultCode.Price))
                .Add(4, nameof(DefaultCode.EffectiveDate))
                .Add(5, nameof(DefaultCode.GraceDate))
                .Add(6, nameof(DefaultCode.ExpiryDate))
                .Add(7, nameof(DefaultCode.ExpiryDescription))
                .Add(8, nameof(DefaultCode.SuggestedReplacementCode))
                .Add(9, nameof(DefaultCode.AdditionalFields));

            model.Add(typeof(FacilityCode), false)
                .Add(1, nameof(FacilityCode.Code))
                .Add(2, nameof(FacilityCode.Description))
                .Add(3, nameof(FacilityCode.FacilityType))
                .Add(4, nameof(FacilityCode.AdditionalFields));

            model.Add(typeof(DohDrgCodeV2012Q2), false)
                .Add(1, nameof(DohDrgCodeV2012Q2.Code))
                .Add(2, nameof(DohDrgCodeV2012Q2.Description))
                .Add(3, nameof(DohDrgCodeV2012Q2.Weight))
                .Add(4, nameof(DohDrgCodeV2012Q2.Price))
                .Add(5, nameof(DohDrgCodeV2012Q2.EffectiveDate))
                .Add(6, nameof(DohDrgCodeV2012Q2.ExpiryDate))
                .Add(7, nameof(DohDrgCodeV2012Q2.AdditionalFields));

            model.Add(typeof(ObservationCode), false)
                .Add(1, nameof(ObservationCode.Code))
                .Add(2, nameof(ObservationCode.Description))
                .Add(3, nameof(ObservationCode.Activity))
                .Add(4, nameof(ObservationCode.Group))
                .Add(5, nameof(ObservationCode.AdditionalFields));

            // AdditionalFields is field 14, which moves PharmacyPrice, UnitPrice and
            // UnitPharmacyPrice to 15 to 17; from 18 on the numbers match ProtobufServiceCompact
            // again.
            model.Add(typeof(TradeDrugCode), false)
            .Add(1, nameof(TradeDrugCode.Code))
            .Add(2, nameof(TradeDrugCode.GalvelinCode))
            .Add(3, nameof(TradeDrugCode.Description))
            .Add(4, nameof(TradeDrugCode.GenericCode))
            .Add(5, nameof(TradeDrugCode.Price))
            .Add(6, nameof(TradeDrugCode.ReleaseDate))
            .Add(7, nameof(TradeDrugCode.EffectiveDate))
            .Add(8, nameof(TradeDrugCode.GraceDate))
            .Add(9, nameof(TradeDrugCode.ExpiryDate))
            .Add(10, nameof(TradeDrugCode.ExpiryDescription))
            .Add(11, nameof(TradeDrugCode.SuggestedReplacementCode))
            .Add(12, nameof(TradeDrugCode.Status))
            .Add(13, nameof(TradeDrugCode.PublishDate))
            .Add(14, nameof(TradeDrugCode.AdditionalFields))
            .Add(15, nameof(TradeDrugCode.PharmacyPrice))
            .Add(16, nameof(TradeDrugCode.UnitPrice))
            .Add(17, nameof(TradeDrugCode.UnitPharmacyPrice))
            .Add(18, nameof(TradeDrugCode.Quantity))
            .Add(19, nameof(TradeDrugCode.Package))
            .Add(20, nameof(TradeDrugCode.GenericName))
            .Add(21, nameof(TradeDrugCode.ManufacturerName))
            .Add(22, nameof(TradeDrugCode.AgentName))
            .Add(23, nameof(TradeDrugCode.DosageForm))
            .Add(24, nameof(TradeDrugCode.Strength))
            .Add(25, nameof(TradeDrugCode.InsurancePlan));

            // AdditionalFields at 9 pushes IsToothNoRequired to 10, whereas ProtobufServiceCompact
            // keeps it at 9.
            model.Add(typeof(UsclsCode), false)
                .Add(1, nameof(UsclsCode.Code))
                .Add(2, nameof(UsclsCode.Description))
                .Add(3, nameof(UsclsCode.Price))
                .Add(4, nameof(UsclsCode.EffectiveDate))
                .Add(5, nameof(UsclsCode.GraceDate))
                .Add(6, nameof(UsclsCode.ExpiryDate))
                .Add(7, nameof(UsclsCode.ExpiryDescription))
                .Add(8, nameof(UsclsCode.SuggestedReplacementCode))
                .Add(9, nameof(UsclsCode.AdditionalFields))
                .Add(10, nameof(UsclsCode.IsToothNoRequired));

            // Until this assignment CompiledModel is null, so Serialize and Deserialize only work
            // once the constructor has finished.
            CompiledModel = model.Compile();
        }

        #endregion
    }
}
