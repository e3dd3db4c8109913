/*
 * Builds a SqlDataAdapter that searches the Groups table by extending the master adapter's SELECT
 * text. getDataAdapterGroupSearch is the entry point. The constructor splits off or replaces the
 * ORDER BY part, and createKriteriumList turns each argument that carries a value into a
 * criterion. getSelectCommand appends the WHERE clause, and getWhereClause adds one typed
 * parameter per criterion as it goes. fillParameterList then assigns the values, so the command
 * has to be built first. Each criterion's enum name is used as both the column name and the
 * parameter name.
 */
using LanvaNex.Datamanager;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace LanvaNex.Factories
{
    /// <summary>
    /// Klasse zum Erzeugen von SQLFactories z.B. zur Suche von Gruppen.
    /// </summary>
    public class GroupsSQLFactory : SQLFactory
    {
        /// <summary>
        /// Each member name is written verbatim as the column name and, with an @ prefix, as the
        /// parameter name, so renaming a member changes the generated SQL.
        /// </summary>
        public enum SUCH_KRITERIEN { Name, InternalName, GroupID, IsEveryoneGroup };

        //eine Klasse zur Speicherung der Suchkriterien
        public class Suchkriterium
        {
            /// <summary>
            /// One active filter: the enum value chooses the column and parameter name, while Type
            /// and Size are handed to addParameter when the WHERE clause is written.
            /// </summary>
            private SUCH_KRITERIEN _kriterium;
            private SqlDbType _type;
            private int _size;
            private int _count = 1;
            private StringCollection _collection = new StringCollection();

            public SUCH_KRITERIEN Kriterium
            {
                get { return _kriterium; }
            }
            public SqlDbType Type
            {
                get { return _type; }
            }
            public int Size
            {
                get { return _size; }
            }
            public int Count
            {
                get { return _count; }
            }
            public StringCollection Collection
            {
                get { return _collection; }
            }

            /// <summary>
            /// Leaves Count at 1 and Collection empty; createKriteriumList only uses this form.
            /// </summary>
            public Suchkriterium(SUCH_KRITERIEN kriterium, SqlDbType type, int size)
            {
                _kriterium = kriterium;
                _type = type;
                _size = size;
            }

            public Suchkriterium(SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count, StringCollection collection)
            {
                _count = count;
                _collection = collection;
                _kriterium = kriterium;
                _type = type;
                _size = size;
            }

            public Suchkriterium(SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count)
            {
                _count = count;

                _kriterium = kriterium;
                _type = type;
                _size = size;
            }

            /// <summary>
            /// getWhereClause relies on this returning the bare enum name, e.g. "InternalName", for
            /// both the column and the @ parameter.
            /// </summary>
            public override string ToString()
            {
                return _kriterium.ToString();
            }
        }

        /// <summary>
        /// getWhereClause casts every element to Suchkriterium while enumerating, so only
        /// Suchkriterium objects may be stored, even though the inherited Add(object) accepts
        /// anything.
        /// </summary>
        public class Suchkriterien : System.Collections.ArrayList
        {
            public void Add(SUCH_KRITERIEN kriterium, SqlDbType type, int size)
            {
                Add(new GroupsSQLFactory.Suchkriterium(kriterium, type, size));
            }
            public void Add(SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count, StringCollection collection)
            {
                Add(new GroupsSQLFactory.Suchkriterium(kriterium, type, size, count, collection));
            }
            public void Add(SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count)
            {
                Add(new GroupsSQLFactory.Suchkriterium(kriterium, type, size, count));
            }
        }

        #region fields and methods for dynamic SQLString creation

        /// <summary>
        /// Base SELECT text with any ORDER BY part cut off; the WHERE clause is appended directly
        /// to it.
        /// </summary>
        private string selectString;
        /// <summary>
        /// ORDER BY suffix with a leading space, or empty; it is appended after the WHERE clause so
        /// the sort stays last.
        /// </summary>
        private string orderString;

        /// <summary>
        /// Chooses OR instead of AND between conditions; getDataAdapterGroupSearch does not set it,
        /// so its searches join with AND.
        /// </summary>
        protected bool orJoined = false;

        protected GroupsSQLFactory(string selectString, OrderBy[] orderByList)
        {
            this.selectString = selectString;
            orderString = "";

            // LastIndexOf is case-sensitive here, so only an uppercase "ORDER BY" is split off.
            // Example: "SELECT * FROM Groups ORDER BY Name" leaves selectString "SELECT * FROM
            // Groups " and orderString " ORDER BY Name".
            int orderpos = selectString.LastIndexOf("ORDER BY");
            if (orderpos >= 0)
            {
                orderString = " " + selectString.Substring(orderpos);
                this.selectString = selectString.Substring(0, orderpos);
            }

            // orderByList must not be null; OrderByFactory.EmptyList supplies an empty one. A
            // non-empty list replaces the master's sort: Name ascending then GroupID descending
            // gives " ORDER BY Name, GroupID DESC".
            if (orderByList.Length > 0)
            {
                StringBuilder order = new StringBuilder("");
                foreach (OrderBy orderByElement in orderByList)
                {
                    if (order.Length > 0)
                        order.Append(", ");
                    order.Append(orderByElement.ColumnName);
                    if (!orderByElement.Ascending)
                        order.Append(" DESC");
                }

                orderString = " ORDER BY " + order.ToString();
            }
        }

        private string getSelectString()
        {
            return selectString;
        }
        #endregion

        #region Static methods for SQLFactory creation

        /// <summary>
        /// Erzeugt einen dynamischen DataAdapter zum Suchen in der Tabelle Groups.
        /// </summary>
        /// <param name="connection">Die bestehende Verbindung zur Datenbank.</param>
        /// <param name="masterDa"> Der Master DataAdapter</param>
        /// <param name="orderByList">Liefert die Liste von Felder, nach denen sortiert werden soll</param>
        /// <param name="GroupID">Die GroupID passend auf alle Gruppen</param>
        /// <param name="Name">Der Name passend auf alle Gruppen</param>
        /// <param name="InternalName">Der interne Name passend auf alle Gruppen</param>
        /// <param name="IsEveryoneGroup">IsEveryoneGroup Wert passend auf alle Gruppen</param>
        /// <returns>Ein dynamisch erzeugter DataAdapter mit den geforderten Daten.</returns>
        public static SqlDataAdapter getDataAdapterGroupSearch(SqlConnection connection, SqlDataAdapter masterDa,
            OrderBy[] orderByList,
            int GroupID, string Name, string InternalName, SBoolean IsEveryoneGroup)
        {
            // masterDa must have a SelectCommand; only its CommandText is read.
            GroupsSQLFactory sqlFactory = new GroupsSQLFactory(masterDa.SelectCommand.CommandText, orderByList);
            Suchkriterien kriterien = sqlFactory.createKriteriumList(
                GroupID, Name, InternalName, IsEveryoneGroup);
            SqlDataAdapter dynDa = new SqlDataAdapter();

            // This has to run before fillParameterList, because the parameters that method fills
            // are added to this command while the WHERE clause is written.
            dynDa.SelectCommand = sqlFactory.getSelectCommand(connection, kriterien);
            // Gives the inherited mapping helper the Groups table of a new DataSetGroups instance.
            sqlFactory.createSingleTableStandardMapping(ref dynDa, new DataSetGroups().Groups);
            sqlFactory.fillParameterList(dynDa.SelectCommand.Parameters, GroupID, Name, InternalName, IsEveryoneGroup);

            return dynDa;
        }

        #endregion


        #region private methods for SQLFactory creation

        /// <summary>
        /// Arguments become criteria only if they carry a value: GroupID above 0, a non-empty Name
        /// or InternalName, and an IsEveryoneGroup whose IsNull is false. Name and InternalName
        /// must not be null, because their Length is read. The order of the Add calls sets the
        /// order of the conditions.
        /// </summary>
        private Suchkriterien createKriteriumList(int GroupID, string Name, string InternalName, SBoolean IsEveryoneGroup)
        {
            Suchkriterien suchkriterien = new Suchkriterien();

            // Example: GroupID 5, Name "Adm%", InternalName "" and a null IsEveryoneGroup give "
            // WHERE (GroupID = @GroupID) AND (Name LIKE @Name)".
            if (GroupID > 0)
                suchkriterien.Add(SUCH_KRITERIEN.GroupID, SqlDbType.Int, 4);

            if (Name.Length > 0)
                suchkriterien.Add(SUCH_KRITERIEN.Name, SqlDbType.VarChar, 80);

            if (InternalName.Length > 0)
                suchkriterien.Add(SUCH_KRITERIEN.InternalName, SqlDbType.VarChar, 8);

            if (!IsEveryoneGroup.IsNull)
                suchkriterien.Add(SUCH_KRITERIEN.IsEveryoneGroup, SqlDbType.Bit, 1);

            return suchkriterien;
        }

        /// <summary>
        /// Values are passed for all four criteria, whether or not they were added to the command.
        /// Only IsEveryoneGroup is guarded, since its Value is set only when IsNull is false.
        /// </summary>
        private void fillParameterList(SqlParameterCollection parameters, int GroupID,
            string Name, string InternalName, SBoolean IsEveryoneGroup)
        {
            fillParameter(parameters, GroupsSQLFactory.SUCH_KRITERIEN.Name.ToString(), Name);
            fillParameter(parameters, GroupsSQLFactory.SUCH_KRITERIEN.InternalName.ToString(), InternalName);
            fillParameter(parameters, GroupsSQLFactory.SUCH_KRITERIEN.GroupID.ToString(), GroupID);
            if (!IsEveryoneGroup.IsNull)
                fillParameter(parameters, GroupsSQLFactory.SUCH_KRITERIEN.IsEveryoneGroup.ToString(), IsEveryoneGroup.Value);
        }

        #endregion

        #region SQLCommand erstellen

        /// <summary>
        /// Joins the base SELECT, the WHERE clause and the ORDER BY suffix in that order; with no
        /// criteria, only the SELECT and the sort remain.
        /// </summary>
        protected SqlCommand getSelectCommand(SqlConnection connection, Suchkriterien suchkriterien)
        {
            SqlCommand sqlCmd = new SqlCommand();
            sqlCmd.Connection = connection;

            sqlCmd.CommandText = getSelectString();
            sqlCmd.CommandText += getWhereClause(ref sqlCmd, suchkriterien);
            sqlCmd.CommandText += orderString;

            return sqlCmd;
        }

        /// <summary>
        /// The first condition gets " WHERE " in front of it, and each later one " AND " or " OR "
        /// per orJoined. An empty list returns an empty string.
        /// </summary>
        private string getWhereClause(ref SqlCommand cmd, Suchkriterien suchkriterien)
        {
            string whereClause = "";

            foreach (Suchkriterium item in suchkriterien)
            {
                if (whereClause.Length == 0)
                    whereClause = " WHERE ";
                else
                {
                    if (orJoined)
                        whereClause += " OR ";
                    else
                        whereClause += " AND ";
                }

                switch (item.Kriterium)
                {
                    // The text columns use LIKE on the raw value, so any wildcard must already be
                    // in the value the caller passes.
                    case SUCH_KRITERIEN.InternalName:
                    case SUCH_KRITERIEN.Name:
                        whereClause += "(" + item.ToString() + " LIKE @" + item.ToString() + ")";
                        addParameter(ref cmd, item.ToString(), item.Type, item.Size);
                        break;

                    case SUCH_KRITERIEN.GroupID:
                    case SUCH_KRITERIEN.IsEveryoneGroup:
                        whereClause += "(" + item.ToString() + " = @" + item.ToString() + ")";
                        addParameter(ref cmd, item.ToString(), item.Type, item.Size);
                        break;

                    default:
                        break;
                }
            }

            return whereClause;
        }

        #endregion
    }
}
