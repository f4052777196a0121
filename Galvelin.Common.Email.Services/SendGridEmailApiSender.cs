/*
 * Sends email through the SendGrid v3 mail send HTTP API. Both public methods turn one
 * EmailSettings into one or more JSON payloads through CreateJsonMessages, which splits large
 * recipient lists into batches. They post each payload in turn and report false if any post
 * failed, while still sending the rest. CreateJsonMessage builds each body with a single
 * personalization, To and Bcc addresses without duplicates, content, attachments, unsubscribe
 * group, category and tracking. Send failures are logged through LoggingService and turned into
 * false; the sync path uses WebRequest and the async path uses HttpClient, and both read the
 * static URL and the instance API key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Galvelin.Common.Email.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Newtonsoft.Json;

namespace Galvelin.Common.Email.Services
{
    public class SendGridEmailApiSender : IEmailSender
    {
        /// <summary>
        /// Sent as the bearer token on every request, by both the sync and the async path.
        /// </summary>
        private readonly string _apiKey;
        /// <summary>
        /// Static and settable, so one assignment changes the endpoint for every instance in the
        /// process.
        /// </summary>
        public static string URL { get; set; } = "https://api.sendgrid.com/v3/mail/send";

        public SendGridEmailApiSender(string apiKey)
        {
            _apiKey = apiKey;
        }

        /// <summary>
        /// Later batches are still sent after a failed one; the result is true only when every
        /// batch returned true.
        /// </summary>
        public bool SendEmail(EmailSettings settings)
        {
            settings.ThrowIfNull();

            var emailsMessages = CreateJsonMessages(settings);

            var result = true;
            foreach (var emailsMessage in emailsMessages)
            {
                var singleResult = SendEmails(emailsMessage);
                if (!singleResult)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Awaits each batch before starting the next, so batches go out one at a time, not in
        /// parallel.
        /// </summary>
        public async Task<bool> SendEmailAsync(EmailSettings settings)
        {
            settings.ThrowIfNull();

            var emailsMessages = CreateJsonMessages(settings);

            var result = true;
            foreach (var emailsMessage in emailsMessages)
            {
                if (!await SendEmailsAsync(emailsMessage))
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// The body is written before GetResponse is called, and HttpWebRequest throws WebException
        /// for error status codes, so only a success status reaches the return true.
        /// </summary>
        private bool SendEmails(string jsonMessage)
        {
            try
            {
                var request = WebRequest.Create(URL);
                request.ContentType = "application/json";
                request.Method = "POST";
                request.Headers.Add("Authorization", "Bearer " + _apiKey);
                using (var stream = new StreamWriter(request.GetRequestStream()))
                {
                    stream.Write(jsonMessage);
                    stream.Flush();
                    stream.Close();
                }

                LoggingService.Log.Info($"Email sending is started. URL: {URL},{Environment.NewLine}Request: {jsonMessage},{Environment.NewLine}");

                var response = (HttpWebResponse)request.GetResponse();

                response.Close();

                return true;
            }
            catch (WebException e)
            {
                // A WebException without a Response means no HTTP reply came back, so there is no
                // error body to read and only the exception is logged.
                if (e.Response == null)
                {
                    LoggingService.Log.Error(e.ToString());
                    return false;
                }

                // A body that cannot be parsed is logged and still turned into false here.
                try
                {
                    using (var stream = e.Response.GetResponseStream())
                    using (var reader = new StreamReader(stream))
                    {
                        var stringResponse = reader.ReadToEnd();
                        // Passing null for the response makes ParseErrorMessages parse the body
                        // string read here.
                        var errors = ParseErrorMessages(null, stringResponse);
                        LoggingService.Log.Error($"There was an error during sending email. URL: {URL},{Environment.NewLine}Request: {jsonMessage},{Environment.NewLine}Error response: {errors}");
                    }
                }
                catch (Exception parseException)
                {
                    LoggingService.Log.Error($"There was an error during sending email. URL: {URL},{Environment.NewLine}Request: {jsonMessage},{Environment.NewLine}Error: {e}{Environment.NewLine}Error response could not be read: {parseException}");
                }

                return false;
            }
            catch (Exception e)
            {
                // Catches any other failure, such as an invalid URL, so the caller sees false
                // rather than an exception.
                LoggingService.Log.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// A new HttpClient is created and disposed for each batch.
        /// </summary>
        private async Task<bool> SendEmailsAsync(string jsonMessage)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    AddBearerHeader(httpClient);

                    LoggingService.Log.Info($"Email sending is started. URL: {URL},{Environment.NewLine}Request: {jsonMessage},{Environment.NewLine}");

                    using (var response = await httpClient.PostAsync(URL, new StringContent(jsonMessage, Encoding.UTF8, "application/json")))
                    {
                        // The parsed error body is logged first, and then EnsureSuccessStatusCode
                        // throws; the catch below logs that exception too and returns false. If
                        // the body cannot be parsed, that exception also goes to the catch.
                        if (!response.IsSuccessStatusCode)
                        {
                            var errors = ParseErrorMessages(response);
                            LoggingService.Log.Error($"There was an error during sending email. URL: {URL},{Environment.NewLine}Request: {jsonMessage},{Environment.NewLine}Error response: {errors}");
                        }

                        response.EnsureSuccessStatusCode();

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                LoggingService.Log.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs outside the send methods' try blocks, so an exception thrown while building a
        /// payload, for example while reading an attachment file, reaches the caller of SendEmail
        /// or SendEmailAsync.
        /// </summary>
        private IList<string> CreateJsonMessages(EmailSettings settings)
        {
            var result = new List<string>();
            // ToEmailAddress is filled in below only for building the messages; the caller's value
            // is given back before returning.
            var toEmailAddress = settings.ToEmailAddress;

            if (string.IsNullOrWhiteSpace(settings.ToEmailAddress) && !settings.ToEmailAddresses.IsNullOrEmpty())
            {
                // The first list entry becomes the single address, and CreateJsonMessage skips it
                // in the list, so it is not added twice.
                settings.ToEmailAddress = settings.ToEmailAddresses.First();
            }

            // Only reached when no To address exists; the sender's own address then becomes the
            // visible recipient, so every Bcc address stays hidden.
            if (string.IsNullOrWhiteSpace(settings.ToEmailAddress) && !settings.BccEmailAddresses.IsNullOrEmpty())
            {
                settings.ToEmailAddress = settings.FromEmailAddress;
            }

            // The threshold counts both the Bcc and To lists, plus one for the single
            // ToEmailAddress. Example: 600 To and 500 Bcc gives 600 + 500 + 1 = 1101, so the
            // lists are split into batches.
            if ((settings.BccEmailAddresses?.Count ?? 0) + (settings.ToEmailAddresses?.Count ?? 0) + (string.IsNullOrWhiteSpace(settings.ToEmailAddress) ? 0 : 1) < 1000)
            {
                result.Add(CreateJsonMessage(settings));
            }
            else
            {
                // Splits the list into runs of 450 by index / 450; for example, 1000 addresses
                // give groups of 450, 450 and 100.
                var toGroups = settings.ToEmailAddresses.IsNullOrEmpty()
                    ? new List<List<string>>()
                    : settings.ToEmailAddresses.Select((x, i) => new { Index = i, Value = x }).GroupBy(x => x.Index / 450).Select(x => x.Select(v => v.Value).ToList()).ToList();

                var bccGroup = settings.BccEmailAddresses.IsNullOrEmpty()
                    ? new List<List<string>>() :
                    settings.BccEmailAddresses.Select((x, i) => new { Index = i, Value = x }).GroupBy(x => x.Index / 450).Select(x => x.Select(v => v.Value).ToList()).ToList();

                // The payload count is the larger group count, and payload i pairs To group i with
                // Bcc group i. Example: 600 To and 500 Bcc give To groups 450 and 150 and Bcc
                // groups 450 and 50, so two payloads.
                var count = toGroups.Count > bccGroup.Count ? toGroups.Count : bccGroup.Count;
                for (var i = 0; i < count; i++)
                {
                    // Empty lists are passed rather than null so CreateJsonMessage does not fall
                    // back to the full settings lists; settings.ToEmailAddress is still added to
                    // the To list of every batch.
                    var emailMessage = CreateJsonMessage(settings, toGroups.Count > i ? toGroups[i] : new List<string>(), bccGroup.Count > i ? bccGroup[i] : new List<string>());
                    result.Add(emailMessage);
                }
            }

            settings.ToEmailAddress = toEmailAddress;
            return result;
        }

        /// <summary>
        /// Null arguments fall back to the lists on settings, which is how the single-payload path
        /// calls it.
        /// </summary>
        private string CreateJsonMessage(EmailSettings settings, IList<string> toEmailAddresses = null, IList<string> bccEmailAddresses = null)
        {
            var emailObj = new JsonEmailMessage();
            var personalizationObj = new Personalization();

            var toEmails = toEmailAddresses ??  settings.ToEmailAddresses;
            var bccEmails = bccEmailAddresses ?? settings.BccEmailAddresses;


            #region To

            if (!string.IsNullOrWhiteSpace(settings.ToEmailAddress) || !toEmails.IsNullOrEmpty())
            {
                personalizationObj.ToEmailAddresses = new List<Contact>();
                if (!string.IsNullOrWhiteSpace(settings.ToEmailAddress))
                {
                    personalizationObj.ToEmailAddresses.Add(new Contact() { Email = settings.ToEmailAddress });
                }

                if (!toEmails.IsNullOrEmpty())
                {
                    foreach (var toEmailAddress in toEmails)
                    {
                        // A linear scan with ordinal, case-sensitive comparison, so addresses
                        // differing only in letter case are both kept.
                        if (personalizationObj.ToEmailAddresses.All(x => x.Email != toEmailAddress))
                        {
                            personalizationObj.ToEmailAddresses.Add(new Contact() { Email = toEmailAddress });
                        }
                    }
                }
            }

            #endregion

            personalizationObj.Subject = settings.Subject;

            #region BCC

            if (!bccEmails.IsNullOrEmpty())
            {
                foreach (var bccEmailAddress in bccEmails)
                {
                    // A Bcc address is skipped if it is already in To or already in Bcc, so each
                    // address appears once per payload. The Bcc list is only created on the first
                    // add and stays null when every address is filtered out.
                    if ((personalizationObj.ToEmailAddresses == null || personalizationObj.ToEmailAddresses.All(x => x.Email != bccEmailAddress)) &&
                        (personalizationObj.BccEmailAddresses == null || personalizationObj.BccEmailAddresses.All(x => x.Email != bccEmailAddress)))
                    {
                        if (personalizationObj.BccEmailAddresses == null)
                        {
                            personalizationObj.BccEmailAddresses = new List<Contact>();
                        }

                        personalizationObj.BccEmailAddresses.Add(new Contact() { Email = bccEmailAddress });
                    }                    
                }
            }

            #endregion

            // One personalization per payload, so all recipients of a batch share the subject.
            emailObj.Personalization = new List<Personalization>() { personalizationObj };

            // EmailAddressTitle becomes the sender's display name.
            emailObj.FromEmailAddress = new Contact() { Email = settings.FromEmailAddress, Name = settings.EmailAddressTitle };

            // The content list is created only when at least one body is present, with text/plain
            // added before text/html.
            if (!string.IsNullOrWhiteSpace(settings.MessageText) || !string.IsNullOrWhiteSpace(settings.MessageHtml))
            {
                emailObj.Contents = new List<Content>();
                if (!string.IsNullOrWhiteSpace(settings.MessageText))
                {
                    emailObj.Contents.Add(new Content() { Type = "text/plain", Value = settings.MessageText });
                }
                if (!string.IsNullOrWhiteSpace(settings.MessageHtml))
                {
                    emailObj.Contents.Add(new Content() { Type = "text/html", Value = settings.MessageHtml });
                }
            }

            #region Attachment

            // Attachments are base64-encoded in memory: streamed ones are keyed by file name, and
            // path-based ones take the file name from the path.
            if ((settings.StreamedAttachments?.Values != null && settings.StreamedAttachments.Values.Count > 0) || !settings.AttachmentsPaths.IsNullOrEmpty())
            {
                emailObj.Attachments = new List<Entities.Attachment>();

                if (settings.StreamedAttachments?.Values != null && settings.StreamedAttachments.Values.Count > 0)
                {
                    foreach (var attachment in settings.StreamedAttachments)
                    {
                        emailObj.Attachments.Add(new Entities.Attachment()
                        {
                            Content = Convert.ToBase64String(attachment.Value.ToArray()),
                            Filename = attachment.Key
                        });
                    }
                }

                if (!settings.AttachmentsPaths.IsNullOrEmpty())
                {
                    foreach (var attachmentPath in settings.AttachmentsPaths)
                    {
                        // A path that does not exist is skipped with no log entry and no error.
                        if (File.Exists(attachmentPath))
                        {
                            emailObj.Attachments.Add(new Entities.Attachment()
                            {
                                Content = Convert.ToBase64String(File.ReadAllBytes(attachmentPath)),
                                Filename = Path.GetFileName(attachmentPath)
                            });
                        }

                    }
                }

            }

            #endregion

            #region Unsubscribe

            // Only a group that has been set produces the Asm section.
            if (settings.UnsubscribeGroup != null)
            {
                emailObj.Asm = new Asm()
                {
                    UnsubscribeGroupId = settings.UnsubscribeGroup.Value
                };
            }

            #endregion

            // ProductName is sent as the only category.
            if (!string.IsNullOrWhiteSpace(settings.ProductName))
            {
                emailObj.Categories = new List<string>() { settings.ProductName };
            }

            #region Tracking

            // The tracking section exists only when at least one flag is on, and each enabled flag
            // adds its own sub-object.
            if (settings.EnableClickTracking || settings.EnableOpenTracking)
            {
                var trackingSettingsObj = new TrackingSettings();

                if (settings.EnableClickTracking)
                {
                    trackingSettingsObj.ClickTracking = new ClickTracking()
                    {
                        Enable = true
                    };
                }

                if (settings.EnableOpenTracking)
                {
                    trackingSettingsObj.OpenTracking = new OpenTracking()
                    {
                        Enable = true
                    };
                }

                emailObj.TrackingSettings = trackingSettingsObj;
            }

            #endregion

            // Properties left null or at their type's default are left out, so sections that were
            // never set do not appear in the payload.
            var jsonSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            };

            return JsonConvert.SerializeObject(emailObj, jsonSettings);
        }

        /// <summary>
        /// Parses either the given string or the response body, read synchronously through .Result.
        /// Each error becomes a new line, with the field name included when one is present; a body
        /// that is not in the expected JSON shape makes this throw, which the callers catch.
        /// </summary>
        private StringBuilder ParseErrorMessages(HttpResponseMessage response, string stringResponse = null)
        {
            var errorObj = JsonConvert.DeserializeObject<ApiErrorMessagesJson>(stringResponse ?? response.Content.ReadAsStringAsync().Result);
            var errors = new StringBuilder();
            foreach (var apiErrorMessage in errorObj.Errors)
            {
                errors.Append(string.IsNullOrEmpty(apiErrorMessage.Field) ?
                    $"{Environment.NewLine}Message: {apiErrorMessage.Message}" :
                    $"{Environment.NewLine}Field: {apiErrorMessage.Field}, Message: {apiErrorMessage.Message}");
            }
            return errors;
        }

        private void AddBearerHeader(HttpClient client)
        {
            // Accept is cleared first so that only application/json is sent, and then the API key
            // is set as the bearer authorization on this client's default headers.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _apiKey);

        }
    }
}
