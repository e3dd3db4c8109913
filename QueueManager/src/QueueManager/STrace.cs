/*
 * Configures and writes trace output from the registry key HKLM
 * Software\<OEMName>\QueueManager\CurrentVersion\Tracing. A private singleton reads the key when
 * the type initializes, replaces Trace.Listeners with a RollingFileTraceListener and builds one
 * TraceSwitch per TraceModules value. A WMI registry watcher and a one-shot timer firing after
 * midnight both call readRegistry again, so changes apply without a restart. The static Write and
 * Trace methods look up the module's switch, format a fixed-column line and pass it to
 * System.Diagnostics.Trace, and the listener moves to a new file when a flush finds the current
 * one full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Win32;
using QueueManager.Properties;
using Timer = System.Timers.Timer;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;

namespace QueueManager;

public class STrace
{
  private EventArrivedEventHandler registryChangedHandler = null;

  private ManagementEventWatcher registryWatcher = null;

  /// <summary>
  /// Maps module name to TraceSwitch; the synchronized wrapper matters because readRegistry runs on
  /// the watcher and timer threads while trace calls read the table.
  /// </summary>
  protected Hashtable switches;

  private static Properties.Settings settings = new Properties.Settings();

  /// <summary>
  /// Relative to HKEY_LOCAL_MACHINE; an OEMName of X gives
  /// Software\X\QueueManager\CurrentVersion\Tracing.
  /// </summary>
  private static string tracing =
    @"Software\" + settings.OEMName + @"\QueueManager" + @"\CurrentVersion\" + @"Tracing";

  /// <summary>
  /// Bit mask of header fields for generateTraceLine, loaded from the Options value: 0x02
  /// timestamp, 0x80 process ID, 0x10 level, 0x40 module.
  /// </summary>
  private static int MaskKey = 0;

  /// <summary>
  /// All exceptions are caught and only written to Trace, so a failed setup does not stop the type
  /// from initializing.
  /// </summary>
  private STrace()
  {
    try
    {
      // Reading first means a missing Tracing key throws here and the watcher and timer setup
      // below is skipped.
      readRegistry();

      registryChangedHandler = new EventArrivedEventHandler(w_EventArrived);
      StringBuilder watchQuery = new StringBuilder("");
      watchQuery.Append("SELECT * FROM RegistryTreeChangeEvent  ");
      watchQuery.Append("WHERE Hive='HKEY_LOCAL_MACHINE' ");
      // The doubled backslash is WQL string escaping, so the watched RootPath is
      // SOFTWARE\<OEMName>\QueueManager, the parent of the Tracing key, and a change anywhere
      // under it triggers a reload.
      watchQuery.Append(@"AND RootPath='SOFTWARE\\");
      watchQuery.Append(settings.OEMName);
      watchQuery.Append(@"\\QueueManager'");

      WqlEventQuery query = new WqlEventQuery();
      query.EventClassName = @"RegistryTreeChangeEvent";
      query.QueryString = watchQuery.ToString();
      // WMI polls the registry every 5 seconds, so a change can take up to that long to apply.
      query.WithinInterval = new TimeSpan(0, 0, 5);
      registryWatcher = new ManagementEventWatcher(query);
      // RegistryTreeChangeEvent is provided in the root\DEFAULT namespace, not root\CIMV2.
      registryWatcher.Scope = new ManagementScope(@"root\DEFAULT");
      registryWatcher.EventArrived += registryChangedHandler;
      registryWatcher.Start();

      _newFileTimer.Elapsed += NewFileTimer_Elapsed;
      StartNewFileTimer();
    }
    catch (Exception ex)
    {
      Trace.WriteLine(ex.Message);
    }
  }

  readonly Timer _newFileTimer = new Timer();

  /// <summary>
  /// Schedules one run at 00:30 on the next calendar day: started at 14:00 the interval is 10.5
  /// hours, started at 00:10 it is 24 hours 20 minutes, because today's 00:30 is never chosen.
  /// </summary>
  internal void StartNewFileTimer()
  {
    // statt 5 überprüfungen am Tag 1 überprüfung; zur Ermittlung des korrekten
    // log directorys
    _newFileTimer.Stop();
    // With AutoReset off, the timer fires once, so the Elapsed handler must call this method again
    // to keep the daily reload going.
    _newFileTimer.AutoReset = false;
    DateTime tomorrow = DateTime.Now.AddDays(1);
    DateTime desiredServerTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 30, 0);
    TimeSpan timeToDesired = desiredServerTime - DateTime.Now;

    // Timer.Interval must be positive, so an exact zero difference falls back to one day.
    if (timeToDesired == TimeSpan.Zero)
    {
      _newFileTimer.Interval = TimeSpan.FromDays(1).TotalMilliseconds;
    }
    else
    {
      _newFileTimer.Interval = timeToDesired.TotalMilliseconds;
    }

    _newFileTimer.Start();
  }

  private void NewFileTimer_Elapsed(object sender, ElapsedEventArgs e)
  {
    readRegistry();
    StartNewFileTimer();
  }

  /// <summary>
  /// Rebuilds the trace setup from the Tracing key: log file, header mask, listeners and per-module
  /// switches. It throws when the key is absent; failed reads of individual values leave a default
  /// or the previous value.
  /// </summary>
  private void readRegistry()
  {
    RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(tracing, false);
    if (key == null)
    {
      throw new Exception("The registry configuration is missing. Missing Key is tracing");
    }

    // An empty or absent LogFile falls back to
    // <CommonApplicationData>\<OEMName>\Traces\QueueManager.log.
    string fileName = (string)key.GetValue(@"LogFile", @"");
    if (fileName.Length == 0)
    {
      fileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + settings.OEMName
        + @"\Traces\QueueManager.log";
    }

    try
    {
      // The unboxing cast succeeds only for a DWORD; another value type throws and MaskKey keeps
      // its previous value. The default 0x2D sets none of the bits generateTraceLine tests, so
      // lines then have no header fields before the placeholders.
      MaskKey = (int)key.GetValue("Options", 0x2D);
    }
    catch
    { /* ignore MaskKey */
    }

    FileInfo traceFile = new FileInfo(fileName);
    if (!traceFile.Directory.Exists)
      traceFile.Directory.Create();

    // close all RollingFileTraceListener
    foreach (TraceListener traceListener in Trace.Listeners)
    {
      // Rolling listeners are closed before Clear so their files are released; Clear alone only
      // detaches them.
      if (traceListener is RollingFileTraceListener)
      {
        RollingFileTraceListener _traceListener = (RollingFileTraceListener)traceListener;
        traceListener.Close();
      }
    }

    // erase old TraceListeners
    Trace.Listeners.Clear();
    if (fileName.Length == 0)
    {
      Trace.Listeners.Add(new ConsoleTraceListener());
    }
    else
    {
      // 20971520 bytes is 20 MiB per file and 104857600 bytes is 100 MiB minimum free disk space.
      uint MaxFileSize = 20971520;
      int FileCount = 20;
      uint MinFreeSize = 104857600;

      FileInfo fileInfo = new FileInfo(fileName);

      try
      {
        // create new TraceListener based on our current options
        string tmpFilenane = fileInfo.Name;
        // QueueManager.log gives the base name QueueManager and, after trimming dots and spaces,
        // the extension log.
        tmpFilenane = tmpFilenane.Substring(0, tmpFilenane.Length - fileInfo.Extension.Length);

        // An exception from creating the listener is swallowed, leaving Trace.Listeners empty
        // until the next reload.
        RollingFileTraceListener newListener = new RollingFileTraceListener(fileInfo.Directory.FullName, tmpFilenane,
          fileInfo.Extension.Trim(new Char[] { ' ', '.' }), FileCount, MaxFileSize, MinFreeSize);

        // add new TraceListener and make sure there is no free space threat left
        Trace.Listeners.Add(newListener);
        // Checked at once so a nearly full disk switches to console output now rather than at the
        // first rollover.
        newListener.checkFreeSpace();
      }
      catch { /* ignore errors in newListener */
      }
    }

    // rebuild TraceSwitches List
    if (switches == null)
      switches = Hashtable.Synchronized(new Hashtable());
    // Covers every module below the End sentinel, so a module declared before End gets a switch
    // automatically; its registry value defaults to 2, which maps to Error.
    for (TraceModules module = TraceModules.QueueMgr; module < TraceModules.End; module++)
    {
      int level = 2;
      try
      {
        // A non-DWORD value fails the cast and the level stays 2.
        level = (int)key.GetValue(module.ToString(), 2);
      }
      catch { /* ignore */
      }

      addTraceSwitch(module.ToString(), level);
    }

    key.Close();

    // With AutoFlush on, Trace flushes each listener after every write, and
    // RollingFileTraceListener.Flush is where rollover is checked.
    Trace.AutoFlush = true;
  }

  /// <summary>
  /// Maps registry levels onto TraceLevel: 0 Off, 1 and 2 Error, 3 Warning, 4 Info, 5 and above
  /// Verbose; a negative value keeps the level the TraceSwitch constructor assigned.
  /// </summary>
  private void addTraceSwitch(string name, int level)
  {
    TraceSwitch traceSwitch = new TraceSwitch(name, name);

    switch (level)
    {
      case 0:
        traceSwitch.Level = TraceLevel.Off;
        break;

      case 1:
      case 2:
        traceSwitch.Level = TraceLevel.Error;
        break;

      case 3:
        traceSwitch.Level = TraceLevel.Warning;
        break;

      case 4:
        traceSwitch.Level = TraceLevel.Info;
        break;

      case 5:
        traceSwitch.Level = TraceLevel.Verbose;
        break;
    }

    // force trace level to verbose for all traces above this level
    if (level >= 5)
    {
      traceSwitch.Level = TraceLevel.Verbose;
    }

    // Names come from the enum, so each reload replaces the existing entry for the same module.
    switches[name] = traceSwitch;
  }

  /// <summary>
  /// Reads the singleton's table whatever instance it is called on; a module without an entry
  /// yields null.
  /// </summary>
  public TraceSwitch this[TraceModules name] => singelton.switches[name.ToString()] as TraceSwitch;

  /// <summary>
  /// Declared after settings, tracing and MaskKey, so by textual initialization order those are set
  /// before the constructor calls readRegistry.
  /// </summary>
  private static readonly STrace singelton = new STrace();

  /// <summary>
  /// Inserts fields into 100 spaces at fixed offsets, each column one wider than its field for a
  /// separator. With every mask bit set: timestamp (15 chars) at 0, process ID at 16, level at 21,
  /// module at 26, placeholders at 39 and 48, function trace at 57, message at 85. Offsets never
  /// pass 85, inside the buffer. A field longer than its column is split by the next insert, e.g. a
  /// module name over 12 characters.
  /// </summary>
  private static string generateTraceLine(STraceInfo traceInfo, TraceLevel level, string line)
  {
    int pos = 0;
    StringBuilder stringBuilder = new StringBuilder("", 150);

    char[] tmpSpaces = new char[100];
    for (int i = 0; i < 100; i++)
    {
      tmpSpaces[i] = ' ';
    }

    stringBuilder.Append(tmpSpaces);

    // der aktuelle Datetimestamp wird als erstes in den String mit aufgenommen
    if ((MaskKey & 0x0002) > 0)
    {
      stringBuilder.Insert(pos,
        String.Format("{0}.{1:D3}",
          DateTime.Now.ToString(@"dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo),
          DateTime.Now.Millisecond));
      pos += 16;
    }

    // Prozess-Id
    if ((MaskKey & 0x0080) > 0)
    {
      try
      {
        string id = Process.GetCurrentProcess().Id.ToString();
        // A string ignores the D4 format, so the ID keeps its own digit count within the
        // 5-character column.
        stringBuilder.Insert(pos, String.Format("{0:D4}", id.ToString()));
        pos += 5;
      }
      catch
      {
        // When the process cannot be queried, 0000 fills the column.
        stringBuilder.Insert(pos, "0000");
        pos += 5;
      }
    }

    // Art der Message (Info, Warning, Error ...)
    if ((MaskKey & 0x0010) > 0)
    {
      switch (level)
      {
        case TraceLevel.Error:
          stringBuilder.Insert(pos, "*ERR");
          break;
        case TraceLevel.Info:
          stringBuilder.Insert(pos, "INFO");
          break;
        case TraceLevel.Verbose:
          stringBuilder.Insert(pos, "VERB");
          break;
        case TraceLevel.Warning:
          stringBuilder.Insert(pos, "WARN");
          break;
        case TraceLevel.Off:
          stringBuilder.Insert(pos, "*ALL");
          break;
        default:
          stringBuilder.Insert(pos, "   ");
          break;
      }

      pos += 5;
    }

    // Modul
    if ((MaskKey & 0x0040) > 0)
    {
      stringBuilder.Insert(pos, traceInfo.Module.ToString());
      pos += 13;
    }

    // ist für die Aufnahme der QueueLine gedacht; wird hier zunächst einmal mit
    // 0er aufgefüllt
    stringBuilder.Insert(pos, "00000000");
    pos += 9;

    // ist für die Aufnahme der InstanceLine gedacht; wird hier zunächst einmal
    // mit 0er aufgefüllt
    stringBuilder.Insert(pos, "00000000");
    pos += 9;

    stringBuilder.Insert(pos, traceInfo.getFunctionTrace());
    pos += 28;

    stringBuilder.Insert(pos, line);
    // TrimEnd with an empty array trims whitespace, dropping the unused padding along with any
    // trailing spaces of the message.
    return stringBuilder.ToString().TrimEnd([]);
  }

  /// <summary>
  /// The line is formatted before Trace.WriteLineIf tests the condition, so formatting runs even
  /// when the switch suppresses output; line must be non-null since ToString is called on it.
  /// </summary>
  public static void WriteLineIf(STraceInfo traceInfo, TraceLevel level, Object line)
  {
    Trace.WriteLineIf(evalTraceLevel(singelton[traceInfo.Module], level),
      generateTraceLine(traceInfo, level, line.ToString()));
  }

  /// <summary>
  /// Block lines get only a ~ prefix and no header columns, marking them as continuation of the
  /// preceding entry.
  /// </summary>
  public static void WriteBlock(STraceInfo traceInfo, TraceLevel level, string block)
  {
    if (evalTraceLevel(singelton[traceInfo.Module], level))
    {
      foreach (string line in GetLines(block))
      {
        Trace.WriteLine("~" + line);
      }
    }
  }

  /// <summary>
  /// Like WriteLineIf but without a line terminator, so the next write continues the same line.
  /// </summary>
  public static void WriteIf(STraceInfo traceInfo, TraceLevel level, Object line)
  {
    Trace.WriteIf(evalTraceLevel(singelton[traceInfo.Module], level),
      generateTraceLine(traceInfo, level, line.ToString()));
  }

  public static void TraceError(STraceInfo moduleInfo, Object line)
  {
    WriteLineIf(moduleInfo, TraceLevel.Error, line);
  }

  public static void TraceWarning(STraceInfo moduleInfo, Object line)
  {
    WriteLineIf(moduleInfo, TraceLevel.Warning, line);
  }

  public static void TraceInfo(STraceInfo moduleInfo, Object line)
  {
    WriteLineIf(moduleInfo, TraceLevel.Info, line);
  }

  public static void TraceVerbose(STraceInfo moduleInfo, Object line)
  {
    WriteLineIf(moduleInfo, TraceLevel.Verbose, line);
  }

  public static void TraceException(STraceInfo moduleInfo, Exception ex)
  {
    TraceException(moduleInfo, ex, false);
  }

  /// <summary>
  /// The message is logged at Error but the stack traces at Info, so they appear only when the
  /// module's registry level is 4 or higher.
  /// </summary>
  public static void TraceException(STraceInfo moduleInfo, Exception ex, bool stackTrace)
  {
    WriteLineIf(moduleInfo, TraceLevel.Error, ex.Message);

    if (stackTrace == true)
    {
      WriteBlock(moduleInfo, TraceLevel.Info, ex.StackTrace);
      if (ex.InnerException != null)
      {
        WriteBlock(moduleInfo, TraceLevel.Info, ex.InnerException.StackTrace);
      }
    }
  }

  /// <summary>
  /// Off never traces; other levels ask the switch, whose TraceX property is true when its level is
  /// at least X, so a Warning switch passes Error and Warning but not Info.
  /// </summary>
  private static bool evalTraceLevel(TraceSwitch traceSwitch, TraceLevel level)
  {
    switch (level)
    {
      case TraceLevel.Off:
        return false;

      case TraceLevel.Error:
        return traceSwitch.TraceError;

      case TraceLevel.Info:
        return traceSwitch.TraceInfo;

      case TraceLevel.Verbose:
        return traceSwitch.TraceVerbose;

      case TraceLevel.Warning:
        return traceSwitch.TraceWarning;
    }

    return false;
  }

  /// <summary>
  /// Splits on \n only, so CRLF text keeps each \r: "a\r\nb" gives "a\r" and "b"; a trailing
  /// newline adds an empty last line.
  /// </summary>
  private static StringCollection GetLines(string text)
  {
    StringCollection lines = new StringCollection();

    while (text.IndexOf("\n") >= 0)
    {
      int pos = text.IndexOf("\n");
      lines.Add(text.Substring(0, pos));

      text = text.Substring(pos + 1);
    }

    lines.Add(text);

    return lines;
  }

  public static void Flush()
  {
    Trace.Flush();
  }

  /// <summary>
  /// Runs on a WMI thread for any change under the product key; rescheduling restarts the one-shot
  /// timer from now.
  /// </summary>
  private void w_EventArrived(object sender, EventArrivedEventArgs e)
  {
    readRegistry();
    StartNewFileTimer();
  }

  /// <summary>
  /// Stops the daily reload timer and releases it.
  /// </summary>
  private void Cleanup()
  {
    if (_newFileTimer == null) return;
    _newFileTimer.Stop();
    _newFileTimer.Elapsed -= NewFileTimer_Elapsed;
    _newFileTimer.Dispose();
  }

  public static void Stop()
  {
    singelton.Cleanup();
  }
}

