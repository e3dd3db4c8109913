/*
 * Turns every table of a data set into a named list of value entries, with the table name as the
 * list name. Columns are read by position, not by name: column 0 must hold int values and column 1
 * strings, an optional column 2 supplies the description and an optional column 3 the site id.
 */
using System.Runtime.Serialization;
using System.Data;

namespace RenviLix.Transport
{
    [DataContract]
    public class TValueEntry
    {
        [DataMember]
        public int Value;
        [DataMember]
        public string Text;
        [DataMember]
        public string Description;
        [DataMember]
        public int SiteID;

        /// <summary>
        /// Sets the site id to 0 explicitly, matching the value GetTransport uses when no site
        /// column or value exists.
        /// </summary>
        public TValueEntry() {
            SiteID = 0;
        }
    }

    [DataContract]
    public class TValueList
    {
        [DataMember]
        public TValueEntry[] valueList;
        [DataMember]
        public string Name;

        /// <summary>
        /// Tables and rows keep their data set order. For example, a two-column table gives entries
        /// with Description "" and SiteID 0. A four-column table turns a DBNull description into ""
        /// and a DBNull site into 0. A DBNull or a value of the wrong type in column 0 or 1 throws
        /// InvalidCastException, and a data set with no tables gives an empty array.
        /// </summary>
        public static TValueList[] GetTransport(DataSet ds)
        {
            TValueList[] transState = new TValueList[ds.Tables.Count];
            for (int j = 0; j < ds.Tables.Count; j++)
            {
                DataTable tab = ds.Tables[j];
                TValueList res = new TValueList();
                res.Name = tab.TableName;
                res.valueList = new TValueEntry[tab.Rows.Count];
                for (int i = 0; i < tab.Rows.Count; i++)
                {
                    DataRow row = tab.Rows[i];
                    res.valueList[i] = new TValueEntry();
                    res.valueList[i].Value = (int)row[0];
                    res.valueList[i].Text = (string)row[1];
                    if (tab.Columns.Count >= 3)
                    {
                        if (row.IsNull(tab.Columns[2]))
                        {
                            res.valueList[i].Description = "";
                        }
                        else
                        {
                            res.valueList[i].Description = (string)row[2];
                        }
                    }
                    else
                    {
                        res.valueList[i].Description = "";
                    }
                    if (tab.Columns.Count >= 4)
                    {
                        if (row.IsNull(tab.Columns[3]))
                        {
                            res.valueList[i].SiteID = 0;
                        }
                        else
                        {
                            res.valueList[i].SiteID = (int)row[3];
                        }
                    }
                    else
                        res.valueList[i].SiteID = 0;
                }
                transState[j] = res;
            }

            return transState;
        }
    }
}
