using System;
using System.IO;
using System.Threading;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxOutlookAddin
{
    /// <summary>
    /// Deletes the voicemail files the player saved under %TEMP%\Voicemails, once, startDelay seconds after the
    /// add-in has started, when deleting is enabled in the options. A file still open (being played) is kept.
    /// </summary>
    public sealed class DeleteWorker : IDisposable
    {
        private static readonly STraceInfo Log = new STraceInfo(new System.Diagnostics.TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof(DeleteWorker), false);

        private readonly Timer timer;

        public static string VoicemailFolder => Path.Combine(Path.GetTempPath(), "Voicemails");

        public DeleteWorker(bool enabled, int startDelay)
        {
            Enabled = enabled;
            if (enabled)
                timer = new Timer(_ => DeleteFiles(), null, TimeSpan.FromSeconds(Math.Max(0, startDelay)), Timeout.InfiniteTimeSpan);
        }

        public bool Enabled { get; }

        /// <summary>Raised after a pass with the number of files deleted.</summary>
        public event Action<int> Deleted;

        /// <summary>Deletes the files of the voicemail folder that are not in use; returns how many.</summary>
        public int DeleteFiles()
        {
            int count = 0;
            try
            {
                if (Directory.Exists(VoicemailFolder))
                {
                    foreach (string file in Directory.GetFiles(VoicemailFolder))
                    {
                        try
                        {
                            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                            File.Delete(file);
                            count++;
                        }
                        catch (IOException ex)
                        {
                            Log.TraceVerbose("DeleteFiles", "Kept {0}: {1}", file, ex.Message);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            Log.TraceVerbose("DeleteFiles", "Kept {0}: {1}", file, ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
            }
            Log.TraceInfo("DeleteFiles", "{0} voicemail files deleted", count);
            Deleted?.Invoke(count);
            return count;
        }

        public void Dispose() => timer?.Dispose();
    }
}
