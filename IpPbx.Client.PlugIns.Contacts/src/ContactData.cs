using IpPbx.Client.PlugIns.Tools;
using System;

namespace IpPbx.Client.PlugIns.Contacts
{
   /// <summary>
   /// Serializable so contacts can be copied or persisted as a whole; every value and label is a
   /// string, so a new field must also be a string to be returned by GetFieldValueByName.
   /// </summary>
   [Serializable]
   public class ContactData : IContactData
   {
      #region constructor

      public ContactData()
      {
      }

      /// <summary>
      /// Copy constructor. It copies the field values but none of the Label_ properties, so a copy
      /// starts with every label null and GetFieldLabelValueByFieldName returns empty for it until
      /// labels are set again.
      /// </summary>
      public ContactData( ContactData other )
      {
         // A null other throws NullReferenceException here, before any field is set.
         this.DatabaseName = other.DatabaseName;
         this.DistinguishedName = other.DistinguishedName;
         this.DatabaseID = other.DatabaseID;
         this.StoreID = other.StoreID;
         this.EntryID = other.EntryID;
         this.EntryIDMeta = other.EntryIDMeta;
         this.DisplayName = other.DisplayName;
         this.Firstname = other.Firstname;
         this.Lastname = other.Lastname;
         this.Title = other.Title;
         this.Company = other.Company;
         this.Department = other.Department;
         this.Officeroomnumber = other.Officeroomnumber;
         this.Businessaddressstreet = other.Businessaddressstreet;
         this.Businessaddresspostalcode = other.Businessaddresspostalcode;
         this.Businessaddresscity = other.Businessaddresscity;
         this.Businessaddressstate = other.Businessaddressstate;
         this.Businessaddresscountry = other.Businessaddresscountry;
         this.Privateaddressstreet = other.Privateaddressstreet;
         this.Privateaddresspostalcode = other.Privateaddresspostalcode;
         this.Privateaddresscity = other.Privateaddresscity;
         this.Privateaddressstate = other.Privateaddressstate;
         this.Privateaddresscountry = other.Privateaddresscountry;
         this.Otheraddressstreet = other.Otheraddressstreet;
         this.Otheraddresspostalcode = other.Otheraddresspostalcode;
         this.Otheraddresscity = other.Otheraddresscity;
         this.Otheraddressstate = other.Otheraddressstate;
         this.Otheraddresscountry = other.Otheraddresscountry;
         this.EMail = other.EMail;
         this.EMail2 = other.EMail2;
         this.EMail3 = other.EMail3;
         this.SIPadress = other.SIPadress;
         this.WebpageURL = other.WebpageURL;
         this.Phonebusiness = other.Phonebusiness;
         this.Phonebusiness2 = other.Phonebusiness2;
         this.Companymaintelephone = other.Companymaintelephone;
         this.Assistanttelephone = other.Assistanttelephone;
         this.Phonehome = other.Phonehome;
         this.Phonehome2 = other.Phonehome2;
         this.Primarytelephone = other.Primarytelephone;
         this.Phonemobile = other.Phonemobile;
         this.Cartelephone = other.Cartelephone;
         this.Radiotelephone = other.Radiotelephone;
         this.Phonepager = other.Phonepager;
         this.Callbacktelephone = other.Callbacktelephone;
         this.ISDNtelephone = other.ISDNtelephone;
         this.TTYTTDtelephone = other.TTYTTDtelephone;
         this.Facsimilebusiness = other.Facsimilebusiness;
         this.Facsimilehome = other.Facsimilehome;
         this.CustomerID = other.CustomerID;
         this.Directweblink = other.Directweblink;
         this.Directopencontact = other.Directopencontact;
         this.Comment = other.Comment;
         this.Custom0 = other.Custom0;
         this.Custom1 = other.Custom1;
         this.Custom2 = other.Custom2;
         this.Custom3 = other.Custom3;
         this.Custom4 = other.Custom4;
         this.Custom5 = other.Custom5;
         this.Custom6 = other.Custom6;
         this.Custom7 = other.Custom7;
         this.Custom8 = other.Custom8;
         this.Custom9 = other.Custom9;
         this.ContactURL = other.ContactURL;
         this.ContactURLDescription = other.ContactURLDescription;
         this.ContactURL2 = other.ContactURL2;
         this.ContactURLDescription2 = other.ContactURLDescription2;
         this.ContactURL3 = other.ContactURL3;
         this.ContactURLDescription3 = other.ContactURLDescription3;
         this.ContactPictureMeta = other.ContactPictureMeta;
         this.ContactPicturePath = other.ContactPicturePath;
         // SourceModifyTimeStamp sits between the picture fields and Custom10 here as in the
         // interface; any field added to IContactData has to be added to this list by hand or
         // copies will lose it.
         this.SourceModifyTimeStamp = other.SourceModifyTimeStamp;
         this.Custom10 = other.Custom10;
         this.Custom11 = other.Custom11;
         this.Custom12 = other.Custom12;
         this.Custom13 = other.Custom13;
         this.Custom14 = other.Custom14;
         this.Custom15 = other.Custom15;
         this.Custom16 = other.Custom16;
         this.Custom17 = other.Custom17;
         this.Custom18 = other.Custom18;
         this.Custom19 = other.Custom19;
      }

