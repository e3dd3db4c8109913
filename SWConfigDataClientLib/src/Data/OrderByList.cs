// The product's client library (SWConfigDataClientLib), missing from the repository: the sort order
// a caller hands to a filter, sent as RenviLix's TOrderBy.
using System.Collections.Generic;
using System.Linq;
using RenviLix.Transport;

namespace SWConfigDataClientLib.Data
{
    /// <summary>Sorts a filter's result by a column.</summary>
    public class OrderBy
    {
        public OrderBy(string columnName) : this(columnName, true)
        {
        }

        public OrderBy(string columnName, bool ascending)
        {
            ColumnName = columnName;
            Ascending = ascending;
        }

        public string ColumnName { get; set; }

        public bool Ascending { get; set; }
    }

    /// <summary>The columns a filter's result is sorted by, first one first.</summary>
    public class OrderByList : List<OrderBy>
    {
        internal static TOrderBy[] ToTransport(OrderByList orderBy)
        {
            return (orderBy ?? new OrderByList()).Select(o => new TOrderBy { columnName = o.ColumnName, ascending = o.Ascending }).ToArray();
        }
    }
}