/// <summary>
/// End is the sentinel bounding the switch loop in readRegistry; it gets no switch, so new modules
/// must be declared before it.
/// </summary>
public enum TraceModules
{
  QueueMgr = 0, End
}

/// <summary>
/// Writes to &lt;path&gt;\&lt;name&gt;-yyyyMMdd-HHmmss.&lt;ext&gt; and, when a flush finds the file
/// at m_MaxFileSize or larger, closes it and continues in a file named with the current time.
/// </summary>
public class RollingFileTraceListener : TextWriterTraceListener
{
  private string m_FilePath;
  private string m_FileName;
  private string m_FileExt;
  private int m_MaxFileCount;
  private long m_MaxFileSize;
  private long m_MinFreeSize;
  private FileInfo currentFileInfo;
  /// <summary>
  /// Static, so every instance shares the timestamp used for the next file name.
  /// </summary>
  private static DateTime ms_CurrentFileDate = System.DateTime.Now;

  public
    RollingFileTraceListener
    (string filePath, string fileName, string fileExt, int FileCount,
      long MaxFileSize, long MinFreeSize)
  {
    if (Writer != null)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        Writer.Close();
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    m_FileName = fileName;
    m_FilePath = filePath;
    m_MaxFileCount = FileCount;
    m_MaxFileSize = MaxFileSize;
    m_FileExt = fileExt;
    // GetCurrentFileInfo reads path, name and extension, so they must be set first; with
    // currentFileInfo still null it returns a new timestamped file.
    currentFileInfo = GetCurrentFileInfo();
    m_MinFreeSize = MinFreeSize;

    if (!currentFileInfo.Directory.Exists) currentFileInfo.Directory.Create();

    // Opens in append mode, so an existing file of the same name is extended rather than
    // overwritten.
    Writer = new StreamWriter(currentFileInfo.FullName, true);

    // generate a start-up message
    try
    {
      Process current = Process.GetCurrentProcess();
      Writer.WriteLine("### {0} {1}, started at: {2}, trace file started at: {3} ###",
        current.MainModule.ModuleName,
        current.MainModule.FileVersionInfo.FileVersion, current.StartTime.ToString("r"),
        DateTime.Now.ToString("r"));
      Writer.Flush();
    }
    catch
    {
      // Fallback banner when process details such as MainModule cannot be read.
      Writer.WriteLine("### Trace file started ###");
      Writer.Flush();
    }
  }

