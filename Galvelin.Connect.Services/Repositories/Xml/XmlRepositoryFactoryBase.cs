/*
 * Base factory logic that turns raw transaction bytes into a parsed PostOfficeTransaction and
 * checks those bytes against every .xsd file in the schema folder. Subclasses supply the folder
 * and the mapping from transaction type to repository. During validation, messages are collected
 * in the instance field _schemaValidationErrors. ValidateXml resets that field, and the reader
 * callback and GenerateValidationErrors fill it, so calls on one instance must not overlap.
 * Parsing loads the bytes as an XDocument, maps the root element name to a transaction type and
 * hands the document to that type's repository.
 */
using Galvelin.Common.Extensions;
using Galvelin.Common.Services.ZipArchivingService;
using Galvelin.Connect.Transactions;
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    public abstract class XmlRepositoryFactoryBase
    {
        public const string ERROR_MSG_XML_DOCUMENT_HAS_NO_ROOT = "Xml does not contain root note.";
        /// <summary>
        /// {0} is the mapped transaction type and {1} is the root element name from the file.
        /// </summary>
        protected const string ERROR_MSG_TRANSACTION_NOT_SUPPORTED = "Transaction {0} is not supported (value '{1}' in xml file).";
        private const string SCHEMA_VALIDATION_ERROR_TITLE = "Schema Validation";
        /// <summary>
        /// The arguments are line number, line position and message, all taken from the reader's
        /// exception or validation event.
        /// </summary>
        private const string ERROR_MSG_SCHEMA_VALIDATION = "Error is found on line {0}, position {1}: {2}";
        private const string ERROR_EXTENSION_IS_NOT_SUPPORTED = "File extension {0} is not supported.";

        private ValidationErrorsCollection _schemaValidationErrors;
        /// <summary>
        /// Backing cache for SchemaFolder, filled lazily by the subclass.
        /// </summary>
        protected string _schemaFolder;
        public abstract string SchemaFolder { get; }

        protected abstract IXmlRepository GetXmlRepository(TransactionTypeEnum transactionType);

        protected XDocument GetXmlDocument(byte[] fileContent)
        {
            fileContent.ThrowIfNull("fileContent");

            XDocument xmlDocument;
            using (var stream = new MemoryStream(fileContent))
                xmlDocument = XDocument.Load(stream);

            // Malformed input already throws from XDocument.Load. This check is an extra guard on
            // the root.
            if (xmlDocument.Root == null)
                throw new Exception(ERROR_MSG_XML_DOCUMENT_HAS_NO_ROOT);
            return xmlDocument;
        }

        protected void FinalTransactionSetup(PostOfficeTransaction transaction, byte[] fileContent, string fileName, string originalFileName)
        {
            // A null transaction is ignored, so callers need not check before calling.
            if (transaction == null)
                return;
            // The bytes and name are stored as the caller gives them, and the callers in the
            // derived factory pass the received bytes rather than the unzipped ones.
            transaction.TransactionFileContent = fileContent;
            transaction.TransactionFileName = fileName;
            transaction.TransactionOriginalFileName = originalFileName;
        }

        public ValidationErrorsCollection ValidateXml(byte[] fileContent, string fileName = null)
        {
            XmlReaderSettings settings = null;
            try
            {
                // When a file name is given, the content is unzipped first if needed. Without a
                // file name, the bytes must already be plain XML.
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    string originalFileName;
                    fileContent = UnzipFileContentIfNeccessary(fileContent, fileName, out originalFileName);
                }

                // Cleared after unzipping so that errors from an earlier call are never returned.
                _schemaValidationErrors = null;
                // Set the validation settings.
                string[] schemas = Directory.GetFiles(SchemaFolder, "*.xsd");
                // Directory.GetFiles throws when the folder is missing, and that exception is not
                // caught here. An existing folder with no .xsd files yields one error entry
                // instead.
                if (schemas.Length == 0)
                {
                    var error = new ValidationErrorMessage(ErrorTypeEnum.Error, "Schema files are not found for the given e-claim transaction.", SCHEMA_VALIDATION_ERROR_TITLE, null, null, SCHEMA_VALIDATION_ERROR_TITLE);
                    if (_schemaValidationErrors == null)
                    {
                        _schemaValidationErrors = new ValidationErrorsCollection();
                    }
                    _schemaValidationErrors.AddError(error);
                    return _schemaValidationErrors;
                }

                settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                // Warnings are also routed to the callback and recorded as ErrorTypeEnum.Warning.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                foreach (var schema in schemas)
                {
                    // A null target namespace lets each schema's own targetNamespace be used.
                    settings.Schemas.Add(null, schema);
                }
                // With a handler attached, schema violations go to the callback instead of being
                // thrown, so reading continues past them. Malformed XML still throws XmlException.
                settings.ValidationEventHandler += SchemaValidationCallback;

                // Create the validating reader.
                using (var stream = new MemoryStream(fileContent))
                using (var vr = XmlReader.Create(stream, settings))
                {
                    // Parse the file.
                    try
                    {
                        while (vr.Read()) ;
                    }
                    catch (XmlException e)
                    {
                        // If the callback has already recorded entries, GenerateValidationErrors
                        // returns them and this exception's message is dropped. For example, two
                        // schema errors followed by a malformed tag yield only the two schema
                        // entries.
                        return GenerateValidationErrors(string.Format(ERROR_MSG_SCHEMA_VALIDATION, e.LineNumber, e.LinePosition, e.Message));
                    }
                    catch (XmlSchemaValidationException e)
                    {
                        return GenerateValidationErrors(string.Format(ERROR_MSG_SCHEMA_VALIDATION, e.LineNumber, e.LinePosition, e.Message));
                    }
                    catch (XmlSchemaException e)
                    {
                        return GenerateValidationErrors(string.Format(ERROR_MSG_SCHEMA_VALIDATION, e.LineNumber, e.LinePosition, e.Message));
                    }
                }

                // The collected entries are returned only when HasError reports true. Otherwise
                // the method returns null, which callers treat as a pass.
                if (_schemaValidationErrors != null && _schemaValidationErrors.HasError())
                {
                    return _schemaValidationErrors;
                }

                return null;
            }
            finally
            {
                // The handler is removed even when an exception escapes. settings is still null if
                // the method returned or threw before building it, for example when no schemas
                // were found.
                if (settings != null)
                {
                    settings.ValidationEventHandler -= SchemaValidationCallback;
                }
            }
        }

        private void SchemaValidationCallback(object sender, ValidationEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // Warning severity maps to ErrorTypeEnum.Warning, and any other severity maps to
            // Error. The line and position come from args.Exception.
            var error = new ValidationErrorMessage(args.Severity == XmlSeverityType.Warning ? ErrorTypeEnum.Warning : ErrorTypeEnum.Error, string.Format(ERROR_MSG_SCHEMA_VALIDATION, args.Exception.LineNumber, args.Exception.LinePosition, args.Message), SCHEMA_VALIDATION_ERROR_TITLE, null, null, SCHEMA_VALIDATION_ERROR_TITLE);
            if (_schemaValidationErrors == null)
            {
                _schemaValidationErrors = new ValidationErrorsCollection();
            }
            _schemaValidationErrors.AddError(error);
        }

        private ValidationErrorsCollection GenerateValidationErrors(string errorMessage)
        {
            // The message is added only when nothing has been collected yet. An existing
            // collection is returned unchanged.
            if (_schemaValidationErrors == null)
            {
                var error = new ValidationErrorMessage(ErrorTypeEnum.Error, errorMessage, SCHEMA_VALIDATION_ERROR_TITLE, null, null, SCHEMA_VALIDATION_ERROR_TITLE);
                _schemaValidationErrors = new ValidationErrorsCollection();
                _schemaValidationErrors.AddError(error);
            }

            return _schemaValidationErrors;
        }

        protected PostOfficeTransaction GetTransactionFromByteArray(byte[] fileContent)
        {
            XDocument xmlDocument = GetXmlDocument(fileContent);
            if (xmlDocument == null)
            {
                return null;
            }

            // XName.ToString puts the namespace in braces before the local name, so the text
            // mapped here is the bare local name only when the root has no namespace.
            TransactionTypeEnum transactionType = xmlDocument.Root.Name.ToString().ToTransactionType();
            IXmlRepository xmlRepository = GetXmlRepository(transactionType);

            if (xmlRepository == null)
            {
                // An unsupported type stops parsing with an exception that names both the mapped
                // type and the root element.
                throw new Exception(string.Format(ERROR_MSG_TRANSACTION_NOT_SUPPORTED, transactionType, xmlDocument.Root.Name));
            }

            return xmlRepository.ParseXml(xmlDocument);
        }

        protected byte[] UnzipFileContentIfNeccessary(byte[] fileContent, string fileName, out string originalFileName)
        {
            // Path.GetExtension keeps the leading dot, so batch.zip gives .zip, and the type
            // lookup works from that string.
            var extension = Path.GetExtension(fileName);
            // Set to null first so that plain XML returns with no original name. Only the ZIP
            // branch assigns it.
            originalFileName = null;
            switch (FileExtension.GetFileExtensionType(extension))
            {
                case FileExtensionType.XML:
                    return fileContent;
                case FileExtensionType.ZIP:
                    return ZipArchivingManager.UnzipContent(fileContent, out originalFileName);
            }

            // Any type other than XML or ZIP ends in an ArgumentException that names the
            // extension.
            throw new ArgumentException(string.Format(ERROR_EXTENSION_IS_NOT_SUPPORTED, extension));
        }
    }
}
