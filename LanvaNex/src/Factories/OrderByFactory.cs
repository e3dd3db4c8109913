using System.Collections;
using System.Data;

namespace LanvaNex.Factories
{
    /// <summary>
    /// Object to describe the order by colum definition for the select command.
    /// </summary>
    public class OrderBy
    {
        /// <summary>
        /// Column names are copied into the SQL text as they are, not as parameters.
        /// </summary>
        private string columnName;
        private bool ascending;

        public string ColumnName { get { return columnName; } }
        public bool Ascending { get { return ascending; } }

        /// <summary>
        /// creates the order by element with assending order
        /// </summary>
        /// <param name="columnName"></param>
        public OrderBy(string columnName)
        {
            this.columnName = columnName;
            this.ascending = true;
        }

        /// <summary>
        /// creates the order by element with given order
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="ascending"></param>
        public OrderBy(string columnName, bool ascending)
        {
            this.columnName = columnName;
            this.ascending = ascending;
        }

    }

    /// <summary>
    /// A list of OrderBy elements, in the order the columns are sorted by.
    /// </summary>
    public class IVOrderBy : ArrayList
    {
    }

    /// <summary>
    /// Generate a order by column list
    /// </summary>
    public class OrderByFactory
    {
        /// <summary>
        /// Order by list with every column of a table, ascending.
        /// </summary>
        public class CompleteOrderByList : IVOrderBy
        {
        }

        /// <summary>
        /// Erzeugt einen OrderBy Liste mit allen Spalten der Tabelle im aufsteigende Sortierfolge
        /// </summary>
        /// <param name="table">Tabelle</param>
        public static CompleteOrderByList generateCompleteOrderByList(DataTable table)
        {
            CompleteOrderByList orderByList = new CompleteOrderByList();

            foreach (DataColumn column in table.Columns)
            {
                orderByList.Add(new OrderBy(column.ColumnName));
            }

            return orderByList;
        }

        /// <summary>
        /// empty order by Liste (!)
        /// </summary>
        public static OrderBy[] EmptyList { get { return new OrderBy[0]; } }

        /// <summary>
        /// default constructor - erzeugt empty OrderByFactory Object
        /// </summary>
        public OrderByFactory()
        {
        }
    }
}
