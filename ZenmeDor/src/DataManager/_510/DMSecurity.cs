/*
 * Moves the Roles and RoleMembers tables of a DataSetSecurtiy to and from the database through two
 * SqlDataAdapters built in InitializeComponent. Each public call opens its own SqlConnection from
 * the passed string, points the adapter commands it needs at that connection, runs Fill or Update
 * for Roles and then RoleMembers, and closes the connection in a finally. The designer connection
 * sqlConnection1 is only the commands' starting binding; each call rebinds them before use.
 */
using SWConfigDataSharedLib.Exceptions;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace ZenmeDor.DataManager._510
{
	/// <summary>
	/// Reads and writes the Roles and RoleMembers tables through two data adapters, with one
	/// connection per call.
	/// </summary>
	public class DMSecurity : Component
	{
		private IContainer components;

		private SqlCommand sqlSelectCommand1;

		private SqlConnection sqlConnection1;

		private SqlCommand sqlInsertCommand1;

		private SqlCommand sqlUpdateCommand1;

		private SqlCommand sqlDeleteCommand1;

		private SqlDataAdapter sqlDataAdapterRoles;

		private SqlCommand sqlSelectCommand2;

		private SqlCommand sqlInsertCommand2;

		private SqlCommand sqlUpdateCommand2;

		private SqlCommand sqlDeleteCommand2;

		private SqlDataAdapter sqlDataAdapterMembers;

		public DMSecurity()
		{
			InitializeComponent();
		}

		public DMSecurity(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		public void fillDataSet(string connectionString, ref DataSetSecurtiy ds)
		{
			var sqlConnection = new SqlConnection(connectionString);
			try
			{
				sqlConnection.Open();
				try
				{
					// The adapters are shared per instance and rebound to the given connection on
					// each call, so calls must not overlap.
					sqlDataAdapterRoles.SelectCommand.Connection = sqlConnection;
					sqlDataAdapterMembers.SelectCommand.Connection = sqlConnection;
					sqlDataAdapterRoles.Fill(ds.Roles);
					sqlDataAdapterMembers.Fill(ds.RoleMembers);
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			catch (Exception ex)
			{
				// Open, fill and close failures all surface as this exception, with the cause kept
				// inside.
				throw new SSystemException("Reading Role failed.", ex);
			}
		}

		public void updateDataSet(string connectionString, DataSetSecurtiy ds)
		{
			var sqlConnection = new SqlConnection(connectionString);
			try
			{
				sqlConnection.Open();
				try
				{
					// Only the insert, update and delete commands are rebound, because Update runs
					// just those three.
					sqlDataAdapterRoles.InsertCommand.Connection = sqlConnection;
					sqlDataAdapterMembers.InsertCommand.Connection = sqlConnection;
					sqlDataAdapterRoles.UpdateCommand.Connection = sqlConnection;
					sqlDataAdapterMembers.UpdateCommand.Connection = sqlConnection;
					sqlDataAdapterRoles.DeleteCommand.Connection = sqlConnection;
					sqlDataAdapterMembers.DeleteCommand.Connection = sqlConnection;
					// Update and delete match on original values, so a row changed in the database
					// since Fill affects no rows and makes Update throw.
					sqlDataAdapterRoles.Update(ds.Roles);
					// Roles are written first; if that Update throws, RoleMembers is not written
					// at all.
					sqlDataAdapterMembers.Update(ds.RoleMembers);
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			catch (Exception ex)
			{
				throw new SSystemException("Update Roles / Members failed.", ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Roles insert reads the new row back by SCOPE_IDENTITY, so the generated RoleID lands
		/// in the DataRow. The IsNull_ parameters carry whether the original value was null, so the
		/// members update and delete can also match rows whose nullable columns were null.
		/// </summary>
		private void InitializeComponent()
		{
			var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DMSecurity));
			sqlSelectCommand1 = new SqlCommand();
			sqlConnection1 = new SqlConnection();
			sqlInsertCommand1 = new SqlCommand();
			sqlUpdateCommand1 = new SqlCommand();
			sqlDeleteCommand1 = new SqlCommand();
			sqlDataAdapterRoles = new SqlDataAdapter();
			sqlSelectCommand2 = new SqlCommand();
			sqlInsertCommand2 = new SqlCommand();
			sqlUpdateCommand2 = new SqlCommand();
			sqlDeleteCommand2 = new SqlCommand();
			sqlDataAdapterMembers = new SqlDataAdapter();
			sqlSelectCommand1.CommandText = "SELECT     Roles.*\r\nFROM         Roles";
			sqlSelectCommand1.Connection = sqlConnection1;
			sqlConnection1.ConnectionString = "Data Source=devhost.example\\PBXDB;Initial Catalog=ippbxcds;Integrated Security=True";
			sqlConnection1.FireInfoMessageEventOnUserErrors = false;
			sqlInsertCommand1.CommandText = "INSERT INTO [Roles] ([Name]) VALUES (@Name);\r\nSELECT RoleID, Name FROM Roles WHERE (RoleID = SCOPE_IDENTITY())";
			sqlInsertCommand1.Connection = sqlConnection1;
			sqlInsertCommand1.Parameters.AddRange(new SqlParameter[1]
			{
				new SqlParameter("@Name", SqlDbType.VarChar, 0, "Name")
			});
			sqlUpdateCommand1.CommandText = "UPDATE [Roles] SET [Name] = @Name WHERE (([RoleID] = @Original_RoleID) AND ([Name] = @Original_Name));\r\nSELECT RoleID, Name FROM Roles WHERE (RoleID = @RoleID)";
			sqlUpdateCommand1.Connection = sqlConnection1;
			sqlUpdateCommand1.Parameters.AddRange(new SqlParameter[4]
			{
				new SqlParameter("@Name", SqlDbType.VarChar, 0, "Name"),
				new SqlParameter("@Original_RoleID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "RoleID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Original, null),
				new SqlParameter("@RoleID", SqlDbType.Int, 4, "RoleID")
			});
			sqlDeleteCommand1.CommandText = "DELETE FROM [Roles] WHERE (([RoleID] = @Original_RoleID) AND ([Name] = @Original_Name))";
			sqlDeleteCommand1.Connection = sqlConnection1;
			sqlDeleteCommand1.Parameters.AddRange(new SqlParameter[2]
			{
				new SqlParameter("@Original_RoleID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "RoleID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Name", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Original, null)
			});
			sqlDataAdapterRoles.DeleteCommand = sqlDeleteCommand1;
			sqlDataAdapterRoles.InsertCommand = sqlInsertCommand1;
			sqlDataAdapterRoles.SelectCommand = sqlSelectCommand1;
			sqlDataAdapterRoles.TableMappings.AddRange(new DataTableMapping[1]
			{
				new DataTableMapping("Table", "Roles", new DataColumnMapping[2]
				{
					new DataColumnMapping("RoleID", "RoleID"),
					new DataColumnMapping("Name", "Name")
				})
			});
			sqlDataAdapterRoles.UpdateCommand = sqlUpdateCommand1;
			sqlSelectCommand2.CommandText = "SELECT     RoleMembers.*\r\nFROM         RoleMembers";
			sqlSelectCommand2.Connection = sqlConnection1;
			sqlInsertCommand2.CommandText = componentResourceManager.GetString("sqlInsertCommand2.CommandText");
			sqlInsertCommand2.Connection = sqlConnection1;
			sqlInsertCommand2.Parameters.AddRange(new SqlParameter[5]
			{
				new SqlParameter("@RoleID", SqlDbType.Int, 0, "RoleID"),
				new SqlParameter("@Type", SqlDbType.SmallInt, 0, "Type"),
				new SqlParameter("@MemberString", SqlDbType.VarChar, 0, "MemberString"),
				new SqlParameter("@MemberBytes", SqlDbType.VarBinary, 0, "MemberBytes"),
				new SqlParameter("@MemberID", SqlDbType.Int, 0, "MemberID")
			});
			sqlUpdateCommand2.CommandText = componentResourceManager.GetString("sqlUpdateCommand2.CommandText");
			sqlUpdateCommand2.Connection = sqlConnection1;
			sqlUpdateCommand2.Parameters.AddRange(new SqlParameter[15]
			{
				new SqlParameter("@RoleID", SqlDbType.Int, 0, "RoleID"),
				new SqlParameter("@Type", SqlDbType.SmallInt, 0, "Type"),
				new SqlParameter("@MemberString", SqlDbType.VarChar, 0, "MemberString"),
				new SqlParameter("@MemberBytes", SqlDbType.VarBinary, 0, "MemberBytes"),
				new SqlParameter("@MemberID", SqlDbType.Int, 0, "MemberID"),
				new SqlParameter("@Original_EntryId", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "EntryId", DataRowVersion.Original, null),
				new SqlParameter("@Original_RoleID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "RoleID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Type", SqlDbType.SmallInt, 0, ParameterDirection.Input, false, 0, 0, "Type", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MemberString", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "MemberString", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MemberString", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, "MemberString", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MemberBytes", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "MemberBytes", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MemberBytes", SqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, "MemberBytes", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MemberID", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "MemberID", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MemberID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "MemberID", DataRowVersion.Original, null),
				new SqlParameter("@EntryId", SqlDbType.Int, 4, "EntryId")
			});
			sqlDeleteCommand2.CommandText = componentResourceManager.GetString("sqlDeleteCommand2.CommandText");
			sqlDeleteCommand2.Connection = sqlConnection1;
			sqlDeleteCommand2.Parameters.AddRange(new SqlParameter[9]
			{
				new SqlParameter("@Original_EntryId", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "EntryId", DataRowVersion.Original, null),
				new SqlParameter("@Original_RoleID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "RoleID", DataRowVersion.Original, null),
				new SqlParameter("@Original_Type", SqlDbType.SmallInt, 0, ParameterDirection.Input, false, 0, 0, "Type", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MemberString", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "MemberString", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MemberString", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, "MemberString", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MemberBytes", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "MemberBytes", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MemberBytes", SqlDbType.VarBinary, 0, ParameterDirection.Input, false, 0, 0, "MemberBytes", DataRowVersion.Original, null),
				new SqlParameter("@IsNull_MemberID", SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, "MemberID", DataRowVersion.Original, true, null, "", "", ""),
				new SqlParameter("@Original_MemberID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "MemberID", DataRowVersion.Original, null)
			});
			sqlDataAdapterMembers.DeleteCommand = sqlDeleteCommand2;
			sqlDataAdapterMembers.InsertCommand = sqlInsertCommand2;
			sqlDataAdapterMembers.SelectCommand = sqlSelectCommand2;
			sqlDataAdapterMembers.TableMappings.AddRange(new DataTableMapping[1]
			{
				new DataTableMapping("Table", "RoleMembers", new DataColumnMapping[6]
				{
					new DataColumnMapping("EntryId", "EntryId"),
					new DataColumnMapping("RoleID", "RoleID"),
					new DataColumnMapping("Type", "Type"),
					new DataColumnMapping("MemberString", "MemberString"),
					new DataColumnMapping("MemberBytes", "MemberBytes"),
					new DataColumnMapping("MemberID", "MemberID")
				})
			});
			sqlDataAdapterMembers.UpdateCommand = sqlUpdateCommand2;
		}
	}
}
