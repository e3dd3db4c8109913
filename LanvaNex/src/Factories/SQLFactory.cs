/*
 * Builds and rewrites SqlDataAdapters for SQL Server selects. Subclasses use the instance helpers
 * to add typed "@" parameters, fill their values and set up table mappings. The static create
 * methods first copy an adapter with cloneDataAdapaterSelectCommandOnly and then change only the
 * copy's command text. They splice in WHERE conditions, IN subqueries, TOP and ORDER BY, so the
 * source adapter's command stays unchanged.
 */
using System;
using System.Collections.Specialized;

using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.DirectoryServices;
using System.Text;

namespace LanvaNex.Factories
{
	public class SQLFactory
	{
		public SQLFactory()
		{
		}

		/// <summary>
		/// Adds "@"+name unless a parameter called "@"+name exists, so a repeat call with the same
		/// name adds nothing.
		/// </summary>
		protected void addParameter(ref SqlCommand cmd, string name, string sourceColumn, SqlDbType type, int size)
		{
			// If the Contains check throws IndexOutOfRangeException, the parameter is added under
			// the bare name, without the "@" prefix.
			try
			{
				if (!cmd.Parameters.Contains("@"+name))
				{
					cmd.Parameters.Add("@"+name,type,size,sourceColumn);
					
				}
			}
			catch (IndexOutOfRangeException)
			{
				cmd.Parameters.Add(name,type,size,sourceColumn);
			}


		}
		/// <summary>
		/// The parameter name doubles as the source column name.
		/// </summary>
		protected void addParameter(ref SqlCommand cmd, string name, SqlDbType type, int size)
		{
			addParameter(ref cmd,name,name,type,size);
		}
		/// <summary>
		/// Builds one table mapping that uses the same name for source and DataSet table, with one
		/// slot per column of dt. Columns whose names start with "_" and not with "Expr" map to
		/// themselves; every other column gets an empty default mapping. For columns "_ID" and
		/// "Name", only "_ID" gets an "_ID" to "_ID" entry.
		/// </summary>
		protected void createSingleTableStandardMapping(ref SqlDataAdapter da,DataTable dt)
		{

			DataColumnMapping[] colMap=new DataColumnMapping [dt.Columns.Count];
			DataTableMapping[] tabMap={new DataTableMapping()};

			int idx=0;
			foreach (DataColumn col in dt.Columns)
			{
				if (!col.ColumnName.StartsWith("Expr") && (col.ColumnName.StartsWith("_")))
					colMap[idx++]=new DataColumnMapping(col.ColumnName,col.ColumnName);
				else
					colMap[idx++]=new DataColumnMapping();
			}
			tabMap[0]=new DataTableMapping(dt.TableName,dt.TableName,colMap);
			da.TableMappings.AddRange(tabMap);
		}

		/// <summary>
		/// Copies the first table mapping of sourceDa into fresh mapping objects, keeping its
		/// source and DataSet names, and adds that copy to da.
		/// </summary>
		protected void createSingleTableStandardMapping(ref SqlDataAdapter da,DataTable dt,SqlDataAdapter sourceDa)
		{

			DataTableMapping[] tabMap={new DataTableMapping()};

			DataColumnMapping[] colMap=new DataColumnMapping [sourceDa.TableMappings[0].ColumnMappings.Count];
			int idx=0;
			foreach (DataColumnMapping mapping in sourceDa.TableMappings[0].ColumnMappings)
			{
					colMap[idx++]=new DataColumnMapping(mapping.SourceColumn,mapping.DataSetColumn);
			}
			tabMap[0]=new DataTableMapping(sourceDa.TableMappings[0].SourceTable,sourceDa.TableMappings[0].DataSetTable,colMap);
			da.TableMappings.AddRange(tabMap);
		}
		
		
	/// <summary>
	/// Sets the value only when "@"+name was added earlier, so values for criteria that were not
	/// chosen are ignored without error.
	/// </summary>
	protected void fillParameter(SqlParameterCollection parameters, string name, object obValue)
	{
		if (parameters.Contains("@"+name))parameters["@"+name].Value = obValue; 
	}
		protected void fillParameter(SqlParameterCollection parameters, string name, StringCollection stringValues)
		{
			int idx=0;
			foreach	(string val in stringValues)
			{
				if (parameters.Contains("@"+name+idx.ToString())) parameters["@"+name+idx.ToString()].Value = val; 	
				idx++;
			}
		}

		protected void fillParameter(SqlParameterCollection parameters, string name, System.Guid[] obValues)
		{
			int idx=0;
			foreach	(System.Guid val in obValues)
			{
				if (parameters.Contains("@"+name+idx.ToString())) parameters["@"+name+idx.ToString()].Value = val; 	
				idx++;
			}
		}
		
