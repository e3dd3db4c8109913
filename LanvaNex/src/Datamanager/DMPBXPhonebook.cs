/*
 * Loads phonebook data from SQL Server into a typed DataSetPBXPhoneBook, either the site-wide part
 * or one user's personal part. Each public method clears the dataset, opens the shared connection
 * through the ConnectionManager, sets stored-procedure parameters on the adapters built in
 * InitializeComponent, fills the matching tables and closes the connection in a finally block.
 * Every command runs on the single sqlConnection1, so the constructors must run
 * InitializeComponent before wrapping that connection. Any failure reaches the caller as a
 * UserDbException.
 */
namespace LanvaNex.Datamanager
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;

    public class DMPBXPhonebook : Component
    {
        public DMPBXPhonebook()
        {
            this.InitializeComponent();
            // InitializeComponent has to come first because sqlConnection1 is still null until it
            // runs, and the ConnectionManager is handed that field by reference.
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMPBXPhonebook(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>
        /// Fills only the PBXPhoneBook table from the common-part procedure for the given site.
        /// </summary>
        public void FillDatasetWithPublic(DataSetPBXPhoneBook ds, int iLocalSiteID)
        {
            // The dataset is cleared before anything can fail, so a failed call leaves it empty
            // rather than holding stale rows.
            ds.Clear();

            try
            {
                // Opening sits outside the inner try, so close runs only when open succeeded; a
                // failing open goes straight to the catch blocks below.
                this.connectionManager.open();

                try
                {
                    this.sqlDataAdapterPbxPhonebookCommon.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterPbxPhonebookCommon.Fill(ds.PBXPhoneBook);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                // SqlException gets its own wrapper that takes the whole exception, while any
                // other exception is reduced to its message under General_DBException. Errors
                // thrown by close in the finally block pass through these same catches.
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new UserDbException(UserDbException.Err.General_DBException, e.Message);
            }
        }

        /// <summary>
        /// Fills ten tables one after another on one open connection and logs a verbose trace line
        /// after each step, so the last trace message shows how far a failed load got. If a step
        /// throws, the tables filled before it keep their rows.
        /// </summary>
        public void FillDatasetWithPublicEx(STraceInfo cSTrace, DataSetPBXPhoneBook ds, int iLocalSiteID)
        {
            ds.Clear();

            try
            {
                this.connectionManager.open();

                try
                {
                    // part rows which are editable
                    this.sqlDataAdapterEditablePhoneBookEntries.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterEditablePhoneBookEntries.Fill(ds.ixtenex_getPBXPhoneBookElementEditableEntries);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementEditableEntries done");

                    // part External plain numbers
                    this.sqlDataAdapterExternalNumbers.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterExternalNumbers.Fill(ds.ixtenex_getPBXPhoneBookElementExternalNumbers);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementExternalNumbers done");

                    // part Groups internal Numbers (GroupType = Internal)
                    this.sqlDataAdapterGroupInternalNumbers.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterGroupInternalNumbers.Fill(ds.ixtenex_getPBXPhoneBookElementGroupInternalNumbers);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementGroupInternalNumbers done");

                    // part Groups public Numbers (GroupType = Public)
                    this.sqlDataAdapterGroupPublicNumbers.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterGroupPublicNumbers.Fill(ds.ixtenex_getPBXPhoneBookElementGroupPublicNumbers);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementGroupPublicNumbers done");

                    // part groups
                    this.sqlDataAdapterGroups.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterGroups.Fill(ds.ixtenex_getPBXPhoneBookElementGroups);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementGroups done");

                    // part UserInternalNumbers
                    this.sqlDataAdapterUserInternalNumbers.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterUserInternalNumbers.Fill(ds.ixtenex_getPBXPhoneBookElementUserInternalNumbers);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementUserInternalNumbers done");

                    // part UserPublicNumbers
                    this.sqlDataAdapterUserPublicNumbers.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterUserPublicNumbers.Fill(ds.ixtenex_getPBXPhoneBookElementUserPublicNumbers);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementUserPublicNumbers done");

                    // part users
                    this.sqlDataAdapterUsers.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterUsers.Fill(ds.ixtenex_getPBXPhoneBookElementUsers);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementUsers done");

                    // part UserEmailAddresses
                    this.sqlDataAdapterUserEmailAddresses.SelectCommand.Parameters["@iLocalSiteID"].Value = iLocalSiteID;
                    this.sqlDataAdapterUserEmailAddresses.Fill(ds.ixtenex_getPBXPhoneBookElementUserEmailAddresses);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookElementUserEmailAddresses done");

                    // part UserBitmaps
                    this.sqlDataAdapterUserBitmaps.Fill(ds.ixtenex_getPBXPhoneBookUserBitmaps);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ixtenex_getPBXPhoneBookUserBitmaps done");

                    // ConnectedSites
                    this.sqlDataAdapterSites.Fill(ds.ConnectedSites);
                    cSTrace.TraceVerbose(nameof(this.FillDatasetWithPublicEx), "ConnectedSites done");
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new UserDbException(UserDbException.Err.General_DBException, e.Message);
            }
        }

        /// <summary>
        /// Runs the personal-part procedure for one user with a search pattern and flags, filling
        /// ixtenex_getPBXPhoneBookPersonalPart.
        /// </summary>
        public void FillDatasetWithPersonal(DataSetPBXPhoneBook ds, int iUserID, string Pattern, bool SearchNames, bool SearchNumbers, bool showHidden)
        {
            ds.Clear();

            try
            {
                this.connectionManager.open();

                try
                {
                    this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand.Parameters["@UserID"].Value = iUserID;

                    // @Pattern is declared as NVarChar with size 80.
                    this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand.Parameters["@Pattern"].Value = Pattern;
                    this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand.Parameters["@SearchNames"].Value = SearchNames;
                    this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand.Parameters["@SearchNumber"].Value = SearchNumbers;
                    // The SearchNumbers argument feeds both @SearchNumber and @SearchSearchNumber.
                    this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand.Parameters["@SearchSearchNumber"].Value = SearchNumbers;
                    this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;

                    this.sqlDataAdapterPbxPhonebookPersonal.Fill(ds.ixtenex_getPBXPhoneBookPersonalPart);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new UserDbException(UserDbException.Err.General_DBException, e.Message);
            }
        }

        /// <summary>
        /// components is disposed only when disposing is true, while base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DMPBXPhonebook));
            this.sqlSelectCommand1 = new SqlCommand();
            this.sqlConnection1 = new SqlConnection();
            this.sqlDataAdapterPbxPhonebookCommon = new SqlDataAdapter();
            this.sqlDataAdapterPbxPhonebookPersonal = new SqlDataAdapter();
            this.sqlCommand1 = new SqlCommand();
            this.sqlSelectCommand2 = new SqlCommand();
            this.sqlDataAdapterEditablePhoneBookEntries = new SqlDataAdapter();
            this.sqlSelectCommand3 = new SqlCommand();
            this.sqlDataAdapterExternalNumbers = new SqlDataAdapter();
            this.sqlSelectCommand4 = new SqlCommand();
            this.sqlDataAdapterGroupInternalNumbers = new SqlDataAdapter();
            this.sqlSelectCommand5 = new SqlCommand();
            this.sqlDataAdapterGroupPublicNumbers = new SqlDataAdapter();
            this.sqlSelectCommand6 = new SqlCommand();
            this.sqlDataAdapterGroups = new SqlDataAdapter();
            this.sqlSelectCommand7 = new SqlCommand();
            this.sqlDataAdapterUserInternalNumbers = new SqlDataAdapter();
            this.sqlSelectCommand8 = new SqlCommand();
            this.sqlDataAdapterUserPublicNumbers = new SqlDataAdapter();
            this.sqlSelectCommand9 = new SqlCommand();
            this.sqlDataAdapterUsers = new SqlDataAdapter();
            this.sqlDataAdapterSites = new SqlDataAdapter();
            this.sqlDeleteCommand = new SqlCommand();
            this.sqlCommand2 = new SqlCommand();
            this.sqlUpdateCommand = new SqlCommand();
            this.sqlDataAdapterUserEmailAddresses = new SqlDataAdapter();
            this.sqlCommand3 = new SqlCommand();
            this.sqlSelectCommand10 = new SqlCommand();
            this.sqlDataAdapterUserBitmaps = new SqlDataAdapter();
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = "dbo.ixtenex_getPBXPhoneBookCommonPart";
            this.sqlSelectCommand1.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            this.sqlSelectCommand1.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=(localdb)\\mssqllocaldb;Initial Catalog=IpPbx.Database;Integrated Sec" +
                "urity=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlDataAdapterPbxPhonebookCommon
            // 
            this.sqlDataAdapterPbxPhonebookCommon.SelectCommand = this.sqlSelectCommand1;
            this.sqlDataAdapterPbxPhonebookCommon.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "PBXPhoneBook", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new global::System.Data.Common.DataColumnMapping("Name", "Name"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new global::System.Data.Common.DataColumnMapping("Editable", "Editable"),
                        new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                        new global::System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID"),
                        new global::System.Data.Common.DataColumnMapping("Internal", "Internal"),
                        new global::System.Data.Common.DataColumnMapping("Public", "Public"),
                        new global::System.Data.Common.DataColumnMapping("External", "External"),
                        new global::System.Data.Common.DataColumnMapping("DialNumber", "DialNumber")})});
            // 
            // sqlDataAdapterPbxPhonebookPersonal
            // 
            this.sqlDataAdapterPbxPhonebookPersonal.SelectCommand = this.sqlCommand1;
            this.sqlDataAdapterPbxPhonebookPersonal.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookPersonalPart", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new global::System.Data.Common.DataColumnMapping("Name", "Name"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new global::System.Data.Common.DataColumnMapping("Editable", "Editable"),
                        new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                        new global::System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID"),
                        new global::System.Data.Common.DataColumnMapping("Internal", "Internal"),
                        new global::System.Data.Common.DataColumnMapping("Public", "Public"),
                        new global::System.Data.Common.DataColumnMapping("External", "External"),
                        new global::System.Data.Common.DataColumnMapping("DialNumber", "DialNumber")})});
            // 
            // sqlCommand1
            // 
            this.sqlCommand1.CommandText = "dbo.ixtenex_getPBXPhoneBookPersonalPart";
            this.sqlCommand1.CommandType = CommandType.StoredProcedure;
            this.sqlCommand1.Connection = this.sqlConnection1;
            this.sqlCommand1.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@UserID", SqlDbType.Int, 4),
            new SqlParameter("@Pattern", SqlDbType.NVarChar, 80),
            new SqlParameter("@SearchNames", SqlDbType.Bit, 1),
            new SqlParameter("@SearchNumber", SqlDbType.Bit, 1),
            new SqlParameter("@SearchSearchNumber", SqlDbType.Bit, 1),
            new SqlParameter("@bShowHidden", SqlDbType.Int, 4)});
            // 
            // sqlSelectCommand2
            // 
            this.sqlSelectCommand2.CommandText = "dbo.ixtenex_getPBXPhoneBookElementEditableEntries";
            this.sqlSelectCommand2.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand2.Connection = this.sqlConnection1;
            this.sqlSelectCommand2.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterEditablePhoneBookEntries
            // 
            this.sqlDataAdapterEditablePhoneBookEntries.AcceptChangesDuringUpdate = false;
            this.sqlDataAdapterEditablePhoneBookEntries.SelectCommand = this.sqlSelectCommand2;
            this.sqlDataAdapterEditablePhoneBookEntries.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementEditableEntries", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("Name", "Name"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                        new global::System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID"),
                        new global::System.Data.Common.DataColumnMapping("DialNumber", "DialNumber")})});
            // 
            // sqlSelectCommand3
            // 
            this.sqlSelectCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBookElementExternalNumbers";
            this.sqlSelectCommand3.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand3.Connection = this.sqlConnection1;
            this.sqlSelectCommand3.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterExternalNumbers
            // 
            this.sqlDataAdapterExternalNumbers.SelectCommand = this.sqlSelectCommand3;
            this.sqlDataAdapterExternalNumbers.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementExternalNumbers", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("OwnerType", "OwnerType"),
                        new global::System.Data.Common.DataColumnMapping("OwnerID", "OwnerID"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new global::System.Data.Common.DataColumnMapping("ExternalNumberID", "ExternalNumberID"),
                        new global::System.Data.Common.DataColumnMapping("IsInternal", "IsInternal")})});
            // 
            // sqlSelectCommand4
            // 
            this.sqlSelectCommand4.CommandText = "dbo.ixtenex_getPBXPhoneBookElementGroupInternalNumbers";
            this.sqlSelectCommand4.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand4.Connection = this.sqlConnection1;
            this.sqlSelectCommand4.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterGroupInternalNumbers
            // 
            this.sqlDataAdapterGroupInternalNumbers.SelectCommand = this.sqlSelectCommand4;
            this.sqlDataAdapterGroupInternalNumbers.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementGroupInternalNumbers", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("GroupID", "GroupID"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide")})});
            // 
            // sqlSelectCommand5
            // 
            this.sqlSelectCommand5.CommandText = "dbo.ixtenex_getPBXPhoneBookElementGroupPublicNumbers";
            this.sqlSelectCommand5.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand5.Connection = this.sqlConnection1;
            this.sqlSelectCommand5.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterGroupPublicNumbers
            // 
            this.sqlDataAdapterGroupPublicNumbers.SelectCommand = this.sqlSelectCommand5;
            this.sqlDataAdapterGroupPublicNumbers.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementGroupPublicNumbers", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("GroupID", "GroupID"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide")})});
            // 
            // sqlSelectCommand6
            // 
            this.sqlSelectCommand6.CommandText = "dbo.ixtenex_getPBXPhoneBookElementGroups";
            this.sqlSelectCommand6.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand6.Connection = this.sqlConnection1;
            this.sqlSelectCommand6.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterGroups
            // 
            this.sqlDataAdapterGroups.SelectCommand = this.sqlSelectCommand6;
            this.sqlDataAdapterGroups.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementGroups", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("GroupID", "GroupID"),
                        new global::System.Data.Common.DataColumnMapping("Name", "Name"),
                        new global::System.Data.Common.DataColumnMapping("Comment", "Comment")})});
            // 
            // sqlSelectCommand7
            // 
            this.sqlSelectCommand7.CommandText = "dbo.ixtenex_getPBXPhoneBookElementUserInternalNumbers";
            this.sqlSelectCommand7.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand7.Connection = this.sqlConnection1;
            this.sqlSelectCommand7.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterUserInternalNumbers
            // 
            this.sqlDataAdapterUserInternalNumbers.SelectCommand = this.sqlSelectCommand7;
            this.sqlDataAdapterUserInternalNumbers.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementUserInternalNumbers", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide")})});
            // 
            // sqlSelectCommand8
            // 
            this.sqlSelectCommand8.CommandText = "dbo.ixtenex_getPBXPhoneBookElementUserPublicNumbers";
            this.sqlSelectCommand8.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand8.Connection = this.sqlConnection1;
            this.sqlSelectCommand8.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterUserPublicNumbers
            // 
            this.sqlDataAdapterUserPublicNumbers.SelectCommand = this.sqlSelectCommand8;
            this.sqlDataAdapterUserPublicNumbers.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementUserPublicNumbers", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new global::System.Data.Common.DataColumnMapping("Number", "Number"),
                        new global::System.Data.Common.DataColumnMapping("Hide", "Hide")})});
            // 
            // sqlSelectCommand9
            // 
            this.sqlSelectCommand9.CommandText = "dbo.ixtenex_getPBXPhoneBookElementUsers";
            this.sqlSelectCommand9.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand9.Connection = this.sqlConnection1;
            this.sqlSelectCommand9.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterUsers
            // 
            this.sqlDataAdapterUsers.SelectCommand = this.sqlSelectCommand9;
            this.sqlDataAdapterUsers.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementUsers", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new global::System.Data.Common.DataColumnMapping("Name", "Name"),
                        new global::System.Data.Common.DataColumnMapping("Comment", "Comment"),
                        new global::System.Data.Common.DataColumnMapping("EMailAddr", "EMailAddr"),
                        new global::System.Data.Common.DataColumnMapping("ChatUserId", "ChatUserId")})});
            // 
            // sqlDataAdapterSites
            // 
            this.sqlDataAdapterSites.AcceptChangesDuringUpdate = false;
            this.sqlDataAdapterSites.DeleteCommand = this.sqlDeleteCommand;
            this.sqlDataAdapterSites.SelectCommand = this.sqlCommand2;
            this.sqlDataAdapterSites.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ConnectedSites", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("ConnectedIpPbxID", "ConnectedIpPbxID"),
                        new global::System.Data.Common.DataColumnMapping("SiteGUID", "SiteGUID"),
                        new global::System.Data.Common.DataColumnMapping("SIPRealm", "SIPRealm"),
                        new global::System.Data.Common.DataColumnMapping("MasterServer", "MasterServer"),
                        new global::System.Data.Common.DataColumnMapping("StandbyServer", "StandbyServer")})});
            this.sqlDataAdapterSites.UpdateCommand = this.sqlUpdateCommand;
            // 
            // sqlDeleteCommand
            // 
            this.sqlDeleteCommand.CommandText = resources.GetString("sqlDeleteCommand.CommandText");
            this.sqlDeleteCommand.Connection = this.sqlConnection1;
            this.sqlDeleteCommand.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@Original_ConnectedIpPbxID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "ConnectedIpPbxID", DataRowVersion.Original, null),
            new SqlParameter("@Original_SiteGUID", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "SiteGUID", DataRowVersion.Original, null),
            new SqlParameter("@Original_SIPRealm", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "SIPRealm", DataRowVersion.Original, null),
            new SqlParameter("@Original_MasterServer", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "MasterServer", DataRowVersion.Original, null),
            new SqlParameter("@Original_StandbyServer", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "StandbyServer", DataRowVersion.Original, null)});
            // 
            // sqlCommand2
            // 
            this.sqlCommand2.CommandText = @"SELECT        ConnectedIpPbxID, SiteGUID, SIPRealm, MasterServer, StandbyServer
