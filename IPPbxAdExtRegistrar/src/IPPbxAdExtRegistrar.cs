/*
 * Adds, checks or removes four COM extension CLSIDs in the Active Directory display specifiers
 * held under cn=DisplaySpecifiers in the configuration naming context. Process calls
 * ProcessDisplaySpecifiers, which reads configurationNamingContext from the root DSE and calls
 * WorkOnObject on six display objects and attributes inside each child container. WorkOnObject
 * reads the attribute's strings through GetPropertyStrings and finds "index,{guid}" values with
 * ContainsGuid. Add then appends a value numbered one past the highest index, and Remove deletes
 * any value naming one of the four CLSIDs. The static trace source and the server prefix read from
 * app settings are shared by all calls.
 */
namespace IPPbxAdExtConfig {
  using System.Diagnostics;

  public class IPPbxAdExtRegistrar {
    private static TraceSource ts = new TraceSource("AdExtReg");
    // Setting "LdapServer" (host:port) names the directory server, whose root DSE is read at the empty DN;
    // unset keeps the serverless "LDAP://rootDSE".
    private static string ldapServer = System.Configuration.ConfigurationManager.AppSettings["LdapServer"] is string s && s.Length > 0 ? s + "/" : "";

    /// <summary>
    /// Values are written with these CLSIDs in braced "B" form, and OwnSpecifier matches that same
    /// form.
    /// </summary>
    private static System.Guid CLSID_UserWizExt = new System.Guid("{f8e555a5-4c00-11d3-80bc-00105a653379}");
    private static System.Guid CLSID_UserPropExt = new System.Guid("{f8e555a6-4c00-11d3-80bc-00105a653379}");
    private static System.Guid CLSID_NotifyExt = new System.Guid("{f8e555a7-4c00-11d3-80bc-00105a653379}");
    private static System.Guid CLSID_ContextMenuExt = new System.Guid("{f8e555a8-4c00-11d3-80bc-00105a653379}");

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034", Justification = "Rule says that enums are excluded, but still warns.")]
    public enum ProcessAction {
      Check, Remove, Add
    }

    public bool Register() {
      return Process(ProcessAction.Add);
    }

    public bool Check() {
      return Process(ProcessAction.Check);
    }

    public bool Remove() {
      return Process(ProcessAction.Remove);
    }

    /// <summary>
    /// Check and Add return the display-specifier result. Remove always returns true because
    /// removal does not stop on a missing object. A value outside the three enum members falls
    /// through to false.
    /// </summary>
    public bool Process(ProcessAction action) {
      bool ret = ProcessDisplaySpecifiers(action);
      switch (action) {
        case ProcessAction.Check:
          ts.TraceEvent(TraceEventType.Information, 0, "IpPbxAdExt display specifiers " + (ret ? "" : "not") + " registered");
          return ret;

        case ProcessAction.Remove:
          ts.TraceEvent(TraceEventType.Information, 0, "IpPbxAdExt display specifiers removed");
          return true;

        case ProcessAction.Add:
          ts.TraceEvent(TraceEventType.Information, 0, "IpPbxAdExt display specifiers " + (ret ? "" : "not") + " registered");
          return ret;
      }
      return false;
    }

    private static System.DirectoryServices.DirectoryEntry GetChild(System.DirectoryServices.DirectoryEntry d, string cn) {
      try {
        // Find throws DirectoryServicesCOMException when no child has that name. The exception is
        // only written to the console.
        return d.Children.Find(cn);
      } catch (System.DirectoryServices.DirectoryServicesCOMException e) {
        System.Console.WriteLine(e);
      }
      return null;
    }

    private static bool ContainsGuid(string s, System.Guid g) {
      // For example, "3,{f8e555a5-4c00-11d3-80bc-00105a653379}" splits into "3" and the braced
      // GUID, which the Guid constructor parses.
      string[] entries = s.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
      // Values have the form "index,{guid}"; a value without a second token never matches, nor
      // does one whose second token is not a GUID.
      try {
        return (entries.Length > 1) && (new System.Guid(entries[1]) == g);
      } catch (System.FormatException) {
        return false;
      }
    }

    /// <summary>
    /// Process the DisplaySpecifiers within the configuration naming context
    /// </summary>
    /// <param name="action">the action to carry out</param>
    private bool ProcessDisplaySpecifiers(ProcessAction action) {
      try {
        using ( System.DirectoryServices.DirectoryEntry rootDSE = new System.DirectoryServices.DirectoryEntry(ldapServer.Length > 0 ? "LDAP://" + ldapServer : "LDAP://rootDSE") ){
          string configurationNC = (string)rootDSE.Properties["configurationNamingContext"].Value;

          using ( System.DirectoryServices.DirectoryEntry displaySpecs = new System.DirectoryServices.DirectoryEntry("LDAP://" + ldapServer + "cn=DisplaySpecifiers," + configurationNC) ) {

            // For Check and Add, the first false result ends the whole run. Containers handled
            // before it keep any values already added. Remove ignores the results and visits every
            // container.
            foreach (System.DirectoryServices.DirectoryEntry displaySpec in displaySpecs.Children) {
              bool ret = WorkOnObject(displaySpec, "cn=user-display", "createWizardExt", CLSID_UserWizExt, action );
              if (action != ProcessAction.Remove && !ret)
                return false;
              ret = WorkOnObject(displaySpec, "cn=user-display", "adminPropertyPages", CLSID_UserPropExt, action);
              if (action != ProcessAction.Remove && !ret)
                return false;
              ret = WorkOnObject(displaySpec, "cn=DS-UI-Default-Settings", "dsUIAdminNotification", CLSID_NotifyExt, action);
              if (action != ProcessAction.Remove && !ret)
                return false;

              // The context-menu CLSID is written to three display objects: containers,
              // organizational units and domains.
              ret = WorkOnObject(displaySpec, "cn=container-display", "adminContextMenu", CLSID_ContextMenuExt, action);
              if (action != ProcessAction.Remove && !ret)
                return false;
              ret = WorkOnObject(displaySpec, "cn=organizationalUnit-Display", "adminContextMenu", CLSID_ContextMenuExt, action);
              if (action != ProcessAction.Remove && !ret)
                return false;
              ret = WorkOnObject(displaySpec, "cn=domainDNS-Display", "adminContextMenu", CLSID_ContextMenuExt, action);
              if (action != ProcessAction.Remove && !ret)
                return false;
            }
          }
         }
      } catch (System.DirectoryServices.DirectoryServicesCOMException e) {
        // Directory errors are traced and rethrown, so callers of Process get the exception rather
        // than false.
        ts.TraceEvent(TraceEventType.Error, 0, e.ToString());
        throw;
      }
      return true;
    }