      #endregion constructor

      #region IContactData Members

      /// <summary>
      /// returns the name of the phonebook where the contact is stored
      /// </summary>
      public string DatabaseName
      {
         get;
         set;
      }

      /// <summary>
      /// returns the distinguishedname as stored in the database
      /// </summary>
      public string DistinguishedName
      {
         get;
         set;
      }

      /// <summary>
      /// returns the internal database id where the contact is stored
      /// </summary>
      public string DatabaseID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the external store id as stored in the database
      /// </summary>
      public string StoreID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.entry_id where the contact is stored.
      /// </summary>
      public string EntryID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the object id of the contact picture attached to a contact item.
      /// The picture itself has a UID MetaFileTag of contact:add_image
      /// </summary>
      public string EntryIDMeta
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.display_name where the contact is stored.
      /// </summary>
      public string DisplayName
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.firstname where the contact is stored.
      /// </summary>
      public string Firstname
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.lastname where the contact is stored.
      /// </summary>
      public string Lastname
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.title where the contact is stored.
      /// </summary>
      public string Title
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.company where the contact is stored.
      /// </summary>
      public string Company
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.department where the contact is stored.
      /// </summary>
      public string Department
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.office_room_number where the contact is stored.
      /// </summary>
      public string Officeroomnumber
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_street where the contact is stored.
      /// </summary>
      public string Businessaddressstreet
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_postal_code where the contact is stored.
      /// </summary>
      public string Businessaddresspostalcode
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_city where the contact is stored.
      /// </summary>
      public string Businessaddresscity
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_state where the contact is stored.
      /// </summary>
      public string Businessaddressstate
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_country where the contact is stored.
      /// </summary>
      public string Businessaddresscountry
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_street where the contact is stored.
      /// </summary>
      public string Privateaddressstreet
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_postal_code where the contact is stored.
      /// </summary>
      public string Privateaddresspostalcode
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_city where the contact is stored.
      /// </summary>
      public string Privateaddresscity
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_state where the contact is stored.
      /// </summary>
      public string Privateaddressstate
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_country where the contact is stored.
      /// </summary>
      public string Privateaddresscountry
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_street where the contact is stored.
      /// </summary>
      public string Otheraddressstreet
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_postal_code where the contact is stored.
      /// </summary>
      public string Otheraddresspostalcode
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_city where the contact is stored.
      /// </summary>
      public string Otheraddresscity
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_state where the contact is stored.
      /// </summary>
      public string Otheraddressstate
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_country where the contact is stored.
      /// </summary>
      public string Otheraddresscountry
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.e_mail where the contact is stored.
      /// </summary>
      public string EMail
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.e_mail_2 where the contact is stored.
      /// </summary>
      public string EMail2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.e_mail_3 where the contact is stored.
      /// </summary>
      public string EMail3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.sip_address where the contact is stored.
      /// </summary>
      public string SIPadress
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.internet_url where the contact is stored.
      /// </summary>
      public string WebpageURL
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_business where the contact is stored.
      /// </summary>
      public string Phonebusiness
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_business2 where the contact is stored.
      /// </summary>
      public string Phonebusiness2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.company_main_phone where the contact is stored.
      /// </summary>
      public string Companymaintelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.assistant_number where the contact is stored.
      /// </summary>
      public string Assistanttelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_home where the contact is stored.
      /// </summary>
      public string Phonehome
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_home2 where the contact is stored.
      /// </summary>
      public string Phonehome2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.primary_phone where the contact is stored.
      /// </summary>
      public string Primarytelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.mobile_phone where the contact is stored.
      /// </summary>
      public string Phonemobile
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.car_phone where the contact is stored.
      /// </summary>
      public string Cartelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.radio_number where the contact is stored.
      /// </summary>
      public string Radiotelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.pager where the contact is stored.
      /// </summary>
      public string Phonepager
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.callback_phone where the contact is stored.
      /// </summary>
      public string Callbacktelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.isdn_phone where the contact is stored.
      /// </summary>
      public string ISDNtelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.tty_tdd where the contact is stored.
      /// </summary>
      public string TTYTTDtelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.fax_business where the contact is stored.
      /// </summary>
      public string Facsimilebusiness
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.fax_home where the contact is stored.
      /// </summary>
      public string Facsimilehome
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.customer_id where the contact is stored.
      /// </summary>
      public string CustomerID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.direct_weblink where the contact is stored.
      /// </summary>
      public string Directweblink
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.direct_opencontact where the contact is stored.
      /// </summary>
      public string Directopencontact
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.comment where the contact is stored.
      /// </summary>
      public string Comment
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_0 where the contact is stored.
      /// </summary>
      public string Custom0
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_1 where the contact is stored.
      /// </summary>
      public string Custom1
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_2 where the contact is stored.
      /// </summary>
      public string Custom2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_3 where the contact is stored.
      /// </summary>
      public string Custom3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_4 where the contact is stored.
      /// </summary>
      public string Custom4
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_5 where the contact is stored.
      /// </summary>
      public string Custom5
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_6 where the contact is stored.
      /// </summary>
      public string Custom6
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_7 where the contact is stored.
      /// </summary>
      public string Custom7
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_8 where the contact is stored.
      /// </summary>
      public string Custom8
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_9 where the contact is stored.
      /// </summary>
      public string Custom9
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url where the contact is stored
      /// </summary>
      public string ContactURL
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_description where the contact is stored
      /// </summary>
      public string ContactURLDescription
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_2 where the contact is stored
      /// </summary>
      public string ContactURL2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_description_2 where the contact is stored
      /// </summary>
      public string ContactURLDescription2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_3 where the contact is stored
      /// </summary>
      public string ContactURL3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_description_3 where the contact is stored
      /// </summary>
      public string ContactURLDescription3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_picture_meta where the contact is stored.
      /// </summary>
      public string ContactPictureMeta
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_picture_path where the contact is stored.
      /// </summary>
      public string ContactPicturePath
      {
         get;
         set;
      }

