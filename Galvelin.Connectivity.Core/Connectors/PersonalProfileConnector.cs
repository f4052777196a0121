/*
 * Validates each root object's identity fields, asks a personal profile web service for the
 * member's profile, and writes the returned names, dates, numbers and codes onto a copy of the
 * root object. The transaction overload passes its root objects to the batch overload. The batch
 * overload runs the per-object overload under Parallel.For. The per-object overload checks the
 * input, then two caches keyed by Emirates ID and unified number, then GetResponseFromWebService,
 * which retries with an altered birth date or passport number when the service rejects them. The
 * caches belong to the connector and are shared by every call and worker thread until ClearCache
 * runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Common.Primitives;
using Galvelin.Connect;
using Galvelin.Connect.Services;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Constants;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Extensions;
using Galvelin.Connectivity.Core.WebServices;
using Galvelin.Connectivity.Settings;
using Galvelin.Common;
using Galvelin.Common.Extensions;
using log4net.Core;

namespace Galvelin.Connectivity.Core.Connectors
{
    /// <summary>
    /// One instance keeps its caches across calls, so a profile fetched for one root object is
    /// reused for later root objects with the same identity number. The web service factory comes
    /// from the constructor and is stored in the base class's GetNewInstanceOfWebService.
    /// </summary>
    internal class PersonalProfileConnector : BaseConnector<IPersonalProfileWebService>, IPersonalProfileConnector
    {
        #region Constants
        private const string ERROR_LOGIN_IS_NULL = "Login is null.";
        private const string ERROR_PERSONAL_PROFILE_WEB_SERVICE_LOGIN_OR_PASSWORD_EMPTY = "Personal Profile web service login or password is empty.";
        private const string ERROR_REQUEST_IS_NULL = "Request is null.";
        private const string ERROR_ROOT_OBJECT_IS_NULL = "Root object is null.";
        private const string ERROR_ROOT_OBJECT_LIST_IS_NULL_OR_EMPTY = "Root object list is null or empty.";
        private const string ERROR_TRANSACTION_IS_NULL = "Transaction is null.";
        private const string ERROR_RESPONSE_IS_NULL = "Personal Profile Web Service returned null.";
        /// <summary>
        /// Codes 1 to 7 are returned by ValidateInputData before any service call; codes 8 to 10
        /// are built after a failed service reply, with the service's own message and code
        /// appended.
        /// </summary>
        private const string ERROR_CODE_1 = "Emirates ID Number is a mandatory field for a UAE resident. This is a DoH requirement to call DoH Personal Profile Service.";
        private const string ERROR_CODE_2 = "Emirates ID Number may not have default value {0} for a UAE resident. This is a DoH requirement to call DoH Personal Profile Service.";
        private const string ERROR_CODE_3 = "Unified Number is a mandatory field for a non-UAE resident. This is a DoH requirement to call DoH Personal Profile Service.";
        private const string ERROR_CODE_4 = "Unified Number must be > 10. Your member has Unified Number = {0}.";
        private const string ERROR_CODE_5 = "The member cannot be validated by DoH Personal Profile Service because both Unified Number and Emirates ID Number have no values.";
        private const string ERROR_CODE_6 = "Unified Number must be > 10. Your member has Unified Number = {0}.";
        private const string ERROR_CODE_7 = "The member cannot be validated by DoH Personal Profile Service because Unified Number has no value and\u00A0" +
                                            "Emirates ID Number has default value {0}.";
        private const string ERROR_CODE_8 = "Passport number '{0}' is incorrect.";
        private const string ERROR_CODE_9 = "Birth Date {0} is incorrect.";
        private const string ERROR_CODE_10 = "DoH Personal Profile Service returned an error.";

        /// <summary>
        /// The ID with dashes removed must be exactly this long to be sent as an ID request, and at
        /// least this long to be reformatted with dashes or to have a year read from it.
        /// </summary>
        private const int EMIRATESIDNUMBER_LENGTH = 15;
        /// <summary>
        /// With the default of 1, Parallel.For handles root objects one after another; the async
        /// overloads always pass this value.
        /// </summary>
        private const int DEGREE_OF_PARALLELISM = 1;
        /// <summary>
        /// Appended to the transaction file name by GetTransactionName to name the split valid and
        /// failed transactions.
        /// </summary>
        private static readonly string VALID_POSTFIX = "Valid";
        private static readonly string FAILED_POSTFIX = "Failed";
        #endregion

        #region Members
        /// <summary>
        /// Reference day for CheckNewborn, fixed in the constructor so every newborn check in this
        /// connector's life uses the same day.
        /// </summary>
        private readonly DateTime _todayDate;
        internal DateTime GetTodayDate => _todayDate;
        /// <summary>
        /// Keyed by the Emirates ID number as the service returned it. Concurrent dictionaries are
        /// used because Parallel.For workers read and write both caches at the same time; TryAdd
        /// keeps the first response stored for a key.
        /// </summary>
        private readonly ConcurrentDictionary<string, PersonalProfileResponse> _processedEmiratesIds = new ConcurrentDictionary<string, PersonalProfileResponse>();
        /// <summary>
        /// Keyed by unified numbers above 10, the same threshold ValidateInputData applies.
        /// </summary>
        private readonly ConcurrentDictionary<long, PersonalProfileResponse> _processedUnifiedNumber = new ConcurrentDictionary<long, PersonalProfileResponse>();
        #endregion

        public PersonalProfileConnector(IConnectivitySettings connectivitySettings, DateTime todayDate, Func<IPersonalProfileWebService> webServiceInitiator) : base(connectivitySettings)
        {
            // Fails at construction, so later calls can invoke the factory without a null check.
            webServiceInitiator.ThrowIfNull("Web service initiator must be provided.");

            GetNewInstanceOfWebService = webServiceInitiator;
            _todayDate = todayDate;
        }

        #region Public methods
        /// <summary>
        /// Produces the per-item batch plus a modified copy of the transaction, and on failure also
        /// a valid/failed split. The caller's transaction keeps its own root object list.
        /// </summary>
        public PersonalProfileTransactionData GetPersonalProfileDetails(
            PersonalProfileLogin login,
            DohPostOfficeTransaction originalTransaction,
            int maxDegreeOfParallelism = DEGREE_OF_PARALLELISM)
        {
            var result = new PersonalProfileTransactionData
            {
                OriginalPostOfficeTransaction = originalTransaction,
                PersonalProfileDataBatch = new PersonalProfileDataBatch()
            };

            // A null transaction yields a single failed entry with WrongParameter and no
            // ModifiedPostOfficeTransaction.
            if (originalTransaction == null)
            {
                ERROR_TRANSACTION_IS_NULL.ToLog();
                result.PersonalProfileDataBatch.FailedPersonalProfileDataList.Add(new PersonalProfileData
                {
                    PersonalProfileResponse = new PersonalProfileResponse(
                        ShafafiyaReplyCodeEnum.WrongParameter,
                        ERROR_TRANSACTION_IS_NULL)
                });

                return result;
            }

            result.PersonalProfileDataBatch = GetPersonalProfileDetails(
                login,
                originalTransaction.RootObjects,
                maxDegreeOfParallelism);

            // RootObjects is emptied only while Copy runs, so the copy starts with no root
            // objects; the original list is put back at once so the caller's transaction is
            // unchanged.
            var oldRootObjects = originalTransaction.RootObjects;
            originalTransaction.RootObjects = new List<DohRootObject>();
            var copyTransaction = originalTransaction.Copy();
            originalTransaction.RootObjects = oldRootObjects;

            // The batch list follows the input order, so the copy holds root objects in their
            // original order. A root object that was changed is taken in its modified form, and
            // one that failed is taken as it was.
            foreach (var data in result.PersonalProfileDataBatch.PersonalProfileDataList)
            {
                copyTransaction.RootObjects.Add(data.ModifiedRootObject ?? data.OriginalRootObject);
            }

            result.ModifiedPostOfficeTransaction = copyTransaction;

            // Points every root object at the copy. This includes original root objects reused for
            // failed items, whose Transaction property is reassigned too.
            foreach (var rootObject in result.ModifiedPostOfficeTransaction.RootObjects)
            {
                rootObject.Transaction = copyTransaction;
            }

            // When every item succeeds, the whole copy is the valid transaction; otherwise the
            // errors are copied up and the items are split by outcome.
            if (result.PersonalProfileDataBatch.IsSuccess)
            {
                result.IsSuccess = true;
                result.ValidPostOfficeTransaction = copyTransaction;
            }
            else
            {
                foreach (var error in result.PersonalProfileDataBatch.ErrorMessages)
                {
                    result.ErrorMessages.Add(error);
                }

                SplitFailedTransaction(originalTransaction, result);
            }

            result.IsAnyChangeFound = result.PersonalProfileDataBatch.IsAnyChangeFound;
            // Connected unless some failed item came back with LoginFailed. For example, failures
            // with WrongParameter and UnexpectedError give true, while adding one LoginFailed
            // gives false. Items that failed validation carry a null response, which the ?. treats
            // as not LoginFailed.
            result.IsConnected = result.IsSuccess || (result.PersonalProfileDataBatch.FailedPersonalProfileDataList.Count == 0)  ||
                                 result.PersonalProfileDataBatch.FailedPersonalProfileDataList
                                     .All(x => x.PersonalProfileResponse?.ResponseCode != ShafafiyaReplyCodeEnum.LoginFailed);

            return result;
        }

        /// <summary>
        /// Runs the per-object overload for each root object and gathers the results into one
        /// batch. IsSuccess is true only when every item succeeded.
        /// </summary>
        public PersonalProfileDataBatch GetPersonalProfileDetails(
            PersonalProfileLogin login,
            IList<DohRootObject> originalRootObjects,
            int maxDegreeOfParallelism = DEGREE_OF_PARALLELISM)
        {
            #region Validation

            var batch = new PersonalProfileDataBatch();
            var isSuccess = true;

            // A null or empty list gives one failed entry with no root object, and IsSuccess is
            // never set here.
            if (originalRootObjects.IsNullOrEmpty())
            {
                ERROR_ROOT_OBJECT_LIST_IS_NULL_OR_EMPTY.ToLog();
                batch.FailedPersonalProfileDataList.Add(new PersonalProfileData
                {
                    PersonalProfileResponse = new PersonalProfileResponse(
                        ShafafiyaReplyCodeEnum.WrongParameter,
                        ERROR_ROOT_OBJECT_LIST_IS_NULL_OR_EMPTY)
                });

                return batch;
            }

            #endregion

            // Each worker writes only its own index i, so the final list keeps the input order
            // under parallel runs. The failed entries and errors go into unordered bags, so their
            // order can differ between runs.
            var dataArray = new PersonalProfileData[originalRootObjects.Count];
            var failedDataList = new ConcurrentBag<PersonalProfileData>();
            var errors = new ConcurrentBag<string>();

            Parallel.For(0, originalRootObjects.Count, new ParallelOptions { MaxDegreeOfParallelism = maxDegreeOfParallelism }, i =>
            {
                var rootObject = originalRootObjects[i];

                // Each call may read or fill the shared caches and may make several web service
                // requests.
                var personalProfileData = GetPersonalProfileDetails(login, rootObject);

                dataArray[i] = personalProfileData;

                if (personalProfileData.IsSuccess)
                    return;

                // The failed entry carries only the original root object and its response; the
                // response is null when the item failed input validation.
                failedDataList.Add(new PersonalProfileData
                {
                    OriginalRootObject = rootObject,
                    PersonalProfileResponse = personalProfileData.PersonalProfileResponse
                });

                foreach (var error in personalProfileData.ErrorMessages)
                {
                    errors.Add(error);
                }

                // Workers only ever set this to false, so concurrent writes cannot disagree.
                isSuccess = false;
            });

            batch.PersonalProfileDataList.AddRange(dataArray);
            batch.FailedPersonalProfileDataList.AddRange(failedDataList);
            batch.ErrorMessages.AddRange(errors);
            batch.IsSuccess = isSuccess;
            // True when at least one item had any field changed by UpdateResponseData.
            batch.IsAnyChangeFound = batch.PersonalProfileDataList.Any(x => x.IsAnyChangeFound);

            return batch;
        }
        
        /// <summary>
        /// Looks up one root object. The ID, residency, unified number and birth date are validated
        /// first, then the caches and the service are tried. On success the response is applied to
        /// a copy of the root object; on failure a descriptive error is built from the service's
        /// message. Exceptions are logged and returned as UnexpectedError instead of thrown.
        /// </summary>
        public PersonalProfileData GetPersonalProfileDetails(
            PersonalProfileLogin login,
            DohRootObject originalRootObject)
        {
            var result = new PersonalProfileData
            {
                OriginalRootObject = originalRootObject,
            };
            // Set by GetDefaultOrCacheResponse so a response that came from a cache is not stored
            // again.
            var isCached = false;

            if (originalRootObject == null)
            {
                ERROR_ROOT_OBJECT_IS_NULL.ToLog();
                result.PersonalProfileResponse = new PersonalProfileResponse(
                    ShafafiyaReplyCodeEnum.WrongParameter,
                    ERROR_ROOT_OBJECT_IS_NULL);

                return result;
            }

            try
            {
                // The dash-free form is the cache key and the request value; the raw value is kept
                // because IsDefaultEmirateIdNumber is applied to it.
                var identityCardNumber = originalRootObject.Member.EmiratesIdNumber.ToStringWithoutDashes();
                var unifiedNumber = originalRootObject.UnifiedNumber.Value.ToNullableLong();
                var isResident = originalRootObject.Member.IsResident;
                var originalEmiratesIdNumber = originalRootObject.Member.EmiratesIdNumber.Value;
                var birthDate = originalRootObject.Member.BirthDate.Value;

                // A validation failure returns with no PersonalProfileResponse, only a warning log
                // entry and the message.
                if (!ValidateInputData(isResident, originalEmiratesIdNumber, unifiedNumber, identityCardNumber, birthDate, out var errorMessage))
                {
                    errorMessage.ToLog(Level.Warn);
                    result.IsSuccess = false;
                    result.IsAnyChangeFound = false;
                    result.ErrorMessages.Add(errorMessage);

                    return result;
                }

                // The caches are checked before any service call. GetResponseFromWebService runs
                // only when neither cache has the ID or the unified number.
                result.PersonalProfileResponse = GetDefaultOrCacheResponse(unifiedNumber, identityCardNumber, ref isCached) ?? 
                                                 GetResponseFromWebService(login, originalRootObject);

                if (result.PersonalProfileResponse == null)
                {
                    result.IsSuccess = false;
                }
                else if (result.PersonalProfileResponse.IsSuccess)
                {
                    if (!isCached)
                    {
                        var emiratesId = result.PersonalProfileResponse.PersonalProfile.IdentityCard?.Number;
                        // Skips caching when the returned number equals a default input number, as
                        // the newborn fallback in GetResponseFromWebService produces. Otherwise
                        // every later member with that default number would reuse this profile.
                        if (!emiratesId.IsNullOrEmpty() &&
                            !(originalEmiratesIdNumber.IsDefaultEmirateIdNumber() && emiratesId == identityCardNumber))
                        {
                            _processedEmiratesIds.TryAdd(emiratesId, result.PersonalProfileResponse);
                        }

                        var number = result.PersonalProfileResponse.PersonalProfile.UnifiedNumber;
                        // Unified numbers of 10 or less are never cached, matching the rule that
                        // such numbers are not valid for a lookup.
                        if (number.HasValue && number > 10)
                        {
                            _processedUnifiedNumber.TryAdd(
                                number.Value,
                                result.PersonalProfileResponse);
                        }
                    }

                    // Changes go onto a copy whose Transaction is null, so the original root
                    // object stays untouched. This also happens for cached responses, because each
                    // root object needs its own modified copy.
                    result.ModifiedRootObject = RootObjectCopy(originalRootObject);
                    result.IsSuccess = true;

                    UpdateResponseData(result, identityCardNumber);
                }
                else
                {
                    // Blank identity values appear as N/A in the message so its fixed layout still
                    // reads correctly.
                    var unifiedNumberForError = string.IsNullOrWhiteSpace(originalRootObject.UnifiedNumber) ? "N/A" : originalRootObject.UnifiedNumber.Value;
                    var identityCardNumberForError = string.IsNullOrWhiteSpace(originalRootObject.Member.EmiratesIdNumber) ? "N/A" : originalRootObject.Member.EmiratesIdNumber.Value;

                    var errorDelimiter = "Original error description: " + result.PersonalProfileResponse.ErrorMessage + ". " +
                                         $"Original error code: {(int) result.PersonalProfileResponse.ResponseCode}. " +
                                         "Reference: Person.UnifiedNumber = " + unifiedNumberForError +
                                         " and Person.EmiratesIDNumber = " + identityCardNumberForError +
                                         ". Source: DoH Personal Profile Service.";

                    // The service text is upper-cased once and matched against the passport
                    // constants first, then the birth date constant. Any other message falls back
                    // to ERROR_CODE_10. All three get the errorDelimiter suffix.
                    errorMessage = result.PersonalProfileResponse.ErrorMessage.ToUpper();

                    if (errorMessage.Contains(PersonalProfileConstants.ERROR_INVALID_PASSPORT_NUMBER) ||
                        errorMessage.Contains(PersonalProfileConstants.ERROR_INVALID_PASSPORT_NUMBER_2))
                    {
                        result.ErrorMessages.Add(string.Format(ERROR_CODE_8, result.OriginalRootObject?.PassportNumber.Value) + errorDelimiter);
                    }
                    else if (errorMessage.Contains(PersonalProfileConstants.ERROR_INVALID_DATE_OF_BIRTH))
                    {
                        result.ErrorMessages.Add(string.Format(ERROR_CODE_9, result.OriginalRootObject?.Member?.BirthDate.Value) + errorDelimiter);
                    }
                    else
                    {
                        result.ErrorMessages.Add(ERROR_CODE_10 + errorDelimiter);
                    }
                }
            }
            catch (Exception e)
            {
                // An existing response is kept so a failure after the service replied still
                // reports the service's code; otherwise the exception message becomes an
                // UnexpectedError response.
                LoggingService.Log.Error(e.ToString());
                if (result.PersonalProfileResponse == null)
                {
                    result.PersonalProfileResponse = new PersonalProfileResponse(
                        ShafafiyaReplyCodeEnum.UnexpectedError,
                        e.Message);
                }

                return result;
            }

            return result;
        }

        /// <summary>
        /// A single raw request with no validation, caching or retries; the repair helpers call it
        /// for each retry.
        /// </summary>
        public PersonalProfileResponse GetPersonalProfileDetails(
            PersonalProfileLogin login,
            PersonalProfileRequest request)
        {
            return GetPersonalProfileResponse(login, request);
        }

        /// <summary>
        /// Cached responses are otherwise kept for the connector's whole life.
        /// </summary>
        public void ClearCache()
        {
            _processedEmiratesIds.Clear();
            _processedUnifiedNumber.Clear();
        }
        #endregion

        #region Validations
        /// <summary>
        /// Returns false with the first rule broken, checked by residency. Residents need a
        /// non-blank, non-default Emirates ID. Non-residents need a unified number, which must be
        /// above 10 when present. When residency is unknown, at least one of the two identifiers is
        /// needed, and a low unified number is allowed only alongside a usable ID. Newborns are
        /// exempt from the required-identifier rules.
        /// </summary>
        private bool ValidateInputData(
            bool? isResident,
            string originalEmiratesIdNumber,
            long? unifiedNumber,
            string emiratesIdNumber,
            DateTime? birthDate,
            out string errorMessage)
        {
            errorMessage = null;

            //Для Резидента ЭАЭ требуется ЕИД и в нем не должно быть значения по умолчанию, кроме новорожденных 
            if (isResident != null && isResident.Value)
            {
                // A newborn resident may have a missing or default Emirates ID.
                if (!CheckNewborn(birthDate))
                {
                    if (string.IsNullOrWhiteSpace(originalEmiratesIdNumber))
                    {
                        errorMessage = ERROR_CODE_1;
                        return false;
                    }

                    if (originalEmiratesIdNumber.IsDefaultEmirateIdNumber())
                    {
                        errorMessage = string.Format(ERROR_CODE_2, originalEmiratesIdNumber);
                        return false;
                    }
                }
            }

            //Для НЕрезидента ЭАЭ требуется идентификационный номер и большее чем 10

            if (isResident != null && !isResident.Value)
            {
                // Newborns may omit the unified number, but a unified number that is present still
                // goes through the check below.
                if (!CheckNewborn(birthDate) && !unifiedNumber.HasValue)
                {
                    errorMessage = ERROR_CODE_3;
                    return false;
                }

                // A lifted comparison with a null unified number is false, so only a present value
                // of 10 or less fails. For example, 10 fails and 11 passes.
                if (unifiedNumber <= 10)
                {
                    errorMessage = string.Format(ERROR_CODE_4, unifiedNumber);
                    return false;
                }
            }
            else if (isResident == null)
            {
                //Если для запроса нет ни ЕИД ни идентификационного номера
                if (!CheckNewborn(birthDate) && emiratesIdNumber == null && !unifiedNumber.HasValue)
                {
                    // This uses the ID without dashes, so it depends on what ToStringWithoutDashes
                    // returns for a missing ID.
                    errorMessage = ERROR_CODE_5;
                    return false;
                }

                // With unknown residency, a unified number of, say, 7 is accepted only when a
                // non-empty, non-default Emirates ID comes with it, since the ID request path will
                // be used instead.
                if (unifiedNumber <= 10)
                {
                    //Для запроса есть идент номер и ЕИД равен RESIDENT_IDENTITY_NUMBER
                    if (emiratesIdNumber.IsNullOrEmpty() || 
                        originalEmiratesIdNumber.IsDefaultEmirateIdNumber())
                    {
                        errorMessage = string.Format(ERROR_CODE_6, unifiedNumber);
                        return false;
                    }
                }

                // A default Emirates ID with no unified number leaves nothing to query, unless the
                // member is a newborn.
                if (!CheckNewborn(birthDate) &&
                        originalEmiratesIdNumber.IsDefaultEmirateIdNumber() && !unifiedNumber.HasValue)
                {
                    errorMessage = string.Format(ERROR_CODE_7, originalEmiratesIdNumber);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when the birth date is within 365 days before _todayDate. For example, a birth 200
        /// days ago gives true and one 400 days ago gives false. A null date gives false; so does
        /// DateTime.MinValue, which GetResponseFromWebService uses for a missing birth date.
        /// </summary>
        private bool CheckNewborn(DateTime? birthDate)
        {
            if (birthDate == null)
            {
                return false;
            }


            //Проверяет, находится ли 
            //первый день жизни между датой сегодняшнего дня 
            //и датой сегодняшнего дня - 1 год
            if (_todayDate > birthDate.Value.Date.AddDays(365))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Task
        /// <summary>
        /// Each async overload hands the matching synchronous overload to InvokeRequestAsync from
        /// the base class.
        /// </summary>
        public Task<PersonalProfileResponse> GetPersonalProfileDetailsAsync(
            PersonalProfileLogin login,
            PersonalProfileRequest request)
        {
            return InvokeRequestAsync(() => GetPersonalProfileDetails(login, request));
        }

        public Task<PersonalProfileData> GetPersonalProfileDetailsAsync(
            PersonalProfileLogin login, 
            DohRootObject originalRootObject)
        {
            return InvokeRequestAsync(() => GetPersonalProfileDetails(login, originalRootObject));
        }

        public Task<PersonalProfileDataBatch> GetPersonalProfileDetailsAsync(
            PersonalProfileLogin login,
            IList<DohRootObject> originalRootObjects)
        {
            // Batch and transaction calls made this way always run with the default parallelism of
            // 1.
            return InvokeRequestAsync(() => GetPersonalProfileDetails(login, originalRootObjects, DEGREE_OF_PARALLELISM));
        }

        public Task<PersonalProfileTransactionData> GetPersonalProfileDetailsAsync(
            PersonalProfileLogin login,
            DohPostOfficeTransaction originalTransaction)
        {
            return InvokeRequestAsync(() => GetPersonalProfileDetails(login, originalTransaction, DEGREE_OF_PARALLELISM));
        }
        #endregion

        #region Web Service
        /// <summary>
        /// Rejects a null login, a null request or blank credentials with WrongParameter before
        /// anything is sent.
        /// </summary>
        private PersonalProfileResponse GetPersonalProfileResponse(
            PersonalProfileLogin login,
            PersonalProfileRequest request)
        {
            if (login == null)
            {
                ERROR_LOGIN_IS_NULL.ToLog();
                    return new PersonalProfileResponse(
                    ShafafiyaReplyCodeEnum.WrongParameter,
                    ERROR_LOGIN_IS_NULL);
            }

            if (request == null)
            {
                ERROR_REQUEST_IS_NULL.ToLog();
                return new PersonalProfileResponse(
                    ShafafiyaReplyCodeEnum.WrongParameter,
                    ERROR_REQUEST_IS_NULL);
            }

            if (login.Name.IsNullOrEmpty() || login.Password.IsNullOrEmpty())
            {
                ERROR_PERSONAL_PROFILE_WEB_SERVICE_LOGIN_OR_PASSWORD_EMPTY.ToLog();
                return new PersonalProfileResponse(
                    ShafafiyaReplyCodeEnum.WrongParameter,
                    ERROR_PERSONAL_PROFILE_WEB_SERVICE_LOGIN_OR_PASSWORD_EMPTY);
            }

            // A new service instance is created and set up for every request, so parallel workers
            // and retries do not share one client.
            var webService = GetNewInstanceOfWebService();
            webService.SetupWebServiceWithLoginInformation(login);
            webService.InitializeSoapProxyClient();

            var response = webService.GetPersonalProfileDetails(request);

            // A null service reply becomes UnexpectedError, so callers such as CheckResponse can
            // read the response without a null check.
            return response ?? new PersonalProfileResponse(ShafafiyaReplyCodeEnum.UnexpectedError, ERROR_RESPONSE_IS_NULL);
        }
        #endregion

        #region Update
        /// <summary>
        /// Compares each field of the service profile with the modified root object. A field is
        /// overwritten only when the values differ, and IsAnyChangeFound records whether any field
        /// changed. The name fields come from splitting the full English and Arabic names.
        /// UpdateResponseDataByDefaultValue then handles the passport, ID, nationality and city.
        /// </summary>
        private void UpdateResponseData(PersonalProfileData personalProfileData, string emiratesIdNumber)
        {
            bool isAnyChangeFound = false;

            var response = personalProfileData.PersonalProfileResponse;

            // The unified number is compared as a string because the root object stores it as
            // text.
            if (response.PersonalProfile.UnifiedNumber != null)
                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.UnifiedNumber.Value,
                    response.PersonalProfile.UnifiedNumber.ToString(),
                    ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.UnifiedNumber = new Sourceable<string, string>(null, response.PersonalProfile.UnifiedNumber.ToString());
                }

            var fullNameEn = response.PersonalProfile.PersonName?.FullNameEnglish;
            // Splits on runs of non-word characters. The first token is the first name, the last
            // token is the last name when there are at least two tokens, and the text between them
            // is the middle name when there are at least three.
            var fullNameEnSplit = fullNameEn == null ? null : Regex.Split(fullNameEn, "\\W+");

            if (fullNameEnSplit != null)
            {
                var firstNameEn = fullNameEnSplit.First();

                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.FirstNameEn.Value,
                    firstNameEn,
                    ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.FirstNameEn = firstNameEn.ToSourceableString();
                }

                // For a name such as "Aaa Bbb Ccc", the middle starts at the index of "Bbb", 4,
                // and its length is the last index of "Ccc", 8, minus 4. The substring is "Bbb "
                // before Clear is applied.
                if (fullNameEnSplit.Length > 2)
                {
                    var middleNameEnStart = response.PersonalProfile.PersonName.FullNameEnglish.IndexOf(fullNameEnSplit.Skip(1).First(), StringComparison.InvariantCulture);
                    var middleNameEnLength = response.PersonalProfile.PersonName.FullNameEnglish.LastIndexOf(fullNameEnSplit.Last(), StringComparison.InvariantCulture) - middleNameEnStart;
                    var middleNameEn = response.PersonalProfile.PersonName.FullNameEnglish.Substring(middleNameEnStart, middleNameEnLength)
                        .Clear();

                    if (CheckUpdateElement(personalProfileData.ModifiedRootObject.MiddleNameEn.Value,
                        middleNameEn,
                        ref isAnyChangeFound))
                    {
                        personalProfileData.ModifiedRootObject.MiddleNameEn = middleNameEn.ToSourceableString();
                    }
                }

                // With exactly two tokens the middle name is left as it was and only the first and
                // last names are compared.
                if (fullNameEnSplit.Length > 1)
                {
                    var lastNameEn = fullNameEnSplit.LastOrDefault();

                    if (CheckUpdateElement(personalProfileData.ModifiedRootObject.LastNameEn.Value,
                        lastNameEn,
                        ref isAnyChangeFound))
                    {
                        personalProfileData.ModifiedRootObject.LastNameEn = lastNameEn.ToSourceableString();
                    }
                }
            }

            var fullNameAr = response.PersonalProfile.PersonName?.FullNameArabic;
            var fullNameArSplit = fullNameAr == null ? null : Regex.Split(fullNameAr, "\\W+");

            if (fullNameArSplit != null)
            {
                var firstNameAr = fullNameArSplit.First();

                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.FirstNameAr.Value,
                    firstNameAr,
                    ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.FirstNameAr = firstNameAr.ToSourceableString();
                }

                // The Arabic name is split the same way as the English name, at the same token
                // counts.
                if (fullNameArSplit.Length > 2)
                {
                    var middleNameArStart = response.PersonalProfile.PersonName.FullNameArabic.IndexOf(fullNameArSplit.Skip(1).First(), StringComparison.InvariantCulture);
                    var middleNameArLength = response.PersonalProfile.PersonName.FullNameArabic.LastIndexOf(fullNameArSplit.Last(), StringComparison.InvariantCulture) - middleNameArStart;
                    var middleNameAr = response.PersonalProfile.PersonName.FullNameArabic.Substring(middleNameArStart, middleNameArLength)
                        .Clear();

                    if (CheckUpdateElement(personalProfileData.ModifiedRootObject.MiddleNameAr.Value,
                        middleNameAr,
                        ref isAnyChangeFound))
                    {
                        personalProfileData.ModifiedRootObject.MiddleNameAr = middleNameAr.ToSourceableString();
                    }
                }

                if (fullNameArSplit.Length > 1)
                {
                    var lastNameAr = fullNameArSplit.LastOrDefault();

                    if (CheckUpdateElement(personalProfileData.ModifiedRootObject.LastNameAr.Value,
                        lastNameAr,
                        ref isAnyChangeFound))
                    {
                        personalProfileData.ModifiedRootObject.LastNameAr = lastNameAr.ToSourceableString();
                    }
                }
            }

            // A null service birth date leaves the member's birth date unchanged.
            if (response.PersonalProfile.BirthDate != null)
                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.Member.BirthDate.Value,
                    response.PersonalProfile.BirthDate,
                    ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.Member.BirthDate = response.PersonalProfile.BirthDate.ToSourceableNullableDateTime();
                }

            // Runs after the name and birth date updates and shares the same change flag.
            UpdateResponseDataByDefaultValue(personalProfileData, emiratesIdNumber, response, ref isAnyChangeFound);

            personalProfileData.IsAnyChangeFound = isAnyChangeFound;
        }

        /// <summary>
        /// Updates the passport number, Emirates ID, nationality and birth city when the service
        /// supplies them, raising the shared flag through CheckUpdateElement.
        /// </summary>
        private void UpdateResponseDataByDefaultValue(
            PersonalProfileData personalProfileData,
            string emiratesIdNumber,
            PersonalProfileResponse response,
            ref bool isAnyChangeFound)
        {
            if (response.PersonalProfile.Passport != null &&
                !response.PersonalProfile.Passport.Number.IsNullOrEmpty())
            {
                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.PassportNumber.Value,
                    response.PersonalProfile.Passport.Number, ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.PassportNumber = response.PersonalProfile.Passport.Number.ToSourceableString();
                }
            }

            var identityCardNumber = response.PersonalProfile.IdentityCard?.Number;

            if (!string.IsNullOrWhiteSpace(identityCardNumber))
            {
                // Compared against the dash-free input ID rather than the modified root object,
                // because the stored value carries dashes.
                if (CheckUpdateElement(emiratesIdNumber,
                        identityCardNumber, 
                        ref isAnyChangeFound))
                {
                    // A number shorter than 15 still sets the change flag but is not written. A
                    // 15-digit value such as 123456789012345 is stored as 123-4567-8901234-5.
                    if (identityCardNumber.Length >= EMIRATESIDNUMBER_LENGTH)
                    {
                        personalProfileData.ModifiedRootObject.Member.EmiratesIdNumber = (identityCardNumber.Substring(0, 3) +
                            "-" +
                            identityCardNumber.Substring(3, 4) +
                            "-" +
                            identityCardNumber.Substring(7, 7) +
                            "-" +
                            identityCardNumber.Substring(14, 1)).ToSourceableString();       
                    }
                }
            }

            if (response.PersonalProfile.Nationality != null)
            {
                // The numeric IDs are turned into text and parsed back so the fields can keep
                // their Sourceable form.
                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.NationalityCode.Value,
                    (int?)response.PersonalProfile.Nationality.Id, ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.NationalityCode = response.PersonalProfile.Nationality.Id.ToString().ToSourceableNullableInt();
                }
            }

            if (response.PersonalProfile.BirthCity != null)
            {
                if (CheckUpdateElement(personalProfileData.ModifiedRootObject.CityCode.Value,
                    (int?)response.PersonalProfile.BirthCity.Id, ref isAnyChangeFound))
                {
                    personalProfileData.ModifiedRootObject.CityCode = response.PersonalProfile.BirthCity.Id.ToString().ToSourceableNullableInt();
                }
            }
        }
        #endregion

        #region Get data from web service
        /// <summary>
        /// Tries an Emirates ID request first, then a unified number request without the ID. Each
        /// request may be followed by repair retries. If both fail, a newborn gets an empty
        /// successful profile. The passport repair runs at most once across both stages.
        /// </summary>
        private PersonalProfileResponse GetResponseFromWebService(PersonalProfileLogin login, DohRootObject rootObject)
        {
            var isPassportRepairCompleted = false;
            var identityCardNumber = rootObject.Member.EmiratesIdNumber.ToStringWithoutDashes();
            var unifiedNumber = rootObject.UnifiedNumber.Value.ToNullableLong();
            // An ID request needs residency true or unknown, a raw ID that is neither empty nor
            // default, and a dash-free ID of exactly 15 characters.
            var isIdentityPresentRequest = (rootObject.Member.IsResident ?? true) &&
                                           !(rootObject.Member.EmiratesIdNumber.Value.IsNullOrEmpty()) &&
                                           !rootObject.Member.EmiratesIdNumber.Value.IsDefaultEmirateIdNumber() &&
                                           !identityCardNumber.IsNullOrEmpty() &&
                                           identityCardNumber.Length == EMIRATESIDNUMBER_LENGTH;
            // Negating a null IsResident yields null, so unknown residency counts here as well as
            // non-resident.
            var isUnifiedPresentRequest = unifiedNumber > 10 &&
                                          (!rootObject.Member.IsResident ?? true);

            // A missing birth date is sent as DateTime.MinValue, which CheckNewborn treats as not
            // a newborn.
            var request = new PersonalProfileRequest
            {
                DateOfBirth = rootObject.Member.BirthDate.Value ?? DateTime.MinValue,
                IdentityCardNumber = identityCardNumber,
                PassportNumber = rootObject.PassportNumber
            };
            PersonalProfileResponse response = null;

            #region Send request with emirates id number
            if (isIdentityPresentRequest)
            {
                response = GetPersonalProfileDetails(login, request);
                if (CheckResponse(response))
                {
                    return response;
                }

                // The birth date repair is tried before the passport repair, and only on the ID
                // request, because it reads the year from the ID.
                if (RepairDateOfBirth(login, identityCardNumber, request, ref response))
                {
                    return response;
                }

                if (RepairPassportNumber(login, request, ref response, ref isPassportRepairCompleted))
                {
                    return response;
                }
            }
            #endregion
            #region Send request without emirates id number

            // The ID is cleared even when no ID request was made, so the unified request carries
            // only the unified number, birth date and passport.
            request.IdentityCardNumber = null;
            if (isUnifiedPresentRequest)
            {
                request.UnifiedNumber = unifiedNumber;
                response = GetPersonalProfileDetails(login, request);
                if (CheckResponse(response))
                {
                    return response;
                }

                if (RepairPassportNumber(login, request, ref response, ref isPassportRepairCompleted))
                {
                    return response;
                }
            }
            #endregion

            #region For newborn

            // Newborns who matched nothing still succeed. The profile is empty apart from a
            // default ID echoed back, which the caller then declines to cache.
            if (CheckNewborn(request.DateOfBirth))
            {
                var personalProfile = new Entities.PersonalProfile();
                if (rootObject.Member.EmiratesIdNumber.Value.IsDefaultEmirateIdNumber())
                {
                    personalProfile.IdentityCard = new IdentityCard {Number = identityCardNumber};
                }

                return new PersonalProfileResponse(ShafafiyaReplyCodeEnum.Success, personalProfile);
            }
            #endregion
            // Null when neither request was allowed; the caller treats a null response as a
            // failure.
            return response;
        }

        /// <summary>
        /// When the service rejects the passport number, retries with each four-character window of
        /// it and returns true on the first success. The request's passport number is restored in
        /// every path.
        /// </summary>
        private bool RepairPassportNumber(
            PersonalProfileLogin login, 
            PersonalProfileRequest request,
            ref PersonalProfileResponse response,
            ref bool isPassportRepairCompleted)
        {
            if (isPassportRepairCompleted)
            {
                return false;
            }
            // Set before the checks, so an earlier call that tried nothing still blocks any second
            // attempt.
            isPassportRepairCompleted = true;

            var passportNumber = request.PassportNumber;
            // Numbers of four characters or fewer would produce only one window, the number
            // itself, so they are skipped.
            if (passportNumber.IsNullOrEmpty() || passportNumber.Length <= 4)
            {
                return false;
            }
            

            if (response.ErrorMessage.ToUpper().Contains(PersonalProfileConstants.ERROR_INVALID_PASSPORT_NUMBER) ||
                response.ErrorMessage.ToUpper().Contains(PersonalProfileConstants.ERROR_INVALID_PASSPORT_NUMBER_2))
            {
                // For example, "AB12345" (7 characters) is tried as "AB12", "B123", "1234" and
                // "2345".
                for (int i = 0; i < passportNumber.Length - 3; i++)
                {
                    request.PassportNumber = passportNumber.Substring(i, 4);
                    response = GetPersonalProfileDetails(login, request);
                    if (CheckResponse(response))
                    {
                        request.PassportNumber = passportNumber;

                        return true;
                    }

                    // Retrying stops once the error no longer matches the first passport constant,
                    // since the passport is then no longer the rejected field.
                    if (response.ErrorMessage == null ||
                        !response.ErrorMessage.ToUpper().Contains(PersonalProfileConstants.ERROR_INVALID_PASSPORT_NUMBER))
                    {
                        break;
                    }
                }
            }

            request.PassportNumber = passportNumber;

            return false;
        }

        /// <summary>
        /// A reply counts as good only when it reports success and also carries no error message.
        /// </summary>
        private bool CheckResponse(PersonalProfileResponse response)
        {
            return response.IsSuccess && response.ErrorMessage.IsNullOrEmpty();
        }

        /// <summary>
        /// When the service rejects the birth date, first replaces the year with the four
        /// characters at index 3 of the ID. It then tries each other month of that year with the
        /// same day. It returns true on the first success and restores the original date on
        /// failure.
        /// </summary>
        private bool RepairDateOfBirth(
            PersonalProfileLogin login,
            string emiratesIdNumber,
            PersonalProfileRequest request,
            ref PersonalProfileResponse response)
        {
            var originalDateOfBirth = request.DateOfBirth;
            #region Month change

            if (response.ErrorMessage.ToUpper().Contains(PersonalProfileConstants.ERROR_INVALID_DATE_OF_BIRTH))
            {
                // Needs at least 15 characters and a numeric year at index 3, for example 1987
                // from 123198712345678; otherwise no retry is made.
                if (emiratesIdNumber?.Length >= EMIRATESIDNUMBER_LENGTH &&
                    Int32.TryParse(emiratesIdNumber.Substring(3, 4), out var year))
                {
                    request.DateOfBirth = new DateTime(year, request.DateOfBirth.Month, request.DateOfBirth.Day);
                    response = GetPersonalProfileDetails(login, request);
                    if (CheckResponse(response))
                    {
                        return true;
                    }

                    var currentMonth = request.DateOfBirth.Month;
                    // The current month, already tried with the new year, is skipped, so at most
                    // 11 more requests are made.
                    for (var i = 1; i <= 12; i++)
                    {
                        var daysInMonth = DateTime.DaysInMonth(request.DateOfBirth.Year, i);

                        if (i != currentMonth)
                        {
                            // A day that does not fit a month is skipped; day 31, for example, is
                            // tried only in the months that have 31 days.
                            if (request.DateOfBirth.Day <= daysInMonth)
                            {
                                request.DateOfBirth = new DateTime(request.DateOfBirth.Year, i, request.DateOfBirth.Day);
                                response = GetPersonalProfileDetails(login, request);
                                if (CheckResponse(response))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // The original date is put back so the later unified number request and the newborn
            // check use it.
            request.DateOfBirth = originalDateOfBirth;
            return false;
            #endregion
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The ID cache is checked before the unified number cache, so an ID hit wins when both
        /// keys are present.
        /// </summary>
        private PersonalProfileResponse GetDefaultOrCacheResponse(long? unifiedNumber, string emiratesIdNumber, ref bool isCached)
        {
            if (!emiratesIdNumber.IsNullOrEmpty() && _processedEmiratesIds.ContainsKey(emiratesIdNumber))
            {
                isCached = true;
                return _processedEmiratesIds[emiratesIdNumber];
            }
            if (unifiedNumber != null && _processedUnifiedNumber.ContainsKey(unifiedNumber.Value))
            {
                isCached = true;
                return _processedUnifiedNumber[unifiedNumber.Value];
            }

            return null;
        }

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default. The flag is only ever raised, never
        /// cleared, so one flag passed through many calls records whether any field changed.
        /// </summary>
        private bool CheckUpdateElement<T>(
            T firstValue, 
            T secondValue,
            ref bool isAnyChangeFound)
        {
            // This returns true when the values differ.
            var isEqual = EqualityComparer<T>.Default.Equals(firstValue, secondValue);
            if (!isEqual)
                isAnyChangeFound = true;
            return !isEqual;
        }

        private DohRootObject RootObjectCopy(DohRootObject originalRootObject)
        {
            // The Transaction reference is detached only while Copy runs and then restored, so the
            // copy has a null Transaction and the original keeps its link.
            var transaction = originalRootObject.Transaction;
            originalRootObject.Transaction = null;
            var copy = originalRootObject.Copy();
            originalRootObject.Transaction = transaction;

            return copy;
        }

        /// <summary>
        /// Walks the batch in order and adds each item's modified or original root object to the
        /// valid or the failed transaction. Each transaction is created with its first root object
        /// and the original transaction's header values and file name.
        /// </summary>
        private void SplitFailedTransaction(DohPostOfficeTransaction originalTransaction, PersonalProfileTransactionData personalProfileTransactionData)
        {
            foreach (var data in personalProfileTransactionData.PersonalProfileDataBatch.PersonalProfileDataList)
            {
                if (data.IsSuccess)
                {
                    if (personalProfileTransactionData.ValidPostOfficeTransaction == null)
                    {
                        personalProfileTransactionData.ValidPostOfficeTransaction =
                            DohPostOfficeTransaction.CreateTransaction(
                                originalTransaction.TransactionType,
                                originalTransaction.SenderId.Value,
                                originalTransaction.ReceiverId.Value,
                                originalTransaction.DispositionFlag.Value,
                                data.ModifiedRootObject ?? data.OriginalRootObject,
                                GetTransactionName(originalTransaction, VALID_POSTFIX));
                    }
                    else
                    {
                        personalProfileTransactionData.ValidPostOfficeTransaction.AddRootObject(data.ModifiedRootObject ?? data.OriginalRootObject);
                    }
                }
                else
                {
                    if (personalProfileTransactionData.FailedPostOfficeTransaction == null)
                    {
                        personalProfileTransactionData.FailedPostOfficeTransaction =
                            DohPostOfficeTransaction.CreateTransaction(
                                originalTransaction.TransactionType,
                                originalTransaction.SenderId.Value,
                                originalTransaction.ReceiverId.Value,
                                originalTransaction.DispositionFlag.Value,
                                data.ModifiedRootObject ?? data.OriginalRootObject,
                                GetTransactionName(originalTransaction, FAILED_POSTFIX));
                    }
                    else
                    {
                        personalProfileTransactionData.FailedPostOfficeTransaction.AddRootObject(data.ModifiedRootObject ?? data.OriginalRootObject);
                    }
                } 
            }
        }

        /// <summary>
        /// Returns null for a blank file name. Otherwise it adds the postfix or swaps an existing
        /// one: for "batch.xml" with Failed this gives "batch_Failed.xml".
        /// </summary>
        private string GetTransactionName(PostOfficeTransaction transaction, string postfix)
        {
            if (string.IsNullOrWhiteSpace(transaction.TransactionFileName))
                return null;

            var passfixWithDelimiter = "_" + postfix;
            var name = Path.GetFileNameWithoutExtension(transaction.TransactionFileName);
            var extension = Path.GetExtension(transaction.TransactionFileName);

            if (!name.EndsWith("_" + FAILED_POSTFIX) && !name.EndsWith("_" + VALID_POSTFIX))
            {
                name += passfixWithDelimiter;
            }
            else
            {
                var startIndex = name.LastIndexOf("_" + FAILED_POSTFIX, StringComparison.Ordinal);
                if (startIndex == -1)
                {
                    startIndex = name.LastIndexOf("_" + VALID_POSTFIX, StringComparison.Ordinal);
                }

                // Cuts at the postfix found and appends the new one: "batch_Valid" with Failed
                // becomes "batch_Failed".
                name = name.Substring(0, name.Length - (name.Length - startIndex)) + "_" + postfix;
            }

            return name + extension;
        }
        #endregion
    }
}
