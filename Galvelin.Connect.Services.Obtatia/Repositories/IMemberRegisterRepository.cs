/*
 * Reads all member register records and reports per-file outcomes: success records the transaction
 * id, post office id and upload date, and failure records only the file id.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Entities;
using Galvelin.Connect.Obtatia.Entities;

namespace Galvelin.Connect.Services.Obtatia.Repositories
{
    public interface IMemberRegisterRepository 
    {
        List<MemberRegisterRecord> GetAllMemberRegisterRecords();

        void MemberRegisterSuccessFeedback(string fileId, string transactionId, 
           string postOfficeId, DateTime uploadDate);

        void MemberRegisterFailureFeedback(string fileId);
    }
}
