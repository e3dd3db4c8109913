/*
 * Rewrites the old and new values of each change entry into readable text, choosing the conversion
 * by the entry's foreign key type and, for media encryption, by its kind of change. Call profile
 * ids are looked up in a cache that is filled from a database value list the first time a call
 * profile entry is processed. Enum-backed numbers become enum member names, and login device flags
 * become a comma-separated list of names. A value is converted only if its boxed type matches the
 * type expected for that case; anything else is left as it is.
 */
using System.Collections.Generic;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Parsing;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using System;
using System.Data;
using System.Text;

namespace RenviLix.ChangeManagement.Logging
{
    /// <summary>
    /// Class for writing changes in global configuration data to the change log.
    /// </summary>
    public class GlobalConfigChangeLog : ChangeLog
    {
        /// <summary>
        /// Holds call profile id to name pairs; stays null until the first call profile entry, then
        /// is filled once and kept for the life of this instance.
        /// </summary>
        protected Dictionary<int, string> callProfiles;

        /// <summary>
        /// Preload all call profile names. These will be mapped later when writing the log.
        /// </summary>
        private void LoadAllCallProfileNames()
        {
            // The null check makes the database read happen once per instance, so profiles renamed
            // in the database later are not seen here.
            if (callProfiles == null)
            {
                callProfiles = new Dictionary<int, string>(20);
                DMUser dmUser = new DMUser();
                // Reads only the first table, taking column 0 as the int id and column 1 as the
                // string name; a row holding other types there throws an InvalidCastException.
                DataSet df = dmUser.getValueLists(DMUser.ValueLists.Codecs);
                foreach (DataRow row in df.Tables[0].Rows)
                {
                    int id = (int)row[0];
                    // The indexer is used instead of Add, so a repeated id keeps the name from the
                    // last row instead of throwing.
                    callProfiles[id] = (string)row[1];
                }
            }
        }

