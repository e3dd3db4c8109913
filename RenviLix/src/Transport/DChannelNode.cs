/*
 * Selects one of two D-channel node values, NT as 0 and TE as 1.
 */
namespace RenviLix.Transport
{
    public enum DChannelNode
    {
        NT = 0,
        TE = 1,
    }
}
