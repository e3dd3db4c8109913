/*
 * Server-management calls of SClPbx: logoffs, call cancelling, enabling calls and logins, mailbox
 * and link checks, hold-music volume, CDR path and database tests, product and firmware data,
 * active calls, standby state and a test e-mail. Methods on m_pPbx call it directly, with no
 * interface check, while those on the other interfaces check their pointer first. Strings go to
 * the server as BSTRs created here and freed in finally blocks. Strings coming back go through
 * TakeBSTR, which SClLicense also uses. Booleans cross as 0 or 1 ints in both directions, and any
 * nonzero value reads as true.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    /// <summary>
    /// Server half of SClPbx: each method calls one method of the server's interfaces and copies
    /// the result into the managed types. A method whose interface the connected server does not
    /// offer returns E_NOINTERFACE; otherwise the server's HRESULT is returned.
    /// </summary>
    unsafe public partial class SClPbx
    {
        /// <summary>
        /// The success code that carries no further data; the active-call enumerator returns it
        /// once there are no more records.
        /// </summary>
        private const int S_FALSE = 1;

        /// <summary>
        /// This method and the two below pass their identifier straight to the server and return
        /// its HRESULT.
        /// </summary>
        public int ForceLogoffUser(int UserID)
        {
            return m_pPbx->ForceLogoffUser(UserID);
        }

        public int ForceLogoffTrunk(int TrunkID)
        {
            return m_pPbx->ForceLogoffTrunk(TrunkID);
        }

        public int CancelCall(uint CallID)
        {
            return m_pPbx->CancelCall(CallID);
        }

        /// <summary>
        /// Both flags are written only on success; on failure the caller's values survive.
        /// </summary>
        public int CallsLoginsEnabled(ref bool bCallsEnabled, ref bool bLoginsAllowed)
        {
            int calls = 0, logins = 0;
            int result = m_pPbx->CallsLoginsEnabled(&calls, &logins);
            if (result >= 0)
            {
                bCallsEnabled = calls != 0;
                bLoginsAllowed = logins != 0;
            }
            return result;
        }

        public int EnableCallsLogins(bool bEnableCalls, bool bEnableLogins)
        {
            return m_pPbx->EnableCallsLogins(bEnableCalls ? 1 : 0, bEnableLogins ? 1 : 0);
        }

        /// <summary>
        /// Name is sent as a temporary BSTR. DisplayName and MailBoxID are each replaced only if
        /// the server hands out a string for it.
        /// </summary>
        public int HasMailbox(string Name, ref string DisplayName, ref string MailBoxID)
        {
            int name = Marshal.StringToBSTR(Name).ToInt32();
            int displayName = 0, mailboxId = 0;
            try
            {
                int result = m_pPbx->HasMailbox(name, &displayName, &mailboxId);
                DisplayName = TakeBSTR(displayName) ?? DisplayName;
                MailBoxID = TakeBSTR(mailboxId) ?? MailBoxID;
                return result;
            }
            finally
            {
                Marshal.FreeBSTR(new IntPtr(name));
            }
        }

        public int CheckLinkAddress(string LinkRemoteAddress, ref int iResult)
        {
            int address = Marshal.StringToBSTR(LinkRemoteAddress).ToInt32();
            try
            {
                // iResult is both sent and received, and it is written back whatever the HRESULT.
                int value = iResult;
                int result = m_pPbx->CheckLinkAddress(address, &value);
                iResult = value;
                return result;
            }
            finally
            {
                Marshal.FreeBSTR(new IntPtr(address));
            }
        }

        public int GetHoldMusicVolume(ref int iVolume)
        {
            // The current volume goes in and the server's value comes back; it is assigned even on
            // failure.
            int volume = iVolume;
            int result = m_pPbx->GetHoldMusicVolume(&volume);
            iVolume = volume;
            return result;
        }

        public int AdjustHoldMusicVolume(int iVolume, bool bCommit)
        {
            // bCommit travels as 1 or 0; the shown code does not show what the server does with an
            // uncommitted volume.
            return m_pPbx->AdjustHoldMusicVolume(iVolume, bCommit ? 1 : 0);
        }

        public int CheckCDRFilePath(string sPath)
        {
            // The path BSTR is freed after the call returns or throws.
            int path = Marshal.StringToBSTR(sPath).ToInt32();
            try
            {
                return m_pPbx->CheckCDRFilePath(path);
            }
            finally
            {
                Marshal.FreeBSTR(new IntPtr(path));
            }
        }

        public int TestCDRDBConnection(string ConnectionString, ref string ErrorMessage)
        {
            int connection = Marshal.StringToBSTR(ConnectionString).ToInt32();
            int message = 0;
            try
            {
                int result = m_pPbx->TestCDRDBConnection(connection, &message);
                // ErrorMessage keeps its old value when the server hands out no message.
                ErrorMessage = TakeBSTR(message) ?? ErrorMessage;
                return result;
            }
            finally
            {
                Marshal.FreeBSTR(new IntPtr(connection));
            }
        }

        public int GetProductInformation(ref TIpPbxProductInformation3 ProductInformation)
        {
            // Needs the version 6 interface. ProductInformation is replaced only on success, and
            // the structure's members are always freed.
            if (m_pPbx6 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_swyxver_0000_0003_0001 info = default;
            int result = m_pPbx6->GetProductInformation(&info);
            if (result >= 0)
            {
                ProductInformation = new TIpPbxProductInformation3();
                ProductInformation.SetIpPbxProductInformation(&info);
            }
            TIpPbxProductInformation3.FreeMembers(&info);
            return result;
        }

        public int FirmwareUpdateAvaiable(ref bool avaiable)
        {
            if (m_pFirmwareUpdConfig7 == null)
            {
                return E_NOINTERFACE;
            }
            // The flag is passed in and out as 1 or 0 and written back even if the call fails.
            int value = avaiable ? 1 : 0;
            int result = m_pFirmwareUpdConfig7->FirmwareUpdateAvailable(&value);
            avaiable = value != 0;
            return result;
        }

        /// <summary>
        /// Adds one row to ds for each call the server's enumerator hands out.
        /// </summary>
        public int GetActiveCalls(ref DataSetActiveCalls ds)
        {
            // Rows are appended to the existing table, never cleared, so ds must be non-null. Next
            // returns 0 for each record and the loop stops on any other code. S_FALSE marks the
            // end and is reported as 0, while any other code is returned with the rows already
            // added kept. Example: three calls give 0, 0, 0 and then S_FALSE, which yields three
            // rows and a result of 0. Duration is stored as ticks. The enumerator is released in
            // finally.
            if (m_pPbx7 == null)
            {
                return E_NOINTERFACE;
            }
            ICl7EnumActiveCalls* pEnum = null;
            int result = m_pPbx7->EnumActiveCalls(&pEnum);
            // A failed or empty enumeration returns at once, so finally never sees a null
            // enumerator.
            if (result < 0 || pEnum == null)
            {
                return result;
            }
            try
            {
                __MIDL___MIDL_itf_CLCOMApi7_ActiveCall record;
                while ((result = pEnum->Next(&record)) == 0)
                {
                    TSCl7ActiveCall call = new TSCl7ActiveCall();
                    call.SetSCl7ActiveCall(&record);
                    ds.ActiveCalls.AddActiveCallsRow(call.m_OriginationNumber, call.m_DestinationNumber, call.m_OriginationName,
                        call.m_DestinationName, call.m_OriginationDeviceName, call.m_DestinationDeviceName, (int)call.m_CallStatus,
                        call.m_Charges, call.m_Start, call.m_Duration.Ticks, call.m_ProjectNumber, call.m_CalledNumber,
                        call.m_CalledName, call.m_CallID);
                }
                return result == S_FALSE ? 0 : result;
            }
            finally
            {
                Marshal.Release((IntPtr)pEnum);
            }
        }

        /// <summary>
        /// The standby keep-alive state of the server with its connected clients (hot standby).
        /// </summary>
        public int GetStandByStates(ref TSClKeepAliveStates states)
        {
            // states is replaced only when the server hands out a block. That block's members and
            // the block itself are freed in finally after copying.
            if (m_pKeepAlive == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* pStates = null;
            int result = m_pKeepAlive->GetKeepAliveStates(&pStates);
            if (result < 0 || pStates == null)
            {
                return result;
            }
            try
            {
                states = new TSClKeepAliveStates();
                states.SetSClKeepAliveStates(pStates);
                return result;
            }
            finally
            {
                TSClKeepAliveStates.FreeMembers(pStates);
                Marshal.FreeCoTaskMem((IntPtr)pStates);
            }
        }

        /// <summary>
        /// All three outputs change only on success; eType is passed through as the server's raw
        /// value.
        /// </summary>
        public int GetServerStateAndType(ref bool bIsActive, ref ushort eType, ref bool bConnected)
        {
            if (m_pKeepAlive == null)
            {
                return E_NOINTERFACE;
            }
            int active = 0, connected = 0;
            ushort type = 0;
            int result = m_pKeepAlive->GetServerStateAndType(&active, &type, &connected);
            if (result >= 0)
            {
                bIsActive = active != 0;
                eType = type;
                bConnected = connected != 0;
            }
            return result;
        }

        public int SetServerState(bool bActive)
        {
            if (m_pKeepAlive == null)
            {
                return E_NOINTERFACE;
            }
            return m_pKeepAlive->SetServerState(bActive ? 1 : 0);
        }

        public int SendTestEMail(string host, string senderAndRecipient, string username, string password, int port, bool useSsl)
        {
            if (m_pPbx12 == null)
            {
                return E_NOINTERFACE;
            }
            // All four strings become BSTRs before the call, and each is freed in the loop below
            // once the call returns or throws. Port and useSsl are passed by value.
            int[] bstrs = { Marshal.StringToBSTR(host).ToInt32(), Marshal.StringToBSTR(senderAndRecipient).ToInt32(),
                Marshal.StringToBSTR(username).ToInt32(), Marshal.StringToBSTR(password).ToInt32() };
            try
            {
                return m_pPbx12->SendTestEMail(bstrs[0], bstrs[1], bstrs[2], bstrs[3], port, useSsl ? 1 : 0);
            }
            finally
            {
                foreach (int bstr in bstrs)
                {
                    Marshal.FreeBSTR(new IntPtr(bstr));
                }
            }
        }

        /// <summary>
        /// The string of a BSTR the server handed out, which is then freed; null for none.
        /// </summary>
        protected static string TakeBSTR(int bstr)
        {
            // Zero means the server handed out no string, so callers keep their old value through
            // the null. Otherwise the text is read up to its first NUL character, then the BSTR is
            // freed; the handle must not be used again.
            if (bstr == 0)
            {
                return null;
            }
            string value = new string((char*)bstr);
            Marshal.FreeBSTR(new IntPtr(bstr));
            return value;
        }
    }
}
