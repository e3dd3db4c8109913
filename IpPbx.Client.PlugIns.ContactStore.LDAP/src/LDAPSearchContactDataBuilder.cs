/*
 * Turns one LDAP SearchResult into a ContactData, filling each value property and its matching
 * display label. CreateContactData checks the parameter type and calls
 * FillContactDataBySearchResult. That method first sets the labels through FillLabels, then reads
 * each attribute through helpers built on GetValue. A value is the first entry of its attribute,
 * decoded as UTF-8 when stored as bytes; a missing or unreadable attribute becomes an empty
 * string, not an error. Labels are looked up in ContactStoreRessources by the same attribute name,
 * with built-in English text when no resource text exists.
 */
using System;
using System.DirectoryServices;
using System.Text;

using IpPbx.Client.PlugIns.Contacts;
using IpPbx.Client.PlugIns.Tools;
using System.Diagnostics;

namespace IpPbx.Client.PlugIns.ContactStore.LDAP
{
    /// <summary>
    /// Constructs contacts and its data from SearchResults, which may be performed by an LDAPSearcher.
    /// </summary>
    public class LDAPSearchContactDataBuilder : IContactDataBuilder
    {
        /// <summary>
        /// These attribute names serve two lookups: reading values from SearchResult.Properties,
        /// and finding label text in ContactStoreRessources. So the name attributes in the resource
        /// XML must match these strings for a label to be replaced.
        /// </summary>
        internal const string LDAPFieldDatabaseName = "databaseName";
        internal const string LDAPFieldDistinguishedName = "distinguishedName";
        internal const string LDAPFieldEntryIDDB = "entryIDDB";
        internal const string LDAPFieldEntryIDStore = "entryIDStore";
        internal const string LDAPFieldEntryID = "entryID";
        internal const string LDAPFieldEntryIDMeta = "entryIDMeta";
        internal const string LDAPFieldDisplayName = "displayName";
        internal const string LDAPFieldGivenName = "givenName";
        internal const string LDAPFieldSN = "sn";
        internal const string LDAPFieldTitle = "title";
        internal const string LDAPFieldCompany = "company";
        internal const string LDAPFieldDepartment = "department";
        internal const string LDAPFieldPhysicalDeliveryOfficeName = "physicalDeliveryOfficeName";
        internal const string LDAPFieldStreetAddress = "streetAddress";
        internal const string LDAPFieldPostalCode = "postalCode";
        internal const string LDAPFieldL = "l"; // City
        internal const string LDAPFieldST = "st"; // State
        internal const string LDAPFieldC = "c"; // Country
        internal const string LDAPFieldPrivateAddressStreet = "privateAddressStreet";
        internal const string LDAPFieldPrivateAddressPostalCode = "privateAddressPostalCode";
        internal const string LDAPFieldPrivateAddressCity = "privateAddressCity";
        internal const string LDAPFieldPrivateAddressState = "privateAddressState";
        internal const string LDAPFieldPrivateAddressCountry = "privateAddressCountry";
        internal const string LDAPFieldOtherAddressStreet = "otherAddressStreet";
        internal const string LDAPFieldOtherAddressPostalCode = "otherAddressPostalCode";
        internal const string LDAPFieldOtherAddressCity = "otherAddressCity";
        internal const string LDAPFieldOtherAddressState = "otherAddressState";
        internal const string LDAPFieldOtherAddressCountry = "otherAddressCountry";
        internal const string LDAPFieldMail = "mail";
        internal const string LDAPFieldMail2 = "mail2";
        internal const string LDAPFieldMail3 = "mail3";
        /// <summary>
        /// The value of this attribute fills ContactData.SIPadress.
        /// </summary>
        internal const string LDAPFieldSIPAddress = "sipAddress";
        internal const string LDAPFieldURL = "url";
        internal const string LDAPFieldTelephoneNumber = "telephoneNumber";
        internal const string LDAPFieldOtherTelephone = "otherTelephone";
        internal const string LDAPFieldTelephoneNumberCompanyMain = "telephoneNumberCompanyMain";
        internal const string LDAPFieldTelephoneAssistant = "telephoneAssistant";
        internal const string LDAPFieldHomephone = "homephone";
        internal const string LDAPFieldOtherHomePhone = "otherHomePhone";
        internal const string LDAPFieldTelephonePrimary = "telephonePrimary";
        internal const string LDAPFieldMobile = "mobile";
        internal const string LDAPFieldTelephoneCar = "telephoneCar";
        internal const string LDAPFieldTelephoneRadio = "telephoneRadio";
        internal const string LDAPFieldPager = "pager";
        internal const string LDAPFieldTelephoneCallback = "telephoneCallback";
        internal const string LDAPFieldTelephoneISDN = "telephoneISDN";
        internal const string LDAPFieldTelephoneTTYTTD = "telephoneTTYTTD";
        internal const string LDAPFieldFacsimileTelephoneNumber = "facsimileTelephoneNumber";
        /// <summary>
        /// Read into Facsimilehome, not into a second business fax, in
        /// FillContactDataBySearchResult.
        /// </summary>
        internal const string LDAPFieldOtherFacSimilieTelephoneNumber = "otherFacsimileTelephoneNumber";
        /// <summary>
        /// Lowercase, unlike most of the camel-case names here; the same spelling is the key for
        /// both the value and its label.
        /// </summary>
        internal const string LDAPFieldCustomerID = "customerid";
        internal const string LDAPFieldDirectWebLink = "directWebLink";
        /// <summary>
        /// The value is the string "directOpenContact" even though the constant's name is spelled
        /// differently. That value, not the identifier, is what is looked up.
        /// </summary>
        internal const string LDAPFieldDitectOpenContact = "directOpenContact";
        internal const string LDAPFieldInfo = "info";
        internal const string LDAPFieldCustom0 = "custom0";
        internal const string LDAPFieldCustom1 = "custom1";
        internal const string LDAPFieldCustom2 = "custom2";
        internal const string LDAPFieldCustom3 = "custom3";
        internal const string LDAPFieldCustom4 = "custom4";
        internal const string LDAPFieldCustom5 = "custom5";
        internal const string LDAPFieldCustom6 = "custom6";
        internal const string LDAPFieldCustom7 = "custom7";
        internal const string LDAPFieldCustom8 = "custom8";
        internal const string LDAPFieldCustom9 = "custom9";
        internal const string LDAPFieldContactURL = "contactURL";
        internal const string LDAPFieldContactURLDescription = "contactURLDescription";
        internal const string LDAPFieldContactURL2 = "contactURL2";
        internal const string LDAPFieldContactURLDescription2 = "contactURLDescription2";
        internal const string LDAPFieldContactURL3 = "contactURL3";
        internal const string LDAPFieldContactURLDescription3 = "contactURLDescription3";
        /// <summary>
        /// The only attribute read as raw binary and turned into Base64 text rather than decoded as
        /// UTF-8.
        /// </summary>
        internal const string LDAPFieldJPEGPhoto = "jpegPhoto";
        internal const string LDAPFieldImagePath = "imagePath";
        /// <summary>
        /// Read and labelled in FillContactDataBySearchResult and FillLabels like the others.
        /// </summary>
        internal const string LDAPFieldSourceModifyTimestamp = "sourceModifyTimeStamp";
        internal const string LDAPFieldCustom10 = "custom10";
        internal const string LDAPFieldCustom11 = "custom11";
        internal const string LDAPFieldCustom12 = "custom12";
        internal const string LDAPFieldCustom13 = "custom13";
        internal const string LDAPFieldCustom14 = "custom14";
        internal const string LDAPFieldCustom15 = "custom15";
        internal const string LDAPFieldCustom16 = "custom16";
        internal const string LDAPFieldCustom17 = "custom17";
        internal const string LDAPFieldCustom18 = "custom18";
        internal const string LDAPFieldCustom19 = "custom19";

