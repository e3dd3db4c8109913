/*
 * Settable record of an address-book entry's contact data: name, company, department, e-mail and
 * many phone and fax numbers. It is filled either property by property after the parameterless
 * constructor, or by copying from an Outlook ExchangeUser, which also tags it with the type
 * "Exchange".
 */
namespace OutlookAccessLib
{
    using System;
    using Microsoft.Office.Interop.Outlook;

    public class IpPbxGlobalAddressListEntry
    {
        /// <summary>
        /// Leaves every property null, for callers that set the fields one by one.
        /// </summary>
        public IpPbxGlobalAddressListEntry()
        {
        }

        /// <summary>
        /// Copies only the ID, name, company, department, primary SMTP address, mobile phone and
        /// business phone. Every fax field and every other phone field stays null. A null argument
        /// throws ArgumentException.
        /// </summary>
        public IpPbxGlobalAddressListEntry(ExchangeUser entry)
        {
            if (entry == null) throw new ArgumentException("entry can not be null");
            EntryId = entry.ID;
            EntryType = "Exchange";
            Name = entry.Name;
            Company = entry.CompanyName;
            Department = entry.Department;
            EMailAddress = entry.PrimarySmtpAddress;
            MobilePhone = entry.MobileTelephoneNumber;
            BusinessPhone = entry.BusinessTelephoneNumber;
        }

        public string EntryId { get; set; }
        public string EntryType { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string EMailAddress { get; set; }
        public string PrimaryFax { get; set; }
        public string HomeFax { get; set; }
        public string BusinessFax { get; set; }
        public string PrimaryPhone { get; set; }
        public string BusinessPhone { get; set; }
        public string Business2Phone { get; set; }
        public string MobilePhone { get; set; }
        public string HomePhone { get; set; }
        public string Home2Phone { get; set; }
        public string CompanyMainPhone { get; set; }
        public string RadioPhone { get; set; }
        public string PagerPhone { get; set; }
        public string IsdnPhone { get; set; }
        public string CarPhone { get; set; }
        public string CallbackPhone { get; set; }
        public string AssistantPhone { get; set; }
        public string OtherPhone { get; set; }
    }
}
