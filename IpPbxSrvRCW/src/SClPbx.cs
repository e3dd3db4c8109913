/*
 * Wraps a connection to a named server through native COM interface pointers that the partial
 * class shares. The constructor stores the server name, clears several pointers and calls Connect,
 * so all setup happens during construction. Dispose(true) calls Disconnect. SClActiveCalls adds
 * one more interface pointer, which its Dispose releases before handing over to the base class.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    unsafe public partial class SClPbx : IDisposable
    {
        public SClPbx(string Server)
        {
            m_ServerName = Server;
            m_pPbx12 = null;
            m_pPbx4 = null;
            m_pPbx8 = null;
            m_pPbx = null;
            m_pPbx7 = null;
            m_pPbx6 = null;
            Connect();
            return;
        }
        /// <summary>
        /// Only the disposing path does any work; with false, nothing is released here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Disconnect();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected string m_ServerName;
        protected ICl12PBX* m_pPbx12;
        protected ICl11PBX* m_pPbx11;
        protected ICl4PBX* m_pPbx4;
        protected ICl8PBX* m_pPbx8;
        protected IClPBX* m_pPbx;
        protected ICl7PBX* m_pPbx7;
        protected ICl6PBX* m_pPbx6;
        protected ICl7FirmwareUpdConfig* m_pFirmwareUpdConfig7;
        protected ISnapinIfKeepAlive* m_pKeepAlive;
    }

    unsafe public class SClActiveCalls : SClPbx
    {
        public SClActiveCalls(string ServerName) : base(ServerName) { }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets this method's try/finally observe
        /// corrupted-state exceptions on .NET Framework. The finally makes base disposal, and with
        /// it Disconnect, run even when releasing the enumerator throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    m_pEnumActiveCalls7_Release();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void m_pEnumActiveCalls7_Release()
        {
            // Nulling the pointer after Release makes a second call a no-op, so the reference
            // count drops only once.
            if (m_pEnumActiveCalls7 != null)
            {
                Marshal.Release((IntPtr)m_pEnumActiveCalls7);
                m_pEnumActiveCalls7 = null;
            }
        }

        unsafe private ICl7EnumActiveCalls* m_pEnumActiveCalls7;
      
    }
}
