/*
 * Persists settings as XML files. Application-scoped values go to one file under the common
 * documents folder, and all other values to one file under the current user's application data
 * folder, each in a subfolder named by ApplicationName. Every read and write of a file runs
 * through ProcessUsingMutex under a machine-wide named mutex, so processes of the same application
 * take turns on it. A save rewrites a whole file from the values passed in, one element per
 * setting under a Settings root, and a load matches elements to properties by element name. Errors
 * are logged and swallowed, and a load still returns every requested property.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Galvelin.Common.Services;

namespace Galvelin.Common.Settings
{
    public class FileStorageSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// These are suffixes for the two mutex names. ProcessUsingMutex prefixes them with
        /// ApplicationName, so each application gets one lock per file.
        /// </summary>
        private const string APPLICATION_SETTINGS_MUTEX_ID = "{4162E253-722B-4889-B170-30F225F0F037}";
        private const string USER_SETTINGS_MUTEX_ID = "{A6C37B8C-A789-4C21-87C5-D04EBFB66EE3}";
        private const string SETTINGS_PROVIDER_NAME = "Galvelin File Storage Settings Provider";
        private const string SETTINGS_SUBFOLDER = "Galvelin";
        private const string SETTING_FILE_EXTENSION = ".settings";
        private const string ROOT_ELEMENT_NAME = "Settings";

        /// <summary>
        /// Sets how long a read or write waits for another holder of the file's mutex before giving
        /// up on that file.
        /// </summary>
        private readonly TimeSpan _mutexWaitingTimeOut = TimeSpan.FromSeconds(5);

        public override void Initialize(string name, NameValueCollection collection)
        {
            // The fixed provider name replaces the name argument. ApplicationName is not set here,
            // so the paths and mutex names depend on what the caller assigns to it.
            base.Initialize(SETTINGS_PROVIDER_NAME, collection);
        }

        #region OVERRIDE MEMBERS

        /// <summary>
        /// It is virtual, so overriding it relocates the application file, since
        /// ApplicationSettingsFilePath builds on it.
        /// </summary>
        public virtual string ApplicationSettingsDirectory => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
            SETTINGS_SUBFOLDER, ApplicationName);

        /// <summary>
        /// Example: with ApplicationName Demo, the file is Galvelin\Demo\Demo.settings under the
        /// common documents folder.
        /// </summary>
        public string ApplicationSettingsFilePath =>
            Path.Combine(ApplicationSettingsDirectory, $"{ApplicationName}{SETTING_FILE_EXTENSION}");

        public virtual string UserSettingsDirectory => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            SETTINGS_SUBFOLDER, ApplicationName);

        public string UserSettingsFilePath =>
            Path.Combine(UserSettingsDirectory, $"{ApplicationName}{SETTING_FILE_EXTENSION}");

        public override string ApplicationName { get; set; }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propertyValues)
        {
            var applicationSettings = new SettingsPropertyValueCollection();
            var userSettings = new SettingsPropertyValueCollection();

            try
            {
                // This split matches GetPropertyValues: application-scoped properties go to the
                // shared file, and everything else, including properties with no scope attribute,
                // goes to the user file.
                foreach (SettingsPropertyValue property in propertyValues)
                {
                    if (property.Property.Attributes.ContainsKey(typeof(ApplicationScopedSettingAttribute)))
                    {
                        applicationSettings.Add(property);
                    }
                    else
                    {
                        userSettings.Add(property);
                    }
                }

                // A file is written only when this call has values for it, so saving only user
                // settings leaves the application file untouched. A file that is written keeps
                // only the values from this call.
                if (applicationSettings.Count > 0)
                {
                    ProcessUsingMutex(
                        () => SetSettingsToFile(ApplicationSettingsFilePath, ref applicationSettings),
                        APPLICATION_SETTINGS_MUTEX_ID);
                }

                if (userSettings.Count > 0)
                {
                    ProcessUsingMutex(
                        () => SetSettingsToFile(UserSettingsFilePath, ref userSettings), USER_SETTINGS_MUTEX_ID);
                }
            }
            catch (Exception exception)
            {
                // This catch covers the split and mutex setup. Failures inside SetSettingsToFile
                // are caught and logged there.
                LoggingService.WriteMessageToLogError(exception.Message);
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
            SettingsPropertyCollection properties)
        {
            SettingsPropertyValueCollection propertyValueCollection;
            var applicationSettings = new SettingsPropertyValueCollection();
            var userSettings = new SettingsPropertyValueCollection();

            try
            {
                foreach (SettingsProperty property in properties)
                {
                    if (property.Attributes.ContainsKey(typeof(ApplicationScopedSettingAttribute)))
                    {
                        // Values start unset (no serialized value; Mono would give empty text),
                        // so a missing file or missing element leaves the property's default in place.
                        applicationSettings.Add(new SettingsPropertyValue(property) {IsDirty = false, SerializedValue = null});
                    }
                    else
                    {
                        userSettings.Add(new SettingsPropertyValue(property) {IsDirty = false, SerializedValue = null});
                    }
                }

                if (applicationSettings.Count > 0)
                {
                    // The directory is created even when no file exists yet.
                    if (!Directory.Exists(ApplicationSettingsDirectory))
                    {
                        Directory.CreateDirectory(ApplicationSettingsDirectory);
                    }

                    // The mutex is taken only when there is a file to read.
                    if (File.Exists(ApplicationSettingsFilePath))
                    {
                        ProcessUsingMutex(
                            () => GetSettingsFromFile(ApplicationSettingsFilePath, ref applicationSettings),
                            APPLICATION_SETTINGS_MUTEX_ID);
                    }
                }

                if (userSettings.Count > 0)
                {
                    if (!Directory.Exists(UserSettingsDirectory))
                    {
                        Directory.CreateDirectory(UserSettingsDirectory);
                    }

                    if (File.Exists(UserSettingsFilePath))
                    {
                        ProcessUsingMutex(
                            () => GetSettingsFromFile(UserSettingsFilePath, ref userSettings),
                            USER_SETTINGS_MUTEX_ID);
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure here drops no properties. The result below is built after the catch
                // from both collections, and values stay null wherever nothing was read.
                LoggingService.WriteMessageToLogError(exception.Message);
            }

            propertyValueCollection = new SettingsPropertyValueCollection();
            foreach (SettingsPropertyValue settingsPropertyValue in applicationSettings)
            {
                propertyValueCollection.Add(settingsPropertyValue);
            }

            foreach (SettingsPropertyValue settingsPropertyValue in userSettings)
            {
                propertyValueCollection.Add(settingsPropertyValue);
            }

            return propertyValueCollection;
        }

        #endregion

        #region HELPERS

        /// <summary>
        /// Runs under the file's mutex. Values are set on the collection's existing items in place.
        /// </summary>
        private void GetSettingsFromFile(string filePath,
            ref SettingsPropertyValueCollection propertyValueCollection)
        {
            if (propertyValueCollection.Count == 0)
            {
                return;
            }

            try
            {
                var document = XDocument.Load(filePath);
                // If the root element is not named Settings, rootElement is null. The first lookup
                // then throws into the catch, and every value stays null.
                var rootElement = document.Element(ROOT_ELEMENT_NAME);

                foreach (SettingsPropertyValue setting in propertyValueCollection)
                {
                    // Matches on the element's local name with no namespace. The first element
                    // wins if a name repeats, and a missing element sets the value to null.
                    var storedSetting = rootElement
                        .Elements()
                        .FirstOrDefault(x => x.Name == setting.Name);

                    // Value returns the element's text content, so every stored value comes back
                    // as a string.
                    setting.SerializedValue = storedSetting?.Value;
                }
            }
            catch (Exception exception)
            {
                LoggingService.WriteFullStackTraceExceptionToLogError(exception);
            }
        }

        /// <summary>
        /// Rewrites the whole file from the collection, so an element for a setting not passed in
        /// is dropped. An empty collection deletes an existing file; if no file exists, it writes
        /// one holding an empty Settings root.
        /// </summary>
        private void SetSettingsToFile(string filePath, ref SettingsPropertyValueCollection propertyValueCollection)
        {
            try
            {
                if ((propertyValueCollection.Count == 0) && File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                else
                {
                    // The folder may be missing when a save comes before any load, so it is
                    // created here.
                    new FileInfo(filePath).Directory?.Create();

                    // XmlWriter.Create replaces an existing file. The output is UTF-16 and
                    // indented.
                    using (var xmlWriter = XmlWriter.Create(filePath,
                        new XmlWriterSettings()
                        {
                            Encoding = Encoding.Unicode,
                            Indent = true
                        }))
                    {
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement(ROOT_ELEMENT_NAME);

                        foreach (SettingsPropertyValue setting in propertyValueCollection)
                        {
                            // The setting name becomes the element name, which is what
                            // GetSettingsFromFile matches on.
                            xmlWriter.WriteStartElement(setting.Name);
                            // A setting with no value (one never stored) is written with its
                            // default; one without a default as an empty element.
                            xmlWriter.WriteValue(setting.SerializedValue ?? setting.Property.DefaultValue ?? string.Empty);
                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is logged and not rethrown, so SetPropertyValues reports no error.
                LoggingService.WriteFullStackTraceExceptionToLogError(exception);
            }
        }

        private void ProcessUsingMutex(Action action, string mutexName)
        {
            // The Global\ prefix puts the name in the machine-wide namespace, so processes in
            // other sessions share the same mutex. Example: ApplicationName Demo gives
            // Global\Demo_ followed by the id constant.
            var mutexId = $"Global\\{ApplicationName}_{mutexName}";
            // Grants full control to the World SID, so processes running under other accounts can
            // open and wait on this mutex.
            var accessControl =
                new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    MutexRights.FullControl, AccessControlType.Allow);
            var security = new MutexSecurity();
            security.AddAccessRule(accessControl);

            // The mutex is created without initial ownership. If it already exists it is opened,
            // and this security argument does not change it.
            using (var mutex = new Mutex(false, mutexId, out _, security))
            {
                var hasHandle = false;

                try
                {
                    try
                    {
                        // On timeout the action is skipped. A read then leaves its values null and
                        // a write does not happen; only a log entry records it.
                        hasHandle = mutex.WaitOne(_mutexWaitingTimeOut, false);
                        if (!hasHandle)
                        {
                            LoggingService.WriteMessageToLogError(
                                $"Current app doesn't acquire the mutex (timeout). Mutex id: {mutexId}");
                            return;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // A wait that reports abandonment still gives this thread ownership, so
                        // the action runs and the mutex is released below.
                        LoggingService.WriteMessageToLogError($"Mutex with id {mutexId} was abandoned.");
                        hasHandle = true;
                    }

                    action.Invoke();
                }
                finally
                {
                    // ReleaseMutex throws when this thread does not own the mutex, so it is called
                    // only after a successful wait.
                    if (hasHandle)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }

        #endregion
    }
}
