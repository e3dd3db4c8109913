/*
 * Masks secret fields before objects reach a caller who lacks the SecureValuesR role, and restores
 * them from the database when such objects come back. The secrets are passwords, PINs, pre-shared
 * keys and port parameter values. Hiding swaps each non-empty secret byte array for one cached
 * encrypted form of the asterisk mask. Reverting swaps a field back only while it still equals
 * that mask, so a value the client edited is kept. Every public entry point first checks the
 * current principal's role. It returns true with the object untouched when the role is held, and
 * false otherwise.
 */
using System;

using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Security;
using Datamanager = LanvaNex.Datamanager;
using Factories = LanvaNex.Factories;
using TUser = RenviLix.Transport.Users.TUserEnum.TUserEntry;
using IppbxUser = RenviLix.Transport.IppbxServer.TUserEnum.TUserEntry;
using PhoneUser = RenviLix.Transport.PhoneClient.TUserEnum.TUserEntry;
using TPhoneView = RenviLix.Transport.PhoneClient.TPhoneClientViewEnum.TPhoneClientViewEntry;
using TglobalConfig = RenviLix.Transport.GlobalConfig.TGlobalConfigEnum;
using TPortBundle = RenviLix.Transport.PortBundle;
using TPortIPPBX = RenviLix.Transport.PortManager;
using TIppbxServer = RenviLix.Transport.IppbxServer;

