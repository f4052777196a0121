/*
 * Sends a ping carrying a license key through the generated DNS service client and turns any
 * failure of that call into a CommonException whose message holds a fresh issue ID. A new client
 * is created for each call and is released in the finally block on both the success and the
 * failure path.
 */
using System;
using Galvelin.Common.Exceptions;
using Galvelin.Common.Services.ErrorsNotificationService.RequestMakerServices.DNSService;

namespace Galvelin.Common.Services.ErrorsNotificationService.RequestMakerServices
{
    public static class RequestManager
    {
        #region - Public methods -

        public static void MakeDNSRequest(string licenseKey)
        {
            // The parameterless WCF client constructor reads its endpoint and binding from the
            // application configuration, so a matching endpoint entry must exist there.
            var dnsClient = new DNSService.DNServiceClient();
            try
            {
                dnsClient.Ping(licenseKey);
            }
            catch (Exception)
            {
                // A new GUID is made for each failure and appears only in the exception message
                // text.
                var issueID = Guid.NewGuid();
                throw new CommonException("An error has occured when RequestManager was trying to make a ping request to DNS. IssueID: " + issueID);
            }
            finally
            {
                // Close on a faulted WCF channel can throw itself, so a failed Close aborts
                // the channel instead of replacing the CommonException.
                try
                {
                    dnsClient.Close();
                }
                catch (Exception)
                {
                    dnsClient.Abort();
                }
            }
        }

        #endregion - Public Methods -
    }
}