        /// <summary>
        /// Preprocess the change log before writing it to the database.
        /// </summary>
        /// <param name="change">A change log entry</param>
        protected override void Proccess(Change change)
        {
            // Foreign key types with no case here leave the entry untouched.
            switch (change.ForeignKey)
            {
                case Change.ForeignKeyType.CallProfile:
                {
                    // Loading here, not in the constructor, means entries of other types never
                    // trigger the database read.
                    LoadAllCallProfileNames();
                    String name;
                    
                    // It is assumed that the NewValue and the OldValue are the identifiers that need mapping into
                    // human reable forms
                    if (change.NewValue is int && callProfiles.TryGetValue((int)change.NewValue, out name))
                        change.NewValue = name;
                    // A null or non-int value is left as it is. An id that is not in the cache is
                    // left as the number.
                    if (change.OldValue is int && callProfiles.TryGetValue((int)change.OldValue, out name))
                        change.OldValue = name;
                    break;
                }

                case Change.ForeignKeyType.MediaEncryptionType:
                {
                    // String values are overwritten with this marker, so the log records only that
                    // a string value changed, not its content.
                    const string hasChanged = "Change::HasChanged";
                    
                    // The kind of change picks the enum and the boxed type it needs: int for SIP
                    // security mode, short for SIP TLS and for the default case.
                    switch (change.KindOfChange)
                    {
                        case KindOfChange.GlobalSecurityModeSIPChanged:
                        {
                        
                            // Unboxing needs the exact type, so a short or long here fails the
                            // check and is kept as is; a number with no enum member is written as
                            // its digits, e.g. an undefined 7 gives "7".
                            if (change.OldValue != null && change.OldValue is int)
                            {
                                change.OldValue = ((OptionalNegotiationType)(int)change.OldValue).ToString();
                            }
                            else if (change.OldValue != null && change.OldValue is string)
                            {
                                change.OldValue = hasChanged;
                            }
                    
                            if (change.NewValue != null && change.NewValue is int)
                            {
                                change.NewValue = ((OptionalNegotiationType)(int)change.NewValue).ToString();
                            }
                            else if (change.NewValue != null && change.NewValue is string)
                            {
                                change.NewValue = hasChanged;
                            }

                            break;
                        }
                        // Unlike the SIP case, this one expects short values, so a boxed int is
                        // left unconverted.
                        case KindOfChange.GlobalSecurityModeSIPTlsChanged:
                        {
                            if (change.OldValue != null && change.OldValue is short)
                            {
                                change.OldValue = ((OptionalForcedNegotiationType)(short)change.OldValue).ToString();
                            }
                            else if (change.OldValue != null && change.OldValue is string)
                            {
                                change.OldValue = hasChanged;
                            }
                    
                            if (change.NewValue != null && change.NewValue is short)
                            {
                                change.NewValue = ((OptionalForcedNegotiationType)(short)change.NewValue).ToString();
                            }
                            else if (change.NewValue != null && change.NewValue is string)
                            {
                                change.NewValue = hasChanged;
                            }

                            break;
                        }
                        // Only short values are converted here; strings are kept as they are, with
                        // no marker.
                        default:
                        {
                            // media encryption type from users.EnabledModeA
                            if (change.OldValue != null && change.OldValue is short)
                            {
                                change.OldValue = ((UserMediaEncryptionType)(short)change.OldValue).ToString();
                            }

                            if (change.NewValue != null && change.NewValue is short)
                            {
                                change.NewValue = ((UserMediaEncryptionType)(short)change.NewValue).ToString();
                            }

                            break;
                        }
                    }
                    break;
                }

                // The remaining cases share one pattern: a boxed byte becomes the name of the
                // matching enum member, and any other type is left alone.
                case Change.ForeignKeyType.VoiceMailRecCodec:
                {
                    if (change.OldValue != null && change.OldValue is byte)
                        change.OldValue = ((RecordingCodec) (byte) change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is byte)
                        change.NewValue = ((RecordingCodec) (byte) change.NewValue).ToString();
                    break;
                }

                // Login device types are treated as bit flags, so one byte can name several device
                // types at once.
                case Change.ForeignKeyType.LoginDeviceType:
                {
                    if (change.OldValue != null && change.OldValue is byte)
                        change.OldValue = getLoginDeviceTypeString((byte) change.OldValue);
                    if (change.NewValue != null && change.NewValue is byte)
                        change.NewValue = getLoginDeviceTypeString((byte) change.NewValue);
                    break;
                }

                case Change.ForeignKeyType.SIPAuthMode:
                {
                    if (change.OldValue != null && change.OldValue is byte)
                        change.OldValue = ((SIPAuthMode) (byte) change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is byte)
                        change.NewValue = ((SIPAuthMode) (byte) change.NewValue).ToString();
                    break;
                }

                case Change.ForeignKeyType.RecDirections:
                {
                    if (change.OldValue != null && change.OldValue is byte)
                        change.OldValue = ((SRecDirection) (byte) change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is byte)
                        change.NewValue = ((SRecDirection) (byte) change.NewValue).ToString();
                    break;
                }

                case Change.ForeignKeyType.DefaultPasswordPolicyEnabled:
                {
                    if (change.OldValue != null && change.OldValue is byte)
                        change.OldValue = ((DefaultPasswordPolicyEnabled) (byte) change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is byte)
                        change.NewValue = ((DefaultPasswordPolicyEnabled) (byte) change.NewValue).ToString();
                    break;
                }

                case Change.ForeignKeyType.LogCDRMode:
                {
                    if (change.OldValue != null && change.OldValue is byte)
                        change.OldValue = ((SLogCDRMode)(byte)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is byte)
                        change.NewValue = ((SLogCDRMode)(byte)change.NewValue).ToString();
                    break;
                }
            }
        }
        
        /// <summary>
        /// Walks every LoginDeviceType member and keeps each one that shares at least one bit with
        /// the value. For example, with members worth 1 and 2, an input of 3 yields both names
        /// joined by ", ", and an input of 0 yields an empty string. A member worth 0 never
        /// matches, and a member made of several bits matches if any one of them is set.
        /// </summary>
        private static string getLoginDeviceTypeString(byte value)
        {
            var valueList = System.Enum.GetValues(typeof(LoginDeviceType));
            StringBuilder result = new StringBuilder(100);

            foreach (LoginDeviceType e in valueList)
            {
                if (0 < ((byte)e & value))
                {
                    // The separator goes before every name except the first, so the result has no
                    // leading or trailing comma.
                    if (0 < result.Length)
                        result.Append(", ");
                    result.Append(e.ToString());
                }
            }
            return result.ToString();
        }
    }
}
