// STAND-IN (example and tests only): stands in for the desktop client's line manager, the native COM server that
// the missing client plug-in hands to ContactStoreHttpServer as IClientLineManager. It keeps lines with a state and
// the peer number of their call in memory; the example and the tests set calls on it.
using System;
using System.Text;
using IpPbx.CLMgrLib;
using IpPbx.Client.PlugIns.ContactStore.Common.Interfaces;

namespace ContactStoreExample
{
    public class StandInClientLine : IClientLine2
    {
        public CLMgrLineStates State;
        public CLMgrLineDetails Details;

        public void GetState(out CLMgrLineStates pState) { pState = State; }

        public void GetDetails(out CLMgrLineDetails pDetails) { pDetails = Details; }
    }

    public class StandInClientLineManager : IClientLineManager
    {
        private readonly StandInClientLine[] lines;

        public StandInClientLineManager(string currentServer, int lineCount = 2)
        {
            CurrentServer = currentServer;
            lines = new StandInClientLine[lineCount];
            for (var i = 0; i < lineCount; i++)
            {
                lines[i] = new StandInClientLine { Details = new CLMgrLineDetails { m_sPeerNumber = string.Empty } };
            }
        }

        public string CurrentServer { get; set; }

        public bool IsCloudConnectorActive { get; set; }

        public int LineCount { get { return lines.Length; } }

        public int DispSelectedLineNumber { get; set; }

        /// <summary>Puts a call with a peer number on a line (empty number and state Empty: no call).</summary>
        public void SetCall(int line, string peerNumber, CLMgrLineStates state)
        {
            lines[line].State = state;
            lines[line].Details.m_sPeerNumber = peerNumber ?? string.Empty;
        }

        /// <summary>Dialling-rule conversion of the stand-in: keeps '+' and digits, drops separators.</summary>
        public string ConvertNumber(uint style, string number)
        {
            if (number == null) return string.Empty;
            var sb = new StringBuilder();
            foreach (var c in number)
            {
                if (char.IsDigit(c) || (c == '+' && sb.Length == 0)) sb.Append(c);
            }
            return sb.ToString();
        }

        public void GetLine(int lineNumber, out IClientLine2 line)
        {
            line = lineNumber >= 0 && lineNumber < lines.Length ? lines[lineNumber] : null;
        }
    }
}
