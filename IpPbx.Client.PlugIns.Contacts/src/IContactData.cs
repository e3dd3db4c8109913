namespace IpPbx.Client.PlugIns.Contacts
{
   /// <summary>
   /// One address-book entry. Each field property has a matching Label_ property with the same name
   /// behind the prefix, and GetFieldValueByName finds members of this interface by reflection, so
   /// renaming a member changes which name strings callers must pass.
   /// </summary>
   public interface IContactData
   {
      /// <summary>
      /// returns the name of the phonebook where the contact is stored
      /// </summary>
      string DatabaseName
      {
         get;
         set;
      }

      /// <summary>
      /// returns the distinguishedname as stored in the database
      /// </summary>
      string DistinguishedName
      {
         get;
         set;
      }

      /// <summary>
      /// returns the internal database id where the contact is stored
      /// </summary>
      string DatabaseID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the external store id as stored in the database
      /// </summary>
      string StoreID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.entry_id where the contact is stored.
      /// </summary>
      string EntryID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the object id of the contact picture attached to a contact item.
      /// The picture itself has a UID MetaFileTag of contact:add_image
      /// </summary>
      string EntryIDMeta
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.display_name where the contact is stored.
      /// </summary>
      string DisplayName
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.firstname where the contact is stored.
      /// </summary>
      string Firstname
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.lastname where the contact is stored.
      /// </summary>
      string Lastname
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.title where the contact is stored.
      /// </summary>
      string Title
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.company where the contact is stored.
      /// </summary>
      string Company
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.department where the contact is stored.
      /// </summary>
      string Department
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.office_room_number where the contact is stored.
      /// </summary>
      string Officeroomnumber
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_street where the contact is stored.
      /// </summary>
      string Businessaddressstreet
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_postal_code where the contact is stored.
      /// </summary>
      string Businessaddresspostalcode
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_city where the contact is stored.
      /// </summary>
      string Businessaddresscity
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_state where the contact is stored.
      /// </summary>
      string Businessaddressstate
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.business_address_country where the contact is stored.
      /// </summary>
      string Businessaddresscountry
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_street where the contact is stored.
      /// </summary>
      string Privateaddressstreet
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_postal_code where the contact is stored.
      /// </summary>
      string Privateaddresspostalcode
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_city where the contact is stored.
      /// </summary>
      string Privateaddresscity
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_state where the contact is stored.
      /// </summary>
      string Privateaddressstate
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.home_address_country where the contact is stored.
      /// </summary>
      string Privateaddresscountry
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_street where the contact is stored.
      /// </summary>
      string Otheraddressstreet
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_postal_code where the contact is stored.
      /// </summary>
      string Otheraddresspostalcode
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_city where the contact is stored.
      /// </summary>
      string Otheraddresscity
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_state where the contact is stored.
      /// </summary>
      string Otheraddressstate
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.other_address_country where the contact is stored.
      /// </summary>
      string Otheraddresscountry
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.e_mail where the contact is stored.
      /// </summary>
      string EMail
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.e_mail_2 where the contact is stored.
      /// </summary>
      string EMail2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.e_mail_3 where the contact is stored.
      /// </summary>
      string EMail3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.sip_address where the contact is stored.
      /// </summary>
      string SIPadress
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.internet_url where the contact is stored.
      /// </summary>
      string WebpageURL
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_business where the contact is stored.
      /// </summary>
      string Phonebusiness
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_business2 where the contact is stored.
      /// </summary>
      string Phonebusiness2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.company_main_phone where the contact is stored.
      /// </summary>
      string Companymaintelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.assistant_number where the contact is stored.
      /// </summary>
      string Assistanttelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_home where the contact is stored.
      /// </summary>
      string Phonehome
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.phone_home2 where the contact is stored.
      /// </summary>
      string Phonehome2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.primary_phone where the contact is stored.
      /// </summary>
      string Primarytelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.mobile_phone where the contact is stored.
      /// </summary>
      string Phonemobile
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.car_phone where the contact is stored.
      /// </summary>
      string Cartelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.radio_number where the contact is stored.
      /// </summary>
      string Radiotelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.pager where the contact is stored.
      /// </summary>
      string Phonepager
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.callback_phone where the contact is stored.
      /// </summary>
      string Callbacktelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.isdn_phone where the contact is stored.
      /// </summary>
      string ISDNtelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.tty_tdd where the contact is stored.
      /// </summary>
      string TTYTTDtelephone
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.fax_business where the contact is stored.
      /// </summary>
      string Facsimilebusiness
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.fax_home where the contact is stored.
      /// </summary>
      string Facsimilehome
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.customer_id where the contact is stored.
      /// </summary>
      string CustomerID
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.direct_weblink where the contact is stored.
      /// </summary>
      string Directweblink
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.direct_opencontact where the contact is stored.
      /// </summary>
      string Directopencontact
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.comment where the contact is stored.
      /// </summary>
      string Comment
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_0 where the contact is stored.
      /// </summary>
      string Custom0
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_1 where the contact is stored.
      /// </summary>
      string Custom1
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_2 where the contact is stored.
      /// </summary>
      string Custom2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_3 where the contact is stored.
      /// </summary>
      string Custom3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_4 where the contact is stored.
      /// </summary>
      string Custom4
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_5 where the contact is stored.
      /// </summary>
      string Custom5
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_6 where the contact is stored.
      /// </summary>
      string Custom6
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_7 where the contact is stored.
      /// </summary>
      string Custom7
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_8 where the contact is stored.
      /// </summary>
      string Custom8
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_9 where the contact is stored.
      /// </summary>
      string Custom9
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url where the contact is stored
      /// </summary>
      string ContactURL
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_description where the contact is stored
      /// </summary>
      string ContactURLDescription
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_2 where the contact is stored
      /// </summary>
      string ContactURL2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_description_2 where the contact is stored
      /// </summary>
      string ContactURLDescription2
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_3 where the contact is stored
      /// </summary>
      string ContactURL3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_url_description_3 where the contact is stored
      /// </summary>
      string ContactURLDescription3
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_picture_meta where the contact is stored.
      /// </summary>
      string ContactPictureMeta
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.contact_picture_path where the contact is stored.
      /// </summary>
      string ContactPicturePath
      {
         get;
         set;
      }

      /// <summary>
      /// returns the source servers last modified timestamp for this record in the database
      /// </summary>
      string SourceModifyTimeStamp
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_10 where the contact is stored.
      /// </summary>
      string Custom10
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_11 where the contact is stored.
      /// </summary>
      string Custom11
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_12 where the contact is stored.
      /// </summary>
      string Custom12
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_13 where the contact is stored.
      /// </summary>
      string Custom13
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_14 where the contact is stored.
      /// </summary>
      string Custom14
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_15 where the contact is stored.
      /// </summary>
      string Custom15
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_16 where the contact is stored.
      /// </summary>
      string Custom16
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_17 where the contact is stored.
      /// </summary>
      string Custom17
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_18 where the contact is stored.
      /// </summary>
      string Custom18
      {
         get;
         set;
      }

      /// <summary>
      /// returns the attribute ldap.custom_19 where the contact is stored.
      /// </summary>
      string Custom19
      {
         get;
         set;
      }

      /// <summary>
      /// Label_ members are part of the interface so the reflection lookup, which reads only this
      /// interface, can reach them; a label added only to the class would not be found.
      /// </summary>
      string Label_DatabaseName
      {
         get;
         set;
      }

      string Label_DistinguishedName
      {
         get;
         set;
      }

      string Label_DatabaseID
      {
         get;
         set;
      }

      string Label_StoreID
      {
         get;
         set;
      }

      string Label_EntryID
      {
         get;
         set;
      }

      string Label_EntryIDMeta
      {
         get;
         set;
      }

      string Label_DisplayName
      {
         get;
         set;
      }

      string Label_Firstname
      {
         get;
         set;
      }

      string Label_Lastname
      {
         get;
         set;
      }

      string Label_Title
      {
         get;
         set;
      }

      string Label_Company
      {
         get;
         set;
      }

      string Label_Department
      {
         get;
         set;
      }

      string Label_Officeroomnumber
      {
         get;
         set;
      }

      string Label_Businessaddressstreet
      {
         get;
         set;
      }

      string Label_Businessaddresspostalcode
      {
         get;
         set;
      }

      string Label_Businessaddresscity
      {
         get;
         set;
      }

      string Label_Businessaddressstate
      {
         get;
         set;
      }

      string Label_Businessaddresscountry
      {
         get;
         set;
      }

      string Label_Privateaddressstreet
      {
         get;
         set;
      }

      string Label_Privateaddresspostalcode
      {
         get;
         set;
      }

      string Label_Privateaddresscity
      {
         get;
         set;
      }

      string Label_Privateaddressstate
      {
         get;
         set;
      }

      string Label_Privateaddresscountry
      {
         get;
         set;
      }

      string Label_Otheraddressstreet
      {
         get;
         set;
      }

      string Label_Otheraddresspostalcode
      {
         get;
         set;
      }

      string Label_Otheraddresscity
      {
         get;
         set;
      }

      string Label_Otheraddressstate
      {
         get;
         set;
      }

      string Label_Otheraddresscountry
      {
         get;
         set;
      }

      string Label_EMail
      {
         get;
         set;
      }

      string Label_EMail2
      {
         get;
         set;
      }

      string Label_EMail3
      {
         get;
         set;
      }

      string Label_SIPadress
      {
         get;
         set;
      }

      string Label_WebpageURL
      {
         get;
         set;
      }

      string Label_Phonebusiness
      {
         get;
         set;
      }

      string Label_Phonebusiness2
      {
         get;
         set;
      }

      string Label_Companymaintelephone
      {
         get;
         set;
      }

      string Label_Assistanttelephone
      {
         get;
         set;
      }

      string Label_Phonehome
      {
         get;
         set;
      }

      string Label_Phonehome2
      {
         get;
         set;
      }

      string Label_Primarytelephone
      {
         get;
         set;
      }

      string Label_Phonemobile
      {
         get;
         set;
      }

      string Label_Cartelephone
      {
         get;
         set;
      }

      string Label_Radiotelephone
      {
         get;
         set;
      }

      string Label_Phonepager
      {
         get;
         set;
      }

      string Label_Callbacktelephone
      {
         get;
         set;
      }

      string Label_ISDNtelephone
      {
         get;
         set;
      }

      string Label_TTYTTDtelephone
      {
         get;
         set;
      }

      string Label_Facsimilebusiness
      {
         get;
         set;
      }

      string Label_Facsimilehome
      {
         get;
         set;
      }

      string Label_CustomerID
      {
         get;
         set;
      }

      string Label_Directweblink
      {
         get;
         set;
      }

      string Label_Directopencontact
      {
         get;
         set;
      }

      string Label_Comment
      {
         get;
         set;
      }

      string Label_Custom0
      {
         get;
         set;
      }

      string Label_Custom1
      {
         get;
         set;
      }

      string Label_Custom2
      {
         get;
         set;
      }

      string Label_Custom3
      {
         get;
         set;
      }

      string Label_Custom4
      {
         get;
         set;
      }

      string Label_Custom5
      {
         get;
         set;
      }

      string Label_Custom6
      {
         get;
         set;
      }

      string Label_Custom7
      {
         get;
         set;
      }

      string Label_Custom8
      {
         get;
         set;
      }

      string Label_Custom9
      {
         get;
         set;
      }

      string Label_ContactURL
      {
         get;
         set;
      }

      string Label_ContactURLDescription
      {
         get;
         set;
      }

      string Label_ContactURL2
      {
         get;
         set;
      }

      string Label_ContactURLDescription2
      {
         get;
         set;
      }

      string Label_ContactURL3
      {
         get;
         set;
      }

      string Label_ContactURLDescription3
      {
         get;
         set;
      }

      string Label_ContactPictureMeta
      {
         get;
         set;
      }

      string Label_ContactPicturePath
      {
         get;
         set;
      }

      string Label_SourceModifyTimeStamp
      {
         get;
         set;
      }

      string Label_Custom10
      {
         get;
         set;
      }

      string Label_Custom11
      {
         get;
         set;
      }

      string Label_Custom12
      {
         get;
         set;
      }

      string Label_Custom13
      {
         get;
         set;
      }

      string Label_Custom14
      {
         get;
         set;
      }

      string Label_Custom15
      {
         get;
         set;
      }

      string Label_Custom16
      {
         get;
         set;
      }

      string Label_Custom17
      {
         get;
         set;
      }

      string Label_Custom18
      {
         get;
         set;
      }

      string Label_Custom19
      {
         get;
         set;
      }

      /// <summary>
      /// returns the value of the contact property that matches the name of the field
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      string GetFieldValueByName( string name );

      /// <summary>
      /// returns the value of the label property that matches the name of the field
      /// </summary>
      /// <param name="fieldName"></param>
      /// <returns></returns>
      string GetFieldLabelValueByFieldName( string fieldName );
   }
}