        /// <summary>
        /// Gathers the attribute names above into one array. Adding a new constant and reading it
        /// in FillContactDataBySearchResult does not put it here; it has to be listed here as well.
        /// </summary>
        internal static readonly string[] ActualUsedFieldSet = new string[] {
            LDAPFieldDatabaseName,
            LDAPFieldDistinguishedName,
            LDAPFieldEntryIDDB,
            LDAPFieldEntryIDStore,
            LDAPFieldEntryID,
            LDAPFieldEntryIDMeta,
            LDAPFieldDisplayName,
            LDAPFieldGivenName,
            LDAPFieldSN,
            LDAPFieldTitle,
            LDAPFieldCompany,
            LDAPFieldDepartment,
            LDAPFieldPhysicalDeliveryOfficeName,
            LDAPFieldStreetAddress,
            LDAPFieldPostalCode,
            LDAPFieldL,
            LDAPFieldST,
            LDAPFieldC,
            LDAPFieldPrivateAddressStreet,
            LDAPFieldPrivateAddressPostalCode,
            LDAPFieldPrivateAddressCity,
            LDAPFieldPrivateAddressState,
            LDAPFieldPrivateAddressCountry,
            LDAPFieldOtherAddressStreet,
            LDAPFieldOtherAddressPostalCode,
            LDAPFieldOtherAddressCity,
            LDAPFieldOtherAddressState,
            LDAPFieldOtherAddressCountry,
            LDAPFieldMail,
            LDAPFieldMail2,
            LDAPFieldMail3,
            LDAPFieldSIPAddress,
            LDAPFieldURL,
            LDAPFieldTelephoneNumber,
            LDAPFieldOtherTelephone,
            LDAPFieldTelephoneNumberCompanyMain,
            LDAPFieldTelephoneAssistant,
            LDAPFieldHomephone,
            LDAPFieldOtherHomePhone,
            LDAPFieldTelephonePrimary,
            LDAPFieldMobile,
            LDAPFieldTelephoneCar,
            LDAPFieldTelephoneRadio,
            LDAPFieldPager,
            LDAPFieldTelephoneCallback,
            LDAPFieldTelephoneISDN,
            LDAPFieldTelephoneTTYTTD,
            LDAPFieldFacsimileTelephoneNumber,
            LDAPFieldOtherFacSimilieTelephoneNumber,
            LDAPFieldCustomerID,
            LDAPFieldDirectWebLink,
            LDAPFieldDitectOpenContact,
            LDAPFieldInfo,
            LDAPFieldCustom0,
            LDAPFieldCustom1,
            LDAPFieldCustom2,
            LDAPFieldCustom3,
            LDAPFieldCustom4,
            LDAPFieldCustom5,
            LDAPFieldCustom6,
            LDAPFieldCustom7,
            LDAPFieldCustom8,
            LDAPFieldCustom9,
            LDAPFieldContactURL,
            LDAPFieldContactURLDescription,
            LDAPFieldContactURL2,
            LDAPFieldContactURLDescription2,
            LDAPFieldContactURL3,
            LDAPFieldContactURLDescription3,
            LDAPFieldJPEGPhoto,
            LDAPFieldImagePath,
            LDAPFieldCustom10,
            LDAPFieldCustom11,
            LDAPFieldCustom12,
            LDAPFieldCustom13,
            LDAPFieldCustom14,
            LDAPFieldCustom15,
            LDAPFieldCustom16,
            LDAPFieldCustom17,
            LDAPFieldCustom18,
            LDAPFieldCustom19
        };

