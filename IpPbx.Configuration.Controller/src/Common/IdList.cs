/*
 * Copies an int collection into a one-column DataTable named IdList, with one row per element in
 * enumeration order and duplicates kept; an empty collection gives an empty table.
 */
using System.Collections.Generic;
using System.Data;

namespace IpPbx.Configuration.Controller.Common
{
    internal class IdList
    {
        internal static DataTable CreateIdList(ICollection<int> ids)
        {
            var table = new DataTable("IdList");
            table.Columns.Add(new DataColumn("Id", typeof(int)));
            foreach (var id in ids)
            {
                table.Rows.Add(id);
            }
            return table;
        }
    }
}