    private bool OwnSpecifier(string s) {
      // The match is case-insensitive and checks for a substring. It matches a value containing
      // any of the four CLSIDs, whatever its index or layout.
      string x = s.ToUpperInvariant();
      if (x.Contains(CLSID_ContextMenuExt.ToString("B").ToUpperInvariant()))
        return true;
      if (x.Contains(CLSID_NotifyExt.ToString("B").ToUpperInvariant()))
        return true;
      if (x.Contains(CLSID_UserPropExt.ToString("B").ToUpperInvariant()))
        return true;
      if (x.Contains(CLSID_UserWizExt.ToString("B").ToUpperInvariant()))
        return true;
      return false;
    }

    private bool WorkOnObject(System.DirectoryServices.DirectoryEntry d, string childname, string attributeName, System.Guid guid, ProcessAction action) {

      // GetChild returns null when the child is missing or the lookup fails; that object is then
      // treated as not processed.
      System.DirectoryServices.DirectoryEntry child = GetChild(d, childname);
      if (child == null)
        return false;

      ts.TraceEvent(TraceEventType.Information, 0, "Object:" + child.Path);
      System.Collections.Generic.List<string> propvals = GetPropertyStrings(child, attributeName);
      bool found = false;

      // Every matching value is traced, so duplicates of the same GUID all appear in the log.
      for (int i = 0; i < propvals.Count; i++) {
        string s = propvals[i];
        if (ContainsGuid(s, guid)) {
          if (action != ProcessAction.Remove)
            ts.TraceEvent(TraceEventType.Information, 0, "  exist:" + attributeName + "= " + s);
          found = true;
        }
      }
      switch (action) {
        case ProcessAction.Check:
            if (!found)
              return false;
          break;

        case ProcessAction.Remove:
          // Removal works by exact string value, so the strings are read again from the entry
          // before any are removed.
          propvals = GetPropertyStrings(child, attributeName);
          // Each of the four CLSIDs is removed from this attribute, not only the guid passed in.
          foreach (string s in propvals.FindAll(OwnSpecifier)) {
            child.Properties[attributeName].Remove(s);
            ts.TraceEvent(TraceEventType.Information, 0, "  removed:" + attributeName + "= " + s);
          }
          // Changes are committed even when no value was removed.
          child.CommitChanges();
          break;
        case ProcessAction.Add:
          if (!found) { 
            // read all string data
            propvals = GetPropertyStrings(child, attributeName);
            // GetMaxIndex returns 0 when there are no values, so the first entry gets index 1.
            int maxIdx = GetMaxIndex(propvals);
            // For example, with values "1,{…}" and "4,{…}", maxIdx is 4 and the new value is
            // "5,{f8e555a5-4c00-11d3-80bc-00105a653379}".
            string newval = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", maxIdx + 1, guid.ToString("B"));
            child.Properties[attributeName].Add(newval);
            child.CommitChanges();
            ts.TraceEvent(TraceEventType.Information, 0, "  added: " + attributeName + "= " + newval);
            return true;
          }
          break;
      }
      
      // For Add with the GUID already present, this returns true. For Check it is true here, and
      // for Remove it reports only whether the GUID was present.
      return found;
    }

    private static int GetMaxIndex(System.Collections.Generic.List<string> propVals) {

      int max = 0;
      foreach (string s in propVals) {
        string[] entries = s.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (entries.Length == 0)
          continue;
        // A first token that is not an integer makes int.Parse throw FormatException, and this
        // method does not catch it.
        int idx = int.Parse(entries[0], System.Globalization.CultureInfo.InvariantCulture);
        if (idx > max)
          max = idx;
      }
      return max;
    }

    private static System.Collections.Generic.List<string> GetPropertyStrings(System.DirectoryServices.DirectoryEntry d, string p) {
      System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>();
      try {
        if (d.Properties.Contains(p)) {
          // A single-valued attribute gives a string, and a multi-valued one gives an object
          // array. Empty strings are skipped in both cases.
          string val = d.Properties[p].Value as string;
          if (!string.IsNullOrEmpty(val))
            ret.Add(val);
          else {
            object[] vals = d.Properties[p].Value as object[];
            if (vals != null) {
              foreach (object o in vals) {
                val = o as string;
                if (!string.IsNullOrEmpty(val))
                  ret.Add(val);
              }
            }
          }
        }
      } catch (System.DirectoryServices.DirectoryServicesCOMException e) {
        // A failed read is written to the console, and the method returns whatever was collected
        // so far, which may be an empty list.
        System.Console.WriteLine(e);
      }
      return ret;
    }
  }
}
