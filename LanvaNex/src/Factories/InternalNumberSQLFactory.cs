/*
 * Builds a SqlDataAdapter that searches internal numbers by reusing the master adapter's SELECT
 * text and adding a WHERE clause. Only IDs above zero and a non-empty Number become conditions.
 * getDataAdapterInternalNmberSearch copies its OrJoined argument into orJoined before any clause
 * is written, so the conditions can be joined by OR as well as AND. The constructor isolates or
 * replaces the ORDER BY suffix. getWhereClause adds one typed parameter per criterion while it
 * writes the conditions, and fillParameterList assigns the values afterwards. Enum names double as
 * column and parameter names.
 */
using LanvaNex.Datamanager;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace LanvaNex.Factories
{
    /// <summary>
    /// Klasse zum Erzeugen von SQLFactories z.B. zur Suche von Internal Numbers.
    /// </summary>
    public class InternalNumberSQLFactory : SQLFactory
    {
        public enum SUCH_KRITERIEN { Number, InternalNumberID, UserID, GroupID };

        //eine Klasse zur Speicherung der Suchkriterien
        public class Suchkriterium
        {
            /// <summary>
            /// One active filter: the enum value names the column and parameter, while Type and
            /// Size go to addParameter when the condition is written.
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
            /// Leaves Count at 1 and Collection empty; this is the only form createKriteriumList
            /// uses.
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
            /// The returned enum name is spliced into the SQL text twice, once as the column and
            /// once after the @.
            /// </summary>
            public override string ToString()
            {
                return _kriterium.ToString();
            }
        }

        /// <summary>
        /// getWhereClause casts every element to Suchkriterium, so only Suchkriterium objects may
        /// be stored here.
        /// </summary>
        public class Suchkriterien : System.Collections.ArrayList
        {
            public void Add(SUCH_KRITERIEN kriterium, SqlDbType type, int size)
            {
                Add(new InternalNumberSQLFactory.Suchkriterium(kriterium, type, size));
            }
            public void Add(SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count, StringCollection collection)
            {
                Add(new InternalNumberSQLFactory.Suchkriterium(kriterium, type, size, count, collection));
            }
            public void Add(SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count)
            {
                Add(new InternalNumberSQLFactory.Suchkriterium(kriterium, type, size, count));
            }
        }

        #region fields and methods for dynamic SQLString creation
        /// <summary>
        /// SELECT text without its ORDER BY part; the WHERE clause is appended straight after it.
        /// </summary>
        private string selectString;
        /// <summary>
        /// Empty or a sort clause with a leading space; it always ends the command text.
        /// </summary>
        private string orderString;

        /// <summary>
        /// Read only while getWhereClause joins conditions, so it has to be set before
        /// getSelectCommand runs.
        /// </summary>
        protected bool orJoined = false;

        protected InternalNumberSQLFactory(string selectString, OrderBy[] orderByList)
        {
            this.selectString = selectString;
            orderString = "";

            // The search is case-sensitive. Example: "SELECT * FROM InternalNumbers ORDER BY
            // Number" splits into "SELECT * FROM InternalNumbers " and " ORDER BY Number".
            int orderpos = selectString.LastIndexOf("ORDER BY");
            if (orderpos >= 0)
            {
                orderString = " " + selectString.Substring(orderpos);
                this.selectString = selectString.Substring(0, orderpos);
            }

            // orderByList must not be null. A non-empty list overrides the master's sort, e.g.
            // UserID ascending then Number descending gives " ORDER BY UserID, Number DESC". An
            // empty list keeps the master's sort, or none.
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
        /// Erzeugt einen dynamischen DataAdapter zum Suchen in der Tabelle Internal Number.
        /// </summary>
        /// <param name="connection">Die bestehende Verbindung zur Datenbank.</param>
        /// <param name="masterDa"> Der Master DataAdapter</param>
        /// <param name="OrJoined">legt fest ob Suchkriterien per "AND" oder "OR" kombiniert werden sollen</param>
        /// <param name="orderByList">Liefert die Liste von Felder, nach denen sortiert werden soll</param>
        /// <param name="InternalNumberID">Suchkriterium für die ID</param>
        /// <param name="Number">Suchkrietrium für Rufnummer</param>
        /// <param name="UserID">Suchkriterium für User ID</param>
        /// <param name="GroupID">Suchkriterium für Gruppe</param>
        /// <returns>Ein dynamisch erzeugter DataAdapter mit den geforderten Daten.</returns>
        public static SqlDataAdapter getDataAdapterInternalNmberSearch(SqlConnection connection, SqlDataAdapter masterDa, bool OrJoined,
            OrderBy[] orderByList,
            int InternalNumberID, string Number, int UserID, int GroupID)
        {
            // masterDa must have a SelectCommand; only its CommandText is used.
            InternalNumberSQLFactory sqlFactory = new InternalNumberSQLFactory(masterDa.SelectCommand.CommandText, orderByList);
            // Has to come before getSelectCommand, which reads orJoined while joining conditions.
            sqlFactory.orJoined = OrJoined;
            Suchkriterien kriterien = sqlFactory.createKriteriumList(InternalNumberID, Number, UserID, GroupID);
            SqlDataAdapter dynDa = new SqlDataAdapter();

            // Creates the parameters that fillParameterList fills below, so the order of these
            // calls matters.
            dynDa.SelectCommand = sqlFactory.getSelectCommand(connection, kriterien);
            // Gives the inherited mapping helper the InternalNumbers table of a new
            // DataSetInternalNumbers instance.
            sqlFactory.createSingleTableStandardMapping(ref dynDa, new DataSetInternalNumbers().InternalNumbers);
            sqlFactory.fillParameterList(dynDa.SelectCommand.Parameters, InternalNumberID, Number, UserID, GroupID);

            return dynDa;
        }

        #endregion


        #region private methods for SQLFactory creation

        /// <summary>
        /// Zero or negative IDs and an empty Number mean no filter on that column. Number must not
        /// be null, because its Length is read. The conditions follow the order Number,
        /// InternalNumberID, UserID, GroupID.
        /// </summary>
        private Suchkriterien createKriteriumList(int InternalNumberID, string Number, int UserID, int GroupID)
        {
            Suchkriterien suchkriterien = new Suchkriterien();

            // Size 30 becomes the VarChar parameter size.
            if (Number.Length > 0)
                suchkriterien.Add(SUCH_KRITERIEN.Number, SqlDbType.VarChar, 30);

            // Example: Number "12%" and UserID 3 with OrJoined true give " WHERE (Number LIKE
            // @Number) OR (UserID = @UserID)", which matches rows that meet either condition.
            if (InternalNumberID > 0)
                suchkriterien.Add(SUCH_KRITERIEN.InternalNumberID, SqlDbType.Int, 4);

            if (UserID > 0)
                suchkriterien.Add(SUCH_KRITERIEN.UserID, SqlDbType.Int, 4);

            if (GroupID > 0)
                suchkriterien.Add(SUCH_KRITERIEN.GroupID, SqlDbType.Int, 4);

            return suchkriterien;
        }

        /// <summary>
        /// Passes values for all four criteria, including ones that produced no parameter.
        /// </summary>
        private void fillParameterList(SqlParameterCollection parameters, int InternalNumberID, string Number, int UserID, int GroupID)
        {
            fillParameter(parameters, InternalNumberSQLFactory.SUCH_KRITERIEN.InternalNumberID.ToString(), InternalNumberID);
            fillParameter(parameters, InternalNumberSQLFactory.SUCH_KRITERIEN.Number.ToString(), Number);
            fillParameter(parameters, InternalNumberSQLFactory.SUCH_KRITERIEN.UserID.ToString(), UserID);
            fillParameter(parameters, InternalNumberSQLFactory.SUCH_KRITERIEN.GroupID.ToString(), GroupID);
        }

        #endregion

        #region SQLCommand erstellen

        /// <summary>
        /// The text is built as SELECT, then WHERE, then ORDER BY; with no criteria it is just the
        /// master SELECT and the sort.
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
        /// Writes " WHERE " before the first condition and " AND " or " OR " before each later one.
        /// With no criteria it returns an empty string.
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
                    // Number is matched with LIKE on the raw value, so any wildcard must come from
                    // the caller.
                    case SUCH_KRITERIEN.Number:
                        whereClause += "(" + item.ToString() + " LIKE @" + item.ToString() + ")";
                        addParameter(ref cmd, item.ToString(), item.Type, item.Size);
                        break;

                    // The three ID columns are matched exactly as Int parameters of size 4.
                    case SUCH_KRITERIEN.InternalNumberID:
                    case SUCH_KRITERIEN.UserID:
                    case SUCH_KRITERIEN.GroupID:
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
