/*
 * Probes a web service address by requesting its WSDL with a 30-second timeout, reporting
 * reachability as a boolean and any exception text through an out parameter.
 */
using System;
using System.Net;

namespace Galvelin.Submission.UI.PostOfficeLogins {

    public class GMManager {
        public static bool TestUri(string uri, out string errorMessage) {
            try {
                errorMessage = null;
                if(string.IsNullOrEmpty(uri)) {
                    return false;
                }

                var httpRequest = WebRequest.Create(uri + "?wsdl") as HttpWebRequest;
                if (httpRequest != null) {
                    httpRequest.Timeout = 30000;
                    // GetResponse throws a WebException for most error statuses, so those usually
                    // reach the catch block and fill errorMessage rather than the status check
                    // below.
                    using (var response = httpRequest.GetResponse() as HttpWebResponse) {
                        if(response != null) {
                            if(response.StatusCode != HttpStatusCode.OK) {
                                return false;
                            }
                        }
                    }
                }

                return true;

            } catch(Exception e) {
                errorMessage = string.Format("Error message: {0} Error source: {1}", e.Message, e.Source);
                return false;
            }
        }
    }
}
