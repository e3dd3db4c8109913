/*
 * Reads one administrator profile by name, together with its entries, through a short-lived
 * context.
 */
using System;
using System.Data.Entity;
using System.Linq;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller
{
    public class LoginDataAdapter: Common.Controller
    {
        public LoginDataAdapter()
        {

        }


        // Constructor that connects to IpPbxContext
        public LoginDataAdapter(string connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public AdminProfile GetAdminProfile(string name)
        {
            try
            {
                using (var db = CreateContext())
                {
                    // Include eager-loads AdminProfileEntries, because the context is disposed on
                    // return and lazy loading would no longer work. Returns null when no profile
                    // has this name, and the first match if several do.
                    return db.AdminProfiles.Where(x => x.Name == name).Include(x => x.AdminProfileEntries).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
