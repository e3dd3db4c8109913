namespace LanvaNex.Datamanager
{
    public partial class DMPhoneCalls : System.ComponentModel.Component
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DMPhoneCalls()
        {
            this.InitializeComponent();
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMPhoneCalls(System.ComponentModel.IContainer container) 
        {
            ///
            /// https://msdn.microsoft.com/de-de/library/system.componentmodel.component.aspx
            ///
            container.Add(this);

            this.InitializeComponent();
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1,new SWConfigDataSharedLib.Config.SDBConnection.ConnectionType());
        }

        public void fillDataSetPhoneCallbackRequestForRequester(DataSetPhoneCalls ds, int UserID)
        {
            try
            {
                this.connectionManager.open();
                ds.Clear();
                try
                {
                    this.sqlDataAdapterCallbackRequestListForUser.SelectCommand.Parameters["@UserID"].Value = UserID;
                    this.sqlDataAdapterCallbackRequestListForUser.Fill(ds.UserPhoneCallbackRequests);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void fillDataSetCallbackRequestsByUserID(DataSetPhoneCalls ds, int UserID)
        {
            try
            {
                this.connectionManager.open();
                ds.Clear();
                try
                {
                    this.sqlCommandCallbackByUserID.Parameters["@UserID"].Value = UserID;
                    System.Data.SqlClient.SqlDataAdapter sqltmpda = LanvaNex.Factories.SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterCallbackRequests, "IpPbxPhoneCallID", this.sqlCommandCallbackByUserID, "IpPbxPhoneCallID");
                    sqltmpda.SelectCommand.CommandText += " ORDER BY [DateTime] DESC";
                    sqltmpda.Fill(ds.UserPhoneCallbackRequests);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void fillDataSetCallbackRequestsByAnyUserID(DataSetPhoneCalls ds, int UserID, int CalledUserID)
        {
            try
            {
                this.connectionManager.open();
                ds.Clear();
                try
                {
                    this.sqlCommandCallbackByAnyUserID.Parameters["@UserID"].Value = UserID;
                    this.sqlCommandCallbackByAnyUserID.Parameters["@CalledUserID"].Value = CalledUserID;
                    System.Data.SqlClient.SqlDataAdapter sqltmpda = LanvaNex.Factories.SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterCallbackRequests, "IpPbxPhoneCallID", this.sqlCommandCallbackByAnyUserID, "IpPbxPhoneCallID");
                    sqltmpda.SelectCommand.CommandText += " ORDER BY [DateTime] DESC";
                    sqltmpda.Fill(ds.UserPhoneCallbackRequests);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(sqlex);
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void fillDataSetCallbackRequestsIpPbxCallID(DataSetPhoneCalls ds, int IpPbxPhoneCallID, bool clear)
        {
            try
            {
                this.connectionManager.open();
                if(clear)
                    ds.Clear();
                try
                {
                    this.sqlCommandCallbackByIpPbxCallID.Parameters["@IpPbxPhoneCallID"].Value = IpPbxPhoneCallID;
                    System.Data.SqlClient.SqlDataAdapter sqltmpda = LanvaNex.Factories.SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterCallbackRequests, "IpPbxPhoneCallID", this.sqlCommandCallbackByIpPbxCallID, "IpPbxPhoneCallID");
                    sqltmpda.Fill(ds.UserPhoneCallbackRequests);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(sqlex);
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void fillDataSetPhoneCallsByIpPbxCallID(DataSetPhoneCalls ds, int IpPbxPhoneCallID, int UserID)
        {
            try
            {
                this.connectionManager.open();
                ds.Clear();
                try
                {
                    this.sqlCommandPhoneCallsByIpPbxPhoneCallID.Parameters["@IpPbxPhoneCallID"].Value = IpPbxPhoneCallID;
                    this.sqlCommandPhoneCallsByIpPbxPhoneCallID.Parameters["@UserID"].Value = UserID;
                    System.Data.SqlClient.SqlDataAdapter sqltmpda = LanvaNex.Factories.SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterUserPhoneCalls, "str(IpPbxPhoneCallID)+','+str(UserID)", this.sqlCommandPhoneCallsByIpPbxPhoneCallID, "str(IpPbxPhoneCallID)+','+str(UserID) as CompiledForeignKey");
                    sqltmpda.Fill(ds.UserPhoneCalls);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void fillDataSetPhoneCallsByUserID(DataSetPhoneCalls ds, int UserID)
        {
            try
            {
                this.connectionManager.open();
                ds.Clear();

                try
                {
                    this.sqlCommandSelectUserID.Parameters["@UserID"].Value = UserID;

                     System.Data.SqlClient.SqlDataAdapter sqltmpda = 
                        LanvaNex.Factories.SQLFactory.createDA4WithSimpleWhereClause(this.sqlDataAdapterUserPhoneCalls, "UserID", UserID);

                    sqltmpda.SelectCommand.CommandText += " ORDER BY [DateTime] DESC";

                    sqltmpda.Fill(ds.UserPhoneCalls);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void fillDataSetUserPhoneCallList(DataSetPhoneCalls ds, int UserID, bool OnlyNew)
        {
            try
            {
                this.connectionManager.open();
                ds.Clear();
                try
                {
                    this.sqlDataAdapterGetUserPhoneCallList.SelectCommand.Parameters["@UserID"].Value = UserID;
                    this.sqlDataAdapterGetUserPhoneCallList.SelectCommand.Parameters["@OnlyNew"].Value = OnlyNew;
                    this.sqlDataAdapterGetUserPhoneCallList.Fill(ds.UserPhoneCallList);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        /// <summary>
        /// This one sets the Viewed-State for any call, whose its 
        /// associated timestamp (stored in 'DateTime') is less than 
        /// the passed parameter.
        /// </summary>
        public void SetUserPhoneCallsViewed(int UserID, System.DateTime olderThan, bool value)
        {
            try
            {
                this.connectionManager.open();
                try
                {
                    this.sqlCommandSetPhoneCallsViewed.Parameters["@UserID"].Value = UserID;
                    this.sqlCommandSetPhoneCallsViewed.Parameters["@DateTime"].Value = olderThan;
                    this.sqlCommandSetPhoneCallsViewed.Parameters["@Viewed"].Value = value;
                    this.sqlCommandSetPhoneCallsViewed.ExecuteNonQuery();
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(sqlex);
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        /// <summary>
        /// Returns the number of newly occupied phone calls
        /// </summary>
        public int GetNewPhoneCallsCount(int UserID)
        {
            try
            {
                this.connectionManager.open();
                try
                {
                    this.sqlCommandGetNewPhoneCallsCount.Parameters["@UserID"].Value = UserID;
                    object result = this.sqlCommandGetNewPhoneCallsCount.ExecuteScalar();
                    if (result is int)
                        return (int)result;
                    else
                        throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DataseRetrievalFailed,"Invalid result type");
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (SWConfigDataSharedLib.Exceptions.UserDbException)
            {
                throw;
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(sqlex);
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        public void updateDataSet(DataSetPhoneCalls ds)
        {
            try
            {
                this.connectionManager.open();
                this.connectionManager.beginTransaction();

                this.connectionManager.registerTransactionConnection(this.sqlDataAdapterCallbackRequests);
                this.connectionManager.registerTransactionConnection(this.sqlDataAdapterUserPhoneCalls);

                this.sqlDataAdapterCallbackRequests.Update(ds);
                this.sqlDataAdapterUserPhoneCalls.Update(ds);

                this.connectionManager.commitTransaction();
            }
            catch (System.Data.DBConcurrencyException cex)
            {
                this.connectionManager.rollbackTransaction();
                throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(cex);
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                this.connectionManager.rollbackTransaction();
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(sqlex);
            }
            catch (System.Exception ex)
            {
                this.connectionManager.rollbackTransaction();
                throw new SWConfigDataSharedLib.Exceptions.SSystemException(ex.Message, ex);
            }
            finally
            {
                this.connectionManager.close();
            }
        }

        public void GetCallJournalListLengths(int iUserID, out int iNewSimpleCallEntries, out int iTotalSimpleCallEntries, out int iNewCallbackRequestEntries, out int iTotalCallbackRequestEntries, out int iNewVoiceMails, out int iRedialEntries)
        {
            try
            {
                this.connectionManager.open();
                try
                {
                    int newSimpleCallEntries = 0;
                    int totalSimpleCallEntries = 0;
                    int newCallbackRequestEntries = 0;
                    int totalCallbackRequestEntries = 0;
                    int newVoiceMails = 0;
                    int redialEntries = 0;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@UserID"].Value = iUserID;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@NewSimpleCallEntries"].Value = newSimpleCallEntries;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@TotalSimpleCallEntries"].Value = totalSimpleCallEntries;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@NewCallbackRequestEntries"].Value = newCallbackRequestEntries;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@TotalCallbackRequestEntries"].Value = totalCallbackRequestEntries;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@NewVoiceMails"].Value = newVoiceMails;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@RedialEntries"].Value = redialEntries;
                    this.sqlDataAdapterCallJournalStatistics.SelectCommand.ExecuteNonQuery();
                    iNewSimpleCallEntries = (int)this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@NewSimpleCallEntries"].Value;
                    iTotalSimpleCallEntries = (int)this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@TotalSimpleCallEntries"].Value;
                    iNewCallbackRequestEntries = (int)this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@NewCallbackRequestEntries"].Value;
                    iTotalCallbackRequestEntries = (int)this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@TotalCallbackRequestEntries"].Value;
                    iNewVoiceMails = (int)this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@NewVoiceMails"].Value;
                    iRedialEntries = (int)this.sqlDataAdapterCallJournalStatistics.SelectCommand.Parameters["@RedialEntries"].Value;
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DbAccessFailed, ex.Message);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && this.components != null )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DMPhoneCalls));
            this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterCallbackRequests = new System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommandCallbackByUserID = new System.Data.SqlClient.SqlCommand();
            this.sqlCommandCallbackByIpPbxCallID = new System.Data.SqlClient.SqlCommand();
            this.sqlCommandCallbackByAnyUserID = new System.Data.SqlClient.SqlCommand();
            this.sqlCommandAddPhoneCall = new System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand2 = new System.Data.SqlClient.SqlCommand();
            this.sqlInsertCommand2 = new System.Data.SqlClient.SqlCommand();
            this.sqlUpdateCommand2 = new System.Data.SqlClient.SqlCommand();
            this.sqlDeleteCommand2 = new System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterUserPhoneCalls = new System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommandPhoneCallsByUserID = new System.Data.SqlClient.SqlCommand();
            this.sqlCommandPhoneCallsByIpPbxPhoneCallID = new System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand3 = new System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterGetUserPhoneCallList = new System.Data.SqlClient.SqlDataAdapter();
            this.sqlSelectCommand4 = new System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterCallbackRequestListForUser = new System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommandSelectUserID = new System.Data.SqlClient.SqlCommand();
            this.sqlCommandSetPhoneCallsViewed = new System.Data.SqlClient.SqlCommand();
            this.sqlCommandGetNewPhoneCallsCount = new System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand5 = new System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterCallJournalStatistics = new System.Data.SqlClient.SqlDataAdapter();
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = "SELECT     IpPbxPhoneCallID, UserID, State, CalledNumber, CalledName, CalledUse" +
    "rID, DateTime\r\nFROM         UserPhoneCallbackRequests";
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=(localdb)\\mssqllocaldb;Initial Catalog=IpPbx.Database;Integrated Se" +
    "curity=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlInsertCommand1
            // 
            this.sqlInsertCommand1.CommandText = resources.GetString("sqlInsertCommand1.CommandText");
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, "IpPbxPhoneCallID"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.SmallInt, 0, "State"),
            new System.Data.SqlClient.SqlParameter("@CalledNumber", System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
            new System.Data.SqlClient.SqlParameter("@CalledName", System.Data.SqlDbType.NVarChar, 0, "CalledName"),
            new System.Data.SqlClient.SqlParameter("@CalledUserID", System.Data.SqlDbType.Int, 0, "CalledUserID"),
            new System.Data.SqlClient.SqlParameter("@DateTime", System.Data.SqlDbType.DateTime, 0, "DateTime")});
            // 
            // sqlUpdateCommand1
            // 
            this.sqlUpdateCommand1.CommandText = resources.GetString("sqlUpdateCommand1.CommandText");
            this.sqlUpdateCommand1.Connection = this.sqlConnection1;
            this.sqlUpdateCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, "IpPbxPhoneCallID"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.SmallInt, 0, "State"),
            new System.Data.SqlClient.SqlParameter("@CalledNumber", System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
            new System.Data.SqlClient.SqlParameter("@CalledName", System.Data.SqlDbType.NVarChar, 0, "CalledName"),
            new System.Data.SqlClient.SqlParameter("@CalledUserID", System.Data.SqlDbType.Int, 0, "CalledUserID"),
            new System.Data.SqlClient.SqlParameter("@DateTime", System.Data.SqlDbType.DateTime, 0, "DateTime"),
            new System.Data.SqlClient.SqlParameter("@Original_IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPhoneCallID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_State", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "State", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CalledUserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledUserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_DateTime", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DateTime", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDeleteCommand1
            // 
            this.sqlDeleteCommand1.CommandText = resources.GetString("sqlDeleteCommand1.CommandText");
            this.sqlDeleteCommand1.Connection = this.sqlConnection1;
            this.sqlDeleteCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPhoneCallID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_State", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "State", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CalledUserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledUserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_DateTime", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DateTime", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDataAdapterCallbackRequests
            // 
            this.sqlDataAdapterCallbackRequests.DeleteCommand = this.sqlDeleteCommand1;
            this.sqlDataAdapterCallbackRequests.InsertCommand = this.sqlInsertCommand1;
            this.sqlDataAdapterCallbackRequests.SelectCommand = this.sqlSelectCommand1;
            this.sqlDataAdapterCallbackRequests.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "UserPhoneCallbackRequests", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("IpPbxPhoneCallID", "IpPbxPhoneCallID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("State", "State"),
                        new System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                        new System.Data.Common.DataColumnMapping("CalledName", "CalledName"),
                        new System.Data.Common.DataColumnMapping("CalledUserID", "CalledUserID"),
                        new System.Data.Common.DataColumnMapping("DateTime", "DateTime")})});
            this.sqlDataAdapterCallbackRequests.UpdateCommand = this.sqlUpdateCommand1;
            // 
            // sqlCommandCallbackByUserID
            // 
            this.sqlCommandCallbackByUserID.CommandText = "SELECT     IpPbxPhoneCallID\r\nFROM         UserPhoneCallbackRequests\r\nWHERE     (U" +
    "serID = @UserID)";
            this.sqlCommandCallbackByUserID.Connection = this.sqlConnection1;
            this.sqlCommandCallbackByUserID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
            // 
            // sqlCommandCallbackByIpPbxCallID
            // 
            this.sqlCommandCallbackByIpPbxCallID.CommandText = "SELECT     IpPbxPhoneCallID\r\nFROM         UserPhoneCallbackRequests\r\nWHERE  " +
    "   (IpPbxPhoneCallID = @IpPbxPhoneCallID)";
            this.sqlCommandCallbackByIpPbxCallID.Connection = this.sqlConnection1;
            this.sqlCommandCallbackByIpPbxCallID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int, 4, "IpPbxPhoneCallID")});
            // 
            // sqlCommandCallbackByAnyUserID
            // 
            this.sqlCommandCallbackByAnyUserID.CommandText = resources.GetString("sqlCommandCallbackByAnyUserID.CommandText");
            this.sqlCommandCallbackByAnyUserID.Connection = this.sqlConnection1;
            this.sqlCommandCallbackByAnyUserID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
            new System.Data.SqlClient.SqlParameter("@CalledUserID", System.Data.SqlDbType.Int, 4, "CalledUserID")});
            // 
            // sqlCommandAddPhoneCall
            // 
            this.sqlCommandAddPhoneCall.CommandText = "ixtenex_addUserPhoneCallEx";
            this.sqlCommandAddPhoneCall.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlCommandAddPhoneCall.Connection = this.sqlConnection1;
            this.sqlCommandAddPhoneCall.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int),
            new System.Data.SqlClient.SqlParameter("@CallingNumber", System.Data.SqlDbType.NVarChar),
            new System.Data.SqlClient.SqlParameter("@DateTime", System.Data.SqlDbType.DateTime),
            new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.SmallInt),
            new System.Data.SqlClient.SqlParameter("@CallingName", System.Data.SqlDbType.NVarChar),
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int),
            new System.Data.SqlClient.SqlParameter("@CalledNumber", System.Data.SqlDbType.NVarChar),
            new System.Data.SqlClient.SqlParameter("@CalledName", System.Data.SqlDbType.NVarChar)});
            // 
            // sqlSelectCommand2
            // 
            this.sqlSelectCommand2.CommandText = resources.GetString("sqlSelectCommand2.CommandText");
            this.sqlSelectCommand2.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand2
            // 
            this.sqlInsertCommand2.CommandText = resources.GetString("sqlInsertCommand2.CommandText");
            this.sqlInsertCommand2.Connection = this.sqlConnection1;
            this.sqlInsertCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, "IpPbxPhoneCallID"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@CallingNumber", System.Data.SqlDbType.NVarChar, 0, "CallingNumber"),
            new System.Data.SqlClient.SqlParameter("@CallingName", System.Data.SqlDbType.NVarChar, 0, "CallingName"),
            new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.SmallInt, 0, "State"),
            new System.Data.SqlClient.SqlParameter("@DateTime", System.Data.SqlDbType.DateTime, 0, "DateTime"),
            new System.Data.SqlClient.SqlParameter("@Viewed", System.Data.SqlDbType.Bit, 0, "Viewed"),
            new System.Data.SqlClient.SqlParameter("@CalledNumber", System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
            new System.Data.SqlClient.SqlParameter("@CalledName", System.Data.SqlDbType.NVarChar, 0, "CalledName"),
            new System.Data.SqlClient.SqlParameter("@ConnectedName", System.Data.SqlDbType.NVarChar, 0, "ConnectedName"),
            new System.Data.SqlClient.SqlParameter("@StartTime", System.Data.SqlDbType.DateTime2, 0, "StartTime"),
            new System.Data.SqlClient.SqlParameter("@EndTime", System.Data.SqlDbType.DateTime2, 0, "EndTime"),
            new System.Data.SqlClient.SqlParameter("@ConnectedNumber", System.Data.SqlDbType.NVarChar, 0, "ConnectedNumber"),
            new System.Data.SqlClient.SqlParameter("@CallingNumberCanonical", System.Data.SqlDbType.NVarChar, 0, "CallingNumberCanonical"),
            new System.Data.SqlClient.SqlParameter("@CalledNumberCanonical", System.Data.SqlDbType.NVarChar, 0, "CalledNumberCanonical"),
            new System.Data.SqlClient.SqlParameter("@ConnectedNumberCanonical", System.Data.SqlDbType.NVarChar, 0, "ConnectedNumberCanonical")});
            // 
            // sqlUpdateCommand2
            // 
            this.sqlUpdateCommand2.CommandText = resources.GetString("sqlUpdateCommand2.CommandText");
            this.sqlUpdateCommand2.Connection = this.sqlConnection1;
            this.sqlUpdateCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, "IpPbxPhoneCallID"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@CallingNumber", System.Data.SqlDbType.NVarChar, 0, "CallingNumber"),
            new System.Data.SqlClient.SqlParameter("@CallingName", System.Data.SqlDbType.NVarChar, 0, "CallingName"),
            new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.SmallInt, 0, "State"),
            new System.Data.SqlClient.SqlParameter("@DateTime", System.Data.SqlDbType.DateTime, 0, "DateTime"),
            new System.Data.SqlClient.SqlParameter("@Viewed", System.Data.SqlDbType.Bit, 0, "Viewed"),
            new System.Data.SqlClient.SqlParameter("@CalledNumber", System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
            new System.Data.SqlClient.SqlParameter("@CalledName", System.Data.SqlDbType.NVarChar, 0, "CalledName"),
            new System.Data.SqlClient.SqlParameter("@ConnectedName", System.Data.SqlDbType.NVarChar, 0, "ConnectedName"),
            new System.Data.SqlClient.SqlParameter("@StartTime", System.Data.SqlDbType.DateTime2, 0, "StartTime"),
            new System.Data.SqlClient.SqlParameter("@EndTime", System.Data.SqlDbType.DateTime2, 0, "EndTime"),
            new System.Data.SqlClient.SqlParameter("@ConnectedNumber", System.Data.SqlDbType.NVarChar, 0, "ConnectedNumber"),
            new System.Data.SqlClient.SqlParameter("@CallingNumberCanonical", System.Data.SqlDbType.NVarChar, 0, "CallingNumberCanonical"),
            new System.Data.SqlClient.SqlParameter("@CalledNumberCanonical", System.Data.SqlDbType.NVarChar, 0, "CalledNumberCanonical"),
            new System.Data.SqlClient.SqlParameter("@ConnectedNumberCanonical", System.Data.SqlDbType.NVarChar, 0, "ConnectedNumberCanonical"),
            new System.Data.SqlClient.SqlParameter("@Original_IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPhoneCallID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CallingNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CallingName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CallingName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CallingName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CallingName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_State", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "State", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_DateTime", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DateTime", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_Viewed", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Viewed", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ConnectedName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ConnectedName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ConnectedName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ConnectedName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_StartTime", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "StartTime", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_StartTime", System.Data.SqlDbType.DateTime2, 0, System.Data.ParameterDirection.Input, false, 0, 0, "StartTime", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_EndTime", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EndTime", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_EndTime", System.Data.SqlDbType.DateTime2, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EndTime", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ConnectedNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ConnectedNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ConnectedNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ConnectedNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CallingNumberCanonical", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CallingNumberCanonical", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CallingNumberCanonical", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumberCanonical", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledNumberCanonical", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledNumberCanonical", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledNumberCanonical", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumberCanonical", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ConnectedNumberCanonical", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ConnectedNumberCanonical", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ConnectedNumberCanonical", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ConnectedNumberCanonical", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDeleteCommand2
            // 
            this.sqlDeleteCommand2.CommandText = resources.GetString("sqlDeleteCommand2.CommandText");
            this.sqlDeleteCommand2.Connection = this.sqlConnection1;
            this.sqlDeleteCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_IpPbxPhoneCallID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPhoneCallID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CallingNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CallingName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CallingName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CallingName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CallingName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_State", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "State", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_DateTime", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DateTime", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_Viewed", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Viewed", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ConnectedName", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ConnectedName", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ConnectedName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ConnectedName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_StartTime", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "StartTime", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_StartTime", System.Data.SqlDbType.DateTime2, 0, System.Data.ParameterDirection.Input, false, 0, 0, "StartTime", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_EndTime", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EndTime", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_EndTime", System.Data.SqlDbType.DateTime2, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EndTime", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ConnectedNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ConnectedNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ConnectedNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ConnectedNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CallingNumberCanonical", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CallingNumberCanonical", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CallingNumberCanonical", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumberCanonical", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_CalledNumberCanonical", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "CalledNumberCanonical", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_CalledNumberCanonical", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumberCanonical", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ConnectedNumberCanonical", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ConnectedNumberCanonical", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ConnectedNumberCanonical", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ConnectedNumberCanonical", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDataAdapterUserPhoneCalls
            // 
            this.sqlDataAdapterUserPhoneCalls.DeleteCommand = this.sqlDeleteCommand2;
            this.sqlDataAdapterUserPhoneCalls.InsertCommand = this.sqlInsertCommand2;
            this.sqlDataAdapterUserPhoneCalls.SelectCommand = this.sqlSelectCommand2;
            this.sqlDataAdapterUserPhoneCalls.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "UserPhoneCalls", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("IpPbxPhoneCallID", "IpPbxPhoneCallID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("CallingNumber", "CallingNumber"),
                        new System.Data.Common.DataColumnMapping("CallingName", "CallingName"),
                        new System.Data.Common.DataColumnMapping("State", "State"),
                        new System.Data.Common.DataColumnMapping("DateTime", "DateTime"),
                        new System.Data.Common.DataColumnMapping("Viewed", "Viewed"),
                        new System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                        new System.Data.Common.DataColumnMapping("CalledName", "CalledName"),
                        new System.Data.Common.DataColumnMapping("ConnectedName", "ConnectedName"),
                        new System.Data.Common.DataColumnMapping("StartTime", "StartTime"),
                        new System.Data.Common.DataColumnMapping("EndTime", "EndTime"),
                        new System.Data.Common.DataColumnMapping("ConnectedNumber", "ConnectedNumber"),
                        new System.Data.Common.DataColumnMapping("CallingNumberCanonical", "CallingNumberCanonical"),
                        new System.Data.Common.DataColumnMapping("CalledNumberCanonical", "CalledNumberCanonical"),
                        new System.Data.Common.DataColumnMapping("ConnectedNumberCanonical", "ConnectedNumberCanonical")})});
            this.sqlDataAdapterUserPhoneCalls.UpdateCommand = this.sqlUpdateCommand2;
            // 
            // sqlCommandPhoneCallsByUserID
            // 
            this.sqlCommandPhoneCallsByUserID.CommandText = "SELECT     IpPbxPhoneCallID\r\nFROM         UserPhoneCalls\r\nWHERE     (UserID =" +
    " @UserID)";
            this.sqlCommandPhoneCallsByUserID.Connection = this.sqlConnection1;
            this.sqlCommandPhoneCallsByUserID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
            // 
            // sqlCommandPhoneCallsByIpPbxPhoneCallID
            // 
            this.sqlCommandPhoneCallsByIpPbxPhoneCallID.CommandText = "SELECT     STR(IpPbxPhoneCallID) + \',\' + STR(UserID) AS CompiledForeignKey\r\nFR" +
    "OM         UserPhoneCalls\r\nWHERE     (IpPbxPhoneCallID = @IpPbxPhoneCallID" +
    ") AND (UserID = @UserID)";
            this.sqlCommandPhoneCallsByIpPbxPhoneCallID.Connection = this.sqlConnection1;
            this.sqlCommandPhoneCallsByIpPbxPhoneCallID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IpPbxPhoneCallID", System.Data.SqlDbType.Int, 4, "IpPbxPhoneCallID"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
            // 
            // sqlSelectCommand3
            // 
            this.sqlSelectCommand3.CommandText = "dbo.ixtenex_GetUserPhoneCallListEx";
            this.sqlSelectCommand3.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlSelectCommand3.Connection = this.sqlConnection1;
            this.sqlSelectCommand3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4),
            new System.Data.SqlClient.SqlParameter("@OnlyNew", System.Data.SqlDbType.Bit, 1)});
            // 
            // sqlDataAdapterGetUserPhoneCallList
            // 
            this.sqlDataAdapterGetUserPhoneCallList.SelectCommand = this.sqlSelectCommand3;
            this.sqlDataAdapterGetUserPhoneCallList.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "UserPhoneCallList", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("IpPbxPhoneCallID", "IpPbxPhoneCallID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("CallingNumber", "CallingNumber"),
                        new System.Data.Common.DataColumnMapping("CallingName", "CallingName"),
                        new System.Data.Common.DataColumnMapping("State", "State"),
                        new System.Data.Common.DataColumnMapping("DateTime", "DateTime"),
                        new System.Data.Common.DataColumnMapping("Viewed", "Viewed"),
                        new System.Data.Common.DataColumnMapping("CallbackState", "CallbackState"),
                        new System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                        new System.Data.Common.DataColumnMapping("CalledName", "CalledName"),
                        new System.Data.Common.DataColumnMapping("ConnectedName", "ConnectedName"),
                        new System.Data.Common.DataColumnMapping("ConnectedNumber", "ConnectedNumber"),
                        new System.Data.Common.DataColumnMapping("StartTime", "StartTime"),
                        new System.Data.Common.DataColumnMapping("EndTime", "EndTime")})});
            // 
            // sqlSelectCommand4
            // 
            this.sqlSelectCommand4.CommandText = "dbo.ixtenex_GetUserPhoneCallbackRequestListEx";
            this.sqlSelectCommand4.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlSelectCommand4.Connection = this.sqlConnection1;
            this.sqlSelectCommand4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterCallbackRequestListForUser
            // 
            this.sqlDataAdapterCallbackRequestListForUser.SelectCommand = this.sqlSelectCommand4;
            this.sqlDataAdapterCallbackRequestListForUser.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ixtenex_GetUserPhoneCallbackRequestListEx", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("IpPbxPhoneCallID", "IpPbxPhoneCallID"),
                        new System.Data.Common.DataColumnMapping("CalledUserID", "CalledUserID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("State", "State"),
                        new System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                        new System.Data.Common.DataColumnMapping("CalledName", "CalledName"),
                        new System.Data.Common.DataColumnMapping("DateTime", "DateTime")})});
            // 
            // sqlCommandSelectUserID
            // 
            this.sqlCommandSelectUserID.CommandText = "SELECT @UserID AS UserID";
            this.sqlCommandSelectUserID.Connection = this.sqlConnection1;
            this.sqlCommandSelectUserID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.VarChar, 1024)});
            // 
            // sqlCommandSetPhoneCallsViewed
            // 
            this.sqlCommandSetPhoneCallsViewed.CommandText = "UPDATE    UserPhoneCalls\r\nSET              Viewed = @Viewed\r\nWHERE     (UserI" +
    "D = @UserID) AND (DateTime < @DateTime)";
            this.sqlCommandSetPhoneCallsViewed.Connection = this.sqlConnection1;
            this.sqlCommandSetPhoneCallsViewed.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Viewed", System.Data.SqlDbType.Bit, 1, "Viewed"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@DateTime", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, 0, 0, "DateTime", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommandGetNewPhoneCallsCount
            // 
            this.sqlCommandGetNewPhoneCallsCount.CommandText = "SELECT     COUNT(IpPbxPhoneCallID) AS Expr1\r\nFROM         UserPhoneCalls" +
    "\r\nWHERE     (UserID = @UserID) AND (Viewed = CAST(0 AS bit))";
            this.sqlCommandGetNewPhoneCallsCount.Connection = this.sqlConnection1;
            this.sqlCommandGetNewPhoneCallsCount.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
            // 
            // sqlSelectCommand5
            // 
            this.sqlSelectCommand5.CommandText = "dbo.ixtenex_CreateCallJournalListLength";
            this.sqlSelectCommand5.CommandType = System.Data.CommandType.StoredProcedure;
            this.sqlSelectCommand5.Connection = this.sqlConnection1;
            this.sqlSelectCommand5.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4),
            new System.Data.SqlClient.SqlParameter("@NewSimpleCallEntries", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.InputOutput, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@TotalSimpleCallEntries", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.InputOutput, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@NewCallbackRequestEntries", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.InputOutput, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@TotalCallbackRequestEntries", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.InputOutput, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@NewVoiceMails", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.InputOutput, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@RedialEntries", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.InputOutput, false, 0, 0, "", System.Data.DataRowVersion.Current, null)});
            // 
            // sqlDataAdapterCallJournalStatistics
            // 
            this.sqlDataAdapterCallJournalStatistics.SelectCommand = this.sqlSelectCommand5;
        }
        #endregion

        protected ConnectionManager connectionManager;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterCallbackRequests;
        private System.Data.SqlClient.SqlConnection sqlConnection1;
        private System.Data.SqlClient.SqlCommand sqlCommandCallbackByUserID;
        private System.Data.SqlClient.SqlCommand sqlCommandCallbackByIpPbxCallID;
        private System.Data.SqlClient.SqlCommand sqlCommandCallbackByAnyUserID;
        private System.Data.SqlClient.SqlCommand sqlCommandAddPhoneCall;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPhoneCalls;
        private System.Data.SqlClient.SqlCommand sqlCommandPhoneCallsByUserID;
        private System.Data.SqlClient.SqlCommand sqlCommandPhoneCallsByIpPbxPhoneCallID;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetUserPhoneCallList;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterCallbackRequestListForUser;
        private System.Data.SqlClient.SqlCommand sqlCommandSelectUserID;
        private System.Data.SqlClient.SqlCommand sqlCommandSetPhoneCallsViewed;
        private System.Data.SqlClient.SqlCommand sqlCommandGetNewPhoneCallsCount;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand5;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterCallJournalStatistics;
    }
}
