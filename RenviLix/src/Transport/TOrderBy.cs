/*
 * Converts sort specifications between the data library's OrderBy and a serializable pair of
 * column name and ascending flag, in both directions and keeping the list order.
 */
using System.Runtime.Serialization;
using LanvaNex.Factories;
using LanvaNex.Datamanager;
using System.Collections;

namespace RenviLix.Transport
{
    [DataContract]
    public class TOrderBy
    {
        [DataMember]
        public string columnName;
        [DataMember]
        public bool ascending;

        /// <summary>
        /// Every element of the ArrayList must be an OrderBy, or the foreach cast throws
        /// InvalidCastException; an empty list gives an empty array.
        /// </summary>
        public static TOrderBy[] CreateTransportOrderByList(ArrayList orderByList)
        {
            TOrderBy[] ret = new TOrderBy[orderByList.Count];

            int i = 0;
            foreach (OrderBy orderBy in orderByList)
            {
                ret[i++] = new TOrderBy(orderBy);
            }

            return ret;
        }

        public TOrderBy()
        {
        }

        public TOrderBy(OrderBy orderBy)
        {
            columnName = orderBy.ColumnName;
            ascending = orderBy.Ascending;
        }

        /// <summary>
        /// A null array throws, and so does a null element, when ToOrderBy is called on it.
        /// </summary>
        public static OrderBy[] FromTransportOrderByList(TOrderBy[] tList)
        {
            OrderBy[] retList = new OrderBy[tList.Length];
            for (int i = 0; i < tList.Length; i++)
                retList[i] = tList[i].ToOrderBy();

            return retList;
        }


        public OrderBy ToOrderBy()
        {
            return new OrderBy(columnName, ascending);
        }

    }
}
