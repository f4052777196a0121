/*
 * Prepares and checks transaction files for the selected regulator. GenerateXmlContent turns each
 * transaction into XML using the generator for the organization type and stores it, zipped or raw,
 * in TransactionFileContent. Validate first runs the rule validator for that type. Only
 * transactions without rule errors go on to SchemaValidation, which parses the stored content back
 * and records the parser's messages. Because SchemaValidation reads TransactionFileContent, it
 * relies on GenerateXmlContent having filled it before Validate runs.
 */
using Galvelin.Connect;
using Galvelin.Connect.Aladdin.Services;
using Galvelin.Connect.Aladdin.Services.Xml.Generators;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia;
using Galvelin.Connect.Services.Obtatia.Repositories;
using Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;
using Galvelin.Common;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;
using Humanizer;
using System;
using Wolverine.Rules.Haad.Services;
using Wolverine.Rules.KSA.Services;
using Wolverine.Rules.OBTATIA.Services;
using static Galvelin.Submission.AppSettings.Settings;
using SubmissionException = Galvelin.Submission.Exceptions.SubmissionException;

namespace Galvelin.Submission.Services.Transactions
{
    public class ValidationService : IValidationService
    {
        /// <summary>
        /// Generates Xml content of each <see cref="PostOfficeTransaction"/>
        /// </summary>
        /// <param name="transactionsRepository">Transactions to generate xml content</param>
        public void GenerateXmlContent(ITransactionsRepository transactionsRepository, OrganizationType postOfficeType)
        {
            foreach (var transactionsGroup in transactionsRepository.Groups)
            {
                foreach (var item in transactionsGroup.Transactions)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    //Checking TransactionFileName for null or empty string
                    if (string.IsNullOrEmpty(item.TransactionFileName))
                    {
                        // An empty file name stops the whole run before content is generated for
                        // this item; items already processed keep their content.
                        throw new NullReferenceException();
                    }

                    byte[] result = null;

                    // Generate the file content
                    switch (postOfficeType)
                    {
                        case OrganizationType.Doh:
                            // Doh and DohPrirotia use the same generator.
                            result = new XmlGeneratorFactory().GetPostOfficeFile(item, AppResourcesHelper.AppName).Content;
                            break;
                        case OrganizationType.DohPrirotia:
                            result = new XmlGeneratorFactory().GetPostOfficeFile(item, AppResourcesHelper.AppName).Content;
                            break;
                        case OrganizationType.Obtatia:
                            result = new ObtatiaXmlGeneratorFactory().GetPostOfficeFile(item, AppResourcesHelper.AppName).Content;
                            break;
                        case OrganizationType.Ksa:
                            // KSA content comes as bytes straight from the encounter generator,
                            // not through a generated file object.
                            result = new EncounterSubmissionXmlGenerator(AppResourcesHelper.AppName).GenerateXml(item);
                            break;
                    }

                    // Every regulator except OBTATIA gets its XML zipped under the XML file name. OBTATIA
                    // content is stored as raw XML. For an organization type not listed in the
                    // switch, result stays null.
                    if (postOfficeType != OrganizationType.Obtatia)
                    {
                        // The archive entry is named from the transaction file name via
                        // FileHelper.GetXmlFileName.
                        item.TransactionFileContent = ZipArchivingManager.ZipContent(result, FileHelper.GetXmlFileName(item.TransactionFileName));
                    }
                    else
                    {
                        item.TransactionFileContent = result;
                    }

                }
            }
        }

        /// <summary>
        /// Validates <see cref="RootObject"/> of each <see cref="PostOfficeTransaction"/>
        /// </summary>
        public void Validate(ITransactionsRepository transactionsRepository, OrganizationType postOfficeType, AppSettings.IAppSettings appSettings, IValidationErrorsRepository errors)
        {
            foreach (var transactionsGroup in transactionsRepository.Groups)
            {
                foreach (var item in transactionsGroup.Transactions)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Stays null for an organization type not in the switch, and the item then
                    // goes straight to schema validation.
                    ValidationResult validationResult = null;
                    switch (postOfficeType)
                    {
                        case OrganizationType.Doh:
                            validationResult = HaadTransactionValidator.Validate(item as DohPostOfficeTransaction);
                            break;
                        case OrganizationType.DohPrirotia:
                            validationResult = HaadTransactionValidator.Validate(item as DohPostOfficeTransaction);
                            break;
                        case OrganizationType.Obtatia:
                            validationResult = ObtatiaTransactionValidator.Validate(item as ObtatiaPostOfficeTransaction);
                            break;
                        case OrganizationType.Ksa:
                            validationResult = Wolverine.Rules.KSA.Services.KsaTransactionValidator.Validate(item as Connect.Aladdin.Transactions.KsaPostOfficeTransaction);
                            break;
                    }

                    // Code -1000 aborts validation of all remaining transactions with a
                    // SubmissionException instead of recording errors.
                    if (validationResult?.Code == -1000)
                    {
                        throw new SubmissionException("An exception occurred on transactions validation.\r\nPlease contact our support team at help@vendor.example.");
                    }

                    if (validationResult != null)
                    {
                        // Reading out validation results
                        var hasError = errors.ReadErrors(item.TransactionFileName, item.TransactionType.Value.Humanize(), validationResult.ErrorCollection);

                        // A transaction that failed the rule checks is not schema-validated, so
                        // this pass records rule errors or schema errors for it, but not both.
                        if (hasError)
                        {
                            continue;
                        }
                    }

                    SchemaValidation(item, postOfficeType, appSettings, errors);
                }
            }
        }

        /// <summary>
        /// Validates the transaction
        /// </summary>
        /// <param name="transaction">Transaction to validate</param>
        private void SchemaValidation(PostOfficeTransaction transaction, OrganizationType postOfficeType, AppSettings.IAppSettings appSettings, IValidationErrorsRepository errors)
        {
            Connect.ValidationErrorsCollection validationMessages;
            XmlRepositoryFactory parser;

            // The KSA setting takes priority over postOfficeType. DohPrirotia shares the Doh
            // parser here.
            if (appSettings.IsKsaVersion)
            {
                parser = new Connect.Aladdin.Services.Xml.Repositories.KsaXmlRepositoryFactory();
            }
            else if (postOfficeType == OrganizationType.Doh || postOfficeType == OrganizationType.DohPrirotia)
            {
                parser = new XmlRepositoryFactory();
            }
            else
            {
                // Every other type, including Ksa when the KSA setting is off, uses the OBTATIA
                // parser.
                parser = new ObtatiaXmlRepositoryFactory();
            }

            // The parsed transaction is discarded and only the messages from validationMessages
            // are kept. What gets parsed is the content as GenerateXmlContent stored it, zipped or
            // raw.
            parser.GetTransaction(transaction.TransactionFileContent, transaction.TransactionFileName, out validationMessages);

            // Humanize turns the enum value into readable words for the error entry's type label.
            errors.ReadErrors(transaction.TransactionFileName, transaction.TransactionType.Value.Humanize(), validationMessages);
        }
    }
}
