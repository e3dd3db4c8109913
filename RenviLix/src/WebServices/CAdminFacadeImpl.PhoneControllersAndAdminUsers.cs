/*
 * Provides admin web-service operations that edit phone controller configurations and their
 * address ranges, manage admin users and profiles, report licence feature state, and list used
 * substitution numbers. Each public method follows the same sequence: it records the call with
 * SDiagnostics, asserts the caller's role through CalleNex, loads a fresh data set through a new
 * DMAdmin or DMSecurity object, reads or changes rows, saves them, and for phone controller edits
 * sends a ChangeManager notification. Every call builds its own data manager and data set, so no
 * rows are kept from one call to the next. Admin user changes also compare security levels from
 * GetRequiredSecurityLevels and call InvalidatePrincipal to revoke the tokens of the affected
 * login. Any exception is traced and rethrown as a WCF FaultException carrying a TException.
 */
namespace RenviLix.WebServices
{
	// Imported Types 
	using ChangeManagement;
	using Security;
	using Server;
	using System.Collections.Generic;
	using Transport;
	using Transport.Admin;
	using WebServices.Interfaces;
	using WCFUtils;

	/// <summary>
	/// Implementation of Admin WS-Facade
	/// </summary>
	public partial class CAdminFacadeImpl
		: IAdminFacade
	{
        /// <summary>
        /// Creates a phone controller row from the given period, rescan interval and start time,
        /// saves it and returns its ID. The data set starts empty, so the new row is the only one
        /// sent to updateDataSetWithPhoneController.
        /// </summary>
        public int AddPhoneControllerConfiguration(int Period, int RescanInterval, System.DateTime StartTime)
        {
            #region Parameters
            #endregion
            #region Function body
            // Everything inside the try, including the role assertion, reaches the client through
            // the catch block below, so a refused role arrives as a fault like any other error.
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddPhoneControllerConfiguration", false);

                // assert principal role
                CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);
                
                // Create DBDataManagement Object
                LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();
                
                // Create dataSet
                LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();

                // Add new data to DataSet
                LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow phoneControllerRow = dsAdmin.PhoneController.AddPhoneControllerRow(Period, RescanInterval, StartTime);

                // update data set to database
                DMAdmin.updateDataSetWithPhoneController(dsAdmin);

                // The notification comes only after the save has returned. If the database write
                // throws, control jumps to the catch and no subscriber hears about a row that was
                // never stored. The add call passes true as the last flag, the delete method
                // passes true as the first one, and edits pass false for both.
                ChangeManager.NotifyChanged(SubscriptionType.PhoneController, phoneControllerRow.PhoneControllerID, false, true);

                // The ID is read from the row after the save, so it is the value the row holds
                // once updateDataSetWithPhoneController has run.
                return phoneControllerRow.PhoneControllerID;
            }
            catch (System.Exception e)
            {
                // Only the exception message is traced at error level. The full exception is
                // written only when the class trace switch is set to verbose.
                ClassTrace.TraceError("AddPhoneControllerConfiguration", "Failed with {0}", e.Message);
                // check for more detailed tracing
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e, true);
                }
                // Wrapping the exception in FaultException<TException> turns any failure,
                // including a failed role assertion or a not-found check, into a typed SOAP fault
                // that the WCF client can catch. Every method in this class ends its catch block
                // the same way.
                throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
            }
            #endregion Function body
        }

        /// <summary>
        /// Loads the single controller row for PhoneControllerID, overwrites its three settings and
        /// saves it. All three values are replaced, so a caller that keeps a setting must send its
        /// current value.
        /// </summary>
        public void ModifyPhoneControllerConfiguration(int PhoneControllerID, int Period, int RescanInterval, System.DateTime StartTime)
        {
            #region Parameters
            #endregion
            #region Function body
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ModifyPhoneControllerConfiguration", false);

                // assert principal role
                CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);

                // Create DBDataManagement Object
                LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

                // fill data set with the phoneController
                LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();

                // The fill is filtered by PhoneControllerID, so the row count afterwards tells
                // whether that ID exists.
                DMAdmin.fillDataSetWithPhoneController(dsAdmin, PhoneControllerID);
                
                // Zero rows and more than one row are both rejected. The edit below therefore
                // always works on exactly one row, and the SArgumentException reaches the client
                // as a fault through the catch block.
                if (dsAdmin.PhoneController.Rows.Count != 1)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SArgumentException("PhoneController not found");
                }

                // Modify data in DataSet
                LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow phoneControllerRow = (LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow)dsAdmin.PhoneController.Rows[0];
                phoneControllerRow.Period = Period;
                phoneControllerRow.RescanInterval = RescanInterval;
                phoneControllerRow.StartTime = StartTime;

                // update data set to database
                DMAdmin.updateDataSetWithPhoneController(dsAdmin);

                // Sent after the save with false for both flags, the same pair used by the address
                // range methods.
                ChangeManager.NotifyChanged(SubscriptionType.PhoneController, phoneControllerRow.PhoneControllerID, false, false);
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("ModifyPhoneControllerConfiguration", "Failed with {0}", e.Message);
                // check for more detailed tracing
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e, true);
                }
                throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
            }
            #endregion Function body
        }

		/// <summary>
		/// Removes a phone controller by loading its row, marking it deleted and saving the data
		/// set, then notifies subscribers.
		/// </summary>
		public void DeletePhoneControllerConfiguration(int PhoneControllerID)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "deleteEditablePhoneBookEntry", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);


				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

				// fill data set with all visible phoneController for this user
				LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();
				DMAdmin.fillDataSetWithPhoneController(dsAdmin, PhoneControllerID);

				if (dsAdmin.PhoneController.Rows.Count != 1)
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException("PhoneController not found");
				}

				// Delete row from DataSet
				LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow phoneControllerRow = (LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow)dsAdmin.PhoneController.Rows[0];
				// Delete only marks the loaded row as deleted; the database row is removed when
				// updateDataSetWithPhoneController saves the data set. After Delete, reading the
				// row's columns throws DeletedRowInaccessibleException, so the notification below
				// takes the ID from the PhoneControllerID parameter, not from the row.
				phoneControllerRow.Delete();

				// update data set to database
				DMAdmin.updateDataSetWithPhoneController(dsAdmin);

				// Send change notification
				ChangeManager.NotifyChanged(SubscriptionType.PhoneController, PhoneControllerID, true, false);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("ModifyPhoneControllerConfiguration", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}


		/// <summary>
		/// Removes one address range. The range is looked up by its own ID in the
		/// PhoneControllerAddressRange table of the data set that the controller fill produced.
		/// </summary>
		public void DeletePhoneControllerAddressRange(int PhoneControllerID, int AddressRangeId)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "DeletePhoneControllerAddressRange", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);


				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

				// fill data set with all visible phoneController for this user
				LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();
				DMAdmin.fillDataSetWithPhoneController(dsAdmin, PhoneControllerID);

				// The controller must exist, even though the range itself is located by
				// AddressRangeId alone.
				if (dsAdmin.PhoneController.Rows.Count != 1)
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException("PhoneController not found");
				}

				// Delete address range from DataSet
				dsAdmin.PhoneControllerAddressRange.FindByPhoneControllerAddressRangeID(AddressRangeId).Delete();

				// update data set to database
				DMAdmin.updateDataSetWithPhoneController(dsAdmin);

				// Send change notification
				ChangeManager.NotifyChanged(SubscriptionType.PhoneController, PhoneControllerID, false, false);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("DeletePhoneControllerAddressRange", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

		/// <summary>
		/// Adds one address range under an existing controller. Passing the controller row to
		/// AddPhoneControllerAddressRangeRow links the new range to that parent row through the
		/// typed data set, so the parent key comes from the row rather than from the
		/// PhoneControllerID argument.
		/// </summary>
		public void AddPhoneControllerAddressRange(int PhoneControllerID, string BeginAddress, string EndAddress, string FallBackPhoneMgr, int Id, string PhoneMgr)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "AddPhoneControllerAddressRange", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);


				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

				// fill data set with all visible phoneController for this user
				LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();
				DMAdmin.fillDataSetWithPhoneController(dsAdmin, PhoneControllerID);

				if (dsAdmin.PhoneController.Rows.Count != 1)
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException("PhoneController not found");
				}

				// Add new data to DataSet
				LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow phoneControllerRow = (LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow)dsAdmin.PhoneController.Rows[0];
				// The values are passed by position as BeginAddress, EndAddress, FallBackPhoneMgr,
				// Id, PhoneMgr. This order must stay in step with the parameter order of the
				// generated row method.
				dsAdmin.PhoneControllerAddressRange.AddPhoneControllerAddressRangeRow(phoneControllerRow, BeginAddress, EndAddress, FallBackPhoneMgr, Id, PhoneMgr);

				// update data set to database
				DMAdmin.updateDataSetWithPhoneController(dsAdmin);

				// Send change notification
				ChangeManager.NotifyChanged(SubscriptionType.PhoneController, PhoneControllerID, false, false);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("AddPhoneControllerAddressRange", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}


		/// <summary>
		/// Deletes every address range of a controller but keeps the controller itself. A
		/// controller with no ranges still goes through the save and the notification.
		/// </summary>
		public void DeletePhoneControllerAddressRanges(int PhoneControllerID)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "DeletePhoneControllerAddressRanges", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);


				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

				// fill data set with all visible phoneController for this user
				LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();
				DMAdmin.fillDataSetWithPhoneController(dsAdmin, PhoneControllerID);

				if (dsAdmin.PhoneController.Rows.Count != 1)
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException("PhoneController not found");
				}

				// Delete all address ranges from DataSet
				LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow phoneControllerRow = (LanvaNex.Datamanager.DataSetAdmin.PhoneControllerRow)dsAdmin.PhoneController.Rows[0];
				// GetPhoneControllerAddressRangeRows returns an array of the child rows, so
				// marking them deleted inside the loop does not change the collection being
				// iterated.
				foreach (LanvaNex.Datamanager.DataSetAdmin.PhoneControllerAddressRangeRow phoneControllerAddressRangeRow in phoneControllerRow.GetPhoneControllerAddressRangeRows())
				{
					phoneControllerAddressRangeRow.Delete();
				}

				// update data set to database
				DMAdmin.updateDataSetWithPhoneController(dsAdmin);

				// Send change notification
				ChangeManager.NotifyChanged(SubscriptionType.PhoneController, PhoneControllerID, false, false);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("DeletePhoneControllerAddressRanges", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

		/// <summary>
		/// Rewrites all five fields of one address range. The range is looked up only after the
		/// controller check has passed.
		/// </summary>
		public void ModifyPhoneControllerAddressRange(int phoneControllerAddressRangeID, int phoneControllerID, string beginAddress, string endAddress, string fallBackPhoneMgr, int id, string phoneMgr)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "modifyPhoneControllerAddressRange", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ServiceAdmin);

				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

				// fill data set with all visible phoneController for this user
				LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();
				DMAdmin.fillDataSetWithPhoneController(dsAdmin, phoneControllerID);

				if (dsAdmin.PhoneController.Rows.Count != 1)
				{
					throw new SWConfigDataSharedLib.Exceptions.SArgumentException("PhoneController not found");
				}

				// Modify address range in DataSet
				LanvaNex.Datamanager.DataSetAdmin.PhoneControllerAddressRangeRow configRow = dsAdmin.PhoneControllerAddressRange.FindByPhoneControllerAddressRangeID(phoneControllerAddressRangeID);
				// Each assignment replaces the stored value, and the method cannot leave a field
				// unchanged, so callers must resend current values for the fields they keep. The
				// fallBackPhoneMgr argument goes to the FallbackPhoneMgr column.
				configRow.BeginAddress = beginAddress;
				configRow.EndAddress = endAddress;
				configRow.FallbackPhoneMgr = fallBackPhoneMgr;
				configRow.Id = id;
				configRow.PhoneMgr = phoneMgr;

				// update data set to database
				DMAdmin.updateDataSetWithPhoneController(dsAdmin);

				// Send change notification
				ChangeManager.NotifyChanged(SubscriptionType.PhoneController, phoneControllerID, false, false);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("modifyPhoneControllerAddressRange", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

		/// <summary>
		/// Returns the admin profiles as a TAdminProfileEnum built from the filled security data
		/// set. The role check passes both SecurityAdmin and ReadOnly to
		/// AssertCallingPrincipalRole.
		/// </summary>
		public TAdminProfileEnum GetAdminProfilesView()
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetAdminProfilesView", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(new LanvaNex.Datamanager.BuildInRoles[] { LanvaNex.Datamanager.BuildInRoles.SecurityAdmin, 
																											   LanvaNex.Datamanager.BuildInRoles.ReadOnly});
				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMSecurity DMSecurity = new LanvaNex.Datamanager.DMSecurity();

				// Create dataSet
				LanvaNex.Datamanager.DataSetSecurity dsSecurity = new LanvaNex.Datamanager.DataSetSecurity();
				// The data set is passed by ref, so fillDataSetWithAdminProfiles may fill it or
				// replace it. The result is built from whatever dsSecurity refers to afterwards.
				DMSecurity.fillDataSetWithAdminProfiles(ref dsSecurity);

				return new TAdminProfileEnum(dsSecurity);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("GetAdminProfilesView", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

		/// <summary>
		/// Uses the same fill as GetAdminProfilesView, but asserts only SecurityAdmin and wraps the
		/// result as a TAdminUserEnum.
		/// </summary>
		public TAdminUserEnum GetAdminUsersView()
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetAdminUsersView", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.SecurityAdmin);

				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMSecurity DMSecurity = new LanvaNex.Datamanager.DMSecurity();

				// Create dataSet
				LanvaNex.Datamanager.DataSetSecurity dsSecurity = new LanvaNex.Datamanager.DataSetSecurity();
				DMSecurity.fillDataSetWithAdminProfiles(ref dsSecurity);

				return new TAdminUserEnum(dsSecurity);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("GetAdminUsersView", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

        /// <summary>
        /// Get the User ID from the Username
        /// </summary>
        /// <param name="login">The username</param>
        /// <returns>The ID of the user</returns>
        public int GetUserIdByLogin(string login)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetUserIdByLogin", false);

                // assert principal role
                CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.ReadOnly);

                // The lookup goes to a new UserDataAdapter on each call, after only the ReadOnly
                // role has been asserted.
                return new IpPbx.Configuration.Controller.UserDataAdapter().GetUserIdByLogin(login);
            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("GetAdminUsersView", "Failed with {0}", e.Message);
                // check for more detailed tracing
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e, true);
                }
                throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
            }
        }


		/// <summary>
		/// Looks up the cached principal for the row's Windows identity and revokes all of its
		/// tokens. Rows without a Windows identity are skipped. If no principal is cached, the
		/// method only traces that fact along with the cache contents.
		/// </summary>
		private void InvalidatePrincipal(LanvaNex.Datamanager.DataSetSecurity.AdminUsersRow userRow)
		{
			// Any failure here is logged as a warning and swallowed, so a problem with the login
			// cache never fails the admin change that called this method.
			try
			{
				// check if windows identity is available
				if(!userRow.IsWindowsIdentitiyNull())
				{
					//  get principal from LoginManager cache
					SPrincipal securityPrincipal = SLoginManager.GetCachedPrincipal(userRow.WindowsIdentitiy);
					ClassTrace.TraceInfo("InvalidatePrincipal", "User principal of {0} has to be reseted", userRow.WindowsIdentitiy);
					if(securityPrincipal != null)
					{
						// we should revoke all tokens now
						ClassTrace.TraceInfo("InvalidatePrincipal", "Principal reseted");
						securityPrincipal.RevokeAllTokens();
						
					}
					else
					{
						ClassTrace.TraceInfo("InvalidatePrincipal", "Principal not found");
						// Writes the principal cache to the trace, so a missed lookup can be
						// compared with what is actually cached.
						SLoginManager.TraceVerbosePrincipalCache(ClassTrace);
						
					}
				}
			}
			catch(System.Exception e)
			{
				ClassTrace.TraceWarning("InvalidatePrincipal", "Resetting principal failed with {0}", e.Message);
			}
		}

        /// <summary>
        /// Works as an upsert keyed by Windows identity. If an admin row for WindowsIdentitiy
        /// exists, its profile becomes ProfileID and its existing ID is returned; otherwise a new
        /// admin row is created with that profile.
        /// </summary>
        public int AddAdminUser(string WindowsIdentitiy, int ProfileID)
        {
            #region Parameters
            #endregion
            #region Function body
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "AddAdminUser", false);

                // assert principal role
                CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.SecurityAdmin);


                // Create DBDataManagement Object
                LanvaNex.Datamanager.DMSecurity DMSecurity = new LanvaNex.Datamanager.DMSecurity();

                // Create dataSet
                LanvaNex.Datamanager.DataSetSecurity dsSecurity = new LanvaNex.Datamanager.DataSetSecurity();
                // The caller must first hold the security level required by the profile being
                // granted. An unknown ProfileID is missing from the dictionary and throws
                // KeyNotFoundException, which becomes a fault.
                CalleNex.CheckForSecurityLevel(DMSecurity.GetRequiredSecurityLevels()[ProfileID]);
                Dictionary<int, short> reqLevels = DMSecurity.GetRequiredSecurityLevels();
                // The fill is filtered by WindowsIdentitiy, so a non-empty AdminUsers table means
                // the login is already an admin, and only the first row is used.
                DMSecurity.fillDataSetWithAdminProfiles(ref dsSecurity, WindowsIdentitiy);
                LanvaNex.Datamanager.DataSetSecurity.AdminUsersRow userRow;
                if (dsSecurity.AdminUsers.Rows.Count != 0)
                {
                    userRow = (LanvaNex.Datamanager.DataSetSecurity.AdminUsersRow)dsSecurity.AdminUsers.Rows[0];
                    // This self-downgrade guard applies only when the row belongs to the caller;
                    // both names are lowercased before they are compared. Example: the caller's
                    // current profile needs level 6 and the new one needs 4, so 4 < 6 and 6 >= 6
                    // hold, and NoDowngradePossible is thrown.
                    if (reqLevels[ProfileID] < 6 && CalleNex.GetCurrentPrincipal().Identity.Name.ToLower().Equals(userRow.WindowsIdentitiy.ToLower()) && reqLevels[userRow.AdminProfileID] >= 6)
                    {
                        throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eNoAccessRights, SWConfigDataSharedLib.Exceptions.SMessageResources.NoDowngradePossible);
                    }
                    // A second guard catches any other lowering of the caller's own level. Moving
                    // from 4 to 2 gives 4 > 2 and throws NoPermToDowngradeYouself, while keeping
                    // or raising the level, such as 2 to 4, passes. Rows of other logins skip both
                    // guards.
                    if (reqLevels[userRow.AdminProfileID] > reqLevels[ProfileID] && CalleNex.GetCurrentPrincipal().Identity.Name.ToLower().Equals(userRow.WindowsIdentitiy.ToLower()))
                    {
                        throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eNoAccessRights, SWConfigDataSharedLib.Exceptions.SMessageResources.NoPermToDowngradeYouself);
                    }
                    // For an existing row, the caller must also pass CheckForSecurityLevel for the
                    // profile the user holds now, not only for the new one.
                    CalleNex.CheckForSecurityLevel(DMSecurity.GetRequiredSecurityLevels()[userRow.AdminProfileID]);
                    userRow.AdminProfileID = ProfileID;
                }
                else
                {
                    // NewAdminUsersRow creates a detached row. The row joins the table, and so
                    // gets saved, only once AddAdminUsersRow adds it.
                    userRow = dsSecurity.AdminUsers.NewAdminUsersRow();
                    userRow.AdminProfileID = ProfileID;
                    userRow.WindowsIdentitiy = WindowsIdentitiy;
                    dsSecurity.AdminUsers.AddAdminUsersRow(userRow);
                }

                // add to database
                DMSecurity.updateAdminRows(dsSecurity);

                // Invalidation runs after the save, for both new and updated rows. Its own
                // failures only produce warnings, so they do not affect the returned ID.
                InvalidatePrincipal(userRow);


                // The ID is read from the row after updateAdminRows, so a new row reports the
                // value it holds after the save.
                return userRow.AdminUserID;

            }
            catch (System.Exception e)
            {
                ClassTrace.TraceError("AddAdminUser", "Failed with {0}", e.Message);
                // check for more detailed tracing
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(e, true);
                }
                throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
            }
            #endregion Function body
        }


		/// <summary>
		/// Deletes the admin with the given ID and returns whether any row matched. An ID that
		/// matches nothing returns false without an error, and updateAdminRows is still called.
		/// </summary>
		public bool DeleteAdminUser(int AdminUserID)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "DeleteAdminUser", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.SecurityAdmin);


				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMSecurity DMSecurity = new LanvaNex.Datamanager.DMSecurity();

				// Create dataSet
				LanvaNex.Datamanager.DataSetSecurity dsSecurity = new LanvaNex.Datamanager.DataSetSecurity();

				bool deleted = false;
				// All admin rows are loaded without a filter, and the matching row is found by
				// scanning them.
				DMSecurity.fillDataSetWithAdminProfiles(ref dsSecurity);

				foreach (LanvaNex.Datamanager.DataSetSecurity.AdminUsersRow newrow in dsSecurity.AdminUsers.Rows)
				{
					if (newrow.AdminUserID == AdminUserID)
					{
						// Admins cannot delete their own entry. Both the caller's identity name
						// and the stored Windows identity are lowercased before they are compared.
						if (CalleNex.GetCurrentPrincipal().Identity.Name.ToLower().Equals(newrow.WindowsIdentitiy.ToLower()))
						{
							throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eNoAccessRights, SWConfigDataSharedLib.Exceptions.SMessageResources.SelfDeleteNotAllowed);
						}
						CalleNex.CheckForSecurityLevel(DMSecurity.GetRequiredSecurityLevels()[newrow.AdminProfileID]);
						// The principal is invalidated before Delete, because once the row is
						// marked deleted its WindowsIdentitiy column can no longer be read.
						InvalidatePrincipal(newrow);
						// The loaded rows are unchanged rows, so Delete only marks them deleted
						// and leaves them in Rows. The foreach therefore continues undisturbed.
						newrow.Delete();
						deleted = true;
					}

				}
				DMSecurity.updateAdminRows(dsSecurity);
				return deleted;
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("DeleteAdminUser", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}


		/// <summary>
		/// Changes the profile of the admin with AdminUserID and returns true when a row matched.
		/// It applies the same self-downgrade guards and level checks as the update path of
		/// AddAdminUser.
		/// </summary>
		public bool SetAdminUserProfile(int AdminUserID, int ProfileID)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "SetAdminUserProfile", false);

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.SecurityAdmin);


				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMSecurity DMSecurity = new LanvaNex.Datamanager.DMSecurity();

				// Create dataSet
				LanvaNex.Datamanager.DataSetSecurity dsSecurity = new LanvaNex.Datamanager.DataSetSecurity();

				bool modified = false;
				Dictionary<int, short> reqLevels = DMSecurity.GetRequiredSecurityLevels();
				// Checked once, before any rows are loaded: the caller must hold the level of the
				// target profile, whichever user is being changed.
				CalleNex.CheckForSecurityLevel(reqLevels[ProfileID]);
				DMSecurity.fillDataSetWithAdminProfiles(ref dsSecurity);

				foreach (LanvaNex.Datamanager.DataSetSecurity.AdminUsersRow newrow in dsSecurity.AdminUsers.Rows)
				{
					if (newrow.AdminUserID == AdminUserID)
					{
						if (reqLevels[ProfileID] < 6 && CalleNex.GetCurrentPrincipal().Identity.Name.ToLower().Equals(newrow.WindowsIdentitiy.ToLower()) && reqLevels[newrow.AdminProfileID] >= 6)
						{
							throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eNoAccessRights, SWConfigDataSharedLib.Exceptions.SMessageResources.NoDowngradePossible);
						}
						if (reqLevels[newrow.AdminProfileID] > reqLevels[ProfileID] && CalleNex.GetCurrentPrincipal().Identity.Name.ToLower().Equals(newrow.WindowsIdentitiy.ToLower()))
						{
							throw new SWConfigDataSharedLib.Exceptions.SSecurityAccessException(SWConfigDataSharedLib.Exceptions.SSecurityAccessException.AccessErr.eNoAccessRights, SWConfigDataSharedLib.Exceptions.SMessageResources.NoPermToDowngradeYouself);
						}
						CalleNex.CheckForSecurityLevel(reqLevels[newrow.AdminProfileID]);
						newrow.AdminProfileID = ProfileID;
						// Here the principal is invalidated after the new profile is set on the
						// row but before updateAdminRows writes it.
						InvalidatePrincipal(newrow);
						modified = true;
					}

				}
				// The save runs even when no row matched; in that case nothing has changed and
				// false is returned.
				DMSecurity.updateAdminRows(dsSecurity);
				return modified;
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("SetAdminUserProfile", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

		/// <summary>
		/// Marks which of the given features are enabled for UserID and whether each one is
		/// licensed, writing the results into the passed TFeature objects. Returns the licence
		/// properties XML produced by LicenseManager.
		/// </summary>
		public string FillFeatureList(int UserID, ref TFeature[] Features)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "FillFeatureList", false);

				string XMLLicenceProperties =  "";

				// assert principal role
				CalleNex.AssertCallingPrincipalRole(this.accessRoles);

				ClassTrace.TraceInfo("FillFeatureList", "()");

				// Every feature starts disabled, so only the features that
				// LicenseManager.FillFeatureList switches on end up enabled.
				for (int i = 0; i < Features.Length; ++i)
				{
					Features[i].Enabled = false;
				}

				// first fill dict
				// add to featureList
				Dictionary<System.Guid, TFeature> tmpFeatureList = new Dictionary<System.Guid, TFeature>();
				// Dictionary.Add throws ArgumentException when two features share a Guid, which
				// ends the call with a fault. A null array fails earlier, at Features.Length.
				foreach (TFeature feature in Features)
				{
					// TFeature must be a class, because its properties are set through the
					// dictionary indexer below. The dictionary therefore holds the same objects as
					// the array, and every change is visible in Features.
					tmpFeatureList.Add(feature.Feature, feature);
				}

				// A UserID of 0 skips LicenseManager entirely: all features stay disabled and the
				// returned XML stays the empty string assigned above.
				if (UserID != 0)
				{
					// fill dict with active features from LicenseManager.ActiveUserList
					LicenseManager.FillFeatureList(UserID, ref tmpFeatureList, out XMLLicenceProperties);
				}
				else
				{
					foreach (System.Guid key in tmpFeatureList.Keys)
					{
						tmpFeatureList[key].Enabled = false;
					}
				}

				// insert licensed state
				foreach (System.Guid key in tmpFeatureList.Keys)
				{
					// check if feature is known
					if (!LicenseManager.LicensedFeatureList.ContainsKey(key))
					{
						// Features unknown to the licence list are reported as unlicensed and
						// traced as errors, but they do not fail the call. Example: with Guids A
						// and B where only A is listed, A takes LicensedFeatureList[A].Licensed
						// and B gets false.
						tmpFeatureList[key].Licensed = false;
						ClassTrace.TraceError("FillFeatureList", "The faeature {0} is not known in the LicenseManager", key);
					}
					else
					{
						tmpFeatureList[key].Licensed = LicenseManager.LicensedFeatureList[key].Licensed;
					}
				}

				ClassTrace.TraceInfo("FillFeatureList", "done");
				// Only the XML from the out parameter is returned here; the feature results reach
				// the caller through the shared TFeature objects.
				return XMLLicenceProperties;
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("FillFeatureList", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

		/// <summary>
		/// Returns the substitution numbers in use for a group as a TUsedSubstitutionNumberEnum.
		/// The asserted role is Anonymous, and the check runs after the data objects are created
		/// but before any data is read.
		/// </summary>
		public TUsedSubstitutionNumberEnum GetUsedSubstitutedNumbersByGroup(int GroupID)
		{
			#region Parameters
			#endregion
			#region Function body
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetUsedSubstitutedNumbersByGroup", false);

				ClassTrace.TraceInfo("GetUsedSubstitutedNumbersByGroup", "({0})", GroupID);

				// Create DBDataManagement Object
				LanvaNex.Datamanager.DMAdmin DMAdmin = new LanvaNex.Datamanager.DMAdmin();

				// Create DataSet
				LanvaNex.Datamanager.DataSetAdmin dsAdmin = new LanvaNex.Datamanager.DataSetAdmin();
				// assert principal role
				CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.Anonymous);

				// fill dataSet
				DMAdmin.fillDataSetWithWithUsedSubstitutedNumbersByGroupID(ref dsAdmin, GroupID);
				// The enumeration is built from the filled dsAdmin, which the fill may have
				// replaced through its ref parameter.
				return new TUsedSubstitutionNumberEnum(dsAdmin);
			}
			catch (System.Exception e)
			{
				ClassTrace.TraceError("GetUsedSubstitutedNumbersByGroup", "Failed with {0}", e.Message);
				// check for more detailed tracing
				if (ClassTrace.TraceSwitch.TraceVerbose)
				{
					ClassTrace.TraceException(e, true);
				}
				throw new System.ServiceModel.FaultException<SWConfigDataSharedLib.Exceptions.TException>(SWConfigDataSharedLib.Exceptions.SSoapException.CreateTException(e));
			}
			#endregion Function body
		}

	}


}
