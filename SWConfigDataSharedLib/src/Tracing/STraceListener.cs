/*
 * Trace listener that appends every message to a per-day file and switches files when the local
 * date changes. Write and WriteLine take m_Lock and call GetWriter. GetWriter compares the path
 * CurrentFile computes now with the path of the open file; when they differ it disposes the old
 * writer and opens the new file, moving once to a temp folder if the configured folder cannot be
 * written. Close drops the writer, and the next write reopens one.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace SWConfigDataSharedLib.Tracing
{
    /// <summary>
    /// Writes the trace to a daily file "&lt;name&gt;-yyyyMMdd.log" in a folder. In the configuration file:
    /// &lt;add name="STrace" type="SWConfigDataSharedLib.Tracing.STraceListener, SWConfigDataSharedLib"
    /// initializeData="&lt;name&gt;, &lt;folder&gt;"/&gt; (the text after the last comma is the folder, as the
    /// trace tool reads and sets it).
    /// </summary>
    public class STraceListener : TraceListener
    {
        /// <summary>
        /// m_Writer and m_CurrentFile are read and changed only under this lock, so writes from
        /// several threads neither interleave mid-message nor race during a file switch.
        /// </summary>
        private readonly object m_Lock = new object();
        private StreamWriter m_Writer;
        private string m_CurrentFile;

        public STraceListener(string initializeData)
        {
            string data = initializeData ?? string.Empty;
            // "App, %TEMP%\Traces" gives the name App and the expanded temp path; because the
            // split is at the last comma, the name itself may contain commas.
            int delimiter = data.LastIndexOf(',');
            if (delimiter < 0)
            {
                FileName = data.Trim();
                Folder = STrace.DefaultTraceFolder;
            }
            else
            {
                FileName = data.Substring(0, delimiter).Trim();
                Folder = Environment.ExpandEnvironmentVariables(data.Substring(delimiter + 1).Trim());
            }
            if (FileName.Length == 0)
            {
                // An empty or missing name falls back to the name of the running process.
                FileName = Process.GetCurrentProcess().ProcessName;
            }
        }

        /// <summary>
        /// Takes both values exactly as given, with no environment-variable expansion and no
        /// fallback for an empty name.
        /// </summary>
        public STraceListener(string fileName, string folder)
        {
            FileName = fileName;
            Folder = folder;
        }

        /// <summary>Base name of the trace files.</summary>
        public string FileName { get; private set; }

        /// <summary>The trace folder.</summary>
        public string Folder { get; private set; }

        /// <summary>Path of the file written now.</summary>
        public string CurrentFile
        {
            // Recomputed on every call from local time and the current Folder; the invariant
            // culture keeps the date digits independent of the user's calendar.
            get { return Path.Combine(Folder, FileName + DateTime.Now.ToString("-yyyyMMdd", CultureInfo.InvariantCulture) + ".log"); }
        }

        public override void Write(string message)
        {
            lock (m_Lock)
            {
                GetWriter().Write(message);
            }
        }

        public override void WriteLine(string message)
        {
            lock (m_Lock)
            {
                GetWriter().WriteLine(message);
            }
        }

        public override void Flush()
        {
            lock (m_Lock)
            {
                if (m_Writer != null)
                {
                    m_Writer.Flush();
                }
            }
        }

        public override void Close()
        {
            lock (m_Lock)
            {
                if (m_Writer != null)
                {
                    m_Writer.Dispose();
                    m_Writer = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        private StreamWriter GetWriter()
        {
            string file = CurrentFile;
            if (m_Writer == null || file != m_CurrentFile)
            {
                if (m_Writer != null)
                {
                    m_Writer.Dispose();
                }
                try
                {
                    Directory.CreateDirectory(Folder);
                    // Append keeps the earlier lines of the same day, and FileShare.ReadWrite lets
                    // other readers and writers open the file at the same time.
                    m_Writer = new StreamWriter(new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // A folder that cannot be written must not stop the program: trace to the temp folder.
                    string fallback = Path.Combine(Path.GetTempPath(), "IpPbx", "Traces");
                    // Once the listener is already on the fallback folder, the error is rethrown,
                    // so the retry recurses at most once and the exception reaches the caller of
                    // Write or WriteLine.
                    if (Folder == fallback)
                    {
                        throw;
                    }
                    Folder = fallback;
                    return GetWriter();
                }
                // AutoFlush pushes each write to the file at once, so little is lost if the
                // process ends without calling Close.
                m_Writer.AutoFlush = true;
                m_CurrentFile = file;
            }
            return m_Writer;
        }
    }
}
