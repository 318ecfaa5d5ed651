/*
 * Checks RollingFileTraceListener through a TraceSource: events are written as formatted lines to
 * the named file, with missing folders created, and a small size limit moves writing on to a new
 * file in the same folder. Each test writes under a fresh folder in the temp path.
 */
using System;
using System.Diagnostics;
using System.IO;
using FenreZo;
using Xunit;

namespace Tests
{
    public class FenreZoTests
    {
        private static string NewFolder()
        {
            // The GUID in N format makes the folder unique for each call; the folder is not
            // created here, so the listener has to create it.
            return Path.Combine(Path.GetTempPath(), "fenrezo-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ConfigPathListener_WritesFormattedEventLinesToThatFile()
        {
            string file = Path.Combine(NewFolder(), "sub", "app.log");
            var listener = new RollingFileTraceListener(file);
            var source = new TraceSource("CfgSrc", SourceLevels.All);
            source.Listeners.Add(listener);

            source.TraceEvent(TraceEventType.Critical, 0, "disk {0} gone", 2);
            listener.Close();

            // The expected line has two digits, a time with milliseconds, a number, the short
            // level Crit, the source name and then the message with 2 put into {0}.
            Assert.Matches(@"^\d\d \d\d:\d\d:\d\d\.\d{3} \d+ Crit CfgSrc disk 2 gone\r?\n$", File.ReadAllText(file));
        }

        [Fact]
        public void SmallMaxFileSize_MovesOnToANewFileOnlyOnceTheLimitIsReached()
        {
            string folder = NewFolder();
            // The 100 among the trailing arguments is taken as the size limit by the checks below.
            var listener = new RollingFileTraceListener(folder, "roll", ".log", 0, 100, 0);
            var source = new TraceSource("RollSrc", SourceLevels.All);
            source.Listeners.Add(listener);
            string first = listener.CurrentFile.FullName;

            source.TraceEvent(TraceEventType.Information, 0, "short");
            listener.Flush();
            Assert.Equal(first, listener.CurrentFile.FullName);

            // Once the 100-character message takes the first file to the limit, CurrentFile
            // already names a new file, which opens with a "New File generated:" line before the
            // next event.
            source.TraceEvent(TraceEventType.Information, 0, new string('x', 100));
            listener.Flush();
            string second = listener.CurrentFile.FullName;
            source.TraceEvent(TraceEventType.Information, 0, "after");
            listener.Close();

            Assert.NotEqual(first, second);
            Assert.Equal(folder, Path.GetDirectoryName(second));
            Assert.Contains(new string('x', 100), File.ReadAllText(first));
            string next = File.ReadAllText(second);
            Assert.StartsWith("New File generated:", next);
            Assert.Contains("RollSrc after", next);
        }
    }
}