FROM            ConnectedSites";
            this.sqlCommand2.Connection = this.sqlConnection1;
            // 
            // sqlUpdateCommand
            // 
            this.sqlUpdateCommand.CommandText = resources.GetString("sqlUpdateCommand.CommandText");
            this.sqlUpdateCommand.Connection = this.sqlConnection1;
            this.sqlUpdateCommand.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@SiteGUID", SqlDbType.UniqueIdentifier, 0, "SiteGUID"),
            new SqlParameter("@SIPRealm", SqlDbType.NVarChar, 0, "SIPRealm"),
            new SqlParameter("@MasterServer", SqlDbType.NVarChar, 0, "MasterServer"),
            new SqlParameter("@StandbyServer", SqlDbType.NVarChar, 0, "StandbyServer"),
            new SqlParameter("@Original_ConnectedIpPbxID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "ConnectedIpPbxID", DataRowVersion.Original, null),
            new SqlParameter("@Original_SiteGUID", SqlDbType.UniqueIdentifier, 0, ParameterDirection.Input, false, 0, 0, "SiteGUID", DataRowVersion.Original, null),
            new SqlParameter("@Original_SIPRealm", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "SIPRealm", DataRowVersion.Original, null),
            new SqlParameter("@Original_MasterServer", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "MasterServer", DataRowVersion.Original, null),
            new SqlParameter("@Original_StandbyServer", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "StandbyServer", DataRowVersion.Original, null),
            new SqlParameter("@ConnectedIpPbxID", SqlDbType.Int, 4, "ConnectedIpPbxID")});
            // 
            // sqlDataAdapterUserEmailAddresses
            // 
            this.sqlDataAdapterUserEmailAddresses.SelectCommand = this.sqlCommand3;
            this.sqlDataAdapterUserEmailAddresses.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookElementUserEmailAddresses", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("iSiteID", "iSiteID"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new global::System.Data.Common.DataColumnMapping("Type", "Type"),
                        new global::System.Data.Common.DataColumnMapping("Address", "Address"),
                        new global::System.Data.Common.DataColumnMapping("EntryID", "EntryID")})});
            // 
            // sqlCommand3
            // 
            this.sqlCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBookElementUserEmailAddresses";
            this.sqlCommand3.CommandType = CommandType.StoredProcedure;
            this.sqlCommand3.Connection = this.sqlConnection1;
            this.sqlCommand3.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null),
            new SqlParameter("@iLocalSiteID", SqlDbType.Int, 4)});
            // 
            // sqlSelectCommand10
            // 
            this.sqlSelectCommand10.CommandText = "dbo.ixtenex_getPBXPhoneBookUserBitmaps";
            this.sqlSelectCommand10.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand10.Connection = this.sqlConnection1;
            this.sqlSelectCommand10.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@RETURN_VALUE", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null)});
            // 
            // sqlDataAdapterUserBitmaps
            // 
            this.sqlDataAdapterUserBitmaps.SelectCommand = this.sqlSelectCommand10;
            this.sqlDataAdapterUserBitmaps.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
            new global::System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookUserBitmaps", new global::System.Data.Common.DataColumnMapping[] {
                        new global::System.Data.Common.DataColumnMapping("FileID", "FileID"),
                        new global::System.Data.Common.DataColumnMapping("Name", "Name"),
                        new global::System.Data.Common.DataColumnMapping("LastModification", "LastModification"),
                        new global::System.Data.Common.DataColumnMapping("Compressed", "Compressed"),
                        new global::System.Data.Common.DataColumnMapping("UserID", "UserID")})});
        }

        /// <summary>
        /// Opens and closes sqlConnection1 for every fill method; it is created once per instance
        /// in the constructor.
        /// </summary>
        private ConnectionManager connectionManager;

        private SqlCommand sqlSelectCommand1;
        private SqlDataAdapter sqlDataAdapterPbxPhonebookCommon;
        /// <summary>
        /// The one connection shared by every command; the connection string set in
        /// InitializeComponent applies unless something changes it later.
        /// </summary>
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterPbxPhonebookPersonal;
        private SqlCommand sqlCommand1;
        private SqlCommand sqlSelectCommand2;
        private SqlDataAdapter sqlDataAdapterEditablePhoneBookEntries;
        private SqlCommand sqlSelectCommand3;
        private SqlDataAdapter sqlDataAdapterExternalNumbers;
        private SqlCommand sqlSelectCommand4;
        private SqlDataAdapter sqlDataAdapterGroupInternalNumbers;
        private SqlCommand sqlSelectCommand5;
        private SqlDataAdapter sqlDataAdapterGroupPublicNumbers;
        private SqlCommand sqlSelectCommand6;
        private SqlDataAdapter sqlDataAdapterGroups;
        private SqlCommand sqlSelectCommand7;
        private SqlDataAdapter sqlDataAdapterUserInternalNumbers;
        private SqlCommand sqlSelectCommand8;
        private SqlDataAdapter sqlDataAdapterUserPublicNumbers;
        private SqlCommand sqlSelectCommand9;
        private SqlDataAdapter sqlDataAdapterUsers;
        private SqlDataAdapter sqlDataAdapterSites;
        private SqlCommand sqlDeleteCommand;
        private SqlCommand sqlCommand2;
        private SqlCommand sqlUpdateCommand;
        private SqlDataAdapter sqlDataAdapterUserEmailAddresses;
        private SqlCommand sqlCommand3;
        private SqlCommand sqlSelectCommand10;
        private SqlDataAdapter sqlDataAdapterUserBitmaps;

        /// <summary>
        /// Only disposed in Dispose when not null.
        /// </summary>
        private IContainer components = null;
    }
}
