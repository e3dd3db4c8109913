/*
 * Lists the access token kinds, with explicit values 0 to 2 that stay fixed even if the members
 * are reordered.
 */
namespace RenviLix.Security {
    public enum AccessTokenType {
        Default = 0,
        FirstFactor = 1,
        FirstTimeFirstFactor = 2
    }

}
