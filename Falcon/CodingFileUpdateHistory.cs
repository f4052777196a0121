/*
 * Records one update run for a coding file: start and end times, whether changes were found, and
 * the long id of an UpdateSession.
 */
using System;

namespace Falcon
{
    internal class CodingFileUpdateHistory
    {
        public long Id { get; set; }

        public int CodingFileId { get; set; }

        public DateTime UpdateStart { get; set; }
        
        public DateTime UpdateEnd { get; set; }
        
        public bool ChangesFound { get; set; }
        
        public long UpdateSessionId { get; set; }
    }
}