  /// <summary>
  /// Returns a new file name on first use or once the current file has reached the size limit,
  /// otherwise null; throws if the directory is gone. Flush calls it only after its own size check,
  /// so it receives a file there.
  /// </summary>
  protected FileInfo GetCurrentFileInfo()
  {
    DirectoryInfo di = new DirectoryInfo(m_FilePath);
    FileInfo fileInfo = null;

    if (di.Exists)
    {
      // write the initial log entry in a new file
      if (currentFileInfo == null)
      {
        ms_CurrentFileDate = DateTime.Now;
        fileInfo = new FileInfo(getNextFileName());
      }

      // or write the following log in a new file when the MaxfilesSize is reached
      else if (currentFileInfo.Length >= m_MaxFileSize)
      {
        ms_CurrentFileDate = DateTime.Now;
        fileInfo = new FileInfo(getNextFileName());
      }

      return fileInfo;
    }

    throw new Exception("Path not found");
  }

  private string GetTimestampExtension()
  {
    // der Timestamp wird als Dateiendung verwendet, die Sekunden sind eigentlich nicht notwendig
    // aber schaden auch nicht.
    return ms_CurrentFileDate.ToString("-yyyyMMdd-HHmmss");
  }

  private string getNextFileName()
  {
    // Name QueueManager and extension log give QueueManager-yyyyMMdd-HHmmss.log; a second rollover
    // in the same second gets -1, then -2, appended.
    FileInfo fi = new FileInfo(m_FilePath + @"\" + m_FileName + GetTimestampExtension() + @"." + m_FileExt);

    // if there is no file with name <filename>.<ext> available then use this
    if (!fi.Exists)
    {
      return fi.FullName;
    }

    // otherwise scrape up the old trace and count further
    int count = 1;
    fi = new FileInfo(m_FilePath + @"\" + m_FileName + GetTimestampExtension() + @"-" + count.ToString() + @"." +
                      m_FileExt);

    // Counts up until a free name is found, so earlier files with the same timestamp are kept.
    while (fi.Exists)
    {
      count++;
      fi = new FileInfo(m_FilePath + @"\" + m_FileName + GetTimestampExtension() + @"-" + count.ToString() + @"." +
                        m_FileExt);
    }

    return fi.FullName;
  }

  /// <summary>
  /// At or below m_MinFreeSize free bytes on the trace drive, every listener, this one included, is
  /// replaced by a console listener; the notice is written first so it still reaches the file.
  /// Failures such as an unreadable drive go to Trace instead.
  /// </summary>
  public void checkFreeSpace()
  {
    // stop traceing when there is not enough free space on disk
    try
    {
      DriveInfo driveInfo = new DriveInfo(currentFileInfo.Directory.Root.FullName);
      if (m_MinFreeSize >= driveInfo.AvailableFreeSpace)
      {
        System.Diagnostics.Trace.WriteLine("Tracing stopped becauce of available free disk space is less than configured value.");
        System.Diagnostics.Trace.Listeners.Clear();
        System.Diagnostics.Trace.Listeners.Add(new ConsoleTraceListener());
      }
    }
    catch (Exception traceEx)
    {
      System.Diagnostics.Trace.TraceError(traceEx.Message);
    }
  }

  /// <summary>
  /// Runs after every write because readRegistry sets Trace.AutoFlush; with the 20 MiB limit, the
  /// first flush that finds 20971520 bytes or more switches files.
  /// </summary>
  public override void Flush()
  {
    base.Flush();
    // get up to date fileinfo
    currentFileInfo.Refresh();

    // compare current file sizeAndCon newfile if neccessayr
    if (currentFileInfo.Length >= m_MaxFileSize)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        // If opening the new writer fails, Writer still refers to the closed one, so the WriteLine
        // below throws and the catch removes this listener from Trace.
        Writer.Close();
        currentFileInfo = GetCurrentFileInfo();
        try
        {
          Writer = new StreamWriter(currentFileInfo.FullName, true);
        }
        catch { /* ignore errors in writer */
        }

        try
        {
          Writer.WriteLine("New File generated:");
        }
        catch
        {
          Trace.Listeners.Remove(this);
        }

        // Rechecked at each rollover, so tracing falls back to the console once free space reaches
        // the minimum.
        checkFreeSpace();
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
  }
}
