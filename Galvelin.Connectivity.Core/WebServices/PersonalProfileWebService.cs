/*
 * Calls a remote SOAP service for a person's profile and converts its reply into the application's
 * own profile response. InitializeSoapProxyClient must run before GetPersonalProfileDetails,
 * because it creates the WCF client, with credentials, timeout and security settings, in the
 * shared _webServiceClient field that the lookup uses. GetPersonalProfileDetails builds the
 * service request and runs the call through the base class's InvokeWebRequest. It closes or aborts
 * the client and hands the reply to PreparePersonalProfileResponse. That method maps error codes
 * to reply codes and fills missing nested data with placeholder objects.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.WebServices.Static;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Constants;
using Galvelin.Connectivity.Core.WS.PersonalProfileWebService;
using log4net.Core;

namespace Galvelin.Connectivity.Core.WebServices
{
    /// <summary>
    /// PersonalProfile web service.
    /// </summary>
    internal class PersonalProfileWebService : AuthWebService<Common.Entities.PersonalProfileLogin>, IPersonalProfileWebService
    {
        /// <summary>
        /// Http Security mode, ex: Transport, TransportCredentialOnly or None.
        /// </summary>
        private readonly BasicHttpSecurityMode _httpSecurityMode;

        /// <summary>
        /// WS client proxy object.
        /// </summary>
        private PersonalProfileWebServiceClient _webServiceClient;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="webServiceSettings">WS settings.</param>
        public PersonalProfileWebService(IWebServiceSettings webServiceSettings, BasicHttpSecurityMode securityMode)
            : base(webServiceSettings)
        {
            // The mode is only stored here. The constructor creates no client, so nothing is sent
            // until InitializeSoapProxyClient applies this mode to the binding.
            _httpSecurityMode = securityMode;
        }

        #region Private methods

        /// <summary>
        /// Instantiate client proxy object.
        /// </summary>
        public void InitializeSoapProxyClient()
        {
            "Instantiate client proxy object for PersonalProfile web service".ToLog(Level.Debug);

            // create binding from settings and update security mode
            var binding = HttpBindingHelper.GetDefaultHttpBinding();
            // The binding is cast to BasicHttpBinding so the helper can set its security mode from
            // the given mode and the base class's ServiceUrl.
            HttpBindingHelper.UpdateSecurityMode(binding as BasicHttpBinding, ServiceUrl, _httpSecurityMode);

            // CreateBindingElements returns a fresh collection of element objects. Changes made to
            // it do not reach the original binding, which is why a CustomBinding is built from
            // this collection below.
            var epBehaviorConfiguration = binding.CreateBindingElements();
            // Find returns the first element of the requested type, or null when the chosen
            // security mode adds no transport security element.
            var transportSecurity = epBehaviorConfiguration.Find<TransportSecurityBindingElement>();
            // With a mode such as None there is no security element, and the timestamp step is
            // skipped.
            if (transportSecurity != null)
            {
                // Turning this off leaves the timestamp out of the security header that WCF would
                // otherwise add to each message.
                transportSecurity.IncludeTimestamp = false;
            }

            // The client is built on this CustomBinding and not on the original binding, so that
            // the IncludeTimestamp change above actually takes effect.
            var customBinding = new CustomBinding(epBehaviorConfiguration);

            // create web service client
            _webServiceClient = new PersonalProfileWebServiceClient(customBinding, new EndpointAddress(ServiceUrl));

            // The credentials are set only when the client exposes a ClientCredentials object.
            // Otherwise the call goes out without a user name and password.
            if (_webServiceClient.ClientCredentials != null)
            {
                // LoginName and Password come from the base class and are sent as user-name
                // credentials on each call made through this client.
                _webServiceClient.ClientCredentials.UserName.UserName = LoginName;
                _webServiceClient.ClientCredentials.UserName.Password = Password;
            }

            // Timeout is taken from the base class and is logged before it is applied to the
            // channel.
            string.Format("Set operation timeout operation for PersonalProfile WebService -> {0} milliseconds", Timeout).ToLog(Level.Debug);

            // OperationTimeout limits how long each call on this channel may take before WCF
            // throws a TimeoutException.
            _webServiceClient.InnerChannel.OperationTimeout = Timeout;
        }

        /// <summary>
        /// Maps the service reply to the application's response entity. Failures become reply codes
        /// rather than exceptions, so the caller always gets an object back.
        /// </summary>
        private Connectivity.Core.Entities.PersonalProfileResponse PreparePersonalProfileResponse(WS.PersonalProfileWebService.PersonalProfileResponse response)
        {
            // A null reply is reported as UnexpectedError with a fixed message instead of
            // throwing.
            if (response == null)
            {
                // Both the reply code and the message text are set here, since the service
                // supplied no description of its own.
                return new Connectivity.Core.Entities.PersonalProfileResponse(ShafafiyaReplyCodeEnum.UnexpectedError, "Response object cannot be null.");
            }

            // Only the exact string "0" counts as success. Any other errorCode, including null or
            // an empty string, goes through the error handling below.
            if (response.errorCode != "0")
            {
                // When the description is null or whitespace, no keyword matching is possible, and
                // the result falls through to UnexpectedError.
                if (!string.IsNullOrWhiteSpace(response.errorDesc))
                {
                    // The description is upper-cased before each Contains check, so the match does
                    // not depend on the case the service used. Example: with errorCode "5" and a
                    // description containing the no-data constant in any case, the result is
                    // WrongParameter.
                    if (response.errorDesc.ToUpper().Contains(PersonalProfileConstants.ERROR_INVALID_PASSPORT_NUMBER)
                        || response.errorDesc.ToUpper().Contains(PersonalProfileConstants.ERROR_NO_DATA_FOUND)
                        || response.errorDesc.ToUpper().Contains(PersonalProfileConstants.ERROR_INVALID_DATE_OF_BIRTH))
                    {
                        // The service's own description is passed through, so the caller can see
                        // which parameter was rejected.
                        return new Connectivity.Core.Entities.PersonalProfileResponse(ShafafiyaReplyCodeEnum.WrongParameter, response.errorDesc);
                    }
                    // This check runs after the wrong-parameter checks. A description that
                    // contains both kinds of keyword is therefore reported as WrongParameter, not
                    // LoginFailed.
                    if (response.errorDesc.ToUpper().Contains(PersonalProfileConstants.ERROR_USER_AUTHENTICATION_FAILED))
                    {
                        // An authentication failure reported inside the reply body becomes
                        // LoginFailed, carrying the service's description.
                        return new Connectivity.Core.Entities.PersonalProfileResponse(ShafafiyaReplyCodeEnum.LoginFailed, response.errorDesc);
                    }
                }

                // Any failure code whose description matches no known keyword becomes
                // UnexpectedError. The description may be null or blank here.
                return new Connectivity.Core.Entities.PersonalProfileResponse(ShafafiyaReplyCodeEnum.UnexpectedError, response.errorDesc);
            }

            // A success code with no profile body is treated as a bad request, not as an
            // unexpected error.
            if (response.PersonalProfile == null)
            {
                // This is the only error result whose message comes from this code rather than
                // from the service.
                return new Connectivity.Core.Entities.PersonalProfileResponse(ShafafiyaReplyCodeEnum.WrongParameter, "PersonalProfile response object is equal to null.");
            }

            // Each nested object that is null in the reply is replaced by a placeholder rather
            // than left null. Lookups get Id -1, passport gets an issue country with Id -1, and
            // identity card, immigration file, name and sponsor get empty objects. Each date
            // string is parsed with the format "yyyy-MM-ddTHH:mm:ss.fffzzz". It is then passed
            // through FromDateTimeInTargetTimezoneToUtc with TimeZoneInfo.Local, then
            // FromUtcToLocalDateTime with DateTimeZones.UAE_TIME_ZONE. Most strings go through
            // Clear(), but UnifiedNumber and sponsor Number are copied as they are.
            var personalProfile = new Connectivity.Core.Entities.PersonalProfile
            {
                UnifiedNumber = response.PersonalProfile.unifiedNumber,
                IdentityCard = response.PersonalProfile.identityCard == null ? new IdentityCard() : new IdentityCard
                {
                    Number = response.PersonalProfile.identityCard.number.Clear(),
                    ExpiryDate = response.PersonalProfile.identityCard.expiryDate.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                    IssueDate = response.PersonalProfile.identityCard.issuDate.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                },
                BirthCity = response.PersonalProfile.cityOfBirth == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.cityOfBirth.id,
                    ArabicDescription = response.PersonalProfile.cityOfBirth.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.cityOfBirth.enDesc.Clear()
                },
                BirthCountry = response.PersonalProfile.countryOfBirth == null ? new Entities.CountryLookup { Id = -1 } : new Entities.CountryLookup
                {
                    Id = response.PersonalProfile.countryOfBirth.id,
                    ArabicDescription = response.PersonalProfile.countryOfBirth.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.countryOfBirth.enDesc.Clear(),
                    ShafafiyaId = response.PersonalProfile.countryOfBirth.SHA_id.Clear()
                },
                BirthDate = response.PersonalProfile.dateOfBirth.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                BirthEmirate = response.PersonalProfile.emirateOfBirth == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.emirateOfBirth.id,
                    ArabicDescription = response.PersonalProfile.emirateOfBirth.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.emirateOfBirth.enDesc.Clear()
                },
                BirthPlaceArabic = response.PersonalProfile.placeOfBirthAr.Clear(),
                BirthPlaceEnglish = response.PersonalProfile.placeOfBirthEn.Clear(),
                Gender = response.PersonalProfile.gender == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.gender.id,
                    ArabicDescription = response.PersonalProfile.gender.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.gender.enDesc.Clear()
                },
                ImmigrationFile = response.PersonalProfile.immigrationFile == null ? new IdentityCard() : new IdentityCard
                {
                    Number = response.PersonalProfile.immigrationFile.number.Clear(),
                    ExpiryDate = response.PersonalProfile.immigrationFile.expiryDate.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                    IssueDate = response.PersonalProfile.immigrationFile.issuDate.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                },
                MaritalStatus = response.PersonalProfile.maritalStatus == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.maritalStatus.id,
                    ArabicDescription = response.PersonalProfile.maritalStatus.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.maritalStatus.enDesc.Clear()
                },
                Nationality = response.PersonalProfile.nationality == null ? new Entities.CountryLookup { Id = -1 } : new Entities.CountryLookup
                {
                    Id = response.PersonalProfile.nationality.id,
                    ArabicDescription = response.PersonalProfile.nationality.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.nationality.enDesc.Clear(),
                    ShafafiyaId = response.PersonalProfile.nationality.SHA_id.Clear()
                },
                Occupation = response.PersonalProfile.occupation == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.occupation.id,
                    ArabicDescription = response.PersonalProfile.occupation.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.occupation.enDesc.Clear()
                },
                Passport = response.PersonalProfile.passport == null ? new Passport { IssueCountry = new Entities.CountryLookup { Id = -1 } } : new Passport
                {
                    Number = response.PersonalProfile.passport.number.Clear(),
                    Type = response.PersonalProfile.passport.type == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                    {
                        Id = response.PersonalProfile.passport.type.id,
                        ArabicDescription = response.PersonalProfile.passport.type.arDesc.Clear(),
                        EnglishDescription = response.PersonalProfile.passport.type.enDesc.Clear()
                    },
                    ExpiryDate = response.PersonalProfile.passport.expiryDate.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                    IssueDate = response.PersonalProfile.passport.issuDate.ToNullableDateTime("yyyy-MM-ddTHH:mm:ss.fffzzz").FromDateTimeInTargetTimezoneToUtc(TimeZoneInfo.Local).FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE),
                    IssuePlace = response.PersonalProfile.passport.issuePlace.Clear(),
                    IssueCountry = response.PersonalProfile.passport.issueCountry == null ? new Entities.CountryLookup { Id = -1 } : new Entities.CountryLookup
                    {
                        Id = response.PersonalProfile.passport.issueCountry.id,
                        ArabicDescription = response.PersonalProfile.passport.issueCountry.arDesc.Clear(),
                        EnglishDescription = response.PersonalProfile.passport.issueCountry.enDesc.Clear(),
                        ShafafiyaId = response.PersonalProfile.passport.issueCountry.SHA_id.Clear()
                    },
                },
                PersonName = response.PersonalProfile.personName == null ? new PersonName() : new PersonName()
                {
                    FirstNameArabic = response.PersonalProfile.personName.firstNameArabic.Clear(),
                    FirstNameEnglish = response.PersonalProfile.personName.firstNameEnglish.Clear(),
                    SecondNameArabic = response.PersonalProfile.personName.secondNameArabic.Clear(),
                    SecondNameEnglish = response.PersonalProfile.personName.secondNameEnglish.Clear(),
                    ThirdNameArabic = response.PersonalProfile.personName.thirdNameArabic.Clear(),
                    ThirdNameEnglish = response.PersonalProfile.personName.thirdNameEnglish.Clear(),
                    FourthNameArabic = response.PersonalProfile.personName.fourthNameArabic.Clear(),
                    FourthNameEnglish = response.PersonalProfile.personName.fourthNameEnglish.Clear(),
                    FullNameArabic = response.PersonalProfile.personName.fullArabicName.Clear(),
                    FullNameEnglish = response.PersonalProfile.personName.fullEnglishName.Clear(),
                    FamilyNameArabic = response.PersonalProfile.personName.familyNameArabic.Clear(),
                    FamilyNameEnglish = response.PersonalProfile.personName.familyNameEnglish.Clear(),
                    ClanNameArabic = response.PersonalProfile.personName.clanNameArabic.Clear(),
                    ClanNameEnglish = response.PersonalProfile.personName.clanNameEnglish.Clear(),
                    Tribe = response.PersonalProfile.personName.tribe == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                    {
                        Id = response.PersonalProfile.personName.tribe.id,
                        ArabicDescription = response.PersonalProfile.personName.tribe.arDesc.Clear(),
                        EnglishDescription = response.PersonalProfile.personName.tribe.enDesc.Clear()
                    }
                },
                PersonType = response.PersonalProfile.personType == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.personType.id,
                    ArabicDescription = response.PersonalProfile.personType.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.personType.enDesc.Clear()
                },
                Religion = response.PersonalProfile.religion == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.religion.id,
                    ArabicDescription = response.PersonalProfile.religion.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.religion.enDesc.Clear()
                },
                Sponsor = response.PersonalProfile.sponsor == null ? new Sponsor() : new Sponsor
                {
                    Number = response.PersonalProfile.sponsor.number,
                    ArabicName = response.PersonalProfile.sponsor.arName.Clear(),
                    EnglishName = response.PersonalProfile.sponsor.enName.Clear(),
                    Department = response.PersonalProfile.sponsor.department == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                    {
                        Id = response.PersonalProfile.sponsor.department.id,
                        ArabicDescription = response.PersonalProfile.sponsor.department.arDesc.Clear(),
                        EnglishDescription = response.PersonalProfile.sponsor.department.enDesc.Clear()
                    }
                },
                Faith = response.PersonalProfile.faith == null ? new Entities.Lookup { Id = -1 } : new Entities.Lookup
                {
                    Id = response.PersonalProfile.faith.id,
                    ArabicDescription = response.PersonalProfile.faith.arDesc.Clear(),
                    EnglishDescription = response.PersonalProfile.faith.enDesc.Clear()
                },
                KhulasitQaidNumber = response.PersonalProfile.khulasitQaidNumber.Clear(),
                FamilyBookNumber = response.PersonalProfile.familyBookNumber.Clear(),
                EdbarahNumber = response.PersonalProfile.edbarahNumber.Clear(),
                MotherNameArabic = response.PersonalProfile.motherNameAr.Clear(),
                MotherNameEnglish = response.PersonalProfile.motherNameEn.Clear()
            };

            // final response
            return new Connectivity.Core.Entities.PersonalProfileResponse(ShafafiyaReplyCodeEnum.Success, personalProfile, null);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Get PersonalProfile details for given person.
        /// </summary>
        /// <param name="request">PersonalProfileRequest object to fetch.</param>
        public Connectivity.Core.Entities.PersonalProfileResponse GetPersonalProfileDetails(Connectivity.Core.Entities.PersonalProfileRequest request)
        {
            "PersonalProfile request -> {0}".ToLogWithSerialization(Level.Debug, request);
            // The null check runs before the try block, so a null request throws without touching
            // the client or reaching the abort path.
            request.ThrowIfNull();

            // The catch below handles anything thrown inside InvokeWebRequest, including
            // exceptions raised while mapping the reply.
            try
            {
                // The service call is wrapped in a lambda and handed to the base class, which
                // decides how InvokeWebRequest runs it.
                return InvokeWebRequest(() =>
                {
                    // The unified number is sent when it is not null; otherwise the identity card
                    // number is sent. The cast to object lets the two operands of ?? have
                    // different types. Example: with UnifiedNumber null and an identity card
                    // number set, Item holds the card number.
                    var result = _webServiceClient.PersonalProfileDetails(
                        new WS.PersonalProfileWebService.PersonalProfileRequest
                        {
                            Item = request.UnifiedNumber ?? (object)request.IdentityCardNumber,
                            dateofBirth = request.DateOfBirth,
                            passportNumber = request.PassportNumber
                        });

                    // Calling Close on a faulted WCF channel throws, so the client is closed only
                    // when it is not faulted. A faulted client is left as it is here.
                    if (_webServiceClient.State != CommunicationState.Faulted)
                    {
                        // A closed WCF client cannot be reused. InitializeSoapProxyClient must
                        // therefore create a new client before the next call to
                        // GetPersonalProfileDetails.
                        _webServiceClient.Close();
                    }

                    // The mapping runs after the channel is closed. It needs only the reply object
                    // that has already been received.
                    return PreparePersonalProfileResponse(result);
                });
            }
            catch (Exception exception)
            {
                "Abort DownloadTransactionFile request as an exception has thrown.".ToLog(Level.Error);
                // Abort tears the channel down at once without the graceful close exchange. Unlike
                // Close, it does not throw on a faulted channel.
                _webServiceClient.Abort();

                // The whole exception, including its inner details, is written to the error log
                // before it is rethrown.
                string.Format("WebService is not available when requesting to PersonalProfile server. Description: {0}", exception).ToLog(Level.Error);

                // A bare throw rethrows the same exception with its original stack trace, so
                // callers still receive the failure after the abort.
                throw;
            }
        }
        #endregion
    }
}
