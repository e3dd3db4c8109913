using IpPbx.CLMgrLib;

namespace IpPbx.Client.PlugIns.ContactStore.Common.Interfaces
{
    /// <summary>
    /// What the contact-store plug-ins need of the desktop client's line manager.
    /// </summary>
    public interface IClientLineManager
    {
        /// <summary>The PBX server the client is logged on to.</summary>
        string CurrentServer { get; }

        /// <summary>True while the client connects through the remote connector.</summary>
        bool IsCloudConnectorActive { get; }

        /// <summary>Number of lines of the client.</summary>
        int LineCount { get; }

        /// <summary>Zero-based number of the line selected in the client.</summary>
        int DispSelectedLineNumber { get; }

        /// <summary>Converts a number by the client's dialling rules (style 2: by the outgoing rules).</summary>
        string ConvertNumber(uint style, string number);

        /// <summary>The line object of a zero-based line number, or null.</summary>
        void GetLine(int lineNumber, out IClientLine2 line);
    }
}
