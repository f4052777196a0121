/*
 * Records one validation finding: its error type, rule id, the object, field and value it
 * concerns, an additional reference, the message text and a creation time.
 */
using System;
using System.Data.Linq.Mapping;
using Galvelin.Connect;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class ValidationMessage
    {
        /// <summary>
        /// The table name is kept as a string constant.
        /// </summary>
        public const string TABLE_NAME = "ValidationMessages";

        public string UniqueId
        {
            get; 
            set;
        }

        public ErrorTypeEnum Type
        {
            get; 
            set;
        }

        public int? RuleId
        {
            get; 
            set;
        }

        public string ObjectName
        {
            get; 
            set;
        }

        public string FieldName
        {
            get; 
            set;
        }

        public string FieldValue
        {
            get; 
            set;
        }

        public string AdditionalReference
        {
            get; 
            set;
        }

        public string Message
        {
            get; 
            set;
        }

        /// <summary>
        /// The fkTransactionUniqueId column fills this property. It has the same name as Claim's
        /// TransactionUniqueId.
        /// </summary>
        [Column(Name = "fkTransactionUniqueId")]
        public string TransactionUniqueId
        {
            get; 
            set;
        }

        /// <summary>
        /// This class does not derive from BaseControlledItem, so CreationDate stays null unless it
        /// is set.
        /// </summary>
        public DateTime? CreationDate
        {
            get; 
            set;
        }
    }
}
