/*
 * Declares the line-manager access a consumer needs: a line count, an events-off flag, a
 * notification event, number conversion by style, and state lookup for each line by index.
 */
using IpPbx.Client.Interfaces;
using System;

namespace OutlookAccessLib
{
    public interface IClientLineManagerAccessProvider
    {
        #region properties
        bool EventsOff { get; }
        int NumberOfLines { get; }
        #endregion

        #region events
        event EventHandler<LineManagerEventArgs> OnClientLineManagerNotification;
        #endregion

        #region methods
        string ConvertNumber(PubCLMgrNumberStyle numberStyle, string number);
        LineStateUpdate GetLineStateUpdate(int iLine);
        #endregion
    }
}