	protected void fillParameter(SqlParameterCollection parameters, string name, short[] obValues)
	{
			int idx=0;
			foreach	(short val in obValues)
			{
				if (parameters.Contains("@"+name+idx.ToString())) parameters["@"+name+idx.ToString()].Value = val; 	
				idx++;
			}
	}



		/// <summary>
		/// Trims what a loop that appends conditions leaves behind. A bare " WHERE " becomes empty,
		/// and a trailing " AND " is cut, so "x WHERE a=1 AND " becomes "x WHERE a=1".
		/// </summary>
		protected void removeLastStaticToken(ref string cmd)
		{
			if (cmd.Equals(" WHERE "))
				cmd = "";
			if (cmd.EndsWith(" AND "))
			{
				int posAnd=cmd.LastIndexOf(" AND ");
				cmd=cmd.Substring(0,posAnd);
			}

		}
		/// <summary>
		/// Only the select command is copied, with the same text and connection. Mappings and
		/// parameters are rebuilt as new objects because ADO.NET lets a mapping or SqlParameter
		/// belong to only one collection. The copies keep names, types, directions and current
		/// values, with IsNullable set to false.
		/// </summary>
		public static SqlDataAdapter cloneDataAdapaterSelectCommandOnly(SqlDataAdapter sourceDA)
		{
			SqlDataAdapter sqlDAResult=new SqlDataAdapter();
			sqlDAResult.SelectCommand=new SqlCommand(sourceDA.SelectCommand.CommandText,sourceDA.SelectCommand.Connection);
			foreach (DataTableMapping tableMapping in sourceDA.TableMappings)
			{
				DataColumnMapping[] columnMapping=new DataColumnMapping[ tableMapping.ColumnMappings.Count];
				int idx=0;
				foreach (DataColumnMapping mapping in tableMapping.ColumnMappings)
				{
					columnMapping[idx++]=new DataColumnMapping(mapping.SourceColumn,mapping.DataSetColumn);
				}
				sqlDAResult.TableMappings.Add(new DataTableMapping(tableMapping.SourceTable,tableMapping.DataSetTable,columnMapping));
			}

			foreach	(SqlParameter p in sourceDA.SelectCommand.Parameters)
				sqlDAResult.SelectCommand.Parameters.Add(new SqlParameter(p.ParameterName,p.SqlDbType,p.Size,p.Direction,false,p.Precision,p.Scale,p.SourceColumn,p.SourceVersion,p.Value));
			return sqlDAResult;
		}

		public static SqlDataAdapter createDA4ForeignSelect(SqlDataAdapter orgSelectDA,string foreignKey,SqlDataAdapter outerSelectDA,string outerKey)
		{
			return createDA4ForeignSelect(orgSelectDA,foreignKey,outerSelectDA.SelectCommand,outerKey);
		}
		public static SqlDataAdapter createDA4ForeignSelect(SqlDataAdapter orgSelectDA,string foreignKey,SqlCommand outerSelectCmd,string outerKey)
		{
			// Restricts the cloned select to rows whose foreignKey appears in the outer query's
			// key column. The outer text from its first "FROM" (case-sensitive) becomes the
			// subquery, and a trailing ORDER BY is removed. For example, the outer select "SELECT
			// * FROM Users WHERE (a=@a) ORDER BY n" with outerKey "ID" gives "(UserID IN (SELECT
			// ID FROM Users WHERE (a=@a) ))".
			SqlDataAdapter SqlDAResult=cloneDataAdapaterSelectCommandOnly(orgSelectDA);
			string outerSelectCommand=outerSelectCmd.CommandText;
			string fromClause=outerSelectCommand.Substring(outerSelectCommand.IndexOf("FROM"));

			int orderPos=fromClause.LastIndexOf("ORDER BY");
			if (orderPos>0)
				fromClause=fromClause.Substring(0,orderPos);

			string inClause="("+foreignKey+" IN (SELECT "+outerKey+" "+fromClause+"))";
			int wherePos=SqlDAResult.SelectCommand.CommandText.ToUpper().IndexOf("WHERE");
			if (wherePos<0)
			{
				SqlDAResult.SelectCommand.CommandText+=" WHERE "+inClause;
			}
			else
			{
				// Inserts just after the five letters of the first "WHERE" (found
				// case-insensitively), so the new condition comes first and " AND " joins it to
				// the existing conditions.
				SqlDAResult.SelectCommand.CommandText=SqlDAResult.SelectCommand.CommandText.Insert(wherePos+5," "+inClause+ " AND ");
			}
			// The outer command's parameters are copied over so that the "@" names used inside the
			// subquery resolve in the new command.
			foreach	(SqlParameter p in outerSelectCmd.Parameters)
				SqlDAResult.SelectCommand.Parameters.Add(new SqlParameter(p.ParameterName,p.SqlDbType,p.Size,p.Direction,false,p.Precision,p.Scale,p.SourceColumn,p.SourceVersion,p.Value));
			return SqlDAResult;
		}