      /// <summary>
      /// returns the source servers last modified timestamp for this record in the database
      /// </summary>
      public string SourceModifyTimeStamp
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_10 where the contact is stored.
      /// </summary>
      public string Custom10
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_11 where the contact is stored.
      /// </summary>
      public string Custom11
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_12 where the contact is stored.
      /// </summary>
      public string Custom12
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_13 where the contact is stored.
      /// </summary>
      public string Custom13
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_14 where the contact is stored.
      /// </summary>
      public string Custom14
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_15 where the contact is stored.
      /// </summary>
      public string Custom15
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_16 where the contact is stored.
      /// </summary>
      public string Custom16
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_17 where the contact is stored.
      /// </summary>
      public string Custom17
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_18 where the contact is stored.
      /// </summary>
      public string Custom18
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_19 where the contact is stored.
      /// </summary>
      public string Custom19
      {
         get;
         set;
      }

      /// <summary>
      /// Label_ properties hold a display label per field. The name must be "Label_" plus the field
      /// property name exactly, because GetFieldLabelValueByFieldName builds the name that way; for
      /// example the field Phonemobile is labelled by Label_Phonemobile.
      /// </summary>
      public string Label_DatabaseName
      {
         get;
         set;
      }

      public string Label_DistinguishedName
      {
         get;
         set;
      }

