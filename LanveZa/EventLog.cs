/*
 * Writes entries to the Windows event log under a source named after the product, but only while a
 * file named LogOutput sits next to the executable. Without that file every call ends after the
 * source check. WriteInfo and WriteError forward to Write, which records only the calling member
 * name and the message; the Exception overload records source, message and stack trace.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace LanveZa
{
  class EventLog
  {

    public static void WriteError(Exception ex)
    {
      // The source is registered on first use, before the LogOutput check, so it is created even
      // when nothing gets written.
      if (!System.Diagnostics.EventLog.SourceExists(Application.ProductName))
      {
        System.Diagnostics.EventLog.CreateEventSource(Application.ProductName, "");
      }
      if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + @"\LogOutput"))
      {
        System.Diagnostics.EventLog.WriteEntry(Application.ProductName, ex.Source + ":" + ex.Message + ":" + ex.StackTrace, EventLogEntryType.Error, 1, 1000);
      }
    }

    public static void WriteError(
      string message,
      [CallerMemberName] string memberName = "",
      [CallerFilePath] string sourceFilePath = "",
      [CallerLineNumber] int sourceLineNumber = 0)
    {
      Write(EventLogEntryType.Error, message, memberName, sourceFilePath, sourceLineNumber);
    }

    public static void WriteInfo(
      string message,
      [CallerMemberName] string memberName = "",
      [CallerFilePath] string sourceFilePath = "",
      [CallerLineNumber] int sourceLineNumber = 0)
    {
      Write(EventLogEntryType.Information, message, memberName, sourceFilePath, sourceLineNumber);
    }

    public static void Write(
      EventLogEntryType type,
      string message,
      [CallerMemberName] string memberName = "",
      [CallerFilePath] string sourceFilePath = "",
      [CallerLineNumber] int sourceLineNumber = 0)
    {
      if (!System.Diagnostics.EventLog.SourceExists(Application.ProductName))
      {
        System.Diagnostics.EventLog.CreateEventSource(Application.ProductName, "");
      }
      if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + @"\LogOutput"))
      {
        // The compiler fills memberName, so WriteInfo("Install") called from Client stores
        // "Client:{Install}". Event id is 1 and category 1000.
        System.Diagnostics.EventLog.WriteEntry(
          Application.ProductName,
          memberName + ":{" + message + "}",
          type, 1, 1000);
      }
    }
  }
}
