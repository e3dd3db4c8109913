using System.Runtime.InteropServices;

namespace EWSAccess
{
    /// <summary>
    /// The COM interface through which the PBX server asks the mail server for a user's calendar
    /// state. Its interface id is not known from the code, so none is fixed here.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExchangeServerAccess
    {
        uint LogOn(string serverName);

        uint LogOff();

        int IsOutlookBusy(string userName, ref object isBusy);

        int IsOutlookOutOfOffice(string userName, ref object isOutOfOffice);

        uint GetMailbox(string userName, ref object displayName);

        uint GetMailboxUniqueName(string userName, ref object displayName, ref object uniqueName);
    }
}
