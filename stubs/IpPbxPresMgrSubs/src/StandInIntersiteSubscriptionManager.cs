// Stands in for the telephony server's inter-site subscription manager (the COM object passed to
// IPresenceManager.Init): it keeps the trace lines the presence manager writes through it and
// passes them on to System.Diagnostics.Trace.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IpPbxPresMgrSubs
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class StandInIntersiteSubscriptionManager : IIntersiteSubscriptionManager
    {
        private readonly List<string> m_Lines = new List<string>();

        /// <summary>The lines written through TraceString, as "module: text".</summary>
        public string[] Lines
        {
            get { lock (m_Lines) { return m_Lines.ToArray(); } }
        }

        public void TraceString(string strModule, string strText)
        {
            lock (m_Lines)
            {
                m_Lines.Add(strModule + ": " + strText);
            }
            System.Diagnostics.Trace.WriteLine(strText, strModule);
        }
    }
}