        /// <summary>
        /// Source of label text. It may be null, and GetFieldLabel then falls back to the default
        /// labels.
        /// </summary>
        private ContactStoreRessources resources;


        /// <summary>
        /// Keeps the reference as given; the resources are read again for each contact built, so
        /// whatever they hold at that time is used.
        /// </summary>
        public LDAPSearchContactDataBuilder(ContactStoreRessources resources)
        {
            this.resources = resources;
        }

        /// <summary>
        /// The argument must be a SearchResult; null also fails the type check and throws. A new
        /// ContactData is created and fully filled on each call.
        /// </summary>
        public IContactData CreateContactData(object param)
        {
            if (!(param is SearchResult))
            {
                throw new Exception("param is not of type SearchResult which is needed by that implementation of ContactDataBuilder.");
            }

            ContactData contact = new ContactData();
            FillContactDataBySearchResult(contact, param as SearchResult);

            return contact;
        }


        /// <summary>
        /// Takes only the first value of a multi-valued attribute. It returns null when the
        /// attribute is absent, has no values, or throws while being read; the exception is only
        /// traced.
        /// </summary>
        private static object GetValue(SearchResult sr, string key)
        {
            try
            {
                if (sr.Properties.Contains(key) && sr.Properties[key].Count > 0)
                {
                    return sr.Properties[key][0];
                }
            }
            catch (Exception e)
            {
                Tracer.TraceWarning("GetValue of \"{0}\" causes Exception of type \"{1}\", " +
                    "Message: \"{2}\"", key, e.GetType(), e.Message);
            }

            return null;
        }

