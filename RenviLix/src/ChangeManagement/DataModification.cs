/*
 * Kinds of data change, each with an explicit value; Undefined, zero, is the default.
 */
namespace RenviLix.ChangeManagement
{
    public enum DataModification
    {
        Undefined = 0,

        Created = 1,

        Deleted = 2,

        AllDeleted = 3,

        Modified = 4,

        AllModified = 5, // Modification complete
    };
}
