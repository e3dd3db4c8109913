using System;
using System.Linq;
using System.Security.Principal;

namespace LanvaNex.SystemData
{
    /// <summary>
    /// The zone a list of accounts is shown for (-1 where the int overloads take none).
    /// </summary>
    public enum NTAccountZone
    {
        Source = 0,
        Destination = 1
    }

    /// <summary>
    /// Windows accounts as the store keeps them: a user's NT account is stored as its SID string.
    /// </summary>
    public static class NTAccountManager
    {
        /// <summary>
        /// The account name (DOMAIN\user) of a stored SID; the stored text itself when it is no SID
        /// or Windows can't map it, as DMIppbxServer.fillDataSetWithNTAccounts shows it.
        /// </summary>
        public static string GetName(string sid)
        {
            try
            {
                SecurityIdentifier identifier = new SecurityIdentifier(sid);
                if (identifier.IsValidTargetType(typeof(NTAccount)))
                    return ((NTAccount)identifier.Translate(typeof(NTAccount))).ToString();
            }
            catch (Exception)
            {
            }
            return sid;
        }

        public static string GetNames(string sids, NTAccountZone zone)
        {
            return GetNames(sids, (int)zone);
        }

        /// <summary>
        /// The account names of a ';'-separated list of stored SIDs, in the same order and form.
        /// Windows maps each SID in the domain of this machine, whatever the zone.
        /// </summary>
        public static string GetNames(string sids, int zone)
        {
            if (string.IsNullOrEmpty(sids))
                return sids;
            return string.Join(";", sids.Split(';').Select(sid => GetName(sid.Trim())));
        }

        /// <summary>The SID string of an account name (DOMAIN\user), as the store keeps it.</summary>
        public static string GetSID(string accountName)
        {
            return ((SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier))).Value;
        }
    }
}
