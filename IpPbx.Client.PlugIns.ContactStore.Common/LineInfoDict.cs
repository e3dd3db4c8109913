using System.Collections.Generic;
using IpPbx.Client.PlugIns.ContactStore.Common.Interfaces;

namespace IpPbx.Client.PlugIns.ContactStore.Common
{
    /// <summary>
    /// Information per line of the line manager, keyed by zero-based line number. A line that exists in the line
    /// manager (below its LineCount) but has no entry yet gets one from <see cref="CreateLineInfoValue"/>.
    /// </summary>
    public abstract class LineInfoDict<T> where T : class
    {
        private readonly Dictionary<int, T> lines = new Dictionary<int, T>();
        private readonly IClientLineManager clmgr;

        protected LineInfoDict(IClientLineManager clmgr)
        {
            this.clmgr = clmgr;
        }

        protected IClientLineManager ClientLineManager
        {
            get { return clmgr; }
        }

        public int Count
        {
            get { lock (lines) return lines.Count; }
        }

        public bool TryGetValue(int lineNo, out T value)
        {
            lock (lines)
            {
                if (lines.TryGetValue(lineNo, out value)) return true;
                if (clmgr == null || lineNo < 0 || lineNo >= clmgr.LineCount) return false;
                value = CreateLineInfoValue(lineNo);
                lines[lineNo] = value;
                return true;
            }
        }

        public void Clear()
        {
            lock (lines) lines.Clear();
        }

        protected abstract T CreateLineInfoValue(int n);
    }
}
