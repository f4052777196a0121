/*
 * Tests the SendGrid mail sender against an HttpListener on a free loopback port instead of the
 * real service. The constructor points the static SendGridEmailApiSender.URL at the listener, and
 * Dispose restores the old value. Each test first calls Answer, which starts a background task
 * that waits for exactly one request, then sends synchronously, then reads that task's result: the
 * request line with its bearer, and the raw JSON body. The error-report test also hosts a SOAP
 * DnsService in process and adds a client endpoint for it to the loaded configuration before
 * running ErrorsNotificationProcessingService over an in-memory repository.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading.Tasks;
using Galvelin.Common.Email.Entities;
using Galvelin.Common.Email.Services;
using Galvelin.Common.SqlServer.Services.ErrorsNotificationService;
using Galvelin.Common.SqlServer.Services.ErrorsNotificationService.Repositories;
using Newtonsoft.Json.Linq;
using PostOfficeServer;
using Xunit;

namespace Galvelin.Tests.Email
{
    public class SendGridEmailApiSenderTests : IDisposable
    {
        private readonly string _defaultUrl = SendGridEmailApiSender.URL;
        private readonly HttpListener _listener = new HttpListener();

        public SendGridEmailApiSenderTests()
        {
            var port = FreePort();
            // The prefix ends in a slash as HttpListener requires, and it accepts any path under
            // the root, so /v3/mail/send reaches this listener.
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            SendGridEmailApiSender.URL = string.Format("http://127.0.0.1:{0}/v3/mail/send", port);
        }

        public void Dispose()
        {
            // URL is static and shared by every sender in the process, so without this any later
            // sender would post to this test's closed port.
            SendGridEmailApiSender.URL = _defaultUrl;
            _listener.Close();
        }

        [Fact]
        public void SendEmailPostsTheMessageAsSendGridJson()
        {
            // Answer must start before SendEmail, because SendEmail waits for the reply and only
            // the listener task produces one.
            var reply = Answer(202, string.Empty);

            var sent = new SendGridEmailApiSender("key-1").SendEmail(new EmailSettings
            {
                ToEmailAddress = "desk@example.org",
                BccEmailAddresses = new[] { "a@example.org", "desk@example.org" },
                FromEmailAddress = "noreply@example.org",
                EmailAddressTitle = "Falcon",
                Subject = "Codes updated",
                MessageHtml = "<b>done</b>",
                ProductName = "Falcon",
                StreamedAttachments = new System.Collections.Generic.Dictionary<string, MemoryStream> { { "log.txt", new MemoryStream(Encoding.ASCII.GetBytes("hi")) } },
                UnsubscribeGroup = 7
            });

            var request = reply.Result;
            Assert.True(sent);
            Assert.Equal("POST /v3/mail/send Bearer key-1", request.Item1);
            var json = JObject.Parse(request.Item2);
            Assert.Equal("desk@example.org", (string)json["personalizations"][0]["to"][0]["email"]);
            Assert.Equal(1, json["personalizations"][0]["bcc"].Count());
            Assert.Equal("a@example.org", (string)json["personalizations"][0]["bcc"][0]["email"]);
            Assert.Equal("Codes updated", (string)json["personalizations"][0]["subject"]);
            Assert.Equal("Falcon", (string)json["from"]["name"]);
            Assert.Equal("text/html", (string)json["content"][0]["type"]);
            // "aGk=" is the base64 of the ASCII bytes "hi" held in the log.txt attachment stream.
            Assert.Equal("aGk=", (string)json["attachments"][0]["content"]);
            Assert.Equal(7, (int)json["asm"]["group_id"]);
            Assert.Equal("Falcon", (string)json["categories"][0]);
            Assert.Null(json["tracking_settings"]);
        }

        [Fact]
        public void EmailWithOnlyBccRecipientsIsAddressedToTheSenderAndHidesThemAll()
        {
            // No ToEmailAddress is given, so the request must be addressed to the From address
            // while every Bcc entry is kept.
            var reply = Answer(202, string.Empty);
            var settings = new EmailSettings
            {
                BccEmailAddresses = new[] { "a@example.org", "b@example.org" },
                FromEmailAddress = "noreply@example.org",
                Subject = "Codes updated",
                MessageText = "done"
            };

            Assert.True(new SendGridEmailApiSender("key-1").SendEmail(settings));

            var personalization = JObject.Parse(reply.Result.Item2)["personalizations"][0];
            Assert.Equal(new[] { "noreply@example.org" }, personalization["to"].Select(x => (string)x["email"]));
            Assert.Equal(new[] { "a@example.org", "b@example.org" }, personalization["bcc"].Select(x => (string)x["email"]));
            // The sender fills the request's recipient without writing it back into the caller's
            // settings.
            Assert.Null(settings.ToEmailAddress);
        }

        [Fact]
        public void SendEmailReturnsFalseOnAnErrorReply()
        {
            // A 400 reply with an errors body makes SendEmail return false rather than throw.
            var reply = Answer(400, "{\"errors\":[{\"message\":\"The from address is not verified.\",\"field\":\"from\"}]}");

            var sent = new SendGridEmailApiSender("key-1").SendEmail(new EmailSettings
            {
                ToEmailAddress = "desk@example.org",
                FromEmailAddress = "noreply@example.org",
                Subject = "Codes updated",
                MessageText = "done"
            });

            // Waiting lets the listener task finish its reply before Dispose closes the listener.
            reply.Wait();
            Assert.False(sent);
        }

        [Fact]
        public void ErrorReportRunMailsOneReportMarksTheErrorsReportedAndPings()
        {
            var reply = Answer(202, string.Empty);
            var errors = new ErrorsRepository();
            errors.Unreported["issue-1"] = "Upload failed";
            errors.Unreported["issue-2"] = "Download failed";

            bool done;
            // The SOAP server answers the notification service's ping and stays up until
            // SendErrorsNotification has returned.
            using (var server = new SoapServer(FreePort()))
            {
                server.Register(DnsService.Path, new DnsService());
                server.Start();
                PingEndpointAt(server.Url + DnsService.Path);

                done = new ErrorsNotificationProcessingService(new SendGridEmailApiSender("key-1"), errors).SendErrorsNotification(new EmailSettings
                {
                    ToEmailAddress = "desk@example.org",
                    FromEmailAddress = "noreply@example.org"
                });
            }

            Assert.True(done);
            var json = JObject.Parse(reply.Result.Item2);
            Assert.Equal("ERROR REPORT", (string)json["personalizations"][0]["subject"]);
            // Both errors go into one message, each written as "ErrorID: id. message".
            Assert.Contains("ErrorID: issue-2. Download failed", (string)json["content"][0]["value"]);
            Assert.Equal(new[] { "issue-1", "issue-2" }, errors.Reported);
            Assert.Empty(errors.Unreported);
        }

        /// <summary>
        /// The caller's errors: those not yet reported, and the ids marked reported.
        /// </summary>
        private class ErrorsRepository : IDbRepository
        {
            public readonly Dictionary<string, string> Unreported = new Dictionary<string, string>();
            public readonly List<string> Reported = new List<string>();

            public IDictionary<string, string> GetLastErrors()
            {
                // A copy is returned so that MarkAsReported, which removes from Unreported while
                // it loops over the keys it is given, is never looping over Unreported itself;
                // that would throw InvalidOperationException.
                return new Dictionary<string, string>(Unreported);
            }

            public void MarkAsReported(IDictionary<string, string> reportedErrors)
            {
                // Ids absent from Unreported are still added to Reported, because
                // Dictionary.Remove just returns false for them.
                foreach (var id in reportedErrors.Keys)
                {
                    Unreported.Remove(id);
                    Reported.Add(id);
                }
            }
        }

        /// <summary>
        /// Names the ping's client endpoint in this process's config, as a caller's config does. Mono
        /// reads the config file once (RefreshSection does nothing), so the entry goes into the loaded
        /// client section.
        /// </summary>
        private static void PingEndpointAt(string url)
        {
            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            // The address is the running SoapServer's DnsService URL; the binding and contract
            // name the endpoint as a caller's config would.
            client.Endpoints.Add(new ChannelEndpointElement { Address = new Uri(url), Binding = "basicHttpBinding", Contract = "DNSService.IDNService" });
        }

        /// <summary>
        /// Answers one request with the status and body given; yields the request line with its bearer and the body.
        /// </summary>
        private Task<Tuple<string, string>> Answer(int status, string body)
        {
            // GetContext blocks until a request arrives, so it runs off the test thread; the task
            // handles one request only, and a second request would go unanswered.
            return Task.Run(() =>
            {
                var context = _listener.GetContext();
                string requestBody;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    requestBody = reader.ReadToEnd();
                }
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                // With the empty body of a 202, the length is 0 and the response closes with no
                // content.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                // A send with key-1 yields "POST /v3/mail/send Bearer key-1"; without an
                // Authorization header, string.Format writes the null as empty, leaving a trailing
                // space.
                return Tuple.Create(string.Format("{0} {1} {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath,
                                                  context.Request.Headers["Authorization"]), requestBody);
            });
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick a free port; stopping the probe releases it so the caller
            // can bind to it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
