/*
 * Keeps the Outlook add-in options in the current user's registry by reflection: each public bool
 * or int property of OutlookAddinOptions maps to a value of the same name under the options key,
 * and the contact folder dictionary maps to one subkey per entry. LoadSettings starts from a fresh
 * options object and overwrites only what it can read. SaveSettings writes the same layout back,
 * and LoadGalSettings reads one limit from its own subkey. Registry and conversion errors never
 * reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Microsoft.Win32;

namespace IpPbx.Client.Plugin.Outlook.RegistrySettings
{
    /// <summary>
    /// Loads and saves the options in the current user's registry, one value per option (booleans as DWORD 0/1),
    /// the contact folders as one subkey each under "ContactFolders". A value that cannot be read keeps its
    /// default and its exception (Data["Extra"] = the value's name) is added to the caller's collection.
    /// </summary>
    public static class AddinOptionsProvider
    {
        public const string ContactFoldersKeyName = "ContactFolders";
        private const string GalKeyName = "GlobalAddressList";

        public static RegistryHive RegHive => RegistryHive.CurrentUser;

        /// <summary>
        /// The options key below the hive; the OEM name comes from the shared settings section of the .config.
        /// </summary>
        public static string GetRegKeyPathAddInOptions()
        {
            // Any step of this lookup may be absent, and any gap, including a missing section,
            // falls back to the built-in name instead of throwing.
            string oemName = (ConfigurationManager.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings") as ClientSettingsSection)?.Settings?.Get("OEMName")?.Value?.ValueXml?.InnerText ?? "Velvodex";
            return "Software\\" + oemName + "\\VelvodexIt!\\CurrentVersion\\Options\\OutlookAddin";
        }

        private static RegistryKey OpenBaseKey()
        {
            return RegistryKey.OpenBaseKey(RegHive, RegistryView.Default);
        }

        public static OutlookAddinOptions LoadSettings(ICollection<Exception> exceptions)
        {
            var options = new OutlookAddinOptions();
            try
            {
                using (RegistryKey hive = OpenBaseKey())
                using (RegistryKey key = hive.OpenSubKey(GetRegKeyPathAddInOptions()))
                {
                    // A missing options key is not an error: the defaults are returned and nothing
                    // is added to the collection.
                    if (key == null) return options;

                    foreach (PropertyInfo property in typeof(OutlookAddinOptions).GetProperties())
                    {
                        // Only bool and int properties are stored; properties of other types keep
                        // their defaults on load and are skipped on save.
                        if (property.PropertyType != typeof(bool) && property.PropertyType != typeof(int)) continue;
                        object value = key.GetValue(property.Name);
                        if (value == null) continue;
                        try
                        {
                            // Convert.ToInt32 takes the DWORD directly and also accepts a numeric
                            // string value. Any non-zero number becomes true for a bool, so 5
                            // reads as true. A value that fails to convert is reported under its
                            // own name, and the loop goes on.
                            int number = Convert.ToInt32(value);
                            property.SetValue(options, property.PropertyType == typeof(bool) ? (object)(number != 0) : number);
                        }
                        catch (Exception e)
                        {
                            e.Data["Extra"] = property.Name;
                            exceptions?.Add(e);
                        }
                    }

                    using (RegistryKey folders = key.OpenSubKey(ContactFoldersKeyName))
                    {
                        if (folders != null)
                        {
                            foreach (string path in folders.GetSubKeyNames())
                            {
                                using (RegistryKey folder = folders.OpenSubKey(path))
                                {
                                    // The subkey name becomes the dictionary key; a missing value,
                                    // or a subkey that cannot be opened, gives null parts in the
                                    // pack.
                                    options.EnsureContactFolders()[path] = new OutlookFolderIdPack(
                                        folder?.GetValue("EntryId") as string, folder?.GetValue("StoreId") as string,
                                        folder?.GetValue("Name") as string);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Options read before the failure stay in the returned object, so the caller can
                // get a partly loaded result together with the exception.
                e.Data["Extra"] = GetRegKeyPathAddInOptions();
                exceptions?.Add(e);
            }
            return options;
        }

        public static void SaveSettings(OutlookAddinOptions options, ICollection<Exception> exceptions)
        {
            if (options == null) return;
            try
            {
                using (RegistryKey hive = OpenBaseKey())
                using (RegistryKey key = hive.CreateSubKey(GetRegKeyPathAddInOptions()))
                {
                    foreach (PropertyInfo property in typeof(OutlookAddinOptions).GetProperties())
                    {
                        if (property.PropertyType != typeof(bool) && property.PropertyType != typeof(int)) continue;
                        try
                        {
                            object value = property.GetValue(options);
                            // Both types are written as DWORD, with booleans as 1 or 0, which is
                            // what LoadSettings reads back.
                            key.SetValue(property.Name, value is bool b ? (b ? 1 : 0) : (int)value, RegistryValueKind.DWord);
                        }
                        catch (Exception e)
                        {
                            e.Data["Extra"] = property.Name;
                            exceptions?.Add(e);
                        }
                    }

                    // The folder subtree is removed before it is rewritten, so folders dropped
                    // from the dictionary do not survive; false stops a missing subtree from
                    // throwing.
                    key.DeleteSubKeyTree(ContactFoldersKeyName, false);
                    // A null dictionary leaves no folder subkey, so the next load starts without
                    // contact folders.
                    if (options.ContactFolders == null) return;
                    using (RegistryKey folders = key.CreateSubKey(ContactFoldersKeyName))
                    {
                        foreach (KeyValuePair<string, OutlookFolderIdPack> pair in options.ContactFolders)
                        {
                            using (RegistryKey folder = folders.CreateSubKey(pair.Key))
                            {
                                // Null parts are stored as empty strings, so after a round trip
                                // they load as empty strings, not null.
                                folder.SetValue("EntryId", pair.Value?.EntryId ?? string.Empty);
                                folder.SetValue("StoreId", pair.Value?.StoreId ?? string.Empty);
                                folder.SetValue("Name", pair.Value?.Name ?? string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.Data["Extra"] = GetRegKeyPathAddInOptions();
                exceptions?.Add(e);
            }
        }

        public static GalOptions LoadGalSettings(ICollection<Exception> exceptions)
        {
            var options = new GalOptions();
            try
            {
                using (RegistryKey hive = OpenBaseKey())
                using (RegistryKey key = hive.OpenSubKey(GetRegKeyPathAddInOptions() + "\\" + GalKeyName))
                {
                    // A missing GAL subkey gives a null key and a null value, so the default limit
                    // stays.
                    object value = key?.GetValue(nameof(GalOptions.GlobalAddressListLimit));
                    if (value != null)
                        options.GlobalAddressListLimit = Convert.ToInt32(value);
                }
            }
            catch (Exception e)
            {
                e.Data["Extra"] = nameof(GalOptions.GlobalAddressListLimit);
                exceptions?.Add(e);
            }
            return options;
        }
    }
}