        /// <summary>
        /// Byte-array values are decoded as UTF-8, so stored bytes for "Müller" come back as
        /// "Müller". Other values go through GetStringValue when fallbackToDefaultString is true,
        /// which looks the attribute up a second time. A missing attribute, a decoding exception,
        /// or a non-byte value with the fallback off all give an empty string, never null.
        /// </summary>
        private static string GetUtf8StringValue(SearchResult sr, string key, bool fallbackToDefaultString = true)
        {
            object o = GetValue(sr, key);

            try
            {
                if (o != null && o is byte[])
                {
                    return Encoding.UTF8.GetString(o as byte[]);
                }

                if (fallbackToDefaultString)
                {
                    return GetStringValue(sr, key);
                }
            }
            catch (Exception e)
            {
                Tracer.TraceWarning("GetUtf8StringValue of \"{0}\" causes Exception of type \"{1}\", " +
                    "Message: \"{2}\"", key, e.GetType(), e.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Any non-null value is turned into text with its own ToString. A missing attribute or an
        /// exception from ToString gives an empty string.
        /// </summary>
        private static string GetStringValue(SearchResult sr, string key)
        {
            object o = GetValue(sr, key);


            try
            {
                if (o != null)
                {
                    return o.ToString();
                }
            }
            catch (Exception e)
            {
                Trace.TraceWarning("GetStringValue of \"{0}\" causes Exception of type \"{1}\", " +
                    "Message: \"{2}\"", key, e.GetType(), e.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Only a byte array can pass the cast. Any other stored type throws InvalidCastException,
        /// which is traced, and the result is an empty string. Base64 output is four characters per
        /// three input bytes, padded: five bytes give eight characters.
        /// </summary>
        private static string GetBase64StringValue(SearchResult sr, string key)
        {
            object o = GetValue(sr, key);

            try
            {
                if (o != null)
                {
                    return Convert.ToBase64String((byte[]) o);
                }
            }
            catch (Exception e)
            {
                Tracer.TraceWarning("GetBase64StringValue of \"{0}\" causes Exception of type \"{1}\", " +
                    "Message: \"{2}\"", key, e.GetType(), e.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Build ContactData from SearchResult.
        /// </summary>
        /// <param name="destination">Destination dataset</param>
        /// <param name="sr">Source per LDAP searcher.</param>
        private void FillContactDataBySearchResult(ContactData destination, SearchResult sr)
        {
            // Both checks throw before any field is touched, so a failed call never leaves a
            // partly filled contact.
            if (destination == null)
                throw new ArgumentException("destination");

            if (sr == null)
                throw new ArgumentException("sr");



            // Labels depend only on the resources, not on the search result, so every contact gets
            // a full label set even when most attributes are absent.
            FillLabels(destination);

            // Every value assignment below uses the default UTF-8 helper with its fallback. A
            // property whose attribute is missing therefore holds an empty string, never null.
            destination.DatabaseName = GetUtf8StringValue(sr, LDAPFieldDatabaseName);
            destination.DistinguishedName = GetUtf8StringValue(sr, LDAPFieldDistinguishedName);


            // The four ID parts come from separate attributes and are read independently. Any of
            // them can be empty while the others are set.
            destination.DatabaseID = GetUtf8StringValue(sr, LDAPFieldEntryIDDB);
            destination.StoreID = GetUtf8StringValue(sr, LDAPFieldEntryIDStore);
            destination.EntryID = GetUtf8StringValue(sr, LDAPFieldEntryID);
            destination.EntryIDMeta = GetUtf8StringValue(sr, LDAPFieldEntryIDMeta);

            // The display name is read as stored and is not built from the first and last names;
            // each of the three may be empty on its own.
            destination.DisplayName = GetUtf8StringValue(sr, LDAPFieldDisplayName);
            destination.Firstname = GetUtf8StringValue(sr, LDAPFieldGivenName);
            destination.Lastname = GetUtf8StringValue(sr, LDAPFieldSN);

            destination.Title = GetUtf8StringValue(sr, LDAPFieldTitle);
            destination.Company = GetUtf8StringValue(sr, LDAPFieldCompany);
            destination.Department = GetUtf8StringValue(sr, LDAPFieldDepartment);
            destination.Officeroomnumber = GetUtf8StringValue(sr, LDAPFieldPhysicalDeliveryOfficeName);


            // Business address parts use the short names: "l" fills the city, "st" the state and
            // "c" the country.
            destination.Businessaddressstreet = GetUtf8StringValue(sr, LDAPFieldStreetAddress);
            destination.Businessaddresspostalcode = GetUtf8StringValue(sr, LDAPFieldPostalCode);
            destination.Businessaddresscity = GetUtf8StringValue(sr, LDAPFieldL);
            destination.Businessaddressstate = GetUtf8StringValue(sr, LDAPFieldST);
            destination.Businessaddresscountry = GetUtf8StringValue(sr, LDAPFieldC);


            // Private and other addresses use their own dedicated attributes, independent of the
            // business address fields above.
            destination.Privateaddressstreet = GetUtf8StringValue(sr, LDAPFieldPrivateAddressStreet);
            destination.Privateaddresspostalcode = GetUtf8StringValue(sr, LDAPFieldPrivateAddressPostalCode);
            destination.Privateaddresscity = GetUtf8StringValue(sr, LDAPFieldPrivateAddressCity);
            destination.Privateaddressstate = GetUtf8StringValue(sr, LDAPFieldPrivateAddressState);
            destination.Privateaddresscountry = GetUtf8StringValue(sr, LDAPFieldPrivateAddressCountry);

            destination.Otheraddressstreet = GetUtf8StringValue(sr, LDAPFieldOtherAddressStreet);
            destination.Otheraddresspostalcode = GetUtf8StringValue(sr, LDAPFieldOtherAddressPostalCode);
            destination.Otheraddresscity = GetUtf8StringValue(sr, LDAPFieldOtherAddressCity);
            destination.Otheraddressstate = GetUtf8StringValue(sr, LDAPFieldOtherAddressState);
            destination.Otheraddresscountry = GetUtf8StringValue(sr, LDAPFieldOtherAddressCountry);

            // Only the first value of "mail" is taken; further values of the same attribute are
            // dropped by GetValue rather than spilling into EMail2 or EMail3.
            destination.EMail = GetUtf8StringValue(sr, LDAPFieldMail);
            destination.EMail2 = GetUtf8StringValue(sr, LDAPFieldMail2);
            destination.EMail3 = GetUtf8StringValue(sr, LDAPFieldMail3);

            destination.SIPadress = GetUtf8StringValue(sr, LDAPFieldSIPAddress);
            destination.WebpageURL = GetUtf8StringValue(sr, LDAPFieldURL);

            // Each phone property maps to exactly one attribute. "otherTelephone" fills the second
            // business number and "otherHomePhone" the second home number, each using only their
            // first value.
            destination.Phonebusiness = GetUtf8StringValue(sr, LDAPFieldTelephoneNumber);
            destination.Phonebusiness2 = GetUtf8StringValue(sr, LDAPFieldOtherTelephone);
            destination.Companymaintelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneNumberCompanyMain);
            destination.Assistanttelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneAssistant);
            destination.Phonehome = GetUtf8StringValue(sr, LDAPFieldHomephone);
            destination.Phonehome2 = GetUtf8StringValue(sr, LDAPFieldOtherHomePhone);
            destination.Primarytelephone = GetUtf8StringValue(sr, LDAPFieldTelephonePrimary);
            destination.Phonemobile = GetUtf8StringValue(sr, LDAPFieldMobile);
            destination.Cartelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneCar);
            destination.Radiotelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneRadio);
            destination.Phonepager = GetUtf8StringValue(sr, LDAPFieldPager);
            destination.Callbacktelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneCallback);
            destination.ISDNtelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneISDN);
            destination.TTYTTDtelephone = GetUtf8StringValue(sr, LDAPFieldTelephoneTTYTTD);

            // The "otherFacsimileTelephoneNumber" attribute fills the home fax, matching the
            // "Private fax" label set in FillLabels.
            destination.Facsimilebusiness = GetUtf8StringValue(sr, LDAPFieldFacsimileTelephoneNumber);
            destination.Facsimilehome = GetUtf8StringValue(sr, LDAPFieldOtherFacSimilieTelephoneNumber);

            destination.CustomerID = GetUtf8StringValue(sr, LDAPFieldCustomerID);

            destination.Directweblink = GetUtf8StringValue(sr, LDAPFieldDirectWebLink);
            destination.Directopencontact = GetUtf8StringValue(sr, LDAPFieldDitectOpenContact);

            // The "info" attribute fills Comment, shown under the "Note" label by default.
            destination.Comment = GetUtf8StringValue(sr, LDAPFieldInfo);

            // Custom0 to Custom9 map one-to-one to custom0 to custom9; Custom10 to Custom19 are
            // filled after the picture fields below.
            destination.Custom0 = GetUtf8StringValue(sr, LDAPFieldCustom0);
            destination.Custom1 = GetUtf8StringValue(sr, LDAPFieldCustom1);
            destination.Custom2 = GetUtf8StringValue(sr, LDAPFieldCustom2);
            destination.Custom3 = GetUtf8StringValue(sr, LDAPFieldCustom3);
            destination.Custom4 = GetUtf8StringValue(sr, LDAPFieldCustom4);
            destination.Custom5 = GetUtf8StringValue(sr, LDAPFieldCustom5);
            destination.Custom6 = GetUtf8StringValue(sr, LDAPFieldCustom6);
            destination.Custom7 = GetUtf8StringValue(sr, LDAPFieldCustom7);
            destination.Custom8 = GetUtf8StringValue(sr, LDAPFieldCustom8);
            destination.Custom9 = GetUtf8StringValue(sr, LDAPFieldCustom9);

            // Each URL and its description are read separately, so a URL can arrive without a
            // description and the reverse.
            destination.ContactURL = GetUtf8StringValue(sr, LDAPFieldContactURL);
            destination.ContactURLDescription = GetUtf8StringValue(sr, LDAPFieldContactURLDescription);
            destination.ContactURL2 = GetUtf8StringValue(sr, LDAPFieldContactURL2);
            destination.ContactURLDescription2 = GetUtf8StringValue(sr, LDAPFieldContactURLDescription2);
            destination.ContactURL3 = GetUtf8StringValue(sr, LDAPFieldContactURL3);
            destination.ContactURLDescription3 = GetUtf8StringValue(sr, LDAPFieldContactURLDescription3);
            // The photo is the only Base64 field. If the attribute holds anything other than a
            // byte array, ContactPictureMeta ends up empty instead of failing the whole contact.
            destination.ContactPictureMeta = GetBase64StringValue(sr, LDAPFieldJPEGPhoto);
            destination.ContactPicturePath = GetUtf8StringValue(sr, LDAPFieldImagePath);

            // Stored as text through the same UTF-8 helper; any other stored type falls back to
            // its ToString form.
            destination.SourceModifyTimeStamp = GetUtf8StringValue(sr, LDAPFieldSourceModifyTimestamp);

            // Filled the same way as Custom0 to Custom9, using attributes custom10 to custom19.
            destination.Custom10 = GetUtf8StringValue(sr, LDAPFieldCustom10);
            destination.Custom11 = GetUtf8StringValue(sr, LDAPFieldCustom11);
            destination.Custom12 = GetUtf8StringValue(sr, LDAPFieldCustom12);
            destination.Custom13 = GetUtf8StringValue(sr, LDAPFieldCustom13);
            destination.Custom14 = GetUtf8StringValue(sr, LDAPFieldCustom14);
            destination.Custom15 = GetUtf8StringValue(sr, LDAPFieldCustom15);
            destination.Custom16 = GetUtf8StringValue(sr, LDAPFieldCustom16);
            destination.Custom17 = GetUtf8StringValue(sr, LDAPFieldCustom17);
            destination.Custom18 = GetUtf8StringValue(sr, LDAPFieldCustom18);
            destination.Custom19 = GetUtf8StringValue(sr, LDAPFieldCustom19);
        }



        /// <summary>
        /// Resource text is looked up by the LDAP attribute name, not by the label property. Only a
        /// null result falls back, so a resource entry with empty text gives an empty label rather
        /// than the default. Example: with &lt;String name="mail"&gt;Mail address&lt;/String&gt;
        /// loaded, the EMail label becomes "Mail address"; without it, "E-mail".
        /// </summary>
        private string GetFieldLabel(string ldapFieldName, string defaultVal)
        {
            if (resources == null)
            {
                return defaultVal;
            }
            else
            {
                string resVal = resources.GetString(ldapFieldName);

                if (resVal == null)
                {
                    return defaultVal;
                }
                else
                {
                    return resVal;
                }
            }
        }

        /// <summary>
        /// Fill Labels of ContactData based on Langugage-Settings stored in resources.
        /// </summary>
        /// <param name="destination"></param>
        private void FillLabels(ContactData destination)
        {
            // Returns silently on null, unlike FillContactDataBySearchResult, which throws for a
            // null destination before getting here.
            if (destination == null)
            {
                return;
            }

            // Each default label below is used whenever the resources are null or hold no text for
            // that attribute name.
            destination.Label_DatabaseName = GetFieldLabel(LDAPFieldDatabaseName, "Source");
            destination.Label_DistinguishedName = GetFieldLabel(LDAPFieldDistinguishedName, "Domain path");

            destination.Label_DatabaseID = GetFieldLabel(LDAPFieldEntryIDDB, "Database ID");
            destination.Label_StoreID = GetFieldLabel(LDAPFieldEntryIDStore, "Store ID");
            destination.Label_EntryID = GetFieldLabel(LDAPFieldEntryID, "Entry ID");
            destination.Label_EntryIDMeta = GetFieldLabel(LDAPFieldEntryIDMeta, "Entry ID Meta");

            destination.Label_DisplayName = GetFieldLabel(LDAPFieldDisplayName, "Displayed name");
            destination.Label_Firstname = GetFieldLabel(LDAPFieldGivenName, "First name");
            destination.Label_Lastname = GetFieldLabel(LDAPFieldSN, "Last name");

            destination.Label_Title = GetFieldLabel(LDAPFieldTitle, "Job title");
            destination.Label_Company = GetFieldLabel(LDAPFieldCompany, "Company");
            destination.Label_Department = GetFieldLabel(LDAPFieldDepartment, "Department");
            destination.Label_Officeroomnumber = GetFieldLabel(LDAPFieldPhysicalDeliveryOfficeName, "Room number");

            // Business address labels carry no suffix, while private and other address labels add
            // ", private" and ", other" to keep the three groups apart.
            destination.Label_Businessaddressstreet = GetFieldLabel(LDAPFieldStreetAddress, "Street");
            destination.Label_Businessaddresspostalcode = GetFieldLabel(LDAPFieldPostalCode, "ZIP code");
            destination.Label_Businessaddresscity = GetFieldLabel(LDAPFieldL, "City");
            destination.Label_Businessaddressstate = GetFieldLabel(LDAPFieldST, "State");
            destination.Label_Businessaddresscountry = GetFieldLabel(LDAPFieldC, "Country");

            destination.Label_Privateaddressstreet = GetFieldLabel(LDAPFieldPrivateAddressStreet, "Street, private");
            destination.Label_Privateaddresspostalcode = GetFieldLabel(LDAPFieldPrivateAddressPostalCode, "ZIP code, private");
            destination.Label_Privateaddresscity = GetFieldLabel(LDAPFieldPrivateAddressCity, "City, private");
            destination.Label_Privateaddressstate = GetFieldLabel(LDAPFieldPrivateAddressState, "State, private");
            destination.Label_Privateaddresscountry = GetFieldLabel(LDAPFieldPrivateAddressCountry, "Country, private");

            destination.Label_Otheraddressstreet = GetFieldLabel(LDAPFieldOtherAddressStreet, "Street, other");
            destination.Label_Otheraddresspostalcode = GetFieldLabel(LDAPFieldOtherAddressPostalCode, "ZIP code, other");
            destination.Label_Otheraddresscity = GetFieldLabel(LDAPFieldOtherAddressCity, "City, other");
            destination.Label_Otheraddressstate = GetFieldLabel(LDAPFieldOtherAddressState, "State, other");
            destination.Label_Otheraddresscountry = GetFieldLabel(LDAPFieldOtherAddressCountry, "Country, other");

            destination.Label_EMail = GetFieldLabel(LDAPFieldMail, "E-mail");
            destination.Label_EMail2 = GetFieldLabel(LDAPFieldMail2, "E-mail 2");
            destination.Label_EMail3 = GetFieldLabel(LDAPFieldMail3, "E-mail 3");

            destination.Label_SIPadress = GetFieldLabel(LDAPFieldSIPAddress, "SIP Address");
            destination.Label_WebpageURL = GetFieldLabel(LDAPFieldURL, "Web page");


            // Every phone label is keyed by the same attribute that fills its value in
            // FillContactDataBySearchResult. Renaming a constant therefore changes both the
            // attribute read and the resource entry needed to relabel it.
            destination.Label_Phonebusiness = GetFieldLabel(LDAPFieldTelephoneNumber, "Business phone");
            destination.Label_Phonebusiness2 = GetFieldLabel(LDAPFieldOtherTelephone, "Business phone 2");
            destination.Label_Companymaintelephone = GetFieldLabel(LDAPFieldTelephoneNumberCompanyMain, "Company phone");
            destination.Label_Assistanttelephone = GetFieldLabel(LDAPFieldTelephoneAssistant, "Assistant phone");
            destination.Label_Phonehome = GetFieldLabel(LDAPFieldHomephone, "Home phone");
            destination.Label_Phonehome2 = GetFieldLabel(LDAPFieldOtherHomePhone, "Home phone 2");
            destination.Label_Primarytelephone = GetFieldLabel(LDAPFieldTelephonePrimary, "Primary phone");
            destination.Label_Phonemobile = GetFieldLabel(LDAPFieldMobile, "Mobile phone");
            destination.Label_Cartelephone = GetFieldLabel(LDAPFieldTelephoneCar, "Car phone");
            destination.Label_Radiotelephone = GetFieldLabel(LDAPFieldTelephoneRadio, "Radio phone");
            destination.Label_Phonepager = GetFieldLabel(LDAPFieldPager, "Pager phone");
            destination.Label_Callbacktelephone = GetFieldLabel(LDAPFieldTelephoneCallback, "Callback phone");
            destination.Label_ISDNtelephone = GetFieldLabel(LDAPFieldTelephoneISDN, "ISDN phone");
            destination.Label_TTYTTDtelephone = GetFieldLabel(LDAPFieldTelephoneTTYTTD, "TTY TTD phone");

            destination.Label_Facsimilebusiness = GetFieldLabel(LDAPFieldFacsimileTelephoneNumber, "Business fax");
            // Labelled "Private fax" to match the home fax property filled from
            // "otherFacsimileTelephoneNumber".
            destination.Label_Facsimilehome = GetFieldLabel(LDAPFieldOtherFacSimilieTelephoneNumber, "Private fax");

            destination.Label_CustomerID = GetFieldLabel(LDAPFieldCustomerID, "Customer ID");

            destination.Label_Directweblink = GetFieldLabel(LDAPFieldDirectWebLink, "Direct weblink");
            destination.Label_Directopencontact = GetFieldLabel(LDAPFieldDitectOpenContact, "Open this contact");

            destination.Label_Comment = GetFieldLabel(LDAPFieldInfo, "Note");

            // Custom fields get generic "User n" labels unless the resource file gives them a
            // name.
            destination.Label_Custom0 = GetFieldLabel(LDAPFieldCustom0, "User 0");
            destination.Label_Custom1 = GetFieldLabel(LDAPFieldCustom1, "User 1");
            destination.Label_Custom2 = GetFieldLabel(LDAPFieldCustom2, "User 2");
            destination.Label_Custom3 = GetFieldLabel(LDAPFieldCustom3, "User 3");
            destination.Label_Custom4 = GetFieldLabel(LDAPFieldCustom4, "User 4");
            destination.Label_Custom5 = GetFieldLabel(LDAPFieldCustom5, "User 5");
            destination.Label_Custom6 = GetFieldLabel(LDAPFieldCustom6, "User 6");
            destination.Label_Custom7 = GetFieldLabel(LDAPFieldCustom7, "User 7");
            destination.Label_Custom8 = GetFieldLabel(LDAPFieldCustom8, "User 8");
            destination.Label_Custom9 = GetFieldLabel(LDAPFieldCustom9, "User 9");

            // Each description field has its own label key, separate from its URL, so the two can
            // be relabelled independently.
            destination.Label_ContactURL = GetFieldLabel(LDAPFieldContactURL, "Contact URL");
            destination.Label_ContactURLDescription = GetFieldLabel(LDAPFieldContactURLDescription, "Open contact URL");
            destination.Label_ContactURL2 = GetFieldLabel(LDAPFieldContactURL2, "Contact URL 2");
            destination.Label_ContactURLDescription2 = GetFieldLabel(LDAPFieldContactURLDescription2, "Open contact URL 2");
            destination.Label_ContactURL3 = GetFieldLabel(LDAPFieldContactURL3, "Contact URL 3");
            destination.Label_ContactURLDescription3 = GetFieldLabel(LDAPFieldContactURLDescription3, "Open contact URL 3");
            // The picture label is keyed by "jpegPhoto", the same attribute whose bytes are
            // Base64-encoded into ContactPictureMeta.
            destination.Label_ContactPictureMeta = GetFieldLabel(LDAPFieldJPEGPhoto, "Picture");
            destination.Label_ContactPicturePath = GetFieldLabel(LDAPFieldImagePath, "Picture path");

            // Keyed by "sourceModifyTimeStamp", the same name used to read the value.
            destination.Label_SourceModifyTimeStamp = GetFieldLabel(LDAPFieldSourceModifyTimestamp, "Last change in source");

            // Same "User n" default scheme as Custom0 to Custom9, continued for the second block
            // of custom fields.
            destination.Label_Custom10 = GetFieldLabel(LDAPFieldCustom10, "User 10");
            destination.Label_Custom11 = GetFieldLabel(LDAPFieldCustom11, "User 11");
            destination.Label_Custom12 = GetFieldLabel(LDAPFieldCustom12, "User 12");
            destination.Label_Custom13 = GetFieldLabel(LDAPFieldCustom13, "User 13");
            destination.Label_Custom14 = GetFieldLabel(LDAPFieldCustom14, "User 14");
            destination.Label_Custom15 = GetFieldLabel(LDAPFieldCustom15, "User 15");
            destination.Label_Custom16 = GetFieldLabel(LDAPFieldCustom16, "User 16");
            destination.Label_Custom17 = GetFieldLabel(LDAPFieldCustom17, "User 17");
            destination.Label_Custom18 = GetFieldLabel(LDAPFieldCustom18, "User 18");
            destination.Label_Custom19 = GetFieldLabel(LDAPFieldCustom19, "User 19");
        }
    }
}
