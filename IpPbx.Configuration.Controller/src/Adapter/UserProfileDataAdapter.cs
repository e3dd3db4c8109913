/*
 * Reads and writes per-user profile data in two shapes: line key lists, delegated to a
 * LineKeysConfigurator, and named key/value lists stored as ClientUserDataList rows whose entries
 * point at shared ClientUserDataKey rows. Every method opens its own UserProfileContext and
 * disposes it before returning, so nothing is cached between calls. List names come from the enum
 * values' ToString, which is how a request is matched to stored rows. Errors in all methods but
 * GetDefaultOutgoingInternalNumber go through HandleException and its result is thrown.
 */
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Web.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Data.Entity;
using System.Data.SqlClient;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class UserProfileDataAdapter : Common.Controller
    {
        public UserProfileDataAdapter()
        : base()
        {            
        }

        public UserProfileDataAdapter(string connectionString) 
        : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public enum LineKeyListName { @default, Mobile, Mac, ConferenceExecutive }

        public ICollection<LineKeyConfiguration> GetLineKeyConfiguration(int userId, LineKeyListName name)
        {
            try
            {
                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    // Each line key method builds a fresh configurator bound to this context, list
                    // name and user, and the context is disposed once the call returns.
                    LineKeysConfigurator configurator = new LineKeysConfigurator(context, name.ToString(), userId);
                    return configurator.GetLineKeyConfiguration();
                }
            }
            catch(Exception ex)
            {
                throw this.HandleException(ex);
            }            
        }

        public bool PutLineKeyConfiguration(int userId, LineKeyListName name, ICollection<LineKeyConfiguration> lineKeys)
        {
            try
            {
                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    LineKeysConfigurator configurator = new LineKeysConfigurator(context, name.ToString(), userId);
                    return configurator.UpdateLineKeyConfiguration(lineKeys);
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        public int GetMaxLineKeyCount(int userId, LineKeyListName name)
        {
            try
            {
                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    LineKeysConfigurator configurator = new LineKeysConfigurator(context, name.ToString(), userId);
                    return configurator.GetMaxLineKeyCount();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        public void SetMaxLineKeyCount(int userId, LineKeyListName name, int? maxLineKeyCount)
        {
            try
            {
                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    LineKeysConfigurator configurator = new LineKeysConfigurator(context, name.ToString(), userId);
                    configurator.SetMaxLineKeyCount(maxLineKeyCount);
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>
        /// Returns null when the user has no default row; exceptions here reach the caller without
        /// passing through HandleException.
        /// </summary>
        public string GetDefaultOutgoingInternalNumber(int userId)
        {
            using (UserProfileContext context = this.CreateUserProfileContext())
            {
                return context.UserDefaultCallingInternals.Where(x => x.UserID == userId).Select(x => x.DefaultOutgoingInternal).FirstOrDefault();
            }
        }        

        /// <summary>
        /// Names stored in ClientUserDataList.Name; GetFunctionalPermissions is a list name like
        /// the others.
        /// </summary>
        public enum KeyValuePairListName { Main, Mobile, Mac, GetFunctionalPermissions }

        /// <summary>
        /// Upserts the given pairs into the user's named list, creating the list and any unknown
        /// keys on the way, and returns whether anything was added or written.
        /// </summary>
        public bool PutKeyValuePairs(int userId, KeyValuePairListName name, ICollection<ProfileEntry> keyValuePairs)
        {
            try
            {
                bool needSaving = false;
                string nameStr = name.ToString();

                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    ClientUserDataList list = 
                        context.KeyValuePairLists
                        .Where(x => x.UserID == userId && x.Name == nameStr)
                        .Include(x => x.ClientUserDataListEntries)
                        .FirstOrDefault();

                    // A missing list is created with both stamps set to the current UTC time; an
                    // existing one only has Updated refreshed, which marks it modified on every
                    // call.
                    if (list == null)
                    {
                        list = new ClientUserDataList()
                        {
                            UserID = userId,
                            Name = nameStr,
                            Updated = DateTime.UtcNow,
                            Created = DateTime.UtcNow
                        };

                        context.KeyValuePairLists.Add(list);
                        needSaving = true;
                    }
                    else                   
                    {
                        list.Updated = DateTime.UtcNow;
                    }

                    // All keys are loaded once so each pair can look up its key in memory; keys
                    // created below are not added to this list, but a repeated new key in the
                    // input still finds the entry already added to the list.
                    List<ClientUserDataKey> availableKeys = context.Keys.ToList();

                    foreach (ProfileEntry keyValuePair in keyValuePairs)
                    {
                        // Entries are matched by key name, so a key added through this method
                        // appears at most once per list.
                        ClientUserDataListEntry entry = list.ClientUserDataListEntries.Where(x => x.ClientUserDataKey.Name == keyValuePair.Key).FirstOrDefault();

                        if (entry == null)
                        {
                            entry = new ClientUserDataListEntry()
                            {
                                ClientUserDataList = list
                            };

                            ClientUserDataKey key = availableKeys.Where(x => x.Name == keyValuePair.Key).FirstOrDefault();
                            if (key == null)
                            {
                                key = new ClientUserDataKey()
                                {
                                    Name = keyValuePair.Key
                                };

                                context.Keys.Add(key);
                            }

                            entry.ClientUserDataKey = key;
                            list.ClientUserDataListEntries.Add(entry);

                            needSaving = true;
                        }

                        // A missing ValueInt leaves the stored integer untouched, while
                        // ValueString is always overwritten, null included.
                        if (keyValuePair.ValueInt.HasValue)
                        {
                            entry.ValueInt = keyValuePair.ValueInt.Value;
                        }

                        entry.ValueString = keyValuePair.ValueString;
                    }

                    // The list's new Updated stamp alone makes SaveChanges report 1, so only a
                    // count above 1 shows that entries or keys were also written; for example one
                    // changed value plus the list gives 2 and true.
                    needSaving |= context.SaveChanges() > 1;
                }

                return needSaving;
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>
        /// Returns one ProfileEntry per requested key in request order, with defaults for keys the
        /// list lacks; when the list itself does not exist the result is empty rather than filled
        /// with defaults.
        /// </summary>
        public ICollection<ProfileEntry> GetKeyValuePairs(int userId, KeyValuePairListName name, ICollection<string> keys)
        {                                 
            try
            {
                List<ProfileEntry> keyValuePairList = new List<ProfileEntry>();
                string nameStr = name.ToString();

                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    ClientUserDataList list = 
                        context.KeyValuePairLists
                        .Where(x => x.UserID == userId && x.Name == nameStr)
                        .Include(x => x.ClientUserDataListEntries)
                        .FirstOrDefault();

                    if (list != null)
                    {

                        foreach (string key in keys)
                        {
                            ClientUserDataListEntry entry = list.ClientUserDataListEntries.Where(x => x.ClientUserDataKey.Name == key).FirstOrDefault();

                            if (entry != null)
                            {
                                ProfileEntry pair = new ProfileEntry()
                                {
                                    Key = key,
                                    ValueInt = entry.ValueInt,
                                    ValueString = entry.ValueString
                                };

                                keyValuePairList.Add(pair);
                            }
                            else
                            {
                                // Default for a key with no stored entry: ValueInt is 1 only for
                                // the Permission.LastLoginInformation key name and 0 otherwise,
                                // and ValueString is empty.
                                ProfileEntry pair = new ProfileEntry()
                                {
                                    Key = key,
                                    ValueInt = key.Equals(Permission.LastLoginInformation.ToString()) ? 1 : 0,
                                    ValueString = string.Empty
                                };

                                keyValuePairList.Add(pair);
                            }
                        }
                    }
                }

                return keyValuePairList;
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>
        /// Lists the key names stored in the user's named list, or an empty list when no such list
        /// exists.
        /// </summary>
        public ICollection<string> GetAllKeys(int userId, KeyValuePairListName name)
        {            
            try
            {               
                string nameStr = name.ToString();
                using (UserProfileContext context = this.CreateUserProfileContext())
                {
                    ClientUserDataList list = 
                        context.KeyValuePairLists
                        .Where(x => x.UserID == userId && x.Name == nameStr)
                        .Include(x => x.ClientUserDataListEntries)
                        .FirstOrDefault();

                    if (list != null)
                    {
                        // ToList materializes the names before the context is disposed at the end
                        // of the using block.
                        return list.ClientUserDataListEntries.Select(x => x.ClientUserDataKey.Name).ToList();
                    }
                }

                return new List<string>();
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }             
        }

    }
}
