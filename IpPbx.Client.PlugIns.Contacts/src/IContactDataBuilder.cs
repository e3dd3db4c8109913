/*
 * Defines one factory contract that builds contact data from an untyped argument.
 */
namespace IpPbx.Client.PlugIns.Contacts
{
   public interface IContactDataBuilder
   {
      /// <summary>
      /// Since the parameter is an object, each implementation decides which inputs it accepts.
      /// </summary>
      IContactData CreateContactData( object param );
   }
}
