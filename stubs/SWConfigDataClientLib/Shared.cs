// Stand-in for the PBX configuration server's shared library (SWConfigDataSharedLib): string list,
// exceptions, localized server strings, number helpers and tracing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SWConfigDataSharedLib
{
    public class SStringList : List<string> { }
}

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>Base of the server's exceptions (also a refused database change, e.g. a duplicate key).</summary>
    public class SBaseException : Exception
    {
        public SBaseException(string message) : base(message) { }
    }

    public class SArgumentException : SBaseException
    {
        public SArgumentException(string message) : base(message) { }
    }

    /// <summary>A refused login.</summary>
    public class SSecurityException : SBaseException
    {
        public SSecurityException(string message) : base(message) { }
    }
}

namespace SWConfigDataSharedLib.Globalization
{
    public enum SStringResources { IpPbxFileServerPath }

    public static class SResourceManager
    {
        static readonly Dictionary<SStringResources, string> texts = new Dictionary<SStringResources, string>
        {
            { SStringResources.IpPbxFileServerPath, "IpPbx" },
        };

        public static string Localize(SStringResources id) { return texts[id]; }
    }
}

namespace SWConfigDataSharedLib.Helpers
{
    public static class NumberHelper
    {
        /// <summary>Keeps the dial characters of a number: digits, '+', '*' and '#' ("+49 (30) 123-4" gives "+49301234").</summary>
        public static string removeNonValidChars(string number)
        {
            return new string((number ?? "").Where(c => (c >= '0' && c <= '9') || c == '+' || c == '*' || c == '#').ToArray());
        }

        /// <summary>A canonical number starts with '+' (country code follows).</summary>
        public static bool IsNumberCanonical(string number)
        {
            return number != null && number.TrimStart().StartsWith("+");
        }
    }
}

namespace SWConfigDataSharedLib.Tracing
{
    public enum TraceModules { ModuleUser, AdminConfigImportExport }

    /// <summary>Trace of one class: writes TraceEvent lines (source = module.class) to the Trace listeners.</summary>
    public class STraceInfo
    {
        readonly string source;

        public STraceInfo(TraceModules module, Type type) { source = module + "." + type.Name; }

        public void Trace(string method, string format, params object[] args) { Write(TraceEventType.Verbose, method + ": " + string.Format(format, args)); }
        public void TraceInfo(string message) { Write(TraceEventType.Information, message); }
        public void TraceInfo(string method, string format, params object[] args) { Write(TraceEventType.Information, method + ": " + string.Format(format, args)); }
        public void TraceWarning(string message) { Write(TraceEventType.Warning, message); }
        public void TraceException(Exception e) { Write(TraceEventType.Error, e.ToString()); }

        void Write(TraceEventType type, string message)
        {
            TraceEventCache cache = new TraceEventCache();
            lock (System.Diagnostics.Trace.Listeners)
                foreach (TraceListener listener in System.Diagnostics.Trace.Listeners)
                {
                    listener.TraceEvent(cache, source, type, 0, message);
                    if (System.Diagnostics.Trace.AutoFlush)
                        listener.Flush();
                }
        }
    }
}
