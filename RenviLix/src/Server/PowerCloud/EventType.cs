/*
 * Distinguishes notify events (0) from action events (1) with explicit values.
 */
namespace RenviLix.Server.PowerCloud
{
    public enum EventType
    {
        Notify = 0,

        Action = 1,
    }
}
