using Galvelin.Connect.Transactions;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Holds a profile transaction before and after changes, its split into valid and failed parts,
    /// and the related profile batch.
    /// </summary>
    public class PersonalProfileTransactionData: BasePersonalProfileData
    {
        /// <summary>
        /// Original Raw Transaction.
        /// </summary>
        public DohPostOfficeTransaction OriginalPostOfficeTransaction { get; set; }
        /// <summary>
        /// Modified Raw Transaction.
        /// </summary>
        public DohPostOfficeTransaction ModifiedPostOfficeTransaction { get; set; }
        /// <summary>
        /// Successful Transaction.
        /// </summary>
        public DohPostOfficeTransaction ValidPostOfficeTransaction { get; set; }
        /// <summary>
        /// Failed Transaction.
        /// </summary>
        public DohPostOfficeTransaction FailedPostOfficeTransaction { get; set; }
        /// <summary>
        /// Personal Profile Batch Data.
        /// </summary>
        public PersonalProfileDataBatch PersonalProfileDataBatch { get; set; }
        /// <summary>
        /// Connection status.
        /// </summary>
        public bool IsConnected { get; set; }
    }
}
