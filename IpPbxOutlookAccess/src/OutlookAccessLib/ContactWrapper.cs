/*
 * Builds a searchable copy of one contact, from an Outlook ContactItem or from a global address
 * list entry, and answers number and text searches against it. Phone numbers are reduced to their
 * digits and stored reversed, so matching the end of a number becomes matching the start of a
 * string. Fax numbers and e-mail values are kept as given and are never searched. FindNumber
 * scores a caller number against the stored numbers, while FindFragment and GetNumbersFromFragment
 * serve partial input. MakeObsolete empties the wrapper so that every later search finds nothing.
 * EntryId is a hash of the source id.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Client.Helpers;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace OutlookAccessLib
{
    public class ContactWrapper
    {
        static readonly STraceInfo Log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof(ContactWrapper), true);

        /// <summary>
        /// Static, and read only by the ContactItem constructor; the global list constructor adds
        /// its e-mail value regardless of this flag.
        /// </summary>
        static bool loadEMailAddresses = true;

        /// <summary>
        /// These keys are stored as DescriptionId and are looked up in the resource manager when
        /// Description is read.
        /// </summary>
        const string IDS_BusinessTelephoneNumber = "IDS_BusinessTelephoneNumber";
        const string IDS_Business2TelephoneNumber = "IDS_Business2TelephoneNumber";
        const string IDS_HomeTelephoneNumber = "IDS_HomeTelephoneNumber";
        const string IDS_Home2TelephoneNumber = "IDS_Home2TelephoneNumber";
        const string IDS_MobileTelephoneNumber = "IDS_MobileTelephoneNumber";
        const string IDS_BusinessFaxNumber = "IDS_BusinessFaxNumber";
        const string IDS_HomeFaxNumber = "IDS_HomeFaxNumber";
        const string IDS_OtherFaxNumber = "IDS_OtherFaxNumber";
        const string IDS_AssistantTelephoneNumber = "IDS_AssistantTelephoneNumber";
        const string IDS_CallbackTelephoneNumber = "IDS_CallbackTelephoneNumber";
        const string IDS_CarTelephoneNumber = "IDS_CarTelephoneNumber";
        const string IDS_ISDNNumber = "IDS_ISDNNumber";
        const string IDS_OtherTelephoneNumber = "IDS_OtherTelephoneNumber";
        const string IDS_PagerNumber = "IDS_PagerNumber";
        const string IDS_PrimaryTelephoneNumber = "IDS_PrimaryTelephoneNumber";
        const string IDS_RadioTelephoneNumber = "IDS_RadioTelephoneNumber";
        const string IDS_CompanyMainTelephoneNumber = "IDS_CompanyMainTelephoneNumber";

        const string IDS_Email1Address = "IDS_Email1Address";
        const string IDS_Email2Address = "IDS_Email2Address";
        const string IDS_Email3Address = "IDS_Email3Address";

        /// <summary>
        /// GetNumbersFromFragment treats a fragment made only of these characters as a number; any
        /// other fragment is matched against Name.
        /// </summary>
        const string SEARCH_IN_DIGITS = "0123456789+#";

        public List<NumberWithDescriptionAndReverse> Numbers { get; set; }
        public List<NumberWithDescription> FaxNumbers { get; set; }
        public List<NumberWithDescription> EmailAddresses { get; set; }

        /// <summary>
        /// True after either filling constructor and false after the parameterless one;
        /// MakeObsolete does not change it.
        /// </summary>
        [XmlIgnore]
        public bool WorthKeeping { get; private set; }

        [XmlIgnore]
        public bool IsObsolete { get; private set; }

        public string EntryId { get; set; }
        public bool IsGlobal { get; set; }
        public string Name { get; set; }
        public string StoreId { get; set; }
        public string OutlookEntryId { get; set; }
        /// <summary>
        /// Get-only, so only the constructors can set it, and XmlSerializer does not write it.
        /// </summary>
        public string EntryType { get; }
        public string Company { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Set by any stored phone number and by any non-empty fax or e-mail value; MakeObsolete
        /// clears it.
        /// </summary>
        public bool HasNonEmptyNumbers { get; set; }

        /// <summary>
        /// The lists and Name start out non-null, so searches and serialization never meet a null
        /// collection.
        /// </summary>
        public ContactWrapper()
        {
            Numbers = new List<NumberWithDescriptionAndReverse>();
            FaxNumbers = new List<NumberWithDescription>();
            EmailAddresses = new List<NumberWithDescription>();
            Name = string.Empty;
        }

        public ContactWrapper(Microsoft.Office.Interop.Outlook.ContactItem contact, string storeId)
            : this()
        {
            // Both checks run before any field is set. Past them, a failure while reading contact
            // properties is traced and leaves a partly filled wrapper.
            if (contact == null)
                throw new ArgumentNullException(nameof(contact));

            if (contact.EntryID == null)
                throw new ArgumentException("Contact.EntryID should not be empty");

            IsObsolete = false;
            IsGlobal = false;
            WorthKeeping = true;
            StoreId = storeId;

            try
            {
                OutlookEntryId = contact.EntryID;
                EntryId = GetHashKey(OutlookEntryId);
                EntryType = "Outlook";
                Company = contact.CompanyName;
                Department = contact.Department;

                // FileAs is preferred and FullName is the fallback; a null result becomes the
                // empty string.
                Name = contact.FileAs ?? contact.FullName ?? string.Empty;
                if (!string.IsNullOrEmpty(Name))
                {
                    // Multi-line names are flattened: A, line break, B becomes "A (B)", and three
                    // or more lines are joined with single spaces.
                    string[] splitted = Name.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    if (splitted.Length == 2)
                    {
                        Name = splitted[0] + " (" + splitted[1] + ")";
                    }
                    else if (splitted.Length > 2)
                    {
                        Name = string.Join(" ", splitted);
                    }
                }

                // Only these phone fields go through digit cleaning and so take part in number
                // searches; empty fields add nothing.
                AddCleanReversedNumbers(contact.BusinessTelephoneNumber, IDS_BusinessTelephoneNumber);
                AddCleanReversedNumbers(contact.Business2TelephoneNumber, IDS_Business2TelephoneNumber);
                AddCleanReversedNumbers(contact.HomeTelephoneNumber, IDS_HomeTelephoneNumber);
                AddCleanReversedNumbers(contact.Home2TelephoneNumber, IDS_Home2TelephoneNumber);
                AddCleanReversedNumbers(contact.MobileTelephoneNumber, IDS_MobileTelephoneNumber);

                AddCleanReversedNumbers(contact.AssistantTelephoneNumber, IDS_AssistantTelephoneNumber);
                AddCleanReversedNumbers(contact.CallbackTelephoneNumber, IDS_CallbackTelephoneNumber);
                AddCleanReversedNumbers(contact.CarTelephoneNumber, IDS_CarTelephoneNumber);
                AddCleanReversedNumbers(contact.ISDNNumber, IDS_ISDNNumber);
                AddCleanReversedNumbers(contact.OtherTelephoneNumber, IDS_OtherTelephoneNumber);
                AddCleanReversedNumbers(contact.PagerNumber, IDS_PagerNumber);
                AddCleanReversedNumbers(contact.PrimaryTelephoneNumber, IDS_PrimaryTelephoneNumber);
                AddCleanReversedNumbers(contact.RadioTelephoneNumber, IDS_RadioTelephoneNumber);
                AddCleanReversedNumbers(contact.CompanyMainTelephoneNumber, IDS_CompanyMainTelephoneNumber);
                // A fax or e-mail slot is added even when its value is empty.
                AddFaxNumber(contact.BusinessFaxNumber, IDS_BusinessFaxNumber);
                AddFaxNumber(contact.HomeFaxNumber, IDS_HomeFaxNumber);
                AddFaxNumber(contact.OtherFaxNumber, IDS_OtherFaxNumber);

                if (loadEMailAddresses)
                {
                    AddEmailAddress(contact.Email1DisplayName, IDS_Email1Address);
                    AddEmailAddress(contact.Email2DisplayName, IDS_Email2Address);
                    AddEmailAddress(contact.Email3DisplayName, IDS_Email3Address);
                }
            }
            catch (Exception e)
            {
                Log.TraceException(e, true);
            }
        }

        public ContactWrapper(IpPbxGlobalAddressListEntry entry)
            : this()
        {
            IsObsolete = false;
            IsGlobal = true;
            WorthKeeping = true;
            // "@" marks the store of global entries.
            StoreId = "@";

            // With a null entry the wrapper stays empty but is still marked as worth keeping.
            if (entry != null)
            {
                Name = entry.Name ?? string.Empty;
                OutlookEntryId = entry.EntryId;
                EntryId = GetHashKey(OutlookEntryId);
                EntryType = entry.EntryType;
                Company = entry.Company;
                Department = entry.Department;
                AddEmailAddress(entry.EMailAddress, IDS_Email1Address);
                AddCleanReversedNumbers(entry.BusinessPhone, IDS_BusinessTelephoneNumber);
                AddCleanReversedNumbers(entry.Business2Phone, IDS_Business2TelephoneNumber);
                AddCleanReversedNumbers(entry.HomePhone, IDS_HomeTelephoneNumber);
                AddCleanReversedNumbers(entry.Home2Phone, IDS_Home2TelephoneNumber);
                AddCleanReversedNumbers(entry.MobilePhone, IDS_MobileTelephoneNumber);
                AddFaxNumber(entry.BusinessFax, IDS_BusinessFaxNumber);
                AddFaxNumber(entry.HomeFax, IDS_HomeFaxNumber);
                AddFaxNumber(entry.PrimaryFax, IDS_OtherFaxNumber);
            }
            else
            {
                Log.TraceError("Attempt to create a ContactWrapper with null Entry");
            }
        }

        /// <summary>
        /// Returns -1 for no match, 0 for an exact match, and otherwise how many extra leading
        /// digits the best stored number has beyond cleanNumber, so lower is better. Example:
        /// stored digits 0441234567 (reversed 7654321440) and a search for 1234567 (reversed
        /// 7654321) match at the start, giving position 10 - 7 = 3, so the score is 3. A search for
        /// 567 gives position 7 with only three digits, so it is not a hit.
        /// </summary>
        public int FindNumber(string cleanNumber, bool exactMatch, bool searchInTrunk, out ContactWrapperExtract extract)
        {
            extract = null;

            int score = -1;
            if (IsObsolete || string.IsNullOrEmpty(cleanNumber))
            {
                return score;
            }

            string reversedNumber = StringExtensions.Reverse(cleanNumber);
            bool found = false;
            // Starts high so that the first qualifying position always replaces it.
            int bestScore = 100000; // somewhere beyond...
            foreach (NumberWithDescriptionAndReverse number in Numbers)
            {
                // searchInTrunk is used for emergeny calls.
                var numberToSearch = searchInTrunk ? number.TrunkRev : number.CleanRev;
                // Exact mode takes the first identical stored number and stops, since no score can
                // be lower than 0.
                if (exactMatch)
                {
                    // the reversed digits has to be identical to the number
                    if (reversedNumber.Equals(numberToSearch, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bestScore = 0;
                        found = true;
                        break;
                    }
                }
                else
                {
                    // every reversed digit has to be equal unto the last digit of the number + the calculated position
                    if (numberToSearch.IndexOf(reversedNumber, StringComparison.CurrentCultureIgnoreCase) != 0)
                        continue;

                    int position = numberToSearch.Length - reversedNumber.Length;
                    // the score is inverse to the position (the more to the beginning the less)
                    // make sure that there is only a hit if either the searched number has four digits or
                    // if the numbers are identical (not only one is found in the other)
                    if (position < bestScore && (reversedNumber.Length > 3 || position == 0))
                    {
                        bestScore = position;
                        found = true;
                    }
                }
            }

            if (found)
            {
                score = bestScore;
                // Current state does not permit us to get access to those COM classes,
                // so we extract the key information in a separate class
                extract = new ContactWrapperExtract(this.EntryId, this.OutlookEntryId, this.StoreId, this.Name);
            }

            return score;
        }

        /// <summary>
        /// Matches a case-insensitive substring of Name, or the fragment anywhere in a number's
        /// digits. Reversing both sides keeps substrings intact, so 234, reversed to 432, is found
        /// in 7654321440. Fax and e-mail values are not searched.
        /// </summary>
        public bool FindFragment(string fragment)
        {
            if (IsObsolete || string.IsNullOrEmpty(fragment)) return false;

            if (!string.IsNullOrEmpty(Name) && Name.IndexOf(fragment, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;

            fragment = fragment.Reverse();

            return Numbers.Any(n => n.CleanRev.IndexOf(fragment, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        public Collection<NamedNumberWithDescription> GetNumbersFromFragment(string fragment, bool searchInNumbers = true)
        {
            var possibleNumbers = new Collection<NamedNumberWithDescription>();

            if (string.IsNullOrEmpty(fragment))
            {
                Log.TraceInfo($"Attempt to GetNumbersFrom empty Fragment for Contact {Name}. Ignoring.");
                return possibleNumbers;
            }

            if (IsObsolete)
            {
                Log.TraceInfo($"Contact {Name } is obsolete");
                return possibleNumbers;
            }

            // Number mode returns only the numbers whose digits contain the fragment. Name mode
            // returns every phone number of the contact once Name contains the fragment. Passing
            // searchInNumbers as false forces name mode even for digit input.
            if (searchInNumbers && fragment.All(c => SEARCH_IN_DIGITS.Contains(c)))
            {
                Log.TraceVerbose($"GetNumbersFromFragment <{fragment}> for Contact {Name}. Checking numbers.");

                fragment = fragment.Reverse();

                foreach (var number in this.Numbers)
                {
                    if (number.CleanRev.IndexOf(fragment, StringComparison.Ordinal) >= 0)
                    {
                        possibleNumbers.Add(new NamedNumberWithDescription(Name, number.Number, number.DescriptionId));
                    }
                }
            }
            else
            {
                Log.TraceVerbose($"GetNumbersFromFragment <{fragment}> for Contact {Name}. Checking if Name matches.");

                if (!string.IsNullOrEmpty(Name) && Name.IndexOf(fragment, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    foreach (var number in this.Numbers)
                    {
                        possibleNumbers.Add(new NamedNumberWithDescription(Name, number.Number, number.DescriptionId));
                    }
                }
            }

            return possibleNumbers;
        }

        /// <summary>
        /// Clears the content and ids, so every later search on this wrapper returns -1, false or
        /// an empty result; EntryType and WorthKeeping are kept.
        /// </summary>
        public void MakeObsolete()
        {
            IsObsolete = true;
            Numbers.Clear();
            FaxNumbers.Clear();
            EmailAddresses.Clear();
            HasNonEmptyNumbers = false;
            Name = String.Empty;
            StoreId = String.Empty;
            EntryId = String.Empty;
            OutlookEntryId = String.Empty;
            Company = String.Empty;
            Department = String.Empty;
        }

        // It is not sufficient to use the OutlookEntryId as a unique ID
        // as there may be spaces in there
        private string GetHashKey(string id)
        {
            // Produces 64 uppercase hex characters from the SHA-256 of the UTF-8 id, so equal ids
            // always give equal keys; a null or empty id gives an empty key.
            if (string.IsNullOrEmpty(id))
                return string.Empty;

            using (var sha256 = SHA256.Create())
            {
                byte[] hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(id));
                var sb = new StringBuilder(hashBytes.Length * 2);
                foreach (var b in hashBytes)
                {
                    sb.Append(string.Format("{0:X2}", b));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Keeps only ASCII digits; the first lowercase x marks where the digits gathered so far
        /// become the trunk part. Example: "+41 44 12345x67" gives clean digits 41441234567, stored
        /// reversed as 76543214414, and trunk digits 414412345, stored reversed as 543214414. The
        /// original text is kept as Number.
        /// </summary>
        private void AddCleanReversedNumbers(string number, string description)
        {
            if (string.IsNullOrEmpty(number))
                return;

            var cleanNumberBuilder = new StringBuilder();
            string trunkNumber = null;
            foreach (char d in number)
            {
                if (d >= '0' && d <= '9')
                {
                    cleanNumberBuilder.Append(d);
                }
                else if (d == 'x' && trunkNumber == null)
                {
                    //mark number from where trunk is used
                    trunkNumber = cleanNumberBuilder.ToString();
                }
            }
            Numbers.Add(new NumberWithDescriptionAndReverse(number, description, cleanNumberBuilder.ToString().Reverse(), trunkNumber.Reverse()));
            HasNonEmptyNumbers = true;
        }

        /// <summary>
        /// Added even when empty, so each source slot gets an entry; only a non-empty value sets
        /// HasNonEmptyNumbers.
        /// </summary>
        private void AddEmailAddress(string email, string description)
        {
            EmailAddresses.Add(new NumberWithDescription(email, description));

            if (!string.IsNullOrEmpty(email))
                HasNonEmptyNumbers = true;
        }

        /// <summary>
        /// Follows the same rule as AddEmailAddress.
        /// </summary>
        private void AddFaxNumber(string faxNumber, string description)
        {
            FaxNumbers.Add(new NumberWithDescription(faxNumber, description));

            if (!string.IsNullOrEmpty(faxNumber))
                HasNonEmptyNumbers = true;
        }
    }
}
