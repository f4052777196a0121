/*
 * Checks that logging set up the way the submission program does it writes to that program's log
 * file. A separate application domain is created with the program's configuration file, a unique
 * marker is logged inside it, and the test then looks for the marker in the log file under the
 * base directory.
 */
using System;
using System.IO;
using Galvelin.Common.Entities;
using Galvelin.Common.Services;
using Xunit;

namespace Galvelin.Tests.Start
{
    public class ProgramLoggingTests
    {
        private const string MARKER_KEY = "LogMarker";

        [Fact]
        public void InitWithTheProgramsConfigurationWritesTheLogFile()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The GUID makes the marker unique, so text left in the log by earlier runs cannot
            // satisfy the assertion.
            string marker = "log marker " + Guid.NewGuid();
            // LoggingService reads log4net's settings from the application's configuration file,
            // so it runs in a domain that has the program's own.
            var setup = new AppDomainSetup
            {
                ApplicationBase = baseDirectory,
                ConfigurationFile = Path.Combine(baseDirectory, "Galvelin.Submission.exe.config")
            };
            AppDomain domain = AppDomain.CreateDomain("ProgramLogging", null, setup);
            try
            {
                domain.SetData(MARKER_KEY, marker);
                // DoCallBack runs the static WriteMarker inside the new domain, and the marker
                // reaches it as domain data rather than as a captured value.
                domain.DoCallBack(WriteMarker);
            }
            finally
            {
                // Unloading in finally removes the domain even when the callback throws, and this
                // happens before the log file is read.
                AppDomain.Unload(domain);
            }

            string logFile = Path.Combine(baseDirectory, "Galvelin", "Submission", "Log", "Application.log");
            Assert.Contains(marker, File.ReadAllText(logFile));
        }

        private static void WriteMarker()
        {
            LoggingService.Init(LoggingAppenderType.FileAppender);
            LoggingService.Log.Info(AppDomain.CurrentDomain.GetData(MARKER_KEY));
        }
    }
}
