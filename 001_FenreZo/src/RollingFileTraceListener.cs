/*
 * Writes trace output as formatted lines into a file owned by a RollingFile object. Listeners
 * built from the same initialization string share one RollingFile through a static dictionary
 * guarded by a static lock. TraceEvent turns each event into one line with timestamp, thread id,
 * level tag, source and message, and sends it through WriteLine. Every write path feeds
 * AddHeaderLine, which keeps early "Alws" lines in a static list. Flush passes the size limit to
 * RollingFile, and checkFreeSpace switches all tracing to the console when the disk runs low.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace FenreZo
{
    public class RollingFileTraceListener : TextWriterTraceListener
    {
        /// <summary>
        /// Keyed by initialization data, so listeners configured with the same string write through
        /// one RollingFile and one writer.
        /// </summary>
        private static Dictionary<string, RollingFile> ms_rollingFileList = new Dictionary<string, RollingFile>();
        private static object m_Mutex = new object();
        private static DateTime ms_CurrentFileDate = DateTime.Now;
        /// <summary>
        /// Set once when the class loads; AddHeaderLine only keeps lines written in the first
        /// minute after this time.
        /// </summary>
        private static DateTime ms_CreationDate = DateTime.Now;
        /// <summary>
        /// Capacity 20 matches the cap that AddHeaderLine enforces.
        /// </summary>
        private static List<string> ms_HeaderLines = new List<string>(20);

        private RollingFile m_rollingFile;
        private int m_MaxFileCount;
        private long m_MaxFileSize;
        private long m_MinFreeSize;

        public RollingFileTraceListener(string initializationData)
        {
            // Defaults: 104857600 bytes is 100 MiB of required free space and 20971520 bytes is a
            // 20 MiB file size; m_MaxFileCount stays 0 on this path.
            m_MinFreeSize = 104857600;
            m_MaxFileSize = 20971520;

            // The lock keeps two listeners with the same key from both calling Add, which would
            // throw on a duplicate key.
            lock (m_Mutex)
            {
                if (!ms_rollingFileList.ContainsKey(initializationData))
                {
                    ms_rollingFileList.Add(initializationData, new RollingFile(this, initializationData));

                }

                m_rollingFile = ms_rollingFileList[initializationData];
            }
            Writer = m_rollingFile.Writer;            
        }

        public void NewTracefile()
        {
            lock (m_Mutex)
            {
                // Runs under the shared lock so no other listener starts a new file at the same
                // moment.
                m_rollingFile.NewTracefile();
                try
                {
                    Writer.WriteLine("New File generated:");
                }
                catch (Exception)
                {
                    // If the new writer cannot be written to, this listener drops out of tracing
                    // instead of throwing.
                    Trace.Listeners.Remove(this);
                }
                checkFreeSpace();
            }
        }

        /// <summary>
        /// Unlike the other constructor, this one creates its own RollingFile and does not register
        /// it in the shared dictionary.
        /// </summary>
        public RollingFileTraceListener(string filePath, string fileName, string fileExt, int FileCount, long MaxFileSize, long MinFreeSize)
        {
            try
            {
                m_rollingFile = new RollingFile(this, filePath, fileName, fileExt);

                m_MaxFileCount = FileCount;
                m_MaxFileSize = MaxFileSize;
                m_MinFreeSize = MinFreeSize;

                var currentfile = m_rollingFile.GetCurrentFileInfo();
                if (!currentfile.Directory.Exists)
                {
                    // The directory must exist before setFile opens the file and returns the
                    // writer.
                    currentfile.Directory.Create();
                }

                this.Writer = m_rollingFile.setFile();
            }
            catch (Exception err)
            {
                // Any failure is logged to the event log and swallowed, so construction never
                // throws.
                EventLog.WriteEntry("CDSClient", err.Message + "\n" + err.StackTrace);
            }
        }

        public FileInfo CurrentFile
        {
            get { return m_rollingFile.CurrentFile; }
        }

        public override void Flush()
        {
            try
            {
                base.Flush();
                // Exceptions from either flush are swallowed so tracing never throws into the
                // caller.
                m_rollingFile.Flush(m_MaxFileSize);
            }
            catch
            { }
        }

        private void AddHeaderLine(string message)
        {
            // Example: a line containing "Alws" written 30 seconds after class load is kept while
            // fewer than 20 are stored; the same line written after 61 seconds is ignored.
            if (ms_CreationDate.Add(new TimeSpan(0, 1, 0)) > DateTime.Now && message.Contains("Alws") && ms_HeaderLines.Count < 20)
            {
                ms_HeaderLines.Add(message);
            }
        }

        public override void Write(string message)
        {
            AddHeaderLine(message);
            base.Write(message);
        }

        public override void Write(object o)
        {
            // Only string objects can be header lines; other objects are written but not checked.
            if (o is string)
            {
                AddHeaderLine((string)o);
            }
            base.Write(o);
        }

        public override void Write(object o, string category)
        {
            if (o is string)
            {
                AddHeaderLine((string)o);
            }
            base.Write(o, category);
        }

        public override void WriteLine(object o)
        {
            if (o is string)
            {
                AddHeaderLine((string) o);
            }
            base.WriteLine(o);
        }

        public override void WriteLine(object o, string category)
        {
            if (o is string)
            {
                AddHeaderLine((string)o);
            }
            base.WriteLine(o, category);
        }

        public override void Write(string message, string category)
        {
            AddHeaderLine(message);
            base.Write(message, category);
        }

        public override void WriteLine(string message)
        {
            AddHeaderLine(message);
            base.WriteLine(message);
        }

        private static string TraceLevelText(TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Error:
                    return "*Err";
                case TraceLevel.Warning:
                    return "Warn";
                case TraceLevel.Info:
                    return "Info";
                case TraceLevel.Verbose:
                    return "Verb";
                case TraceLevel.Off:
                    // Off has no severity, so it is tagged "Alws", the same tag AddHeaderLine
                    // looks for.
                    return "Alws";
                default:
                    return level.ToString();
            }
        }

        private static string TraceLevelText(TraceEventType eventType)
        {
            // Checks go from most to least severe, so the first matching bit wins. Example: Error
            // (2) does not share the Critical bit (1) and returns "*Err"; Start or Stop share none
            // of these bits and fall through to "Alws".
            if (eventType.HasFlag(TraceEventType.Critical))
                return "Crit";
            if (eventType.HasFlag(TraceEventType.Error))
                return "*Err";
            if (eventType.HasFlag(TraceEventType.Warning))
                return "Warn";
            if (eventType.HasFlag(TraceEventType.Information))
                return "Info";
            if (eventType.HasFlag(TraceEventType.Verbose))
                return "Verb";
            return "Alws";
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            // Indices 4 and 5 are swapped in the pattern, so the source comes before the message.
            // The line goes through WriteLine, so an "Alws" tag can make it a header line.
            if (this.Filter == null || this.Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
            {
                if (args != null)
                {
                    WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}.{1:D3} {2:000} {3} {5} {4}", new object[] 
                    { 
                        eventCache.DateTime.ToLocalTime().ToString("dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo),
                        eventCache.DateTime.Millisecond,
                        eventCache.ThreadId,
                        TraceLevelText(eventType),
                        string.Format(CultureInfo.InvariantCulture, format, args),
                        source
                    }));
                }
                else
                {
                    // With null args the format string is written unchanged, so braces in it are
                    // not parsed as placeholders.
                    WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}.{1:D3} {2:000} {3} {5} {4}", new object[] 
                    { 
                        eventCache.DateTime.ToLocalTime().ToString("dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo),
                        eventCache.DateTime.Millisecond,
                        eventCache.ThreadId,
                        TraceLevelText(eventType),
                        format,
                        source
                    }));
                }
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Passing null args keeps a plain message from being treated as a format string.
            TraceEvent(eventCache, source, eventType, id, message, null);
        }

        public void checkFreeSpace()
        {
            try
            {
                DriveInfo disk = new DriveInfo(m_rollingFile.currentFileInfo.Directory.Root.FullName);
                // When free space is at or below the limit, the notice is written before Clear so
                // it still reaches the file. Clear then removes every listener, including this
                // one, and leaves only a console listener.
                if (m_MinFreeSize >= disk.AvailableFreeSpace)
                {
                    Trace.WriteLine("Tracing stopped becauce of available free disk space is less than configured value.");
                    Trace.Listeners.Clear();
                    Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener());
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
            }
        }

        public void SetWriter(TextWriter writer)
        {
            // Replaces the writer directly without taking the shared lock.
            Writer = writer;
        }

    }
}
