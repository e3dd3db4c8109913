/*
 * Exposes per-user REST endpoints that read and change one user's settings, avatar, favorites,
 * call lists, profile entries and registration tokens. Most public methods follow the same path:
 * trace the call with SDiagnostics.OnWebMethodInvoked, run CheckAccessRights to parse the id and
 * tie it to the authenticated caller, delegate to MobileClientDataAdapter or a data manager, and
 * turn any exception into a WebFaultException<WebApiFault> built by SDiagnostics.HandleException.
 * Some writes start follow-up work, such as change detection, marking the phonebook dirty or
 * queueing sync and call-list actions. The two add-on feature endpoints check for the
 * USER_ADMINISTRATOR role instead of matching the caller's id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Web;
using IpPbx.Model.Info;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using Group = IpPbx.Web.Model.Group;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection.RestServices;
using RenviLix.Server;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using RenviLix.Security;
using RenviLix.Server.Licensing;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices;
using System.ServiceModel.Web;

using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Configuration.Controller.Adapter;
using RenviLix.Async;
using MobileClientDataAdapter = IpPbx.Web.Controller.MobileClientDataAdapter;

using System.Drawing;
using System.Drawing.Imaging;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.Interfaces.PresMgr.DataContracts;
using RenviLix.WebServices.WCFUtils;
using DateTime = System.DateTime;
using static RenviLix.Server.FastDialDestinationNumbers;
using Xceed.Compression;

namespace RenviLix.RestServices
{
	/// <summary>
	/// WCF creates one instance of this service (InstanceContextMode.Single) and lets calls run
	/// concurrently on it (ConcurrencyMode.Multiple). The class has no instance fields, and every
	/// method builds its own adapters and data sets, so concurrent calls share only static state
	/// such as ClassTrace and the static managers.
	/// </summary>
	[SwaggerWcf.Attributes.SwaggerWcf("/ippbx/client/v1.0/user")]
	[System.ServiceModel.ServiceBehavior(IncludeExceptionDetailInFaults = false, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple, InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue)]
	public class UserService : Interfaces.IUserService
	{
		/// <summary>
		/// Shared trace source for every method. Each method passes its own name as the first trace
		/// argument, so log lines can be told apart even though they all use this one object.
		/// </summary>
		private static STraceInfo ClassTrace = new STraceInfo(TraceModules.IpPbxCDSRESTService, typeof(UserService));

        /// <summary>
        /// Parses the id from the URL and then applies the integer overload. For example, "42"
        /// becomes 42 and is checked against the caller, while "abc" throws FormatException. The
        /// catch rethrows a FormatException unchanged, so it reaches the caller's own catch.
        /// Overflowing or null input makes Int32.Parse throw, and that exception also goes straight
        /// to the caller.
        /// </summary>
        public static void CheckAccessRights(string userIdString, out int userId)
		{
			try
			{
				userId = Int32.Parse(userIdString);
				// The check runs only after a successful parse. userId is already assigned when
				// the check throws, but callers never use it on that path.
				CheckAccessRights(userId);
			}
			catch (FormatException)
			{
				throw;
			}
		}

		/// <summary>
		/// Two rules must both hold: the caller has the USER role, and userId equals the id of the
		/// authenticated user. For example, if user 17 is authenticated and requests /user/18, this
		/// throws UnauthorizedAccessException, and the calling endpoint turns it into a fault.
		/// </summary>
		public static void CheckAccessRights(int userId)
		{
            // Access rights for Mobile Client Applications 
            // Application needs 'USER' role
            // And the credentials must match the userIDString of the current call
            CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER);
            
            if (userId != CalleNex.GetCurrentIpPbxUserID())
            {
                throw (new UnauthorizedAccessException("Parameter 'userId' does not match with authenticated user."));
            }
        }

		#region IUserService Membe
        /// <summary>
        /// Builds the user's full view by combining the site id from SyncManager.iSideID, the
        /// requested user's functional permissions, and the ids of licensed features. A feature is
        /// included only when its Licensed flag is set.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public User GetUser(string userIdString)
		{
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetUser");
                int userId;
	            CheckAccessRights(userIdString, out userId);

                // Permissions are read after the access check, so they are never loaded for a user
                // other than the caller.
                var userFunctionalPermissions = BlobManager.GetFunctionalPermissions(userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
                var user = mobileClientDataAdapter.GetUser( 
									SyncManager.iSideID, 
	                                userId, 
	                                LicenseManager.LicensedFeatureList.Values.Where(x => x.Licensed).Select(x => x.FeatureID).ToList(),
	                                userFunctionalPermissions );
                
                return user;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUser", "Failed with {0}", e.Message);
                // HandleException maps the exception to a WebApiFault that carries an HTTP status.
                // Rethrowing it as WebFaultException makes WCF answer with that status and fault
                // body instead of a generic error. Every endpoint below that rethrows uses this
                // same pattern.
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public CallConfiguration GetCallConfiguration(string userIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetCallConfiguration");
                int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				var callConfig = mobileClientDataAdapter.GetCallConfiguration(userId);
				
				return callConfig;
			}
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCallConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public CallConfiguration PutCallConfiguration(string userIdString, CallConfiguration callConfiguration)
		{
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutCallConfiguration");

                int userId;
                CheckAccessRights(userIdString, out userId);
                // The change detector is created before the adapter writes. DetectChanges runs
                // only after PutCallConfiguration returns, so a failed write is never reported as
                // a change.
                var changeDetection = new UserServiceChangeDetection(userId, CalleNex.GetCurrentPrincipal().Identity.Name);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				var item = mobileClientDataAdapter.PutCallConfiguration(userId, callConfiguration);
                // The item the adapter returns is passed in, so detection works on the stored
                // configuration rather than on the request body.
                changeDetection.DetectChanges(item);

                return item;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutCallConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public ForwardingConfiguration GetForwardingConfiguration(string userIdString)
        {
	        try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetForwardingConfiguration");
                int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				var forwardinConfig = mobileClientDataAdapter.GetForwardingConfiguration(userId);

				return forwardinConfig;
			}
            catch (Exception e)
            {
                ClassTrace.TraceError("GetForwardingConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public bool PutForwardingConfiguration(string userIdString, ForwardingConfiguration forwardingconfiguration)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutForwardingConfiguration");

                int userId;
                CheckAccessRights(userIdString, out userId);
                // The detector is again created before the write, as in PutCallConfiguration.
                var changeDetection = new UserServiceChangeDetection(userId, CalleNex.GetCurrentPrincipal().Identity.Name);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				var item = mobileClientDataAdapter.PutForwardingConfiguration(userId, forwardingconfiguration);
                // This form of DetectChanges gets no argument, because the adapter here returns
                // only a bool and no configuration object.
                changeDetection.DetectChanges();

                return item;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutForwardingConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }
        
        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public CtiConfiguration GetCtiConfiguration(string userIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetCtiConfiguration");
                int userId;
				CheckAccessRights(userIdString, out userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
                var ctiConfig = mobileClientDataAdapter.GetCtiConfiguration(userId);

                return ctiConfig;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCtiConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }
        
        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutCtiConfiguration(string userIdString, CtiConfiguration ctiConfiguration)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutCtiConfiguration");
                int userId;
				CheckAccessRights(userIdString, out userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
                // Unlike the call and forwarding writes, the CTI write starts no change detection
                // or notification. The adapter's bool goes back to the client unchanged.
                var item = mobileClientDataAdapter.PutCtiConfiguration(userId, ctiConfiguration);

                return item;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutCtiConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public ChatConfiguration GetChatConfiguration(string userIdString)
        {
	        try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetChatConfiguration");
                int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				var forwardinConfig = mobileClientDataAdapter.GetChatConfiguration(userId);

				return forwardinConfig;
			}
            catch (Exception e)
            {
                ClassTrace.TraceError("GetChatConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public bool PutChatConfiguration(string userIdString, ChatConfiguration chatConfiguration)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutChatConfiguration");
                int userId;
				CheckAccessRights(userIdString, out userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
				var item = mobileClientDataAdapter.PutChatConfiguration(userId, chatConfiguration);
                // Follow-up work happens only when the adapter reports success. The phonebook is
                // marked dirty, listeners learn about the new ChatUserId, and a sync update
                // message is queued. When the adapter returns false, none of these run and false
                // is returned.
                if (item)
                {
                    PhonebookManager.SetDirty();
                    PhonebookManager.NotifyChatUserIdChangedChanged(userId, chatConfiguration.ChatUserId);
                    SyncManager.EnqueueSendUpdateMessage();
                }

                return item;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutChatConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public bool DeleteChatConfiguration(string userIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteChatConfiguration");

                int userId;
                CheckAccessRights(userIdString, out userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
				// A successful delete marks the phonebook dirty and queues a sync update. Unlike
				// the put, it sends no ChatUserId notification.
				var item = mobileClientDataAdapter.DeleteChatConfiguration(userId);
                if (item)
                {
                    PhonebookManager.SetDirty();
                    SyncManager.EnqueueSendUpdateMessage();
                }

                return item;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("DeleteChatConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public PresenceConfiguration GetPresenceConfiguration(string userIdString)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetPresenceConfiguration");
                int userId;
                CheckAccessRights(userIdString, out userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
                var presenceConfig = mobileClientDataAdapter.GetPresenceConfiguration(userId);

                return presenceConfig;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPresenceConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public bool PutPresenceConfiguration(string userIdString, PresenceConfiguration presenceConfiguration)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutPresenceConfiguration");
                int userId;
                CheckAccessRights(userIdString, out userId);

                var mobileClientDataAdapter = new MobileClientDataAdapter();

				// The stored configuration is read before the request is changed or written. The
				// detector gets it so it can compare the old values with the new ones after the
				// write.
				var oldConfiguration = mobileClientDataAdapter.GetPresenceConfiguration(userId);
				var changeDetection = new UserServiceChangeDetection(userId, CalleNex.GetCurrentPrincipal().Identity.Name, oldConfiguration);

	            // Missing values get defaults before writing. A null appointment expiration
	            // becomes the smallest SqlDateTime value, and a null expiration becomes the
	            // largest. Null texts become empty strings.
	            if (presenceConfiguration.AppointmentExpiration == null)
	            {
		            presenceConfiguration.AppointmentExpiration = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
	            }
	            if (presenceConfiguration.Expiration == null)
	            {
		            presenceConfiguration.Expiration = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
	            }
	            if (presenceConfiguration.AppointmentText == null)
	            {
		            presenceConfiguration.AppointmentText = string.Empty;
	            }
	            if (presenceConfiguration.AwayText == null)
	            {
		            presenceConfiguration.AwayText = string.Empty;
	            }

	            // Both dates are then clamped into the range SqlDateTime can represent. For
	            // example, DateTime.MinValue (year 1) is raised to SqlDateTime.MinValue, and
	            // DateTime.MaxValue is lowered to SqlDateTime.MaxValue. Values already inside the
	            // range pass through unchanged.
	            if (presenceConfiguration.AppointmentExpiration < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
	            {
		            presenceConfiguration.AppointmentExpiration = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
	            }
	            if (presenceConfiguration.AppointmentExpiration > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
	            {
		            presenceConfiguration.AppointmentExpiration = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
	            }

	            if (presenceConfiguration.Expiration < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
	            {
		            presenceConfiguration.Expiration = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
	            }
	            if (presenceConfiguration.Expiration > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
	            {
		            presenceConfiguration.Expiration = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
	            }
	            
                // The object that is written is the normalised request, with defaults and clamping
                // applied, not the raw body.
                var item = mobileClientDataAdapter.PutPresenceConfiguration(userId, presenceConfiguration);
                // Change detection gets the normalised request, because the adapter returns only a
                // bool.
                changeDetection.DetectChanges(presenceConfiguration);

                return item;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutPresenceConfiguration", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public void PostPresencePublication(string userIdString, PresencePublication publication)
        {
	        try
            {
                // This endpoint traces under the name AddPresencePublication, so its log lines and
                // error traces appear under that name.
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "AddPresencePublication");
                // The caller's client version and IP address are taken from the current web call
                // and stored with the publication.
                SDiagnostics.GetWebMethodInfo(out string version, out string ipadress);
                CheckAccessRights(userIdString, out int userId);

                // The publication is queued as a SyncManager action, and the method returns before
                // that action runs, so a later failure does not reach this caller. The numeric
                // Type is cast directly to ERegLessPublicationType. PeriodInSeconds becomes a
                // TimeSpan, so 300 gives a validity of five minutes. The device name is built as
                // "RegLessDevice: " followed by the device UUID. The OS, language and OS version
                // fields are left empty.
                SyncManager.AddAction(new SyncManager.AddRegLessPresencePublicationAction(new TRegLessPublication() 
								                                                                    { 
									                                                                    UserId = userId, 
								                                                                        DeviceUuId = publication.DeviceUuid ,
								                                                                        DeviceName = String.Format("RegLessDevice: {0}", publication.DeviceUuid),
								                                                                        IpAddress = ipadress,
								                                                                        Os = "", 
								                                                                        Language = "", 
								                                                                        OsVersion = "", 
								                                                                        PublicationType = (IpPbxCDSSharedServiceLib.Interfaces.PresMgr.ERegLessPublicationType)publication.Type, 
								                                                                        PeriodOfValidity = TimeSpan.FromSeconds( publication.PeriodInSeconds ),
								                                                                        Version = version
								                                                                    }));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("AddPresencePublication", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Guid PutAvatarBitmap(Stream fileData, string userIdString)
        {
	        try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutAvatarBitmap");

                int userId;
                CheckAccessRights(userIdString, out userId);

                using (MemoryStream jpegMemoryStream = new MemoryStream())
                {
                    int jpegSize;
                    // Image.FromStream accepts any format GDI+ can decode. A stream that is not an
                    // image throws, and the caller receives a fault.
                    Image jpegImage = Image.FromStream(fileData);
                    // Both sides are limited to 100 pixels. For example, 100×100 and 64×80 pass,
                    // but 101×50 is rejected with ArgumentException before anything is uploaded or
                    // deleted.
                    if (jpegImage.Height > 100 || jpegImage.Width > 100)
                    {
                        throw new ArgumentException(string.Format("Invalid bitmap size. Max size is 100*100. Size of image is {0}*{1}", jpegImage.Width, jpegImage.Height));
                    }

                    Guid jpegGuid = Guid.NewGuid();

                    // The image is always saved as PNG, whatever format was uploaded, which
                    // matches the "Avatar.png" name given to the row below.
                    jpegImage.Save(jpegMemoryStream, ImageFormat.Png);

                    // The random jpegGuid identifies the upload job. The whole PNG is added as one
                    // chunk at offset 0.
                    FileUploadManager.CreateJob(jpegGuid, PreDefinedFileCategory.UserAvatar.ToString());
                    FileUploadManager.GetJob(jpegGuid).AddChunk(0, jpegMemoryStream.ToArray(), true);

                    jpegSize = (int)jpegMemoryStream.Length;

                    DMFiles dmFiles = new DMFiles();
                    DataSetFiles uploadedFiles = new DataSetFiles();
                    DateTime utcNow = DateTime.UtcNow;

                    // Lists this user's files in the UserAvatar category, using "%" as the name
                    // pattern, so that every existing avatar can be removed before the new one is
                    // added.
                    dmFiles.fillDataSetWithFileList(ref uploadedFiles, "%", 1, PreDefinedFileCategory.UserAvatar.ToString(), userId, true, "");

                    // Each listed file is reloaded by FileID and deleted only when exactly one row
                    // comes back. The delete is written without touching the file data.
                    foreach (var row in uploadedFiles.FileList)
                    {
                        var dataTable = new DataSetFiles();
                        dmFiles.fillDataSetWithFile(ref dataTable, row.FileID);

                        if (dataTable.Files.Rows.Count == 1)
                        {
                            ((DataSetFiles.FilesRow)dataTable.Files.Rows[0]).Delete();
                            dmFiles.updateDataSetWithoutFileData(dataTable);
                        }
                    }

                    // A new data set is used so the added row is the only pending change when
                    // updateDataSetWithoutFileData runs.
                    uploadedFiles = new DataSetFiles();
                    // The row gets its own new FileID, which is different from jpegGuid. jpegGuid
                    // is stored in the last column and links the row to the uploaded data. The
                    // sizes come from the PNG length and from the job, along with the job's
                    // data-location byte.
                    var file = uploadedFiles.Files.AddFilesRow(Guid.NewGuid(), "Avatar.png", 1, PreDefinedFileCategory.UserAvatar.ToString(), userId, false, false, utcNow, false, "", "", false, false, jpegSize, FileUploadManager.GetJob(jpegGuid).FileSize, (byte)FileUploadManager.GetJob(jpegGuid).FileDataLocation, jpegGuid);
                    dmFiles.updateDataSetWithoutFileData(uploadedFiles);

                    // The phonebook is marked dirty, and then the upload job is committed, after
                    // the file row has been written.
                    PhonebookManager.SetDirty();
                    FileUploadManager.GetJob(jpegGuid).Commit();

                    // The client receives the file row's id, not the upload job id.
                    return file.FileID;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PutAvatarBitmap", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Stream GetAvatarBitmap(string userIdString)
        {
	        try
            {
                // This endpoint traces its invocation as "GetFile", while its error trace uses
                // "GetAvatarBitmap".
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFile");
                
                int userId;
                CheckAccessRights(userIdString, out userId);

                var woc = WebOperationContext.Current;
                DMFiles dmFiles = new DMFiles();
                DataSetFiles uploadedFiles = new DataSetFiles();

                // Uses the same query as PutAvatarBitmap, so it finds this user's UserAvatar
                // files. Only the first row of the list is used.
                dmFiles.fillDataSetWithFileList(ref uploadedFiles, "%", 1, PreDefinedFileCategory.UserAvatar.ToString(), userId, true, "");

                if (uploadedFiles.FileList.Count > 0)
                {
                    // Returns 403 with a null body only when all three conditions hold: the row
                    // has a user id, that id differs from the caller's, and the row's category is
                    // not UserAvatar.
                    if (!uploadedFiles.FileList[0].IsUserIDNull() && uploadedFiles.FileList[0].UserID != userId && !PreDefinedFileCategory.UserAvatar.ToString().Equals(uploadedFiles.FileList[0].Category))
                    {
                        woc.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                        woc.OutgoingResponse.StatusDescription = "Can not download bitmap from other user. Use Employee endpoint";
                        return null;
                    }

                    var filesImpl = new CFilesFacadeImpl();
                    // Reads the whole file in one chunk, from offset 0 for FileSize bytes. The
                    // row's LastModification is passed along with the request.
                    MemoryStream fileMem = new MemoryStream(filesImpl.GetFileChunk(uploadedFiles.FileList[0].FileID, 0, uploadedFiles.FileList[0].FileSize, uploadedFiles.FileList[0].LastModification));
                    fileMem.Position = 0;
                    // Files flagged as Compressed are wrapped in Xceed's CompressedStream, so the
                    // client reads decompressed bytes. Otherwise the raw memory stream is
                    // returned, rewound to position 0.
                    return uploadedFiles.FileList[0].Compressed ? (Stream)new CompressedStream(fileMem) : fileMem;
                }
                else
                {
                    // When the user has no avatar, the response is 404 with a null body rather
                    // than a fault.
                    woc.OutgoingResponse.SetStatusAsNotFound();
                    return null;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetAvatarBitmap", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public RemoteInquiryConfiguration GetRemoteInquiryConfiguration(string userIdString)
		{
	        try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetRemoteInquiryConfiguration");

				int userId;
				CheckAccessRights(userIdString, out userId);

				// Read-only pass-through to the adapter. Any failure comes back as a fault.
				var inquiryConfiguration = new MobileClientDataAdapter().GetRemoteInquiryConfiguration(userId);

				return inquiryConfiguration;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetRemoteInquiryConfiguration", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutRemoteInquiryConfiguration(string userIdString, RemoteInquiryConfiguration remoteInquiryConfiguration)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutRemoteInquiryConfiguration");

				int userId;
				CheckAccessRights(userIdString, out userId);

				// The adapter's bool is returned as is. No change detection or sync follows this
				// write.
				var item = new MobileClientDataAdapter().PutRemoteInquiryConfiguration(userId, remoteInquiryConfiguration);

				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("PutRemoteInquiryConfiguration", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutRemoteInquiryCredentials(string userIdString, RemoteInquiryCredentials remoteInquiryCredentials)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutRemoteInquiryCredentials");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var remoteInquiryCredentialsDataAdapter = new MobileClientDataAdapter();
				// Credentials are handed straight to the adapter. This method adds no validation.
				var item = remoteInquiryCredentialsDataAdapter.PutRemoteInquiryCredentials(userId, remoteInquiryCredentials);
				
				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("PutRemoteInquiryCredentials", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Tenant GetTenant(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetTenant");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				// The tenant is looked up with the local site id together with the user id.
				var item = mobileClientDataAdapter.GetTenant(SyncManager.iSideID, userId);

				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetTenant", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<Group> GetGroups(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetGroups");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				// Returns whatever group collection the adapter builds for this user.
				var item = mobileClientDataAdapter.GetGroups(userId);

				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetGroups", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Location GetLocation(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetLocation");

				int userId;
				CheckAccessRights(userIdString, out userId);

				// Returns the adapter's location object for the user unchanged.
				var item = new MobileClientDataAdapter().GetUserLocation(userId);

                return item;
            }
			catch (Exception e)
            {
                ClassTrace.TraceError("GetLocation", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<Number> GetNumbers(string userIdString)
        {
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetNumbers");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				var item = mobileClientDataAdapter.GetNumbers(userId);

				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetNumbers", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public NumberInfo PostMakeNumberCanonical(string userIdString, NumberInfo numberInfo)
		{
			try
			{
				// The invocation is traced as "GetNumbers", and the error trace uses
				// "MakeNumberCanonical".
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetNumbers");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();

				// Internal numbers skip canonicalisation. The source number is only trimmed and
				// marked Internal, so no location lookup is needed. For example, " 123 " becomes
				// "123".
				if (mobileClientDataAdapter.IsInternal(numberInfo.SourceNumber))
				{
					numberInfo.CanonicalNumber = numberInfo.SourceNumber.Trim();
					numberInfo.NumberFormat = NumberFormatType.Internal;

					return numberInfo;
				}


				// If the Locationid is default (0), use the location of the user
				if (numberInfo.LocationId == 0 && mobileClientDataAdapter.GetUserLocation(userId) != null)
				{
					// GetUserLocation is called a second time here to read the id. A LocationId
					// the client sets to anything other than 0 is kept as is.
					numberInfo.LocationId = mobileClientDataAdapter.GetUserLocation(userId).LocationId;
				}

				var dMIppbxServer = new DMIppbxServer();
				// The server canonicalises the source number using the chosen location's dialling
				// rules.
				numberInfo.CanonicalNumber = dMIppbxServer.MakeNumberCanonical(numberInfo.SourceNumber, numberInfo.LocationId);


				// A result is classed as Full only when it starts with "+" and has more than six
				// characters. For example, "+41441234567" is Full, while "+4112" (5 characters)
				// and "0441234567" are Local.
				if (numberInfo.CanonicalNumber.StartsWith("+") && numberInfo.CanonicalNumber.Length > 6)
				{
					numberInfo.NumberFormat = NumberFormatType.Full;

					return numberInfo;
				}

				numberInfo.NumberFormat = NumberFormatType.Local;

				return numberInfo;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("MakeNumberCanonical", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public FeatureProfile GetFeatureProfile(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFeatureProfile");
				
				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				// Licensed feature ids are gathered the same way as in GetUser, so the profile
				// reflects only features whose Licensed flag is set.
				var item = mobileClientDataAdapter.GetFeatureProfile( userId, LicenseManager.LicensedFeatureList.Values.Where(x => x.Licensed).Select(x => x.FeatureID).ToList() );
				
				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetFeatureProfile", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<ProfileEntry> GetUserProfile(string userIdString, string keys)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetUserProfile");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var userProfiles = new UserProfiles();
				// Keys may be separated by commas or semicolons, and each one is trimmed. For
				// example, "a, b;c" becomes ["a","b","c"]. Empty entries are kept, so "a,,b" gives
				// "a", "" and "b". A null keys string throws, and the caller receives a fault.
				var tempKeyPairs = keys.Split(new[] { ',', ';' });
				var keyPairs = new List<string>();
				foreach (var pair in tempKeyPairs)
					keyPairs.Add(pair.Trim());
				// Values are read from the userSettings list only.
				var responseCollection = userProfiles.GetKeyValuePairs(userId, UserProfiles.KeyValuePairListName.userSettings, keyPairs);

				return responseCollection;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetUserProfile", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutUserProfile(ProfileEntry userProfileElement, string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutUserProfile");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var userProfiles = new UserProfiles();
				// The single entry is wrapped in a list because PutKeyValuePairs takes a
				// collection.
				var input = new List<ProfileEntry> { userProfileElement };

				userProfiles.PutKeyValuePairs(userId, UserProfiles.KeyValuePairListName.userSettings, input);

				return true;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("PutUserProfile", "Failed with {0}", e.Message);
				// Unlike most endpoints, this one throws no WebFaultException. The WebApiFault
				// from HandleException is discarded, and the client gets false, which also covers
				// a failed access check.
				SDiagnostics.HandleException(e);

				return false;
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<Favorite> GetFavorites(string userIdString, string index = "")
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFavorites");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				// The optional index is passed to the adapter unchanged. The default empty string
				// is sent when the client omits it.
				ICollection<Favorite> favorites = mobileClientDataAdapter.GetFavorites(userId, index, MobileClientDataAdapter.FavoriteListName.Favorites);

				// Identifies the caller on the local site. Phonebook entries are resolved from
				// this viewpoint, so what the caller sees depends on who is asking.
				var ownQualifiedEntityID = new QualilifiedEntityID
				{
					m_eQualifiedEntityType = QualilifiedEntityType.User,
					m_iEntityID = CalleNex.GetCurrentIpPbxUserID(),
					m_iSiteID = SyncManager.iSideID
				};
				// Each favorite that has an Employee is replaced with the current phonebook entry
				// for that employee's id and site. When no entry is found, Employee is set to null
				// and a warning is logged. Favorites without an Employee pass through unchanged.
				foreach (var favorite in favorites)
				{
                    if (favorite.Employee != null) {
                        var tmpEntityID = new QualilifiedEntityID
                        {
                            m_eQualifiedEntityType = QualilifiedEntityType.User,
                            m_iEntityID = favorite.Employee.EmployeeId,
                            m_iSiteID = favorite.Employee.SiteId
                        };
                        var webPhonebookEntry = PhonebookManager.GetWebPhonebookEntry(ownQualifiedEntityID, tmpEntityID, true);
                        if (webPhonebookEntry != null) {
                            favorite.Employee = webPhonebookEntry.Employee;
                        } else {
                            ClassTrace.TraceWarning("GetFavorites", "Employee entry for Favorite not found. Favorite label: {0} with Id: {1}, UserId: {2}", favorite.Label, tmpEntityID, userId);
                            favorite.Employee = null;
                        }
                    }
				}

				return favorites;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetFavorites", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Favorite GetFavorite(string userIdString, string favoriteIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFavorite");

				int userId;
				CheckAccessRights(userIdString, out userId);
				
                // The favorite id is parsed after the access check. A non-numeric id throws, and
                // the catch below returns null instead of a fault.
                var favoriteId = int.Parse(favoriteIdString);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
                var favorite = mobileClientDataAdapter.GetFavorite(userId, favoriteId, MobileClientDataAdapter.FavoriteListName.Favorites);
                
                // An unknown favorite gives 404 with a null body.
                if (favorite == null)
				{
                    WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound();
                    return null;
                }

                // Refreshes the employee in the same way as GetFavorites, so both endpoints return
                // the same employee data for the same favorite.
                if (favorite.Employee != null) {
                    var ownQualifiedEntityID = new QualilifiedEntityID {
                        m_eQualifiedEntityType = QualilifiedEntityType.User,
                        m_iEntityID = CalleNex.GetCurrentIpPbxUserID(),
                        m_iSiteID = SyncManager.iSideID
                    };

                    var tmpEntityID = new QualilifiedEntityID {
                        m_eQualifiedEntityType = QualilifiedEntityType.User,
                        m_iEntityID = favorite.Employee.EmployeeId,
                        m_iSiteID = favorite.Employee.SiteId
                    };
                    var webPhonebookEntry = PhonebookManager.GetWebPhonebookEntry(ownQualifiedEntityID, tmpEntityID, true);
                    if (webPhonebookEntry != null) {
                        favorite.Employee = webPhonebookEntry.Employee;
                    } else {
                        ClassTrace.TraceWarning("GetFavorite", "Employee entry for Favorite not found. Favorite label: {0}, UserId: {1}", favorite.Label, userId);
                        favorite.Employee = null;
                    }
                }
				return favorite;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetFavorite", "Failed with {0}", e.Message);
				// Errors, including failed access checks, are not sent as faults. The fault is
				// discarded and null is returned.
				SDiagnostics.HandleException(e);

				return null;
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutFavorites(string userIdString, ICollection<Favorite> favorites)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutFavorites");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var mobileClientDataAdapter = new MobileClientDataAdapter();
				// The whole collection goes to the adapter. Its bool is returned, and on any
				// exception false is returned without a fault.
				return mobileClientDataAdapter.PutFavorites(userId, favorites, MobileClientDataAdapter.FavoriteListName.Favorites);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("PutFavorites", "Failed with {0}", e.Message);
				SDiagnostics.HandleException(e);

				return false;
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool DeleteFavorite(string userIdString, string favoriteIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteFavorite");

				int userId;
				CheckAccessRights(userIdString, out userId);
                var favoriteId = int.Parse(favoriteIdString);

                var mobileClientDataAdapter = new MobileClientDataAdapter();
                // The favorite id is parsed after the access check. Unlike GetFavorite, parse and
                // access errors here come back as faults.
                return mobileClientDataAdapter.DeleteFavorite(userId, favoriteId, MobileClientDataAdapter.FavoriteListName.Favorites);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("DeleteFavorite", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutFavorite(string userIdString, string favoriteIdString, Favorite favorite)
        {
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutFavorite");

				int userId;
				CheckAccessRights(userIdString, out userId);

                
                var favoriteId = int.Parse(favoriteIdString);
                
				var mobileClientDataAdapter = new MobileClientDataAdapter();
                // The favorite id comes from the URL, not from the body, and is passed separately
                // to the adapter.
                bool favoriteWritten = mobileClientDataAdapter.PutFavorite(userId, favoriteId, favorite, MobileClientDataAdapter.FavoriteListName.Favorites);

				// When the adapter reports that nothing was written, the client gets an explicit
				// 400 fault instead of false.
				if (!favoriteWritten)
				{
					var issue = SDiagnostics.CreateWebApiFault(HttpStatusCode.BadRequest, "Favorite not found or favorite could not be written to database.");
					throw new WebFaultException<WebApiFault>(issue, issue.HttpStatusCode);
                }
                
				return true;
			}
			catch (WebFaultException<WebApiFault>)
			{
				// Rethrown first so that the 400 above reaches the client. Without this clause,
				// the general catch would swallow it and return false.
				throw;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("PutFavorite", "Failed with {0}", e.Message);
				SDiagnostics.HandleException(e);

				return false;
			}
		}
        
        #region Calls
		/// <summary>
		/// Converts a phone-call row into the API's Call. Direction is set to MissedCall for every
		/// row of this table. DateTime.SpecifyKind only labels the times as UTC and does not
		/// convert them.
		/// </summary>
		private static Call MapPhoneCallRowToCall(DataSetPhoneCalls.UserPhoneCallsRow callRow)
		{
			// StartTime begins as the row's DateTime column and is replaced below when the
			// StartTime column is not null.
			var result = new Call
							 {
								CallId = callRow.IpPbxPhoneCallID,
								UserId = callRow.UserID,
								CalledName = callRow.CalledName,
								CalledNumber = callRow.CalledNumber,
								CallingName = callRow.CallingName,
								CallingNumber = callRow.CallingNumber,
								StartTime = DateTime.SpecifyKind(callRow.DateTime, DateTimeKind.Utc),
                                Type = CallType.PhoneCall,
                                Direction = CallDirection.MissedCall
							 };
			if (!callRow.IsStartTimeNull())
			{
				result.StartTime = DateTime.SpecifyKind(callRow.StartTime, DateTimeKind.Utc);
			}
			if (!callRow.IsEndTimeNull())
			{
				result.EndTime = DateTime.SpecifyKind(callRow.EndTime, DateTimeKind.Utc);
			}
			// Connected name and number are copied only when they are non-null and non-empty, so
			// otherwise they keep their default values.
			if ((!callRow.IsConnectedNameNull()) && !String.IsNullOrEmpty(callRow.ConnectedName))
			{
				result.ConnectedName = callRow.ConnectedName;
			}
			if ((!callRow.IsConnectedNumberNull()) && !String.IsNullOrEmpty(callRow.ConnectedNumber))
			{
				result.ConnectedNumber = callRow.ConnectedNumber;
			}
			// Each plain state and its transferred variant map to the same CallState, except that
			// REDIAL becomes Rejected and REDIAL_TRANSFERRED becomes Cancelled. Any value not
			// listed leaves State at its default.
			switch ((SPCState)callRow.State)
			{
				case SPCState.INCOMING:
					result.State = CallState.Incoming;
					break;
				case SPCState.INCOMING_TRANSFERRED:
					result.State = CallState.Incoming;
					break;
				case SPCState.OUTGOING:
					result.State = CallState.Outgoing;
					break;
				case SPCState.OUTGOING_TRANSFERRED:
					result.State = CallState.Outgoing;
					break;
				case SPCState.REDIAL:
					result.State = CallState.Rejected;
					break;
				case SPCState.REDIAL_TRANSFERRED:
					result.State = CallState.Cancelled;
					break;
				case SPCState.CONNECTED:
					result.State = CallState.Connected;
					break;
				case SPCState.CONNECTED_TRANSFERRED:
					result.State = CallState.Connected;
					break;
			}
			// The row keeps only a flag, so a viewed call reports "unknown" as the viewer and the
			// server's local time at mapping as ViewedAt.
			if (callRow.Viewed)
			{
				result.ViewedBy = "unknown";
				result.ViewedAt = DateTime.Now;
			}

			return result;
		}

		/// <summary>
		/// Converts a redial row. Every redial item becomes an outgoing, cancelled call that is
		/// marked viewed. An empty name is turned into null so clients do not receive an empty
		/// string.
		/// </summary>
		private static Call MapPhoneCallRowToCall(DataSetUser.RedialItemsRow callRow)
		{
			var result = new Call
			{
				CallId = callRow.Id,
				UserId = callRow.UserID,
				StartTime = DateTime.SpecifyKind(callRow.DateTime, DateTimeKind.Utc),
                Type = CallType.PhoneCall,
                Direction = CallDirection.Outgoing,
				CalledNumber = callRow.Number,
				CalledName = (String.IsNullOrEmpty(callRow.Name)) ? null : callRow.Name,
				State = CallState.Cancelled,
				ViewedBy = "unknown",
				ViewedAt = DateTime.Now
			};
			if (!callRow.IsStartTimeNull())
			{
				result.StartTime = DateTime.SpecifyKind(callRow.StartTime, DateTimeKind.Utc);
			}
			if (!callRow.IsEndTimeNull())
			{
				result.EndTime = DateTime.SpecifyKind(callRow.EndTime, DateTimeKind.Utc);
			}

			return result;
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public ICollection<Call> GetCalls(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetCalls");

				int userId;
				CheckAccessRights(userIdString, out userId);
	            
				// Loads both sources for the user: phone-call rows and redial items.
				var dmPhoneCall = new DMPhoneCalls();
				var phoneCallsDataSet = new DataSetPhoneCalls();
				dmPhoneCall.fillDataSetPhoneCallsByUserID(phoneCallsDataSet, userId);

				var dmUser = new DMUser();
				var dataSetUser = new DataSetUser();
				dmUser.fillDataSetWithRedialItems(ref dataSetUser, userId);

				// The capacity comes from UserPhoneCallList.Count and is only a sizing hint. The
				// result holds phone calls first, then redial items, in the order the data sets
				// return them, with no sorting.
				var result = new List<Call>(phoneCallsDataSet.UserPhoneCallList.Count);
				foreach (var callRow in phoneCallsDataSet.UserPhoneCalls)
				{
					result.Add(MapPhoneCallRowToCall(callRow));
				}
				foreach (var callRow in dataSetUser.RedialItems)
				{
					result.Add(MapPhoneCallRowToCall(callRow));
				}

				ClassTrace.TraceVerbose( "GetCalls", "loaded {0} entries", result.Count );
				return result;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetCalls", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Call GetCall(string userIdString, string callIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetCall");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var callId = Int32.Parse(callIdString);
				
				var dmPhoneCall = new DMPhoneCalls();
				var phoneCallsDataSet = new DataSetPhoneCalls();
				// The call is looked up by id and user id together, so a call belonging to another
				// user is not found.
				dmPhoneCall.fillDataSetPhoneCallsByIpPbxCallID(phoneCallsDataSet, callId, userId);
				
				// When no phone call matches, the same id is looked up among this user's redial
				// items. When that also fails, the result is a 404 fault.
				if (phoneCallsDataSet.UserPhoneCalls.Count == 0)
				{
					var dmUser = new DMUser();
					var dataSetUser = new DataSetUser();
					dmUser.fillDataSetWithRedialItems(ref dataSetUser, userId);
					var redialRow = dataSetUser.RedialItems.FindById(callId);

					if (redialRow != null)
					{
						return MapPhoneCallRowToCall(redialRow);
					}
					
					var fault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "Call Not found");
					throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
				}

				var result = MapPhoneCallRowToCall(phoneCallsDataSet.UserPhoneCalls[0]);

				return result;
			}
			catch (WebFaultException<WebApiFault>)
			{
				// Passes the 404 through unchanged, so the general catch does not replace it with
				// another fault.
				throw;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetCall", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public void DeleteCalls(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteCalls");

				int userId;
				CheckAccessRights(userIdString, out userId);

				// Deleting the whole call list and the whole redial list is queued as two
				// CallEntryManager actions. The endpoint returns before either one runs.
				CallEntryManager.AddAction(new CallEntryDeleteListAction(userId));
				CallEntryManager.AddAction(new RedialEntryDeleteListAction(userId));
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("DeleteCalls", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public void DeleteCall(string userIdString, string callIdString)
		{
			try
			{
				// The invocation is traced as "DeleteCalls", while errors are traced as
				// "DeleteCall".
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteCalls");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var callId = Int32.Parse(callIdString);

				// The same id is queued for deletion from both the call list and the redial list,
				// matching the way GetCall looks in both.
				CallEntryManager.AddAction(new CallEntryDeleteAction(userId, callId));
				CallEntryManager.AddAction(new RedialEntryDeleteAction(userId, callId));
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("DeleteCall", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool SetCallViewed(bool viewed, string userIdString, string callIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "SetCallViewed");

				int userId;
				CheckAccessRights(userIdString, out userId);

				var callId = Int32.Parse(callIdString);

				// Only a queued action is created here. The method returns true once the action is
				// queued, not once the viewed flag has been stored.
				CallEntryManager.AddAction(new CallEntryListSetViewdbyCallIDListAction(userId, new[] { callId }, viewed));
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("SetCallViewed", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}

			return true;
		}
		#endregion Calls

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public FaxConfiguration GetFaxConfiguration(string userIdString)
        {
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFaxConfiguration");

				int userId;
				CheckAccessRights(userIdString, out userId);

				// Read-only pass-through to the adapter.
				var item = new MobileClientDataAdapter().GetFaxConfiguration(userId);

				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetFaxConfiguration", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool PutFaxConfiguration(FaxConfiguration faxConfiguration, string userIdString)
        {
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutFaxConfiguration");

				int userId;
				CheckAccessRights(userIdString, out userId);

				// The adapter's bool is returned as is, with no follow-up notification.
				var item = new MobileClientDataAdapter().PutFaxConfiguration(userId, faxConfiguration);

				return item;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("PutFaxConfiguration", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		/// <summary>
		/// Shared helper for the SIP and CSTA token endpoints. It has no try block of its own, so
		/// errors surface through the caller's catch, and each call is traced twice (by the caller
		/// and as "GetSipToken"). The login id of the given type is formatted with "B", meaning
		/// braces around the hyphenated GUID. The user's stored key is passed through
		/// ConvertPskFromEncryptedToAscii before it is returned.
		/// </summary>
		private SipRegisterToken GetSipToken(string userIdString, LoginIdType type)
		{
			SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetSipToken");

			int userId;
			CheckAccessRights(userIdString, out userId);

			var sipToken = new SipRegisterToken()
			{
				SipRegisterId = LoginIDManager.GetUserLoginID(userId, type).ToString("B")
			};
			var userPsk = LoginIDManager.GetUserPSK(userId);
			sipToken.PresharedKey = LoginIDManager.ConvertPskFromEncryptedToAscii(userPsk);
			return sipToken;
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public SipRegisterToken GetSipRegisterToken(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetSipRegisterToken");
				// Requests the SIP-type login id. The pre-shared key is the same one the CSTA
				// endpoint returns.
				return GetSipToken(userIdString, LoginIdType.SIP);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetSipRegisterToken", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public SipRegisterToken GetCstaRegisterToken(string userIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetCstaRegisterToken");
				// Same helper as the SIP endpoint, but with the CSTA login id.
				return GetSipToken(userIdString, LoginIdType.CSTA);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetCstaRegisterToken", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
		public bool PostFastdialDestination(string userIdString, IpPbx.Web.Model.FastDialDestination destination)
		{
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "PostFastdialDestination");
                SDiagnostics.GetWebMethodInfo(out String version, out String ipAddress);
				
                int userId;
                CheckAccessRights(userIdString, out userId);

                // MobileId is required because it is the key under which the number is stored.
                // When it is missing, the client gets a 400 fault.
                if (String.IsNullOrEmpty(destination.MobileId))
				{
					var issue = SDiagnostics.CreateWebApiFault(HttpStatusCode.BadRequest, "MobileId paramteter is missing");
					throw new WebFaultException<WebApiFault>(issue, issue.HttpStatusCode);
				}

                // Stores the destination number for this MobileId in FastDialDestinationNumbers.
                FastDialDestinationNumbers.SetDestinationNumber(destination.MobileId, destination.Number);
                // The stored destinations are written to the trace only when ClassTrace is set to
                // Verbose.
                if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
                {
                    FastDialDestinationNumbers.Verbose(ClassTrace);
                }
                
                return true;
            }
            catch (WebFaultException<WebApiFault>)
            {
                // Passes the 400 above through unchanged, instead of letting the general catch
                // rewrap it.
                throw;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("PostFastdialDestination", "Failed with {0}", e.Message);
                var fault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
            }
        }

    	/// <summary>
    	/// An administrator endpoint. It does not call CheckAccessRights, so it can target any user
    	/// id but requires the USER_ADMINISTRATOR role.
    	/// </summary>
    	[SwaggerWcf.Attributes.SwaggerWcfTag("UserAdmin")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool AssignAddOnFeaturesForUser(string userIdString, string featureIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "AssignAddOnFeaturesForUser");
				SDiagnostics.GetWebMethodInfo(out String version, out String ipAddress);

				CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER_ADMINISTRATOR);

				var userId = Int32.Parse(userIdString);
				// Guid.Parse throws FormatException for a malformed feature id, and the caller
				// receives a fault.
				var featureId = Guid.Parse(featureIdString);
				var changeLog = new ChangeManagement.Logging.UserChangeLog();
				// The adapter receives two callbacks. The first asks CloudLicenseBroker whether
				// the feature can be assigned, given the feature id and how much is already in
				// use. The second collects each change record into changeLog.
				var result = new AddOnFeatureDataAdapter().AssignAddOnFeature( userId, featureId,
					( featureIdCheck, alreadyInUse )  =>
						CloudLicenseBroker.Get().CanAssignAddOnFeature( featureIdCheck, alreadyInUse ),
					info => changeLog.Add( info ));

				// ChangeManager is notified only when the adapter logged at least one change.
				// WriteChangeLog is called in either case.
				if (changeLog.Count > 0)
				{
					ChangeManager.NotifyUserNewAddOnFeatureId( userId, featureId );
				}
				changeLog.WriteChangeLog();
				
				return result;
			}
			catch (WebFaultException<WebApiFault>)
            {
                throw;
            }
            catch (Exception e)
			{
				ClassTrace.TraceError("AssignAddOnFeaturesForUser", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

        [SwaggerWcf.Attributes.SwaggerWcfTag("UserAdmin")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public bool RetainAddOnFeaturesForUser(string userIdString, string featureIdString)
		{
			try
			{
				SDiagnostics.OnWebMethodInvoked(ClassTrace, "RetainAddOnFeaturesForUser");
				SDiagnostics.GetWebMethodInfo(out String version, out String ipAddress);

				CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER_ADMINISTRATOR);

				var userId = Int32.Parse(userIdString);
				var featureId = Guid.Parse(featureIdString);
				var changeLog = new ChangeManagement.Logging.UserChangeLog();
				// Removes this single feature from the user. The adapter returns a count, and
				// collects change records through the callback.
				var result = new AddOnFeatureDataAdapter().DeleteAddOnFeatures(userId, new List<Guid>() { featureId }, 
					info => changeLog.Add( info ));

				if (changeLog.Count > 0)
				{
					ChangeManager.NotifyUserRemovedAddOnFeatureId( userId, featureId );
				}
				changeLog.WriteChangeLog();
				
				// Returns true when at least one row was removed. For example, a count of 0 means
				// the feature was not assigned, and false is returned.
				return result > 0;
			}
			catch (WebFaultException<WebApiFault>)
            {
                throw;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("RetainAddOnFeaturesForUser", "Failed with {0}", e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}

		[SwaggerWcf.Attributes.SwaggerWcfTag("User")]
        [SwaggerWcf.Attributes.SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public  FederationConfig GetFederationConfig(string userIdString)
		{
			// Tracing and the access check run before the try block, so a bad or mismatched user
			// id is not turned into a WebApiFault by this method's catch.
			SDiagnostics.OnWebMethodInvoked( ClassTrace, "GetFederationConfig" );
			SDiagnostics.GetWebMethodInfo(out String version, out String ipaddress);

			CheckAccessRights(userIdString, out int userId);

			try
			{
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.USER);
				// The returned federation configuration comes from RemoteStatus and does not
				// depend on userId.
				return RemoteStatus.FederationConfig();
			}
			catch (Exception e)
			{
				ClassTrace.TraceError( "GetFederationConfig", "Failed with " + e.Message);
				var fault = SDiagnostics.HandleException(e);
				throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
			}
		}
		#endregion
	}
}
