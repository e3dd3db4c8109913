/*
 * Empties the ChangeLog table with one SQL DELETE run through a new database context, and returns
 * the number of affected rows that ExecuteSqlCommand reports. Errors go through HandleException,
 * and its result is thrown.
 */
using IpPbx.Configuration.Controller.Common;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class ChangeLogDataAdapter : Common.Controller
    {
        public ChangeLogDataAdapter()
        {
        }

        public ChangeLogDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        public int TruncateChangeLog()
        {
            try
            {
                using (IpPbxContext context = CreateContext())
                {
                    return context.Database.ExecuteSqlCommand(
                        "Delete from [dbo].[ChangeLog]");
                }
            }
            catch (System.Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
