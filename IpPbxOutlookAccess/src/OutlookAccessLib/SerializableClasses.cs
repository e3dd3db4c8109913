/*
 * Turns a cached contact into COM-visible objects that callers read through fixed dispatch ids.
 * ContactDataEntryWrapper copies the contact's name, company and department, then builds three
 * arrays from its phone numbers, e-mail addresses and fax numbers. Entries with no number are
 * dropped, and the rest are given sequential ids. Phone descriptions lose an " (Outlook)" suffix,
 * and e-mail domains are converted to their Unicode form. ContactDataEntryCollectionWrapper lists
 * such entries for COM clients, with a count, an enumerator and an indexer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using IpPbx.Client.Interfaces;
using System.Runtime.InteropServices;

namespace OutlookAccessLib
{
    [ComVisible(true)]
    [Guid("0F1DC414-6EEA-43C1-81A9-0A25DCF63B25")]
    public class ContactDataEntryCollectionWrapper : IpPbx.Client.Interfaces.IContactDataEntryCollection, System.Collections.IEnumerable
    {
        public int Count
        {
            [DispId(1)]
            get => ContactDataList.Count;
        }

        /// <summary>
        /// Dispatch id -4 is the standard COM enumerator id, which lets COM clients loop over the
        /// collection with For Each.
        /// </summary>
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return ContactDataList.GetEnumerator();
        }

        public IList<ContactDataEntryWrapper> ContactDataList { get; private set; } = new List<ContactDataEntryWrapper>();

        /// <summary>
        /// Dispatch id 0 makes this the default member, and the index is 1-based: an index of 1
        /// returns ContactDataList[0]. Convert.ToInt32 accepts the variant types that COM clients
        /// pass.
        /// </summary>
        [DispId(0)]
        public object Item(object index)
        {
            return ContactDataList[Convert.ToInt32(index) - 1];
        }
    }

    [ComVisible(true)]
    [Guid("6D6DD060-0C3A-48A7-8DB1-C32823EF2AEC")]
    public class ContactDataEntryWrapper : IpPbx.Client.Interfaces.IContactDataEntry
    {
        private readonly GenericNameValueItem[] phoneNumbers;
        private readonly GenericNameValueItem[] emails;
        private readonly GenericNameValueItem[] faxNumbers;

        /// <summary>
        /// The contact must be non-null, since its fields are read at once. Apostrophes are removed
        /// from the display name.
        /// </summary>
        public ContactDataEntryWrapper(string pluginId, string pluginDisplayName, ContactWrapper contact)
        {
            ContactPluginID        = pluginId;
            ContactID              = contact.EntryId;
            DisplayName            = contact.Name?.Replace("'", "");
            Company                = contact.Company;
            Department             = contact.Department;
            Comment                = string.Empty;
            ContactPictureMeta     = string.Empty;
            ContactPicturePath     = string.Empty;
            DatabaseName           = contact.EntryType;
            ContactPluginDisplayName = pluginDisplayName;

            var numbers = new List<GenericNameValueItem>();

            // Ids count only the entries that are kept: numbers "", "123", "456" give the ids "0"
            // and "1".
            var lz = 0;
            if (contact.Numbers != null)
            {
                foreach (var num in contact.Numbers)
                {
                    if (string.IsNullOrEmpty(num.Number))
                        continue;

                    numbers.Add(new GenericNameValueItem(lz.ToString(), StripOutlook(num.Description), num.Number));
                    lz++;
                }
            }

            // ToArray copies the list, so the same list can be cleared and reused for e-mails and
            // then faxes.
            phoneNumbers = numbers.ToArray();

            numbers.Clear();
            lz = 0;

            if (contact.EmailAddresses != null)
            {
                foreach (var mail in contact.EmailAddresses)
                {
                    if (string.IsNullOrEmpty(mail.Number))
                        continue;

                    numbers.Add(new GenericNameValueItem(lz.ToString(), mail.Description, LocalizeEmailAddress(mail.Number)));
                    lz++;
                }
            }
            emails = numbers.ToArray();

            lz = 0;
            numbers.Clear();

            if (contact.FaxNumbers != null)
            {
                foreach (var fax in contact.FaxNumbers)
                {
                    if (string.IsNullOrEmpty(fax.Number))
                        continue;
                    numbers.Add(new GenericNameValueItem(lz.ToString(), fax.Description, fax.Number));
                    lz++;
                }
            }
            faxNumbers = numbers.ToArray();
        }
        /// <summary>
        /// True when any of the three arrays has an entry.
        /// </summary>
        public bool HasAtLeastOneNumber => !(phoneNumbers.Length == 0 && emails.Length == 0) || faxNumbers.Length != 0;

        [DispId(1)]
        public string ContactPluginID { get; }

        [DispId(2)]
        public string ContactID { get; }

        /// <summary>
        /// Each array is returned as object so that COM marshals it as a variant array.
        /// </summary>
        [DispId(3)]
        public object PhoneNumbers => phoneNumbers;

        [DispId(4)]
        public object EMails => emails;

        [DispId(5)]
        public string DisplayName { get; }

        [DispId(6)]
        public string Company { get; }

        [DispId(7)]
        public string Department { get; }

        [DispId(8)]
        public string Comment { get; }

        [DispId(9)]
        public string ContactPictureMeta { get; }

        [DispId(10)]
        public string ContactPicturePath { get; }

        [DispId(11)]
        public object FaxNumbers => faxNumbers;

        [DispId(12)]
        public string DatabaseName { get; }

        [DispId(13)]
        public string ContactPluginDisplayName { get; }

        /// <summary>
        /// Expects a non-null description and cuts everything from the first " (Outlook)" onward,
        /// ignoring case: "Business (Outlook)" becomes "Business".
        /// </summary>
        private string StripOutlook(string szDesc)
        {
            var nx = szDesc.IndexOf(" (Outlook)", StringComparison.CurrentCultureIgnoreCase);
            if (nx >= 0)
            {
                return szDesc.Substring(0, nx);
            }

            return szDesc;
        }

        /// <summary>
        /// Only the part after the first "@" is converted from its IDN ASCII form to Unicode, and
        /// the local part is kept as written. An address without "@", a domain that IdnMapping
        /// rejects, or an empty result returns the address unchanged.
        /// </summary>
        private string LocalizeEmailAddress(string email)
        {
            if (string.IsNullOrEmpty(email))
                return email;

            var i = email.IndexOf("@", StringComparison.CurrentCulture);

            if (i >= 0)
            {
                var idn = new IdnMapping();
                string unicode;
                try
                {
                    unicode = idn.GetUnicode(email.Substring(i + 1));
                }
                catch (ArgumentException)
                {
                    return email;
                }
                if (!string.IsNullOrEmpty(unicode))
                    return email.Substring(0, i + 1) + unicode;
            }

            return email;
        }
    }
}
