/*
 * Base class for persisted entities, carrying creation, update and delete times, a deletion flag,
 * and TPA and payer identifiers.
 */
using System;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    [Serializable]
    public class BaseControlledItem
    {
        public DateTime? CreationDate
        {
            get; set;
        }

        public DateTime? UpdateDate
        {
            get; set;
        }

        public DateTime? DeleteDate
        {
            get; set;
        }

        public bool IsDeleted
        {
            get; set;
        }

        public string TpaId
        {
            get; set;
        }

        public string PayerId
        {
            get; set;
        }

        public BaseControlledItem()
        {
            // Reading the clock once gives CreationDate and UpdateDate the same local time on each
            // new instance.
            var now = DateTime.Now;
            CreationDate = now;
            UpdateDate = now;
        }
    }
}