      public string Label_DatabaseID
      {
         get;
         set;
      }

      public string Label_StoreID
      {
         get;
         set;
      }

      public string Label_EntryID
      {
         get;
         set;
      }

      public string Label_EntryIDMeta
      {
         get;
         set;
      }

      public string Label_DisplayName
      {
         get;
         set;
      }

      public string Label_Firstname
      {
         get;
         set;
      }

      public string Label_Lastname
      {
         get;
         set;
      }

      public string Label_Title
      {
         get;
         set;
      }

      public string Label_Company
      {
         get;
         set;
      }

      public string Label_Department
      {
         get;
         set;
      }

      public string Label_Officeroomnumber
      {
         get;
         set;
      }

      public string Label_Businessaddressstreet
      {
         get;
         set;
      }

      public string Label_Businessaddresspostalcode
      {
         get;
         set;
      }

      public string Label_Businessaddresscity
      {
         get;
         set;
      }

      public string Label_Businessaddressstate
      {
         get;
         set;
      }

      public string Label_Businessaddresscountry
      {
         get;
         set;
      }

      public string Label_Privateaddressstreet
      {
         get;
         set;
      }

      public string Label_Privateaddresspostalcode
      {
         get;
         set;
      }

      public string Label_Privateaddresscity
      {
         get;
         set;
      }

      public string Label_Privateaddressstate
      {
         get;
         set;
      }

      public string Label_Privateaddresscountry
      {
         get;
         set;
      }

      public string Label_Otheraddressstreet
      {
         get;
         set;
      }

      public string Label_Otheraddresspostalcode
      {
         get;
         set;
      }

      public string Label_Otheraddresscity
      {
         get;
         set;
      }

      public string Label_Otheraddressstate
      {
         get;
         set;
      }

      public string Label_Otheraddresscountry
      {
         get;
         set;
      }

      public string Label_EMail
      {
         get;
         set;
      }

      public string Label_EMail2
      {
         get;
         set;
      }

      public string Label_EMail3
      {
         get;
         set;
      }

      public string Label_SIPadress
      {
         get;
         set;
      }

      public string Label_WebpageURL
      {
         get;
         set;
      }

      public string Label_Phonebusiness
      {
         get;
         set;
      }

      public string Label_Phonebusiness2
      {
         get;
         set;
      }

      public string Label_Companymaintelephone
      {
         get;
         set;
      }

      public string Label_Assistanttelephone
      {
         get;
         set;
      }

      public string Label_Phonehome
      {
         get;
         set;
      }

      public string Label_Phonehome2
      {
         get;
         set;
      }

      public string Label_Primarytelephone
      {
         get;
         set;
      }

      public string Label_Phonemobile
      {
         get;
         set;
      }

      public string Label_Cartelephone
      {
         get;
         set;
      }

      public string Label_Radiotelephone
      {
         get;
         set;
      }

      public string Label_Phonepager
      {
         get;
         set;
      }

      public string Label_Callbacktelephone
      {
         get;
         set;
      }

      public string Label_ISDNtelephone
      {
         get;
         set;
      }

      public string Label_TTYTTDtelephone
      {
         get;
         set;
      }

      public string Label_Facsimilebusiness
      {
         get;
         set;
      }

      public string Label_Facsimilehome
      {
         get;
         set;
      }

      public string Label_CustomerID
      {
         get;
         set;
      }

      public string Label_Directweblink
      {
         get;
         set;
      }

      public string Label_Directopencontact
      {
         get;
         set;
      }

      public string Label_Comment
      {
         get;
         set;
      }

      public string Label_Custom0
      {
         get;
         set;
      }

      public string Label_Custom1
      {
         get;
         set;
      }

      public string Label_Custom2
      {
         get;
         set;
      }

      public string Label_Custom3
      {
         get;
         set;
      }

      public string Label_Custom4
      {
         get;
         set;
      }

