/*
 * Builds the SqlDataAdapter for the user search. The master adapter's select text is split into a
 * select part and an ORDER BY tail, and each non-empty argument becomes a search criterion.
 * getSelectCommand then appends a WHERE built from those criteria and adds a typed parameter for
 * each criterion that needs one. Mapping and parameter values come last, and the order matters
 * because fillParameter only sets parameters that already exist. The same argument list passes
 * through createKriteriumList and fillParameterList, so the two must stay in step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Collections;
using System.Text;

namespace LanvaNex.Factories
{
	public class UserSQLFactory : SQLFactory
	{
		/// <summary>
		/// Die SQL-Select Anweisung die für die Erstellung der Where Clause herangezogen wird.
		/// </summary>
		/// <remarks>
		/// <code>
		/// -- Beispiel
		/// 
		/// SELECT * FROM t
		/// -----------------------------------------------------------------
		///                SELECT            FROM
		/// t
		/// WHERE
		///  </code>
		/// </remarks>
		private string selectString;

		/// <summary>
		/// Zusatzstring der sich auf die Sortierung bezieht
		/// </summary>
		private string orderString;
		
		
		/// <summary>
		/// Gibt bei der Zusammensetzung der Suchkriterien einen OR-Join an.
		/// </summary>
		/// <remarks>
		/// <code>
		/// SELECT * FROM Users WHERE orJoined=False
		/// SELECT * FROM Users WHERE name='x' AND shortname='y'
		/// 
		/// SELECT * FROM Users WHERE orJoined=True
		/// SELECT * FROM Users WHERE name='x' OR shortname='y'
		/// </code>
		/// </remarks>
		protected bool orJoined;

		/// <summary>
		/// Cuts the last case-sensitive "ORDER BY" off the select and keeps it as the sort tail, so
		/// "SELECT * FROM Users ORDER BY Name" leaves "SELECT * FROM Users " and " ORDER BY Name".
		/// A non-empty orderByList replaces that tail. orderByList must not be null.
		/// </summary>
		protected UserSQLFactory(string selectString,OrderBy[] orderByList)
			: base()
		{
			this.selectString=selectString;
			orderString="";
			int posOrderBy=selectString.LastIndexOf("ORDER BY");
			if (posOrderBy>=0)
			{
				orderString=" "+selectString.Substring(posOrderBy);
				this.selectString=selectString.Substring(0,posOrderBy);
			}
			if (orderByList.Length>0)
			{
				StringBuilder orderList=new StringBuilder("");
				foreach (OrderBy o in orderByList)
				{
					if (orderList.Length>0) orderList.Append(", ");
					orderList.Append(o.ColumnName);
					if (!o.Ascending)
						orderList.Append(" DESC");
				}
				orderString=" ORDER BY "+orderList.ToString();

			}
		}

		/// <summary>
		/// Die SELECT-Anweisung
		/// </summary>
		private string getSelectString()
		{
			return this.selectString;
		}
	
		/// <summary>
		/// Liefert einen Data-Adapter mit ausgewählten User 
		/// </summary>
		/// <param name="connection">Eine initialisierte, vorher geöffnete Connection zur Datenbank</param>
		/// <param name="masterDa">Master SQL DD Adapater</param>
		/// <param name="UserID">Der zu selektierende Datensatz</param>
		public static SqlDataAdapter getDataAdapterUserSearch(SqlConnection connection,SqlDataAdapter masterDa, OrderBy[] orderByList,int UserID)
		{
			// Empty strings, NullBoolean and zeros all mean "no filter" in createKriteriumList, so
			// this searches by UserID alone.
			return getDataAdapterUserSearch(connection,masterDa,false,orderByList,UserID,"","","",SBoolean.NullBoolean,SBoolean.NullBoolean,"","",0,0, false);
		}
		public static SqlDataAdapter getDataAdapterUserSearch(SqlConnection connection,SqlDataAdapter masterDa, bool OrJoined,OrderBy[] orderByList, int UserID, string Name, string ShortName, string H323Alias, SBoolean H323LoginAllowed,SBoolean SipLoginAllowed, string ObleRoPin, string AutoLoginPhone, int LocationID , int ProfileID, bool OnlyLoggedOn)
		{

			UserSQLFactory factory = new UserSQLFactory(masterDa.SelectCommand.CommandText,orderByList);
			factory.orJoined=OrJoined;
			// OnlyLoggedOn reaches only the criteria list and not fillParameterList, because the
			// login test has no parameter.
			Suchkriterien list = factory.createKriteriumList(UserID,Name, ShortName, H323Alias, H323LoginAllowed,SipLoginAllowed, ObleRoPin, AutoLoginPhone, LocationID , ProfileID,OnlyLoggedOn);
 			
			SqlDataAdapter da = new SqlDataAdapter();
			da.SelectCommand = factory.getSelectCommand(connection,list);
			factory.createSingleTableStandardMapping(ref da,new LanvaNex.Datamanager.DataSetUser().Users);
			// Must run after getSelectCommand has added the parameters; otherwise every value
			// would be skipped.
			factory.fillParameterList(da.SelectCommand.Parameters,UserID,Name, ShortName, H323Alias, H323LoginAllowed,SipLoginAllowed, ObleRoPin, AutoLoginPhone, LocationID , ProfileID);
			return da;
		}
		private Suchkriterien createKriteriumList (int UserID, string Name, string ShortName, string H323Alias, SBoolean H323LoginAllowed, SBoolean SipLoginAllowed, string ObleRoPin, string AutoLoginPhone, int LocationID , int ProfileID, bool OnlyLoggedOn)
		{
			Suchkriterien suchkriterien= new Suchkriterien();
			// Numbers above zero, non-empty strings and non-null SBooleans become criteria; string
			// arguments must not be null because Length is read. The order of these checks sets
			// the order of conditions in the WHERE clause.
			if (UserID>0)
				suchkriterien.Add(SUCH_KRITERIEN.UserID,SqlDbType.Int,4);
			if (Name.Length>0)
				suchkriterien.Add(SUCH_KRITERIEN.Name,SqlDbType.VarChar,80);
			if (ShortName.Length>0)
				suchkriterien.Add(SUCH_KRITERIEN.ShortName,SqlDbType.VarChar,8);
			if (H323Alias.Length>0)
				suchkriterien.Add(SUCH_KRITERIEN.H323Alias,SqlDbType.VarChar,256);
			if 	(!H323LoginAllowed.IsNull)
				suchkriterien.Add(SUCH_KRITERIEN.H323LoginAllowed,SqlDbType.Bit,1);
			if 	(!SipLoginAllowed.IsNull)
				suchkriterien.Add(SUCH_KRITERIEN.SIPLoginAllowed,SqlDbType.Bit,1);
			if (ObleRoPin.Length>0)
				suchkriterien.Add(SUCH_KRITERIEN.ObleRoPin,SqlDbType.VarChar,256);
			if (AutoLoginPhone.Length>0)
				suchkriterien.Add(SUCH_KRITERIEN.AutoLoginPhone,SqlDbType.VarChar,256);
			if (LocationID>0)
				suchkriterien.Add(SUCH_KRITERIEN.LocationID, SqlDbType.Int, 4);
			if (ProfileID>0)
				suchkriterien.Add(SUCH_KRITERIEN.ProfileID, SqlDbType.Int, 4);
			if (OnlyLoggedOn)
				suchkriterien.Add(SUCH_KRITERIEN.LoginTime,SqlDbType.DateTime, 8);
			return suchkriterien;
		}

		/// <summary>
		/// Passes every value, chosen or not; fillParameter drops the ones whose parameter was
		/// never added.
		/// </summary>
		private void fillParameterList(SqlParameterCollection parameters,int UserID, string Name, string ShortName, string H323Alias, SBoolean H323LoginAllowed,SBoolean SipLoginAllowed, string ObleRoPin, string AutoLoginPhone, int LocationID , int ProfileID)
		{
			fillParameter(parameters,SUCH_KRITERIEN.H323Alias.ToString(),H323Alias);
			fillParameter(parameters,SUCH_KRITERIEN.H323LoginAllowed.ToString(),H323LoginAllowed.Value);
			fillParameter(parameters,SUCH_KRITERIEN.Name.ToString(),Name);
			fillParameter(parameters,SUCH_KRITERIEN.ShortName.ToString(),ShortName);
			fillParameter(parameters,SUCH_KRITERIEN.SIPLoginAllowed.ToString(),SipLoginAllowed.Value);
			fillParameter(parameters,SUCH_KRITERIEN.UserID.ToString(),UserID);
			fillParameter(parameters,SUCH_KRITERIEN.ObleRoPin.ToString(),ObleRoPin);
			fillParameter(parameters,SUCH_KRITERIEN.AutoLoginPhone.ToString(),AutoLoginPhone);
			fillParameter(parameters,SUCH_KRITERIEN.LocationID.ToString(),LocationID);
			fillParameter(parameters,SUCH_KRITERIEN.ProfileID.ToString(),ProfileID);
		}
		

		protected SqlCommand getSelectCommand(SqlConnection connection,Suchkriterien suchkriterien)
		{
			SqlCommand  cmd = new SqlCommand();
			cmd.Connection = connection;
			// The criteria open their own " WHERE ", so the select part is expected to end before
			// any WHERE, with the sort tail appended after the conditions.
			cmd.CommandText =  getSelectString();
			cmd.CommandText+= getWhereClause(ref cmd,suchkriterien);
			cmd.CommandText+= this.orderString;
			return cmd;
		}

		/// <summary>
		/// Liefert den Where-Filter
		/// </summary>
		private string getWhereClause(ref SqlCommand cmd, Suchkriterien suchkriterien)
		{
			string whereClause = "";
			foreach (Suchkriterium s in suchkriterien)
			{
				// The first criterion opens the clause and later ones are joined by OR or AND,
				// depending on orJoined. With UserID and Name chosen and AND joining, the result
				// is " WHERE (UserID = @UserID) AND (Name LIKE @Name)". An empty list yields an
				// empty string, so no WHERE is added.
				if(whereClause.Length==0) whereClause = " WHERE ";
				else
				{
					if (this.orJoined)	whereClause+= " OR ";
					else				whereClause+= " AND ";
				}
				
				switch (s.Kriterium) 
				{
					case SUCH_KRITERIEN.H323LoginAllowed:
					case SUCH_KRITERIEN.SIPLoginAllowed:
					case SUCH_KRITERIEN.UserID:
					case SUCH_KRITERIEN.LocationID:
					case SUCH_KRITERIEN.ProfileID:
						// Flag and ID criteria compare for equality; the enum name serves as both
						// the column name and the parameter name.
						whereClause += "(" + s.ToString() + " = @" +  s.ToString() + ")";
						addParameter(ref cmd,s.ToString(),s.Type, s.Size);
						break;
					case SUCH_KRITERIEN.LoginTime:
						// Tests only that a login time is set, so no parameter is needed.
						whereClause += "(" + s.ToString() + " is not null )";
						break;
					default:
						// Text criteria use LIKE, so any wildcard characters in the passed value
						// act as patterns.
						whereClause += "(" + s.ToString() + " LIKE @" +  s.ToString() + ")";
						addParameter(ref cmd,s.ToString(),s.Type,s.Size);
						break;
				}
			}
			return whereClause;
		}

		/// <summary>
		/// Each name is used through ToString as both a column name and a parameter name, so it
		/// must match the user table's column.
		/// </summary>
		public enum SUCH_KRITERIEN{Name,ShortName,H323Alias,H323LoginAllowed,SIPLoginAllowed,UserID,ObleRoPin,AutoLoginPhone,LocationID,ProfileID,LoginTime};
		/// <summary>
		/// Holds one criterion with the column, SQL type and size used for its parameter. The
		/// three-argument constructor sets Count to 1 with an empty Collection.
		/// </summary>
		public class Suchkriterium
		{
			private SUCH_KRITERIEN _kriterium;
			private SqlDbType _type;
			private int _size;
			private int _count;
			private StringCollection _collection;

			public SUCH_KRITERIEN Kriterium
			{
				get {return _kriterium;}
			}
			public SqlDbType Type
			{
				get {return _type;}
			}
			public int Size
			{
				get {return _size;}
			}
			public int Count
			{
				get {return _count;}
			}
			public StringCollection Collection
			{
				get {return _collection;}
			}

			#region Öffentliche Methoden
			public Suchkriterium (SUCH_KRITERIEN kriterium, SqlDbType type, int size)
			{
				_count= 1;
				_collection = new StringCollection();
				_kriterium = kriterium;
				_type = type;
				_size = size;	
			}
			public Suchkriterium (SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count, StringCollection collection)
			{
				_count = count;
				_collection = collection;
				_kriterium = kriterium;
				_type = type;
				_size = size;	
			}
			public Suchkriterium (SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count)
			{
				_count=count;
				_collection = new StringCollection();
				_kriterium = kriterium;
				_type = type;
				_size = size;	
			}
			#endregion Öffentliche Methoden
			public override string ToString() 
			{
				return _kriterium.ToString();
			}
		}

		/// <summary>
		/// An ArrayList of Suchkriterium whose insertion order determines the order of conditions
		/// in getWhereClause.
		/// </summary>
		public class Suchkriterien : ArrayList
		{
			#region Öffentliche Methoden
			public void Add (SUCH_KRITERIEN kriterium, SqlDbType type, int size)
			{
				base.Add(new Suchkriterium(kriterium,type,size));
			}
			public void Add (SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count, StringCollection collection)
			{
				base.Add(new Suchkriterium(kriterium,type,size,count,collection));
			}
			public void Add (SUCH_KRITERIEN kriterium, SqlDbType type, int size, int count)
			{
				base.Add(new Suchkriterium(kriterium,type,size,count));
			}
			#endregion Öffentliche Methoden
		}
	}


}
