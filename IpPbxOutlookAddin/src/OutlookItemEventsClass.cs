using System;
using Microsoft.Office.Interop.Outlook;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxOutlookAddin
{
    /// <summary>
    /// Listens to the voicemail mail that the player plays: when its window closes, the playback of the
    /// explorer's player form stops and the connection ends.
    /// </summary>
    public sealed class OutlookItemEventsClass : IDisposable
    {
        private static readonly STraceInfo Log = new STraceInfo(new System.Diagnostics.TraceSwitch("TraceLevel", "TraceLevel", "2"), typeof(OutlookItemEventsClass), false);

        private readonly AddinModule module;
        private ItemEvents_10_Event connected;
        private bool releaseOnRemove;

        public OutlookItemEventsClass(AddinModule module)
        {
            this.module = module;
        }

        public object ConnectedItem => connected;

        /// <summary>Connects to the mail's events (the previous connection ends); releaseOnRemove releases the mail when it ends.</summary>
        public void ConnectTo(_MailItem mailItem, bool releaseOnRemove)
        {
            RemoveConnection();
            connected = mailItem as ItemEvents_10_Event;
            if (connected == null) return;
            this.releaseOnRemove = releaseOnRemove;
            connected.Close += OnClose;
        }

        public void RemoveConnection()
        {
            if (connected == null) return;
            connected.Close -= OnClose;
            if (releaseOnRemove) MultiTool.ReleaseComObject(connected);
            connected = null;
        }

        private void OnClose(ref bool cancel)
        {
            Log.TraceVerbose("OnClose", "Voicemail mail closes: stopping playback");
            try
            {
                module?.ActiveExplorerForm?.StopPlayback();
            }
            catch (System.Exception ex)
            {
                Log.TraceException(ex);
            }
            RemoveConnection();
        }

        public void Dispose() => RemoveConnection();
    }
}
