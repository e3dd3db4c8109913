/*
 * Declares a Lock and Unlock pair, each returning an int.
 */
namespace IpPbx.Client.Plugin.Outlook
{
    public interface IQuitLock
    {
        int Lock();
        int Unlock();
    }
}
