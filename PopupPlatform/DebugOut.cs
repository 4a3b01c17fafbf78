using System;
using System.Diagnostics;

namespace PopupPlatform
{
    /// <summary>
    /// Writes the program's trace lines through System.Diagnostics.Trace.
    /// </summary>
    public static class DebugOut
    {
        public static void WriteToLog(string message)
        {
            WriteToLog(TraceLevel.Verbose, message, null);
        }

        public static void WriteToLog(string message, object sender)
        {
            WriteToLog(TraceLevel.Verbose, message, sender);
        }

        public static void WriteToLog(TraceLevel level, string message)
        {
            WriteToLog(level, message, null);
        }

        public static void WriteToLog(TraceLevel level, string message, object sender)
        {
            // A null sender adds nothing; otherwise the sender's type name goes in brackets after
            // the level, as in "Warning [InputCapture]: text".
            string source = sender == null ? String.Empty : " [" + sender.GetType().Name + "]";
            Trace.WriteLine(String.Format("{0:HH:mm:ss.fff} {1}{2}: {3}", DateTime.Now, level, source, message));
        }

        public static void WriteToLog(Exception ex)
        {
            // A null exception throws here rather than being logged.
            WriteToLog(TraceLevel.Error, ex.ToString(), null);
        }
    }
}
