using System;
using System.IO;
using TORRAREL.Shared.Logging;
using Xunit;

namespace TORRAREL.Tests.Shared
{
    public class LoggerTests
    {
        /// <summary>
        /// The log file the collectors gather gets each formatted line with its level and the
        /// exception; Debug lines only when asked for.
        /// </summary>
        [Fact]
        public void WritesFormattedLinesToTheGivenFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"), "app.log");
            Logger.Initialize(path, false);

            Logger.Debug("left out");
            Logger.Error(new InvalidOperationException("inner cause"), "Scan of {0} failed", "C:\\x");

            var text = File.ReadAllText(path);
            Assert.Contains("[ERROR]", text);
            Assert.Contains("Scan of C:\\x failed", text);
            Assert.Contains("inner cause", text);
            Assert.DoesNotContain("left out", text);
        }
    }
}