namespace RenviLix.Security
{
    /// <summary>
    /// All members are static, so the cached mask bytes are shared by every thread and every masked
    /// object in the process.
    /// </summary>
    internal static class StringHide
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.StringHider, typeof(StringHide));



        /// <summary>
        /// Returns true only when a current principal exists and is in the SecureValuesR built-in
        /// role, which is matched by the enum member's name. A missing principal or any exception
        /// while checking yields false, so callers then mask values rather than expose them.
        /// </summary>
        private static Boolean UserHasRoleSecureValuesR()
        {
            try
            {
                System.Security.Principal.IPrincipal ipp = CalleNex.GetCurrentPrincipal();
                if (ipp == null)
                {
                    ClassTrace.TraceWarning("UserHasRoleSecureValuesR", "False becuause of no current principal");
                    return false;
                }
                if (!ipp.IsInRole(Datamanager.BuildInRoles.SecureValuesR.ToString()))
                {
                    ClassTrace.TraceVerbose("UserHasRoleSecureValuesR", "False becuause of user is not role SecureValuesR");
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("UserHasRoleSecureValuesR", "False becuause of error: {0}", exc.Message);
                return false;
            }
        }

        public static String HiddenString
        {
            // Plain-text mask. Its encrypted bytes, held in HiddenStringDES, are what actually
            // replace the binary secrets.
            get { return @"*****"; }
        }

        /// <summary>
        /// Lazily filled cache of the encrypted mask. It stays null until HiddenStringDES is first
        /// read.
        /// </summary>
        private static Byte[] hiddenStringDES = null;
        private static readonly object lockCrypt = new object();

        public static Byte[] HiddenStringDES
        {
            get
            {
                // The first read encrypts the mask under lockCrypt and stores the result. Later
                // reads return that same array instance.
                if (hiddenStringDES == null)
                {
                    lock (lockCrypt)
                    {
                        ClassTrace.TraceVerbose("HiddenStringDES", "Initialize encrypted string");
                        SCrypt crypt = new SCrypt();
                        hiddenStringDES = crypt.EncryptDES(HiddenString);
                    }
                }
                return hiddenStringDES;
            }
        }

        public static Boolean IsHiddenString(String str)
        {
            // Plain string equality with the mask, so a null argument gives false.
            return str == HiddenString;
        }

        public static Boolean IsHiddenStringDES(Byte[] bytes)
        {
            if (bytes == null)
                return false;
            // Reading the property here also fills hiddenStringDES, which the loop below reads
            // directly. Example: an 8-byte input checked against a 16-byte mask returns false here
            // without comparing any bytes.
            if (bytes.Length != HiddenStringDES.Length)
                return false;
            for (int i = 0; i < bytes.Length; i++)
                if (bytes[i] != hiddenStringDES[i])
                    return false;
            return true;
        }

        private static void HideStringDES(ref Byte[] strDES)
        {
            // Null and zero-length arrays stay as they are, so an absent secret is never turned
            // into the mask. Otherwise the field is pointed at the cached array itself, not a
            // copy, so every masked field references the same bytes and writing into one would
            // change them all.
            if ((strDES != null) && (strDES.Length > 0))
            {
                strDES = HiddenStringDES;
            }
        }

        private static void RevertHiddenStringDES(ref Byte[] hiddenString, Byte[] newValue)
        {
            // Only a field that still equals the mask is replaced, so a value the client changed
            // survives. If newValue is null because the stored column was null, a masked field
            // becomes null.
            if (IsHiddenStringDES(hiddenString))
            {
                hiddenString = newValue;
            }
        }
       
        /// <summary>
        /// Returns true when the caller holds the role, leaving the entry unchanged. Otherwise it
        /// masks the entry and returns false. Each public overload below follows the same pattern.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TUser tUserEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "TUserEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            HideSecureRelevantValuesTUserEntry(tUserEntry);
            return false;
        }

        public static Boolean HideSecureRelevantValues(IppbxUser tUserEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "IpPbxServer.TUserEnum.TUserEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            HideSecureRelevantValuesTUserEntry(tUserEntry);
            return false;
        }

        public static Boolean HideSecureRelevantValues(PhoneUser tUserEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PhoneClient.TUserEnum.TUserEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            HideSecureRelevantValuesTUserEntry(tUserEntry);
            return false;
        }

        /// <summary>
        /// A null array is traced and left alone. Null elements are traced and skipped inside the
        /// helper, so the rest of the array is still masked.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TUser[] tUserEntries)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "TUserEntry[]");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tUserEntries == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid user entries");
                return false;
            }
            for (int i = 0; i < tUserEntries.Length; i++)
                HideSecureRelevantValuesTUserEntry(tUserEntries[i]);
            return false;
        }

        public static Boolean HideSecureRelevantValues(IppbxUser[] tUserEntries)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "IpPbxServer.TUserEnum.TUserEntry[]");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tUserEntries == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid user entries");
                return false;
            }
            for (int i = 0; i < tUserEntries.Length; i++)
                HideSecureRelevantValuesTUserEntry(tUserEntries[i]);
            return false;
        }

        public static Boolean HideSecureRelevantValues(TPhoneView[] tUserEntries)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "TPhoneClientViewEntry[]");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tUserEntries == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid user entries");
                return false;
            }
            for (int i = 0; i < tUserEntries.Length; i++)
                HideSecureRelevantValuesTUserEntry(tUserEntries[i]);
            return false;
        }
        /// <summary>
        /// Dispatches on the runtime type. The three user entry types each mask the IP PBX
        /// password, RI password and RI PIN, while the phone client view masks only the last two.
        /// Any other type throws ArgumentException carrying the type name, which also stops the
        /// loop of an array overload midway.
        /// </summary>
        private static void HideSecureRelevantValuesTUserEntry(Object tUserEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValuesNoRoleCheck");
            if (tUserEntry == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValuesNoRoleCheck", "Invalid user entry");
                return;
            }
            if (tUserEntry is TUser)
            {
                TUser entry = tUserEntry as TUser;
                HideStringDES(ref entry.m_IpPbxPassword);
                HideStringDES(ref entry.m_RIPassword);
                HideStringDES(ref entry.m_RIPIN);
            }
            else if (tUserEntry is IppbxUser)
            {
                IppbxUser entry = tUserEntry as IppbxUser;
                HideStringDES(ref entry.m_IpPbxPassword);
                HideStringDES(ref entry.m_RIPassword);
                HideStringDES(ref entry.m_RIPIN);
            }
            else if (tUserEntry is PhoneUser)
            {
                PhoneUser entry = tUserEntry as PhoneUser;
                HideStringDES(ref entry.m_IpPbxPassword);
                HideStringDES(ref entry.m_RIPassword);
                HideStringDES(ref entry.m_RIPIN);
            }
            else if (tUserEntry is TPhoneView)
            {
                TPhoneView entry = tUserEntry as TPhoneView;
                HideStringDES(ref entry.m_RIPassword);
                HideStringDES(ref entry.m_RIPIN);
            }
            else
            {
                throw new ArgumentException(tUserEntry.GetType().ToString());
            }
        }

        /// <summary>
        /// Restores masked fields from the stored user row. Role holders get true and nothing is
        /// changed.
        /// </summary>
        public static Boolean RevertSecureRelevantValues(TUser tUserEntry)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "TUserEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            RevertSecureRelevantValuesNoRoleCheck(tUserEntry);
            return false;
        }

        /// <summary>
        /// A null array is traced and returns false. Each element is restored independently against
        /// its own database row.
        /// </summary>
        public static Boolean RevertSecureRelevantValues(TUser[] tUserEntries)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "TUserEnum[]");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tUserEntries == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid user entries");
                return false;
            }
            for (int i = 0; i < tUserEntries.Length; i++)
                RevertSecureRelevantValuesNoRoleCheck(tUserEntries[i]);
            return false;
        }

        public static Boolean RevertSecureRelevantValues(PhoneUser tUserEntry)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "PhoneClient.TUserEnum.TUserEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            RevertSecureRelevantValuesNoRoleCheck(tUserEntry);
            return false;
        }

        /// <summary>
        /// The user ID is read first, so an unsupported type throws before any database work. The
        /// row is then loaded and its three secrets copied, after which the dataset and data
        /// manager are disposed. Only then are the entry's masked fields replaced.
        /// </summary>
        private static void RevertSecureRelevantValuesNoRoleCheck(Object tUserEntry)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues");
            if (tUserEntry == null)
            {
                ClassTrace.TraceWarning("RevertSecureRelevantValues", "Invalid user entry");
                return;
            }
            Int32 userID = 0;
            if (tUserEntry is TUser)
                userID = (tUserEntry as TUser).m_UserID;
            else if (tUserEntry is IppbxUser)
                userID = (tUserEntry as IppbxUser).m_UserID;
            else if (tUserEntry is PhoneUser)
                userID = (tUserEntry as PhoneUser).m_UserID;
            else
                throw new ArgumentException(tUserEntry.GetType().ToString());
            // ID 0 marks an entry with no stored row, so its fields stay as sent, including any
            // that still hold the mask.
            if (userID == 0)
            {
                ClassTrace.TraceInfo("RevertSecureRelevantValues", "User ID is 0. Can not revert values of a new user.");
                return;
            }
            Byte[] ipPbxPassword = null;
            Byte[] riPassword = null;
            Byte[] riPIN = null;
            Datamanager.DMUser dmUser = new Datamanager.DMUser();
            Datamanager.DataSetUser dsUser = new Datamanager.DataSetUser();
            try
            {
                // Loads the user row for userID without subtables into the fresh dataset created
                // above.
                dmUser.fillDataSet(ref dsUser, new Factories.OrderBy[] { }, clear: true, orJoined: false, Datamanager.DMUser.SubtableNames.NONE, userID, "", "", "", Factories.SBoolean.NullBoolean, Factories.SBoolean.NullBoolean, "", "");
                // Zero or several rows abort the restore. The finally block still disposes both
                // objects, and the masked fields keep the mask.
                if (dsUser.Users.Rows.Count != 1)
                {
                    ClassTrace.TraceError("RevertSecureRelevantValues", "Invalid user entry ID {0}.", userID);
                    return;
                }
                ClassTrace.TraceInfo("RevertSecureRelevantValues", "Revert strings of UserID {0}", userID);
                if (!dsUser.Users[0].IsIpPbxPasswordNull())
                {
                    // Clone gives the entry its own array, which outlives the dataset disposed
                    // below. A null column leaves the local null, so a masked field later becomes
                    // null.
                    ipPbxPassword = dsUser.Users[0].IpPbxPassword.Clone() as Byte[];
                }
                if (!dsUser.Users[0].IsRIPasswordNull())
                {
                    riPassword = dsUser.Users[0].RIPassword.Clone() as Byte[];
                }
                if (!dsUser.Users[0].IsRIPINNull())
                {
                    riPIN = dsUser.Users[0].RIPIN.Clone() as Byte[];
                }
            }
            finally
            {
                if (dsUser != null)
                    dsUser.Dispose();
                if (dmUser != null)
                    dmUser.Dispose();
            }
            // The entry is cast again to reach its fields by ref. Each of the three secrets is
            // restored on its own, only where it still equals the mask.
            if (tUserEntry is TUser)
            {
                TUser currentEntry = tUserEntry as TUser;
                RevertHiddenStringDES(ref currentEntry.m_IpPbxPassword, ipPbxPassword);
                RevertHiddenStringDES(ref currentEntry.m_RIPassword, riPassword);
                RevertHiddenStringDES(ref currentEntry.m_RIPIN, riPIN);
            }
            else if (tUserEntry is IppbxUser)
            {
                IppbxUser currentEntry = tUserEntry as IppbxUser;
                RevertHiddenStringDES(ref currentEntry.m_IpPbxPassword, ipPbxPassword);
                RevertHiddenStringDES(ref currentEntry.m_RIPassword, riPassword);
                RevertHiddenStringDES(ref currentEntry.m_RIPIN, riPIN);
            }
            else if (tUserEntry is PhoneUser)
            {
                PhoneUser currentEntry = tUserEntry as PhoneUser;
                RevertHiddenStringDES(ref currentEntry.m_IpPbxPassword, ipPbxPassword);
                RevertHiddenStringDES(ref currentEntry.m_RIPassword, riPassword);
                RevertHiddenStringDES(ref currentEntry.m_RIPIN, riPIN);
            }
        }

        /// <summary>
        /// Masks the SMTP and FTP passwords of one global config entry. Empty or null passwords
        /// stay as they are.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TglobalConfig.TGlobalConfigEntry tGlobalConfigEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "TGlobalConfigEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tGlobalConfigEntry == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid global config entry");
                return false;
            }
            HideStringDES(ref tGlobalConfigEntry.m_SMTPPassword);
            HideStringDES(ref tGlobalConfigEntry.m_FTPPassword);
            return false;
        }

        /// <summary>
        /// A null container or a null entry array is traced. Each element goes through the
        /// single-entry overload, which checks the role again and skips null elements.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TglobalConfig tGlobalConfigEntries)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "TGlobalConfigEnum");
            if (UserHasRoleSecureValuesR())
                return true;
            if ((tGlobalConfigEntries == null) || (tGlobalConfigEntries.GlobalConfigEntries == null))
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid global config entries");
                return false;
            }
            for (int i = 0; i < tGlobalConfigEntries.GlobalConfigEntries.Length; i++)
                HideSecureRelevantValues(tGlobalConfigEntries.GlobalConfigEntries[i]);
            return false;
        }

        /// <summary>
        /// Restores the SMTP and FTP passwords from the global config table. That table is loaded
        /// without a filter and must hold exactly one row, otherwise the method returns false and
        /// the masks stay.
        /// </summary>
        public static Boolean RevertSecureRelevantValues(TglobalConfig.TGlobalConfigEntry tGlobalConfigEntry)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "TGlobalConfigEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tGlobalConfigEntry == null)
            {
                ClassTrace.TraceWarning("ResetSecureRelevantValues", "Invalid global config entry");
                return false;
            }
            Byte[] smtpPassword = null;
            Byte[] ftpPassword = null;
            Datamanager.DMGlobalConfig dmGlobalConfig = new Datamanager.DMGlobalConfig();
            Datamanager.DataSetGlobalConfig dsGlobalConfig = new Datamanager.DataSetGlobalConfig();
            try
            {
                dmGlobalConfig.fillDataSet(ref dsGlobalConfig);
                if (dsGlobalConfig.GlobalConfig.Rows.Count != 1)
                {
                    ClassTrace.TraceError("ResetSecureRelevantValues", "Invalid global config entry");
                    return false;
                }
                if (!dsGlobalConfig.GlobalConfig[0].IsSMTPPasswordNull())
                    smtpPassword = dsGlobalConfig.GlobalConfig[0].SMTPPassword.Clone() as Byte[];
                if (!dsGlobalConfig.GlobalConfig[0].IsFTPPasswordNull())
                    ftpPassword = dsGlobalConfig.GlobalConfig[0].FTPPassword.Clone() as Byte[];
            }
            finally
            {
                if (dsGlobalConfig != null)
                    dsGlobalConfig.Dispose();
                if (dmGlobalConfig != null)
                    dmGlobalConfig.Dispose();
            }
            // Each password is restored only if it still equals the mask. A password changed by
            // the client is kept.
            RevertHiddenStringDES(ref tGlobalConfigEntry.m_SMTPPassword, smtpPassword);
            RevertHiddenStringDES(ref tGlobalConfigEntry.m_FTPPassword, ftpPassword);
            return false;
        }

        /// <summary>
        /// The array is passed by ref, so masking redirects the caller's own variable to the shared
        /// mask array. A zero-length array stays as it is.
        /// </summary>
        public static Boolean HideSecureRelevantValues(ref Byte[] preSharedKeyData)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PSK (Byte Array)");
            if (UserHasRoleSecureValuesR())
                return true;
            if (preSharedKeyData == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid PreSharedKey data");
                return false;
            }
            HideStringDES(ref preSharedKeyData);
            return false;
        }

        /// <summary>
        /// Reverts a hidden pre-shared key to the real entry. Depending on <paramref name="isPortPSK"/>, the port or the user PSK table is read.
        /// </summary>
        public static Boolean RevertSecureRelevantValues(Int32 entryId, ref Byte[] preSharedKeyData, Boolean isPortPSK)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "PreShared Key (Byte Array)");
            if (UserHasRoleSecureValuesR())
                return true;
            if (preSharedKeyData == null)
            {
                ClassTrace.TraceWarning("ResetSecureRelevantValues", "Invalid PreSharedKey data");
                return false;
            }
            Byte[] orgPreSharedKey = null;
            // Loads the SIP over TLS key for entryId from the port bundle table or the user table.
            // When several rows come back, the first row's key is used.
            if (isPortPSK)
            {
                Datamanager.DMPortBundle dmPortBundle  = new Datamanager.DMPortBundle();
                Datamanager.DataSetPortBundle dsPortBundle = new Datamanager.DataSetPortBundle();
                try
                {
                    dmPortBundle.FillDataSetWithPSK(dsPortBundle, entryId, Datamanager.PSKType.SIPOVERTLS);
                    if (dsPortBundle.PortPSK.Rows.Count == 0)
                    {
                        ClassTrace.TraceError("ResetSecureRelevantValues", "No port PSK found in database");
                        return false;
                    }
                    orgPreSharedKey = dsPortBundle.PortPSK[0].PSK;
                }
                finally
                {
                    if (dsPortBundle != null)
                        dsPortBundle.Dispose();
                    if (dmPortBundle != null)
                        dmPortBundle.Dispose();
                }
            }
            else
            {
                Datamanager.DMUser dmUser = new Datamanager.DMUser();
                Datamanager.DataSetUser dsUser = new Datamanager.DataSetUser();
                try
                {
                    dmUser.FillDataSetWithPSK(dsUser, entryId, Datamanager.PSKType.SIPOVERTLS);
                    if (dsUser.PSK.Rows.Count == 0)
                    {
                        ClassTrace.TraceError("ResetSecureRelevantValues", "No user PSK found in database");
                        return false;
                    }
                    orgPreSharedKey = dsUser.PSK[0].PSK;
                }
                finally
                {
                    if (dsUser != null)
                        dsUser.Dispose();
                    if (dmUser != null)
                        dmUser.Dispose();
                }
            }
            // A key changed on the client side no longer equals the mask, so it stays as sent.
            RevertHiddenStringDES(ref preSharedKeyData, orgPreSharedKey);
            return false;
        }
        /// <summary>
        /// Hide SipProxyPassword for PortManager.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TPortIPPBX.TPortEnum tPortEnum)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PortManager.TPortEnum");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortEnum == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid PortManager.TPortEnum data");
                return false;
            }
            // Each port entry goes to the per-entry overload, which repeats the role check.
            for (int i = 0; i < tPortEnum.PortEntries.Length; i++)
                HideSecureRelevantValues(tPortEnum.PortEntries[i]);
            return false;
        }

        /// <summary>
        /// Hide SipProxyPassword for PortManager.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TPortIPPBX.TPortEnum.TPortEntry tPortEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PortManager.TPortEnum.TPortEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortEntry == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid PortManager.TPortEnum.TPortEntry data");
                return false;
            }
            // Only parameters whose name equals SIPPassword exactly, with case-sensitive
            // comparison, are masked. Every other parameter value passes through unchanged.
            for (int i = 0; i < tPortEntry.m_TPortParameterEnum.PortParametersEntries.Length; i++)
                if(tPortEntry.m_TPortParameterEnum.PortParametersEntries[i].m_Name.Equals("SIPPassword"))
                    HideStringDES(ref tPortEntry.m_TPortParameterEnum.PortParametersEntries[i].m_ValueBinary);
            return false;
        }

        /// <summary>
        /// Hide SipProxyPassword for IppbxServer.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TIppbxServer.TPortEnum tPortEnum)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "IppbxServer.TPortEnum");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortEnum == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid IppbxServer.TPortEnum data");
                return false;
            }
            for (int i = 0; i < tPortEnum.PortEntries.Length; i++)
                HideSecureRelevantValues(tPortEnum.PortEntries[i]);
            return false;
        }

        /// <summary>
        /// Hide SipProxyPassword for IppbxServer.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TIppbxServer.TPortEnum.TPortEntry tPortEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "IppbxServer.TPortEnum.TPortEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortEntry == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid IppbxServer.TPortEnum.TPortEntry data");
                return false;
            }
            // Same name match as the PortManager overload: only the SIPPassword parameter's binary
            // value is masked.
            for (int i = 0; i < tPortEntry.m_TPortParameterEnum.PortParametersEntries.Length; i++)
                if (tPortEntry.m_TPortParameterEnum.PortParametersEntries[i].m_Name.Equals("SIPPassword"))
                    HideStringDES(ref tPortEntry.m_TPortParameterEnum.PortParametersEntries[i].m_ValueBinary);
            return false;
        }

        /// <summary>
        /// Walks the bundle entries and then each entry's ports, masking through the private
        /// per-port overload.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TPortBundle.TPortBundleEnum tPortBundleEnum)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PortBundle.TPortBundleEnum");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortBundleEnum == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid PortBundle.TPortBundleEnum data");
                return false;
            }
            for (int i = 0; i < tPortBundleEnum.PortBundleEntries.Length; i++)
                HideSecureRelevantValues(tPortBundleEnum.PortBundleEntries[i]);
            return false;
        }

        /// <summary>
        /// The role is checked here again for each bundle entry, even when called from the enum
        /// overload.
        /// </summary>
        public static Boolean HideSecureRelevantValues(TPortBundle.TPortBundleEnum.TPortBundleEntry tPortBundleEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PortBundle.TPortBundleEnum.TPortBundleEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortBundleEntry == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid PortBundle.TPortBundleEnum.TPortBundleEntry data");
                return false;
            }
            for (int i = 0; i < tPortBundleEntry.m_TPortEnum.PortEntries.Length; i++)
                HideSecureRelevantValues(tPortBundleEntry.m_TPortEnum.PortEntries[i]);
            return false;
        }

        /// <summary>
        /// Unlike the PortManager and IppbxServer overloads, every parameter value of the port is
        /// masked, whatever its name. There is no role check here, because the public bundle
        /// overloads have already made it.
        /// </summary>
        private static void HideSecureRelevantValues(TPortBundle.TPortEnum.TPortEntry tPortEntry)
        {
            ClassTrace.TraceVerbose("HideSecureRelevantValues", "PortBundle.TPortEnum.TPortEntry[]");
            if (tPortEntry == null)
            {
                ClassTrace.TraceWarning("HideSecureRelevantValues", "Invalid PortBundle.TPortEnum.TPortEntry data");
                return;
            }
            // The revert path gives every parameter that comes back as the mask its stored value.
            for (int i = 0; i < tPortEntry.m_TPortParameterEnum.PortParametersEntries.Length; i++)
                HideStringDES(ref tPortEntry.m_TPortParameterEnum.PortParametersEntries[i].m_ValueBinary);
        }

        /// <summary>
        /// ref lets array elements be handed to the per-entry overloads by reference. The role is
        /// checked here and again for each bundle entry.
        /// </summary>
        public static Boolean RevertSecureRelevantValues(ref TPortBundle.TPortBundleEnum tPortBundleEnum)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "PortBundle.TPortBundleEnum");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortBundleEnum == null)
            {
                ClassTrace.TraceWarning("ResetSecureRelevantValues", "Invalid PortBundle.TPortBundleEnum object data");
                return false;
            }
            for (int i = 0; i < tPortBundleEnum.PortBundleEntries.Length; i++)
                RevertSecureRelevantValues(ref tPortBundleEnum.PortBundleEntries[i]);
            return false;
        }

        public static Boolean RevertSecureRelevantValues(ref TPortBundle.TPortBundleEnum.TPortBundleEntry tPortBundleEntry)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "PortBundle.TPortBundleEnum.TPortBundleEntry");
            if (UserHasRoleSecureValuesR())
                return true;
            if (tPortBundleEntry == null)
            {
                ClassTrace.TraceWarning("ResetSecureRelevantValues", "Invalid PortBundle.TPortBundleEnum.TPortBundleEntry object data");
                return false;
            }
            for (int i = 0; i < tPortBundleEntry.m_TPortEnum.PortEntries.Length; i++)
                RevertSecureRelevantValues(ref tPortBundleEntry.m_TPortEnum.PortEntries[i]);
            return false;
        }

        /// <summary>
        /// There is no role check here. This method is reached through the public bundle overloads,
        /// which have already checked the role.
        /// </summary>
        private static void RevertSecureRelevantValues(ref TPortBundle.TPortEnum.TPortEntry tPortEntry)
        {
            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "PortBundle.TPortEnum.TPortEntry");
            if (tPortEntry == null)
            {
                ClassTrace.TraceWarning("ResetSecureRelevantValues", "Invalid PortBundle.TPortEnum.TPortEntry object data");
                return;
            }
            // Port ID 0 marks a port that has no stored parameters to restore from.
            if (tPortEntry.m_PortID == 0)
            {
                ClassTrace.TraceInfo("RevertSecureRelevantValues", "PortID is 0. Can not revert values of a new port.");
                return;
            }
            // One data manager serves every parameter lookup of this port and is disposed in
            // finally. Each lookup gets its own dataset, which the using block disposes.
            Datamanager.DMPortManager dmPortManager = new Datamanager.DMPortManager();
            try
            {
                ClassTrace.TraceInfo("RevertSecureRelevantValues", "Revert strings of PortEntry (PortID: {0})", tPortEntry.m_PortID);
                foreach (TPortBundle.TPortParameterEnum.TPortParameterEntry paramEntry in tPortEntry.m_TPortParameterEnum.PortParametersEntries)
                {
                    // Parameters flagged as null and values other than the mask are skipped.
                    // paramEntry is the array element, so assigning through ref updates the entry
                    // itself.
                    if (paramEntry.m_ValueBinary_Is_Null || !IsHiddenStringDES(paramEntry.m_ValueBinary))
                        continue;
                    Byte[] storedValue = null;
                    using (Datamanager.DataSetPortManager dsPortManager = new Datamanager.DataSetPortManager())
                    {
                        // Exactly one row of the parameter's name is expected for the port. With
                        // zero or several rows nothing is restored, and only a verbose trace is
                        // written.
                        dmPortManager.fillDataSetWithPortParameters(dsPortManager, tPortEntry.m_PortID, paramEntry.m_Name);
                        if (dsPortManager.PortParameters.Rows.Count != 1)
                        {
                            ClassTrace.TraceVerbose("RevertSecureRelevantValues", "No {0} PortParametersEntry", paramEntry.m_Name);
                            continue;
                        }
                        foreach (Datamanager.DataSetPortManager.PortParametersRow dmRow in dsPortManager.PortParameters)
                        {
                            // The loop checks the port ID and name again even after filtering, and
                            // it skips a null binary value. Then storedValue stays null, and the
                            // mask would be replaced by null.
                            if (dmRow.PortID == tPortEntry.m_PortID && dmRow.Name == paramEntry.m_Name && !dmRow.IsValueBinaryNull())
                            {
                                storedValue = dmRow.ValueBinary;
                                break;
                            }
                        }
                    }
                    // Example: for port 7 with a masked parameter and one matching stored row that
                    // holds a value, the mask is replaced by that row's bytes. If several rows
                    // were found, the parameter was skipped above and keeps the mask.
                    RevertHiddenStringDES(ref paramEntry.m_ValueBinary, storedValue);
                }
            }
            finally
            {
                if (dmPortManager != null)
                    dmPortManager.Dispose();
            }
        }
    }
}
