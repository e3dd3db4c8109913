using System.Collections.Generic;

namespace IpPbx.Client.PlugIns.Contacts
{
   /// <summary>
   /// repository for all kind of telephone directory resources.
   /// </summary>
   public interface IContactDataRepository
   {
      /// <summary>
      /// get all contacts from all directories
      /// </summary>
      /// <returns></returns>
      IList<IContactData> GetAllContacts();

      /// <summary>
      /// get the contacts matching the name from all directories
      /// </summary>
      /// <returns></returns>
      IList<IContactData> GetContactsByName( string name );

      /// <summary>
      /// get the contacts matching the number from all directories
      /// </summary>
      /// <returns></returns>
      IList<IContactData> GetContactsByNumber( string number );

      /// <summary>
      /// get contact by unique id for messagebox usage
      /// </summary>
      /// <returns></returns>
      IContactData GetContactByID( string id );

      /// <summary>
      /// Returns whether the LDAP connection is valid.
      /// </summary>
      /// <returns></returns>
      bool IsLdapConnectionValid();
   }
}