		public static SqlDataAdapter createDA4WithSimpleWhereClause(SqlDataAdapter orgSelectDA,string column,object value)
		{
			SqlDataAdapter SqlDAResult=cloneDataAdapaterSelectCommandOnly(orgSelectDA);
			int wherePos=SqlDAResult.SelectCommand.CommandText.ToUpper().IndexOf("WHERE");
			if (wherePos<0)
			{
				SqlDAResult.SelectCommand.CommandText+=" WHERE ("+column+" = @"+column+")";
			}
			else
			{
				SqlDAResult.SelectCommand.CommandText=SqlDAResult.SelectCommand.CommandText.Insert(wherePos+5," ("+column+" = @"+column+") AND ");
			}
			SqlDAResult.SelectCommand.Parameters.Add(new SqlParameter("@"+column,value));
			return SqlDAResult;
		}
		public static SqlDataAdapter createDAWithOrder(SqlDataAdapter orgSelectDA,OrderBy[] orderByList)
		{
			SqlDataAdapter SqlDAResult=cloneDataAdapaterSelectCommandOnly(orgSelectDA);
			// der Order By muss nach dem Whereclause stehen
			if (orderByList.Length>0)
			{
				// An existing ORDER BY is cut off and replaced only if it comes after the last
				// ")". Otherwise it is taken to be inside a subquery or the WHERE part, and the
				// new ORDER BY is appended at the end. For [Name asc, Date desc] the tail becomes
				// " ORDER BY Name, Date DESC".
				int posWhereTail=SqlDAResult.SelectCommand.CommandText.LastIndexOf(")");
				int orderPos=SqlDAResult.SelectCommand.CommandText.ToUpper().LastIndexOf("ORDER BY");
				if (!((orderPos>0) && (posWhereTail<orderPos)))
				{
					orderPos=SqlDAResult.SelectCommand.CommandText.Length;
				}
				StringBuilder orderList=new StringBuilder("");
				foreach (OrderBy o in orderByList)
				{
					if (orderList.Length>0) orderList.Append(", ");
					orderList.Append(o.ColumnName);
					if (!o.Ascending)
						orderList.Append(" DESC");
				}
				SqlDAResult.SelectCommand.CommandText=SqlDAResult.SelectCommand.CommandText.Substring(0,orderPos)+" ORDER BY "+orderList.ToString();

			}
			return SqlDAResult;
		}
		public static SqlDataAdapter createDAWithOrder(SqlDataAdapter orgSelectDA,int top,OrderBy[] orderByList)
		{
			SqlDataAdapter SqlDAResult=cloneDataAdapaterSelectCommandOnly(orgSelectDA);
			if (top>0)
			{
				string parsingSelect=SqlDAResult.SelectCommand.CommandText;
				// Inserts TOP n right after the first "SELECT" (or after a following DISTINCT); +6 skips
				// that keyword, e.g. "SELECT * FROM t" with top 10 becomes "SELECT TOP 10 * FROM t".
				string afterSelect=parsingSelect.Substring(parsingSelect.IndexOf("SELECT",System.StringComparison.InvariantCultureIgnoreCase)+6);
				string distinct="";
				string trimmedSelect=afterSelect.TrimStart();
				// DISTINCT counts only as a whole word followed by whitespace. It is moved in
				// front of TOP, so "SELECT DISTINCT a FROM t" with top 5 becomes "SELECT DISTINCT
				// TOP 5 a FROM t". Any text before the first SELECT is dropped by the format
				// below.
				if (trimmedSelect.Length>8 && trimmedSelect.StartsWith("DISTINCT",System.StringComparison.InvariantCultureIgnoreCase) && char.IsWhiteSpace(trimmedSelect[8]))
				{
					distinct=" DISTINCT";
					afterSelect=trimmedSelect.Substring(8);
				}
				SqlDAResult.SelectCommand.CommandText=String.Format("SELECT{2} TOP {0}{1}",top,afterSelect,distinct);
			}
			// der Order By muss nach dem Whereclause stehen
			if (orderByList.Length>0)
			{
				int posWhereTail=SqlDAResult.SelectCommand.CommandText.LastIndexOf(")");
				int orderPos=SqlDAResult.SelectCommand.CommandText.ToUpper().LastIndexOf("ORDER BY");
				if (!((orderPos>0) && (posWhereTail<orderPos)))
				{
					orderPos=SqlDAResult.SelectCommand.CommandText.Length;
				}
				StringBuilder orderList=new StringBuilder("");
				foreach (OrderBy o in orderByList)
				{
					if (orderList.Length>0) orderList.Append(", ");
					orderList.Append(o.ColumnName);
					if (!o.Ascending)
						orderList.Append(" DESC");
				}
				SqlDAResult.SelectCommand.CommandText=SqlDAResult.SelectCommand.CommandText.Substring(0,orderPos)+" ORDER BY "+orderList.ToString();

			}
			return SqlDAResult;
		}
	}
}
