/*
 * Queries Active Directory with DirectorySearcher for computers, DFS roots and person objects, and
 * turns each match into a display string added to an ArrayList the caller supplies. Each method
 * clears the list first. It then runs one search with ten-second client and server limits and
 * skips results that lack the attributes it formats. Entries are added in the order the directory
 * returns them.
 */
using System;
using System.Collections;
using System.Text;
using System.ServiceProcess;
using System.DirectoryServices;
using System.Net;

public class CActiveDir
{
    /// <summary>
    /// Retrieve list of active directory computers
    /// </summary>
    public bool Computers( ArrayList a_cList )
    {
        StringBuilder sb;
        // Host name of this machine, used below to keep the local computer out of the list.
        string sLocalHost = Dns.GetHostName();

        a_cList.Clear();
        // With no search root given, the searcher starts from the default root of the current
        // domain.
        DirectorySearcher ds = new DirectorySearcher();
        ds.PropertiesToLoad.Add( "cn" );
        ds.PropertiesToLoad.Add( "dNSHostName" );
        ds.PropertiesToLoad.Add( "name" );
        ds.PropertiesToLoad.Add( "sAMAccountName" );
        ds.Filter = "objectClass=computer";
        // The client timeout and the server time limit are both ten seconds, so a slow directory
        // yields whatever was found by then rather than blocking setup.
        ds.ClientTimeout = new TimeSpan( 0, 0, 10 );
        ds.ServerTimeLimit = new TimeSpan( 0, 0, 10 );
        SearchResultCollection src = ds.FindAll();

        foreach( SearchResult sr in src )
        {
            if( sr.Properties.Contains( "sAMAccountName" )
                && sr.Properties[ "sAMAccountName" ].Count > 0
                && sr.Properties.Contains( "dNSHostName" )
                && sr.Properties[ "dNSHostName" ].Count > 0 )
            {
                sb = new StringBuilder( sr.Properties[ "sAMAccountName" ][0].ToString() );
                // Computer account names end with '$', so an account named PC7$ becomes PC7 before
                // it is compared with the host name.
                if( sb[sb.Length - 1] == '$' )
                {
                    sb.Length--;
                }
                // This is an ordinal, case-sensitive comparison, so an account name that differs
                // from the host name only in case is still listed.
                if( sLocalHost != sb.ToString() )
                {   // don't select localhost, since we do not have to go throught LSA
                    // The entry becomes the short name followed by the DNS host name in
                    // parentheses, for example PC7 (then its DNS name).
                    sb.Append( " (" + sr.Properties[ "dNSHostName" ][0].ToString() + ")" );
                    a_cList.Add( sb.ToString() );
                }
            }
        }
        // Returns true whenever the search completes, even with an empty list; a failing search
        // throws instead of returning false.
        return true;
    }

    /// <summary>
    /// Retrieve list of active directory DFS roots
    /// </summary>
    public bool DfsRoots( ArrayList a_cList )
    {
        a_cList.Clear();
        DirectorySearcher ds = new DirectorySearcher();
        ds.PropertiesToLoad.Add( "cn" );
        ds.Filter = "objectClass=fTDfs";
        ds.ClientTimeout = new TimeSpan( 0, 0, 10 );
        ds.ServerTimeLimit = new TimeSpan( 0, 0, 10 );

        SearchResultCollection src = ds.FindAll();

        foreach( SearchResult sr in src )
        {
            // Only the first cn value is used, and results without one are skipped.
            if( sr.Properties.Contains( "cn" ) && sr.Properties[ "cn" ].Count > 0 )
            {
                a_cList.Add( sr.Properties[ "cn" ][0].ToString() );
            }
        }
        return true;
    }

    /// <summary>
    /// Retrieve list of active directory persons
    /// </summary>
    public bool Users( ArrayList a_cList )
    {
        // Stays false unless at least one person has all three required attributes, so false goes
        // together with an empty list.
        bool fReturn = false;

        a_cList.Clear();
        DirectorySearcher ds = new DirectorySearcher();
        ds.PropertiesToLoad.Add( "cn" );
        ds.PropertiesToLoad.Add( "displayName" );
        ds.PropertiesToLoad.Add( "userPrincipalName" );
        ds.PropertiesToLoad.Add( "sAMAccountName" );
        ds.Filter = "objectClass=person";
        ds.ClientTimeout = new TimeSpan( 0, 0, 10 );
        ds.ServerTimeLimit = new TimeSpan( 0, 0, 10 );

        SearchResultCollection src = ds.FindAll();

        foreach( SearchResult sr in src )
        {
            // The account name is required here although only the display name and principal name
            // appear in the output.
            if( sr.Properties.Contains( "sAMAccountName" )
                && sr.Properties[ "sAMAccountName" ].Count > 0
                && sr.Properties.Contains( "displayName" )
                && sr.Properties[ "displayName" ].Count > 0
                && sr.Properties.Contains( "userPrincipalName" )
                && sr.Properties[ "userPrincipalName" ].Count > 0 )
            {
                string s = sr.Properties[ "displayName" ][0].ToString() + " ("+sr.Properties[ "userPrincipalName" ][0].ToString()+")";
                a_cList.Add( s );
                fReturn = true;
            }
        }
        return fReturn;
    }
}
