/*
 * Declares a COM-visible contract for delivering a publication string to a user, found either by
 * number or name or by user ID.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxPresMgr
{
    [ComVisible(true),
    Guid("f8e555c0-4c00-11d3-80bc-00105a653379")]
    public interface IPublication
    {
        bool ReceivePublicationForUserByNumberOrName(string sNumber, string szPubication);

        bool ReceivePublicationForUserByID(int iUserID, string szPubication);
    }
}
