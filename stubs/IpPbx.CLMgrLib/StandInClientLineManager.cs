// Stands in for the desktop client's line manager (the IpPbx.CLMgrLib ClientLineMgr COM server) and the phone
// client's search result collection, as the e-mail client link (IpPbxOutlookAccess) uses them: lines with a state and call
// details, number conversion (plain, canonical), line events to the sinks advised at its connection point, and a
// collection that a full-text search fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace IpPbx.CLMgrLib.StandIn
{
    /// <summary>One line of the stand-in line manager: its state and the details of its call.</summary>
    public class StandInLine : IClientLinePub
    {
        public int State;
        public PubCLMgrLineDetails Details;

        public void PubGetState(out int piState) => piState = State;
        public void PubGetDetails(out PubCLMgrLineDetails pDetails) => pDetails = Details;
    }

    public class StandInClientLineManager : IClientLineMgrPub, IConnectionPointContainer, IConnectionPoint
    {
        public static readonly Guid Clsid = new Guid("f8e552f8-4c00-11d3-80bc-00105a653379");
        private readonly Dictionary<int, IClientLineMgrEventsPub> sinks = new Dictionary<int, IClientLineMgrEventsPub>();
        private int lastCookie;

        /// <summary>The prefix that makes a number internal-canonical: "+4930" + extension.</summary>
        public string CanonicalPrefix { get; set; } = "+4930";

        public List<StandInLine> Lines { get; } = new List<StandInLine>();

        public StandInClientLineManager(int lineCount)
        {
            for (int i = 0; i < lineCount; i++) Lines.Add(new StandInLine());
        }

        public void PubGetNumberOfLines(out int pNumberOfLines) => pNumberOfLines = Lines.Count;
        public void PubGetLine(int iLineNumber, out IClientLinePub ppIClientLinePub) => ppIClientLinePub = Lines[iLineNumber];

        /// <summary>
        /// Style 1 (plain): the digits only; style 2 (canonical): "+..." kept, "00" becomes "+", "0" the
        /// country code of the prefix, a short number the prefix plus the number; style 0 (full) as given.
        /// </summary>
        public void PubConvertNumber(uint Style, string NumberFrom, out string pNumberTo)
        {
            string plain = new string((NumberFrom ?? string.Empty).Where(char.IsDigit).ToArray());
            switch (Style)
            {
                case 1: pNumberTo = plain; break;
                case 2:
                    if ((NumberFrom ?? string.Empty).TrimStart().StartsWith("+")) pNumberTo = "+" + plain;
                    else if (plain.StartsWith("00")) pNumberTo = "+" + plain.Substring(2);
                    else if (plain.StartsWith("0")) pNumberTo = CanonicalPrefix.Substring(0, 3) + plain.Substring(1);
                    else pNumberTo = plain.Length == 0 ? plain : CanonicalPrefix + plain;
                    break;
                default: pNumberTo = NumberFrom ?? string.Empty; break;
            }
        }

        /// <summary>Sets a line's state and call, and notifies the sinks (message 0: line state changed).</summary>
        public void SetLine(int line, int state, string peerNumber, string peerName, bool outgoing, bool internalCall)
        {
            Lines[line].State = state;
            Lines[line].Details = new PubCLMgrLineDetails
            {
                m_sPeerNumber = peerNumber, m_sPeerName = peerName,
                m_bIsOutgoing = outgoing ? 1 : 0, m_bIsInternalCall = internalCall ? 1 : 0
            };
            Notify(0, line);
        }

        public void Notify(int msg, int param)
        {
            IClientLineMgrEventsPub[] current;
            lock (sinks) current = sinks.Values.ToArray();
            foreach (IClientLineMgrEventsPub sink in current) sink.PubOnLineMgrNotification(msg, param);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = riid == typeof(IClientLineMgrEventsPub).GUID ? this : null;
        }

        public void GetConnectionInterface(out Guid pIID) => pIID = typeof(IClientLineMgrEventsPub).GUID;
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = this;

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (sinks) { pdwCookie = ++lastCookie; sinks[pdwCookie] = (IClientLineMgrEventsPub)pUnkSink; }
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks) sinks.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }

    public class StandInSearchResult : INameNumberSearchResult
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
    }

    /// <summary>The phone client's collection that a full-text search fills.</summary>
    public class StandInSearchResultCollection : INameNumberSearchResultCollection
    {
        public List<INameNumberSearchResult> Items { get; } = new List<INameNumberSearchResult>();
        public object Item(object index) => Items[Convert.ToInt32(index)];
        public object CreateItem => new StandInSearchResult();
        public void AddItem(object pVal) => Items.Add((INameNumberSearchResult)pVal);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }
}