      public string Label_Custom5
      {
         get;
         set;
      }

      public string Label_Custom6
      {
         get;
         set;
      }

      public string Label_Custom7
      {
         get;
         set;
      }

      public string Label_Custom8
      {
         get;
         set;
      }

      public string Label_Custom9
      {
         get;
         set;
      }

      public string Label_ContactURL
      {
         get;
         set;
      }

      public string Label_ContactURLDescription
      {
         get;
         set;
      }

      public string Label_ContactURL2
      {
         get;
         set;
      }

      public string Label_ContactURLDescription2
      {
         get;
         set;
      }

      public string Label_ContactURL3
      {
         get;
         set;
      }

      public string Label_ContactURLDescription3
      {
         get;
         set;
      }

      public string Label_ContactPictureMeta
      {
         get;
         set;
      }

      public string Label_ContactPicturePath
      {
         get;
         set;
      }

      public string Label_SourceModifyTimeStamp
      {
         get;
         set;
      }

      public string Label_Custom10
      {
         get;
         set;
      }

      public string Label_Custom11
      {
         get;
         set;
      }

      public string Label_Custom12
      {
         get;
         set;
      }

      public string Label_Custom13
      {
         get;
         set;
      }

      public string Label_Custom14
      {
         get;
         set;
      }

      public string Label_Custom15
      {
         get;
         set;
      }

      public string Label_Custom16
      {
         get;
         set;
      }

      public string Label_Custom17
      {
         get;
         set;
      }

      public string Label_Custom18
      {
         get;
         set;
      }

      public string Label_Custom19
      {
         get;
         set;
      }

      #endregion IContactData Members

      #region IContactData Methodes

      /// <summary>
      /// returns the value of the label property that matches the name of the field
      /// </summary>
      /// <param name="fieldName"></param>
      /// <returns></returns>
      public string GetFieldLabelValueByFieldName( string fieldName )
      {
         // A null or empty field name gives an empty string instead of looking up the bare
         // "Label_" name.
         if ( string.IsNullOrEmpty( fieldName ) )
         {
            return string.Empty;
         }

         // The label is read through the same reflection lookup as the values, so a label is only
         // found if the interface declares it.
         return GetFieldValueByName( string.Format( "Label_{0}", fieldName ) );
      }

      /// <summary>
      /// returns the value of the contact property that matches the name of the field
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      public string GetFieldValueByName( string name )
      {
         // Null or empty names return an empty string at once; callers never get null back from
         // this method.
         if ( string.IsNullOrEmpty( name ) )
         {
            return string.Empty;
         }

         string fieldValue = string.Empty;

         // The outer catch turns any reflection failure into an empty result, so lookups never
         // throw to the caller.
         try
         {
            // Properties come from the interface, not from the class, so a property added only to
            // ContactData is not found by name.
            var properties = typeof( IContactData ).GetProperties();

            // The loop does not stop at a match; property names on one interface are unique, so at
            // most one property is read.
            foreach ( var item in properties )
            {
               try
               {
                  // The comparison is ordinal and case-sensitive: "email" does not match EMail and
                  // gives an empty string.
                  if ( item.Name.Equals( name ) )
                  {
                     // A null property value, or one that is not a string, comes back as an empty
                     // string, so the result is the same for an unset field and an unknown name.
                     fieldValue = item.GetValue( this, null ) as string ?? string.Empty;
                  }
               }
               catch ( Exception ex )
               {
                  // A failing getter is logged as a warning and the loop goes on; the result then
                  // stays empty.
                  Tracer.TraceExceptionAsWarning( ex, "ContactData GetFieldValueByName({0}) - Item", name );
               }
            }
         }
         catch ( Exception ex )
         {
            Tracer.TraceException( ex, "ContactData GetFieldValueByName({0}) - General", name );

            fieldValue = string.Empty;
         }

         return fieldValue;
      }

      #endregion IContactData Methodes

      /// <summary>
      /// Returns DisplayName, which can be null; list controls that call ToString then show an
      /// empty entry.
      /// </summary>
      public override string ToString()
      {
         return DisplayName;
      }
   }
}
