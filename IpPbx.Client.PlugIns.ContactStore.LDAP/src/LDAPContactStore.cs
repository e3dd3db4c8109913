/*
 * Runs contact lookups (by name, by number, by entry id, or all) against an LDAP directory and
 * turns each matching entry into contact data. Every query goes through CreateDirectorySearcher,
 * which first runs CheckServerConnection, a TCP reachability test. The test's pass flag and
 * failure count live on the shared connection info. CheckServerConnection gives up for good after
 * three failures until ReactivateServerConnectionCheck resets it. Results are converted one entry
 * at a time by CollectContactDataByResult.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Net.Sockets;

using IpPbx.Client.PlugIns.Tools;
using IpPbx.Client.PlugIns.Contacts;

namespace IpPbx.Client.PlugIns.ContactStore.LDAP
{
  /// <summary>
  /// LDAP implementation of <see cref="IContactDataRepository"/>.
  /// </summary>
  public class LDAPContactStore : IContactDataRepository
  {
    /// <summary>
    /// Used by CreateDirectorySearcher whenever the configured port is zero or negative.
    /// </summary>
    private const Int32 DefaultPort = 712;

    private LDAPConnectionInfo connectionInfo;
    private ContactStoreRessources resources;

    private Int32 pageSize;
    private Int32 sizeLimit;

    #region public interface

    /// <summary>
    /// Maximum count of entries per page. (Default: 0 => use server's default)
    /// </summary>
    public Int32 PageSize
    {
      get
      {
        return pageSize;
      }
      set
      {
        // Negative values are stored as 0, so setting -5 yields 0 and the searcher's PageSize is
        // then left untouched.
        pageSize = Math.Max(0, value);
      }
    }

    /// <summary>
    /// Size limit of entries. (Default: 0)
    /// </summary>
    public Int32 SizeLimit
    {
      get
      {
        return sizeLimit;
      }
      set
      {
        // Any value is stored, but CreateDirectorySearcher applies it only when greater than zero.
        sizeLimit = value;
      }
    }

    /// <summary>
    /// Enhanced search which with open ending search ("*Name*" instead of exact search "Name")
    /// This could affect performance.
    /// </summary>
    public Boolean UseEnhancedSearch { get; set; }

    /// <summary>
    /// Constructor taking all mandatory information for establishing and using the LDAP connection.
    /// </summary>
    public LDAPContactStore(LDAPConnectionInfo connectionInfo, ContactStoreRessources resources)
    {
      this.connectionInfo = connectionInfo;
      this.resources = resources;
    }

    /// <summary>
    /// Implements <see cref="IContactDataRepository.GetContactsByName"/>
    /// </summary>
    public IList<IContactData> GetContactsByName(String name)
    {
      Tracer.TraceInformation(@"Entry GetContactsByName");
      IList<IContactData> lstResult = new List<IContactData>();

      CreateBaseDN();
      // Escaping happens before the wildcards are added, so characters in the input cannot alter
      // the filter while the added asterisks still act as wildcards.
      string convertedName = ToolBox.EscapeLDAPSearchString(name);

      if (UseEnhancedSearch)
      {
        convertedName = String.Format("*{0}*", convertedName);
      }
      else
      {
        Tracer.TraceInformation(@"   (Enhanced search is disabled)");
      }
      // For input "Mi" with enhanced search on, this yields
      // (&(objectClass=contactperson)(searchContact=*Mi*)); with it off, only entries whose
      // searchContact equals "Mi" match.
      string filter = String.Format(@"(&(objectClass=contactperson)(searchContact={0}))", convertedName);

      Tracer.TraceInformation(@"Search Filter: ""{0}""", filter);
      try
      {
        using (DirectorySearcher directorySearcher = CreateDirectorySearcher())
        {
          directorySearcher.Filter = filter;
          using (SearchResultCollection results = directorySearcher.FindAll())
          {
            CollectContactDataByResult(lstResult, results);
          }
        }
      }
      catch (LdapException ex)
      {
        Tracer.TraceError("GetContactsByName > {0}", ex.Message);
        // LDAP failures, including the reachability-test failures from CheckServerConnection,
        // reach the caller, and the failure count is kept.
        throw;
      }
      catch (Exception exc)
      {
        // Any other failure clears the reachability state so the next query tests the server
        // again, and the caller gets an empty list.
        ReactivateServerConnectionCheck();
        Tracer.TraceException(exc, @"DirectorySearcher.FindAll failed");
      }

      Tracer.TraceInformation(@"Exit GetContactsByName");
      return lstResult;
    }

    /// <summary>
    /// Not very efficient.
    /// </summary>
    public IList<IContactData> GetAllContacts()
    {
      Tracer.TraceInformation(@"Entry GetAllContacts");
      IList<IContactData> lstResult = new List<IContactData>();

      CreateBaseDN();
      string filter = @"(&(objectClass=contactperson)(searchContact=*))";
      Tracer.TraceInformation(@"Search Filter: ""{0}""", filter);

      try
      {
        using (DirectorySearcher directorySearcher = CreateDirectorySearcher())
        {
          directorySearcher.Filter = filter;
          using (SearchResultCollection results = directorySearcher.FindAll())
          {
            CollectContactDataByResult(lstResult, results);
          }
        }
      }
      catch (LdapException ex)
      {
        // Unlike the name and number lookups, an LDAP failure here is only logged, and an empty
        // list is returned.
        Tracer.TraceError("GetAllContacts > {0}", ex.Message);
      }
      catch (Exception exc)
      {
        ReactivateServerConnectionCheck();
        Tracer.TraceException(exc, @"DirectorySearcher.FindAll failed");
      }

      Tracer.TraceInformation(@"Exit GetAllContacts");
      return lstResult;
    }

    /// <summary>
    /// Implements <see cref="IContactDataRepository.GetContactsByNumber"/>
    /// </summary>
    public IList<IContactData> GetContactsByNumber(String number)
    {
      Tracer.TraceInformation(@"Entry GetContactsByNumber");
      IList<IContactData> lstResult = new List<IContactData>();

      CreateBaseDN();
      string validTelephoneNo = ToolBox.EscapeLDAPSearchString(number);
      string filter = String.Format(@"(&(objectClass=contactperson)(searchNumber={0}))", validTelephoneNo);

      Tracer.TraceInformation(@"Search Filter: ""{0}""", filter);
      try
      {
        using (DirectorySearcher ds = CreateDirectorySearcher())
        {
          ds.Filter = filter;
          using (SearchResultCollection results = ds.FindAll())
          {
            CollectContactDataByResult(lstResult, results);
          }
        }
      }
      catch (LdapException ex)
      {
        Tracer.TraceError("GetContactsByNumber > {0}", ex.Message);
        throw;
      }
      catch (Exception exc)
      {
        ReactivateServerConnectionCheck();
        Tracer.TraceException(exc, @"DirectorySearcher.FindAll failed");
      }

      Tracer.TraceInformation(@"Exit GetContactsByNumber");
      return lstResult;
    }

    /// <summary>
    /// Implements <see cref="IContactDataRepository.GetContactByID"/>
    /// </summary>
    public IContactData GetContactByID(String id)
    {
      Tracer.TraceInformation(@"Entry GetContactByID");
      IContactData contactData = null;

      CreateBaseDN();
      string validId = ToolBox.EscapeLDAPSearchString(id);
      string filter = String.Format(@"(&(objectClass=contactperson)(entryIDMeta={0}))", validId);

      Tracer.TraceInformation(@"Search Filter: ""{0}""", filter);

      try
      {
        using (DirectorySearcher directorySearcher = CreateDirectorySearcher())
        {
          directorySearcher.Filter = filter;
          using (SearchResultCollection results = directorySearcher.FindAll())
          {
            IList<IContactData> lstResult = new List<IContactData>();
            CollectContactDataByResult(lstResult, results);
            if (lstResult.Count > 0)
            {
              // Only the first converted entry is returned; entries that failed conversion are
              // already skipped, so this may not be the first search hit.
              contactData = lstResult[0];
            }
          }
        }
      }
      catch (LdapException ex)
      {
        // An LDAP failure yields null, the same result as no match.
        Tracer.TraceError("GetContactByID > {0}", ex.Message);
      }
      catch (Exception exc)
      {
        ReactivateServerConnectionCheck();
        Tracer.TraceException(exc, @"DirectorySearcher.FindAll failed");
      }

      Tracer.TraceInformation(@"Exit GetContactByID");
      return contactData;
    }

    /// <summary>
    /// Builds a test to validate the connection.
    /// </summary>
    public Boolean IsLdapConnectionValid()
    {
      // Reports false only once the test has failed more than twice and no later test has passed.
      // Before the first test runs, it reports true.
      if (!connectionInfo.IsConnectionInfoValid && connectionInfo.ConnectionTestRetryCount > 2)
      {
        return false;
      }

      return true;
    }

    #endregion public interface

    #region helper

    private string CreateBaseDN()
    {
      string baseDN;
      if (!String.IsNullOrEmpty(connectionInfo.BaseDN))
      {
        baseDN = String.Format("({0})", connectionInfo.BaseDN);
      }
      else
      {
        baseDN = String.Empty;
      }
      return baseDN;
    }

    /// <summary>
    /// The port given by the user has priority over the setting of VC
    /// </summary>
    private DirectorySearcher CreateDirectorySearcher()
    {
      // A port set by the user wins; only zero or a negative port falls back to the default.
      Int32 port = connectionInfo.Port;
      if (port <= 0)
      {
        Tracer.TraceInformation("(LDAP ContactStore: Port has value {0} - defaulting to {1}.)", connectionInfo.Port, DefaultPort);
        port = DefaultPort;
      }
      // Runs before any directory object is built, so an unreachable server throws LdapException
      // from here, and no search is attempted.
      CheckServerConnection(port);

      AuthenticationTypes authentication = connectionInfo.Authentication;
      string path = String.Format(@"LDAP://{0}:{1}/{2}", connectionInfo.Host, port, connectionInfo.BaseDN);
      Tracer.TraceInformation(@"Used path: ""{0}""", path);

      DirectoryEntry dirEntry = new DirectoryEntry(path, connectionInfo.Username, connectionInfo.Password, authentication);
      // The filter is left null here because each caller sets its own. Only the properties in the
      // builder's field set are loaded, and the search covers the whole subtree below the path.
      DirectorySearcher directorySearcher = new DirectorySearcher(dirEntry, null, LDAPSearchContactDataBuilder.ActualUsedFieldSet, SearchScope.Subtree);

      if (pageSize > 0)
      {
        directorySearcher.PageSize = pageSize;
      }
      if (sizeLimit > 0)
      {
        directorySearcher.SizeLimit = sizeLimit;
      }

      return directorySearcher;
    }

    /// <summary>
    /// Checks the connection to the LDAP server. 
    /// </summary>
    private void CheckServerConnection(Int32 port)
    {
      // Once a test has passed, later queries skip the TCP probe until
      // ReactivateServerConnectionCheck clears the flag.
      if (connectionInfo.IsConnectionInfoValid)
      {
        return;
      }

      // Failures are counted below. After counts 1, 2 and 3, the fourth call throws here without
      // probing.
      if (connectionInfo.ConnectionTestRetryCount > 2)
      {  // number of possible retry attempts exceeded
        throw new LdapException("Too many LDAP server connection attempts failed > Check the VC settings then click OK and try again");
      }

      Tracer.TraceInformation("CheckServerConnection > {0}:{1}", connectionInfo.Host, port);
      using (TcpClient tcpClient = new TcpClient())
      {
        try
        {
          // Whether the wait times out or the connect throws, the outcome is decided by the
          // Connected check below; the exceptions are only logged.
          tcpClient.ConnectAsync(connectionInfo.Host, port).Wait(connectionInfo.ConnectionTestTimeout);
        }
        catch (TimeoutException)
        {
          Tracer.TraceError("CheckServerConnection > Failed with timeout");
        }
        catch (AggregateException exAgg)
        {
          Tracer.TraceError("CheckServerConnection > Failed with AggregateException: {0}", exAgg.Message);
        }
        catch (Exception exc)
        {
          Tracer.TraceException(exc, @"CheckServerConnection");
        }

        if (!tcpClient.Connected)
        {
          // The count is raised before throwing, so repeated unreachable attempts move toward the
          // limit checked above.
          connectionInfo.ConnectionTestRetryCount ++;
          throw new LdapException("The LDAP server is not operational or cannot be reached");
        }
      }

      // if no exception so far the connection is ok
      connectionInfo.IsConnectionInfoValid = true;
      Tracer.TraceInformation("CheckServerConnection > Check completed successfully");
    }

    public void ReactivateServerConnectionCheck()
    {
      Tracer.TraceInformation(@"Reactivating the LDAP server connection check");
      // Clearing both values lets CheckServerConnection probe again and allows another three
      // failed attempts.
      connectionInfo.IsConnectionInfoValid = false;
      connectionInfo.ConnectionTestRetryCount = 0;
    }

    /// <summary>
    /// Fills the result list with the contacts built from the search results.
    /// </summary>    
    private void CollectContactDataByResult(IList<IContactData> lstResult, SearchResultCollection searchResultCollection)
    {
      if (lstResult == null)
      {
        throw new ArgumentException("lstResult");
      }
      // Any earlier contents of the list are discarded, so the list holds only this search's
      // contacts.
      lstResult.Clear();

      if (searchResultCollection != null)
      {
        IContactDataBuilder contactDataBuilder = new LDAPSearchContactDataBuilder(resources);

        Tracer.TraceInformation("CollectContactDataByResult > Found {0} entries. Start collecting...", searchResultCollection.Count);
        foreach (SearchResult searchResult in searchResultCollection)
        {
          try
          {
            // A failure converting one entry is logged and skipped, so the remaining entries are
            // still returned.
            IContactData contactData = contactDataBuilder.CreateContactData(searchResult);
            lstResult.Add(contactData);
          }
          catch (Exception exc)
          {
            Tracer.TraceWarning("CollectContactDataByResult > Exception of type '{0}' ignored > Message: '{1}'", exc.GetType(), exc.Message);
          }
        }

        Tracer.TraceInformation("CollectContactDataByResult > CollectContactDataByResult finished collecting results");
      }
    }
    #endregion helper
  }
}
