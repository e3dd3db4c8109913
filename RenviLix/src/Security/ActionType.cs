/*
 * Lists two lowercase action names; read is 0, write is 1, and ToString yields the lowercase
 * names.
 */
namespace RenviLix.Security {
    public enum ActionType {
        read,
        write
    }
}
