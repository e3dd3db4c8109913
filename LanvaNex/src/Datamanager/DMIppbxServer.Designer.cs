namespace LanvaNex.Datamanager
{
	partial class DMIppbxServer
	{
		public void updateDataSetWithLcrRates(DataSetIppbxServer ds)
		{
			try
			{
				connectionManager.SetConnection(sqlDataAdapterLCRRates);
				connectionManager.open();
				sqlDataAdapterLCRRates.Update(ds.LcrRates);
			}
			catch(System.Data.SqlClient.SqlException err)
			{
				throw new 
					SWConfigDataSharedLib.Exceptions.UserDbException(
					  SWConfigDataSharedLib.Exceptions.UserDbException.Err.SQLException, 
					  err.Message);
			}
			finally
			{
				connectionManager.close();
			}
		}

        public bool setAutoLoginPhone(int UserID, string AutoLoginPhone)
        {
            int updated;
            try
            {
                connectionManager.SetConnection(sqlCommandSetUserAutoLoginPhone);
                connectionManager.open();
                try
                {
                    sqlCommandSetUserAutoLoginPhone.Parameters["@AutoLoginPhone"].Value = AutoLoginPhone;
                    sqlCommandSetUserAutoLoginPhone.Parameters["@UserID"].Value = UserID;
                    updated = sqlCommandSetUserAutoLoginPhone.ExecuteNonQuery();
                    return (updated > 0);
                }
                finally
                {
                   connectionManager.close(); 
                }
            }
            catch (System.Exception err)
            {
                throw new
                    SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic,
                     err.Message);
            }

        }

		public bool setLoginTime(int UserID, System.DateTime LoginTime)
		{
			int updated;
			try
			{
                connectionManager.SetConnection(sqlCommandSetLastLogin);
                 connectionManager.open();
                 try
                 {
                     sqlCommandSetLastLogin.Parameters["@LoginTime"].Value = LoginTime;
                     sqlCommandSetLastLogin.Parameters["@UserID"].Value = UserID;
                     updated = sqlCommandSetLastLogin.ExecuteNonQuery();
                     return (updated > 0);
                 }
                 finally
                 {
                     connectionManager.close();
                 }
                
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                if (err.Number == 1205)
                //deadlock
                {
                    return setLoginTime(UserID, LoginTime);
                }
                else
                {
                    throw new
                        SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic,
                         err.Message);
                }
			}
			catch(System.Exception err)
			{
				 throw new 
					SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic, 
						err.Message);
			}
		}

		public bool setLoginTimeNull(int UserID)
		{
			int updated;
			try
			{
                connectionManager.SetConnection(sqlCommandSetLastLogin);
                connectionManager.open();
                try
                {
                    sqlCommandSetLastLogin.Parameters["@LoginTime"].Value = System.DBNull.Value;
                    sqlCommandSetLastLogin.Parameters["@UserID"].Value = UserID;
                    updated = sqlCommandSetLastLogin.ExecuteNonQuery();
                    return (updated > 0);

                }
                finally
                {
                    connectionManager.close();
                }
                }
			catch(System.Data.SqlClient.SqlException err)
            {
                if (err.Number == 1205)
                //deadlock
                {
                    return setLoginTimeNull(UserID);
                }
                else
                {
                    throw new
                        SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic,
                         err.Message);
                }
            }
			catch(System.Exception err)
			{
				 throw new 
					SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic, 
					err.Message);
			}
		}

		public System.DateTime getLoginTime(int UserID)
		{
			try
			{
                connectionManager.SetConnection(sqlCommandGetLastLogin);
                connectionManager.open();
                try
                {
                    sqlCommandGetLastLogin.Parameters["@UserID"].Value = UserID;
                    object loginDate = sqlCommandGetLastLogin.ExecuteScalar();
                    if (loginDate is System.DateTime)
                        return (System.DateTime)loginDate;
                    else
                        throw new SWConfigDataSharedLib.Exceptions.SArgumentException("User not found");
                }
                finally
                {
                    connectionManager.close();
                }
            }
		   catch(System.Data.SqlClient.SqlException err)
            {
                if (err.Number == 1205)
                //deadlock
                {
                    return getLoginTime(UserID);
                }
                else
                {
                    throw new
                        SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic,
                         err.Message);
                }
            }
            catch (SWConfigDataSharedLib.Exceptions.SBaseException err)
            {
                throw err;
            }
            catch (System.Exception err)
            {
                throw new
                    SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic,
                     err.Message);
            }
		}

        public void GetSchemaVersion(out string SchemaVer, out string SchemaDate, out int OldVersions)
        {
            try
            {
                connectionManager.SetConnection(sqlCommandGetSchemaVersion);
                connectionManager.open();
                try
                {
                    SchemaVer = "";
                    SchemaDate = "";
                    bool iOldVersions = false;
                    sqlCommandGetSchemaVersion.Parameters["@SchemaVer"].Value = SchemaVer;
                    sqlCommandGetSchemaVersion.Parameters["@SchemaDate"].Value = SchemaDate;
                    sqlCommandGetSchemaVersion.Parameters["@OldVersions"].Value = iOldVersions;
                    sqlCommandGetSchemaVersion.ExecuteNonQuery();
                    SchemaVer = (string)sqlCommandGetSchemaVersion.Parameters["@SchemaVer"].Value;
                    SchemaDate = (string)sqlCommandGetSchemaVersion.Parameters["@SchemaDate"].Value;
                    iOldVersions = (bool)sqlCommandGetSchemaVersion.Parameters["@OldVersions"].Value;
                    if (iOldVersions)
                        OldVersions = 1;
                    else
                        OldVersions = 0;
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SWConfigDataSharedLib.Exceptions.SBaseException err)
            {
                throw err;
            }
            catch (System.Exception err)
            {
                throw new
                    SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic,
                     err.Message);
            }
        }

        public void RemoveOldDevices(int timeoutSeconds, out int NumberUserDevices, out int NumberPortDevices)
        {
            try
            {
                connectionManager.open();
                try
                {
                    System.DateTime TimeOutDate = System.DateTime.UtcNow.AddSeconds((-1) * timeoutSeconds);
                    sqlCommandDeleteOldPortDevices.Parameters["@TimeOutDate"].Value = TimeOutDate;
                    sqlCommandDeleteOldPortDevices.Parameters["@Server"].Value = System.Environment.MachineName;
                    sqlCommandDeleteOldUserDevices.Parameters["@TimeOutDate"].Value = TimeOutDate;
                    sqlCommandDeleteOldUserDevices.Parameters["@Server"].Value = System.Environment.MachineName;
                    NumberPortDevices = sqlCommandDeleteOldPortDevices.ExecuteNonQuery();
                    NumberUserDevices = sqlCommandDeleteOldUserDevices.ExecuteNonQuery();
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (System.Exception err)
            {
                throw new
                    SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.SQLException,
                     err.Message);
            }
        }


		public void FillDataSetWithUserPublicNumbers(DataSetIppbxServer ds)
		{
			try
			{
                connectionManager.open();
                try
                {
                    connectionManager.SetConnection(sqlDataAdapterNumberOwnerList);
                    sqlDataAdapterUserPublicNumbers.Fill(ds.UserPublicNumbers);
                    sqlDataAdapterUserInternalNumbers.Fill(ds.UserInternalNumbers);
                }
                finally
                {
                    connectionManager.close();
                }

            }
			catch(System.Data.SqlClient.SqlException err)
			{
				throw new 
					SWConfigDataSharedLib.Exceptions.UserDbException(err);
			}
			catch(System.Exception err)
			{
				throw new 
					SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.Generic, 
					err.Message);
			}
		}

		public bool IsCallAllowed(int callingPartyID,CallingPartyType callingPartyType,string number, string PublicAccessPrefix)
		{
			try
			{
				if (callingPartyType==CallingPartyType.None)
					throw new 
						SWConfigDataSharedLib.Exceptions.SArgumentException("CallingPartyType.None is not supported");

                connectionManager.SetConnection(sqlDataAdapterIsCallAllowed);
                connectionManager.open();
                
                sqlDataAdapterIsCallAllowed.SelectCommand.Parameters["@callingPartyID"].Value = callingPartyID;
                sqlDataAdapterIsCallAllowed.SelectCommand.Parameters["@callingPartyType"].Value = (int)callingPartyType;
                sqlDataAdapterIsCallAllowed.SelectCommand.Parameters["@Number"].Value = number;
                sqlDataAdapterIsCallAllowed.SelectCommand.Parameters["@PublicAccessPrefix"].Value = PublicAccessPrefix;

                object res = sqlDataAdapterIsCallAllowed.SelectCommand.ExecuteScalar();
                if (res is bool)
                    return (bool) res;
                else
                    throw new
                        SWConfigDataSharedLib.Exceptions.SSystemException("Invalid Database Operation in IsCallAllowed");
            }
            catch (System.Data.SqlClient.SqlException err)
			{
				throw new 
					SWConfigDataSharedLib.Exceptions.UserDbException(err);
			}
			finally
			{
				connectionManager.close();
			}
		}

        public void fillDataSetWithNumberPossibleHits(
            ref DataSetIppbxServer ds, string number,
            bool searchPublicNumbers, bool searchInternalNumbers, bool searchMobileNumbers, bool searchExternalNumbers)
        {
            if (number.Length == 0)
            { ds.NumberPossibleHits.Clear(); return; }
            try
            {
                connectionManager.SetConnection(sqlDataAdapterGetNumberPossibleHits);
                connectionManager.open();
                sqlDataAdapterGetNumberPossibleHits.SelectCommand.Parameters["@Number"].Value = number;
                sqlDataAdapterGetNumberPossibleHits.SelectCommand.Parameters["@SearchPublicNumbers"].Value = searchPublicNumbers;
                sqlDataAdapterGetNumberPossibleHits.SelectCommand.Parameters["@SearchInternalNumbers"].Value = searchInternalNumbers;
                sqlDataAdapterGetNumberPossibleHits.SelectCommand.Parameters["@SearchMobileNumbers"].Value = searchMobileNumbers;
                sqlDataAdapterGetNumberPossibleHits.SelectCommand.Parameters["@SearchExternalNumbers"].Value = searchExternalNumbers;
                sqlDataAdapterGetNumberPossibleHits.Fill(ds.NumberPossibleHits);
            }
            catch (System.InvalidOperationException err)
            {
                throw new
                    SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.SQLException,
                     err.Message);
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                throw new
                    SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.SQLException,
                     err.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
