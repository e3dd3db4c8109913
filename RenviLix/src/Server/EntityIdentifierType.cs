/*
 * Names the kinds of entity an identifier can refer to, with explicit values 0 to 5.
 */
namespace RenviLix.Server
{
    public enum EntityIdentifierType
    {
        User = 0,

        Group = 1,

        Trunk = 2,

        TrunkGroup = 3,

        PhonebookEntry = 4,

        SipUser = 5

    }
}
