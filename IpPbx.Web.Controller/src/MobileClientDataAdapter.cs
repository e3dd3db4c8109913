/*
 * Reads and writes one user's telephony settings: location, numbers, groups, forwarding, call,
 * CTI, fax, chat, presence, remote inquiry, feature profiles and favorite lists. Each public
 * method opens its own context with CreateContext inside a using block, queries or changes
 * entities, and most write paths finish with one SaveChanges before the context is disposed. Read
 * paths turn entities into model objects through private static Load and Map helpers; GetUser
 * calls many of them in turn on one context to build a complete User. Writes look the user's row
 * up by UserId and then either create it, return false or throw when it is missing. Almost every
 * public method sends any exception to HandleException and throws what it returns; the static
 * classTrace switch only logs InvalidOperationException from Find in GetUser and
 * GetPresenceConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;

using IpPbx.Web.Controller.Common;
using IpPbx.Web.Controller.Context;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Controller.Info;
using IpPbx.Web.Model;

using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Enums;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using Feature = IpPbx.Web.Model.Feature;

namespace IpPbx.Web.Controller
{
	/// <summary>
	/// Summary description for MobileClientDataAdapter.
	/// </summary>
	public class MobileClientDataAdapter : Common.Controller
	{
		#region Private Data Members

		#region Class trace-switch

		/// <summary>
		/// Trace-switch for the class.
		/// </summary>
		private static STraceInfo classTrace = new STraceInfo(TraceModules.MobileApiTrace, typeof(MobileClientDataAdapter));

		#endregion
		#endregion

		#region Constructors and Finalizers

		#region Constructors

		/// <summary>
		/// Every instance needs a database-connection.
		/// </summary>
		public MobileClientDataAdapter()
		{
		}

		/// <summary>
		/// Every instance needs a database-connection.
		/// </summary>
		public MobileClientDataAdapter(string connectionString)
			: base(connectionString)
		{
			// Keeps the connection string on this instance as well as handing it to the base
			// constructor. GetNumbers, GetFeatureProfile(int), GetUserFeatureList(int, out int)
			// and GetFeatureInfoList pass ConnectionString to
			// ConnectionManager.CreateDbConnection, so an instance built with the parameterless
			// constructor reaches that call with whatever value the base leaves in the property.
			this.ConnectionString = connectionString;
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns location.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public Location GetUserLocation(int userId)
		{
			// Runs two queries: it reads the user's LocationId first, then the Location row.
			// FirstOrDefault on an int projection yields 0 when no user matches, so 0 stands for
			// "no user" and the method returns null without a second query. A user whose
			// LocationId really is 0 also gets null.
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Nothing is saved on this context, so automatic DetectChanges calls are
					// switched off for the read.
					context.Configuration.AutoDetectChangesEnabled = false;

					int locationId = context.UserEntities.Where(x => x.UserId == userId).Select(x => x.LocationId).FirstOrDefault();
					if (locationId != 0)
					{
						// Null when the user points at a LocationId that has no Location row.
						return context.Locations.Where(x => x.LocationId == locationId).FirstOrDefault();
					}

					return null;
				}
			}
			catch (Exception e)
			{
				// The object that HandleException returns is what gets thrown. Callers therefore
				// see its result rather than e itself, and every public method below follows the
				// same pattern.
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns the user's profile info.
		/// </summary>
		/// <param name="UserId">The user ID.</param>
		public UserProfileInfo GetUserProfileInfo(int UserId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// The projection runs in the database, so only four columns are read. With no
					// matching user, FirstOrDefault gives null rather than an empty
					// UserProfileInfo.
					return context.UserEntities
						.Where(x => x.UserId == UserId)
						.Select(x => new UserProfileInfo()
						{
							LocationId = x.LocationId,
							CallRightsId = x.CallRightsProfileId,
							FeatureId = x.FeatureProfileId,
							UserId = x.UserId
						}).FirstOrDefault();
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns an user.
		/// </summary>
		/// <param name="siteId">The site-id.</param>
		/// <param name="userId">The user ID.</param>
		/// <param name="licensedFeatures">Licensed Feature List.</param>
		/// <param name="permissions">Permission List.</param>
		/// <returns>The user.</returns>
		public User GetUser(int siteId, int userId, ICollection<Guid> licensedFeatures, ICollection<Permission> permissions)
		{
			// Builds the full User on a single context by chaining the private loaders. Each
			// settings loader tolerates a missing row and returns a default object, so a missing
			// user or a failing Find is what yields null.
			try
			{
				// Filled by LoadCtiConfiguration's out parameter. It stays false when the user has
				// no CTI row or when that row's Use3pccAllowed column is null.
				bool use3pccAllowed = false;
				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					UserEntity userEntity = null;
					try
					{
						userEntity = context.UserEntities.Find(userId);
					}
					catch (InvalidOperationException e)
					{
						// An InvalidOperationException from Find is traced through classTrace and
						// turned into a null result instead of reaching HandleException. Any other
						// exception still goes to the outer catch.
						classTrace.TraceException(e, true);
						return null;
					}

					if (userEntity == null)
					{
						return null;
					}

					// UniquePrincipalName is always empty here. Only the name, lock state, comment
					// and id come from the user row.
					User user = new User()
					{
						Name = userEntity.Name,
						UniquePrincipalName = string.Empty,
						IsLocked = userEntity.IsLocked,
						Comment = userEntity.Comment,
						UserId = userEntity.UserId
					};

					user.Location = context.Locations.Where(x => x.LocationId == userEntity.LocationId).FirstOrDefault();

					// The tenant is a fixed placeholder: empty strings, TenantId 0 and the
					// caller's siteId, the same shape GetTenant returns.
					user.Tenant = new Tenant()
					{
						DomainName = string.Empty,
						Name = string.Empty,
						ResellerName = string.Empty,
						TenantId = 0,
						SiteId = siteId,
					};

					user.FeatureProfile = context.FeatureProfiles.Where(x => x.FeatureProfileId == userEntity.FeatureProfileId).FirstOrDefault();
					user.ForwardingConfiguration = LoadForwardingConfiguration(context, userId);
					// EnabledFeatures keeps only the profile's features whose GUID is in
					// licensedFeatures. Unlicensed or unmapped GUIDs are dropped silently, whereas
					// the unfiltered overload throws on an unknown GUID.
					user.FeatureProfile.EnabledFeatures = GetFeatureList(context.FeatureEntities.Where(x => x.FeatureProfileId == userEntity.FeatureProfileId).ToList(), licensedFeatures);

					user.Groups = MapGroups(userEntity.Memberships);
					// Groups are mapped first because MapNumbers needs the groupId-to-name
					// dictionary to give member numbers their group as owner. ToDictionary throws
					// if two memberships carry the same GroupId.
					user.Numbers = MapNumbers(context, userEntity.Numbers, userEntity.UserId, user.Groups.ToDictionary(x => x.GroupId, y => y.Name), userEntity.Name);
					// Call configuration uses the Mobile line-key list and favorites use the
					// mobile favorite list, so this user's other lists are not read here.
					user.CallConfiguration = LoadCallConfiguration(context, userId, UserProfiles.LineKeyListName.Mobile);
					user.FaxConfiguration = MapFaxConfiguration(context.FaxConfigurations.Where(f => f.UserId == userId).FirstOrDefault());
					user.CtiConfiguration = LoadCtiConfiguration(context, userId, out use3pccAllowed);
					user.Favorites = LoadFavorites(context, userId, FavoriteListName.mobile);
					// The caller's permissions collection is assigned by reference, not copied.
					// Adding UseAsSystemPhone below therefore also changes the collection the
					// caller passed in.
					user.EnabledPermissions = permissions;

					if (use3pccAllowed)
					{
						user.EnabledPermissions.Add(Permission.UseAsSystemPhone);
					}

					user.PresenceConfiguration = LoadPresenceConfiguration(context, userEntity);
					user.RemoteInquiryConfiguration = LoadRemoteInquiryConfiguration(context, userId);
					// Only the address of type PersonalEmailAddress is taken. Without one,
					// EmailAddress is null.
					user.EmailAddress = context.UserEmailAddresses
						.Where(x => x.UserID == userId && x.Type == UserEmailAddressType.PersonalEmailAddress)
						.Select(x => x.Address).FirstOrDefault();

					user.ChatConfiguration = LoadChatConfiguration(context, userId);

					// MessagingSystem comes from the first GlobalConfig row. If that table is
					// empty, it gets the type's default value.
					user.MessagingSystem = context.GlobalConfig.Select(x => x.MessagingSystem).FirstOrDefault();

					return user;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's forwarding configuration.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public ForwardingConfiguration GetForwardingConfiguration(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// With no forwarding row for the user, the result is a default
					// ForwardingConfiguration in which all three forwardings are Disabled.
					return LoadForwardingConfiguration(context, userId);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}


		/// <summary>
		/// Returns user's forwardings entity.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public ForwardingEntity GetForwardingEntity(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// With lazy loading off, navigation properties of the returned entity, such as
					// ParallelCalls, are not loaded when read after the context is disposed.
					context.Configuration.LazyLoadingEnabled = false;
					return context.Forwardings.FirstOrDefault(x => x.UserId == userId);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}


		/// <summary>
		/// Update forwarding.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="newEntity">The forwarding configuration.</param>
		public void PutForwardingEntity(int userId, ForwardingEntity newEntity)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Copies the scalar forwarding fields from newEntity onto the tracked row and
					// reconciles ParallelCalls by number. When the user has no forwarding row,
					// nothing is written and the call returns normally.
					ForwardingEntity currentEntity = context.Forwardings.FirstOrDefault(x => x.UserId == userId);


					if (currentEntity != null)
					{
						currentEntity.DefaultFwd = newEntity.DefaultFwd;
						currentEntity.DefaultFwdNum = newEntity.DefaultFwdNum;
						currentEntity.EnableParallelCalls = newEntity.EnableParallelCalls;
						currentEntity.FwdOnBusy = newEntity.FwdOnBusy;
						currentEntity.FwdOnBusyNumber = newEntity.FwdOnBusyNumber;
						currentEntity.FwdOnNoAnswer = newEntity.FwdOnNoAnswer;
						currentEntity.FwdOnNoAnswerNumber = newEntity.FwdOnNoAnswerNumber;
						currentEntity.FwdOnNoAnswerTimeout = newEntity.FwdOnNoAnswerTimeout;
						currentEntity.MaxVoiceMailRecLen = newEntity.MaxVoiceMailRecLen;
						// Snapshots are taken before any removal, so the loops do not enumerate a
						// collection they change, and currentNumbers stays the set from before the
						// change for the add step.
						List<ParallelCallEntity> currentPCEntities = currentEntity.ParallelCalls.ToList();
						List<string> currentNumbers = currentEntity.ParallelCalls.Select(x => x.Number).ToList();
						List<string> modifiedNumbers = newEntity.ParallelCalls.Select(x => x.Number).ToList();

						// Example: stored numbers {100, 200} and new {200, 300}. Here 100 is
						// removed, 200 stays as the same row and 300 is added. The comparison is
						// exact string equality, so "100" and " 100" count as different numbers.
						foreach (ParallelCallEntity parallelCall in currentPCEntities)
						{
							if (!modifiedNumbers.Contains(parallelCall.Number))
							{
								context.ParallelCalls.Remove(parallelCall);
							}
						}

						// currentNumbers is not updated while adding. A number listed twice in
						// newEntity that is not yet stored is therefore added twice.
						foreach (string parallelNumber in modifiedNumbers)
						{
							if (!currentNumbers.Contains(parallelNumber))
							{
								ParallelCallEntity newNumber = new ParallelCallEntity()
								{
									UserId = userId,
									Number = parallelNumber,
									ForwardingEntity = currentEntity
								};

								currentEntity.ParallelCalls.Add(newNumber);
							}
						}

						// One SaveChanges covers the field copy, the removals and the additions,
						// so they are written in the same save.
						context.SaveChanges();
					}
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's numbers.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public ICollection<Number> GetNumbers(int userId)
		{
			// Gathers every internal number the user can reach and maps them: the user's own
			// numbers, each group's numbers, numbers substituted to a group, and numbers
			// substituted to the user. Nothing removes duplicates, so a number reachable by two
			// routes appears twice.
			ICollection<Number> numbers = new List<Number>();

			try
			{
				ConnectionManager.CreateDbConnection(this.ConnectionString);

				using (IPbxUserContext context = this.CreateContext())
				{
					UserEntity user = context.UserEntities.Find(userId);
					// A new list is made so that group and substituted numbers can be appended
					// without touching the user's tracked Numbers collection.
					List<InternalNumberEntity> internalNumbers = new List<InternalNumberEntity>(user.Numbers);
					List<int> groupIds = user.Memberships.Select(x => x.GroupId).ToList();
					Dictionary<int, string> membershipMapping = new Dictionary<int, string>();

					foreach (int groupId in groupIds)
					{
						// For each group, this step adds the group's own numbers, then the numbers
						// substituted to that group, then records the group's name for the owner
						// dictionary. A group id without a Group row gets a null name.
						internalNumbers.AddRange(context.InternalNumbers.Where(x => x.GroupId == groupId).ToList());

						foreach (SubstitutedNumberEntity substituteNumber in context.SubstitutedNumbers.Where(x => x.GroupId == groupId).ToList())
						{
							internalNumbers.AddRange(context.InternalNumbers.Where(x => x.InternalNumberId == substituteNumber.InternalNumberId).ToList());
						}

						membershipMapping[groupId] = context.Groups.Where(x => x.GroupId == groupId).Select(x => x.Name).FirstOrDefault();
					}

					foreach (SubstitutedNumberEntity substituteNumber in context.SubstitutedNumbers.Where(x => x.UserId == userId).ToList())
					{
						// SubstitutedNumbers is included here so that MapNumbers sees the
						// substitution entry carrying this UserId and classifies the number as
						// Substituted.
						internalNumbers.AddRange(context.InternalNumbers.Include(y => y.SubstitutedNumbers).Where(x => x.InternalNumberId == substituteNumber.InternalNumberId).ToList());
					}

					numbers = MapNumbers(context, internalNumbers, user.UserId, membershipMapping, user.Name);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}

			return numbers;
		}

		/// <summary>
		/// Returns user's grouos.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public ICollection<Group> GetGroups(int userId)
		{
			ICollection<Group> groups = new List<Group>();

			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					UserEntity user = context.UserEntities.Find(userId);
					// One Group per membership, taken from each membership's Group navigation.
					groups = MapGroups(user.Memberships);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}

			return groups;
		}

		/// <summary>
		/// Returns Users by GroupId.
		/// </summary>
		public ICollection<int> GetUsersInGroup(int groupId)
		{
			try
			{
				using (IPbxUserContext context = CreateContext())
				{
					// An unknown group id or a group without members gives an empty list, not
					// null.
					return context.Memberships.Where(x => x.GroupId == groupId).Select(x => x.UserId).ToList();
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns UserId bey internal Number
		/// </summary>
		/// <param name="internalId"></param>
		public ICollection<int> GetUsersWithInternal(int internalId)
		{
			// Resolves an internal number id to user ids. A number owned by a user yields just
			// that user; otherwise a group-owned number yields all of the group's members.
			int? userId;
			int? groupId;

			try
			{
				using (IPbxUserContext context = CreateContext())
				{
					// FirstOrDefault on the nullable projection gives null both for a missing row
					// and for a null column. An unknown id therefore falls through both checks and
					// ends in the empty list.
					userId = context.InternalNumbers.Where(x => x.InternalNumberId == internalId).Select(x => x.UserId).FirstOrDefault();

					if (userId != null)
					{
						// Example: number id 7 with UserId 12 returns [12]. The group lookup is
						// skipped even if GroupId is also set.
						return new List<int>(1) { (int)userId };
					}

					groupId = context.InternalNumbers.Where(x => x.InternalNumberId == internalId).Select(x => x.GroupId).FirstOrDefault();

					if (groupId != null)
					{
						return context.Memberships.Where(x => x.GroupId == groupId.Value).Select(x => x.UserId).ToList();
					}

					return new List<int>(0);
				}
			}
			catch (Exception ex)
			{
				throw this.HandleException(ex);
			}
		}

		/// <summary>
		/// Checks if the specified number is an internal number of the given site.
		/// </summary>
		/// <param name="number">The number to check.</param>
		public bool IsInternal(string number)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// The argument is trimmed but stored numbers are compared as they are, so "
					// 100 " matches a stored "100" but not a stored " 100".
					return context.InternalNumbers.Count(x => x.Number.Equals(number.Trim())) > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns fax configuration for a specified user.
		/// </summary>
		/// <param name="userId"> the user id</param>
		/// <returns></returns>
		public FaxConfiguration GetFaxConfiguration(int userId)
		{
			FaxConfiguration faxConfig = new FaxConfiguration();

			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// An empty FaxConfiguration is returned when the user has no fax row.
					FaxConfigurationEntity faxEntity = context.FaxConfigurations.Where(f => f.UserId == userId).FirstOrDefault();

					if (faxEntity != null)
					{
						faxConfig = MapFaxConfiguration(faxEntity);
					}
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}

			return faxConfig;
		}

		/// <summary>
		/// Update fax configuration
		/// </summary>
		/// <param name="userId"> the user id</param>
		/// <param name="faxConfiguration"> the fax config</param>
		/// <returns></returns>
		public bool PutFaxConfiguration(int userId, FaxConfiguration faxConfiguration)
		{
			// This check sits outside the try, so this ArgumentNullException reaches the caller
			// directly instead of passing through HandleException.
			if (faxConfiguration == null)
			{
				throw new ArgumentNullException("Argument 'faxConfiguration' is null.");
			}

			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					FaxConfigurationEntity faxEntity = context.FaxConfigurations.Where(f => f.UserId == userId).FirstOrDefault();

					// create new fax configuration
					if (faxEntity == null)
					{
						// A new fax row takes its InternalNumber from the first internal number
						// owned by the user, parsed as an int. A user without numbers, or whose
						// first number is not numeric, makes this line throw before anything is
						// added.
						int internalNumber = int.Parse(context.InternalNumbers.Where(i => i.UserId == userId).FirstOrDefault().Number);
						faxEntity = new FaxConfigurationEntity { UserId = userId, InternalNumber = internalNumber };
						context.FaxConfigurations.Add(faxEntity);
					}

					// Update, defined on the entity, applies the model for both new and existing
					// rows. The method returns true when SaveChanges wrote at least one row.
					faxEntity.Update(faxConfiguration);

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}


		/// <summary>
		/// Update forwarding.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="forwardingConfiguration">The forwarding configuration.</param>
		/// <returns></returns>
		public bool PutForwardingConfiguration(int userId, ForwardingConfiguration forwardingConfiguration)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Turns the three model forwardings back into the flag and number column pairs
					// that LoadForwardingConfiguration reads. It returns false without writing
					// when the user has no forwarding row. ParallelNumbers is reconciled the way
					// PutForwardingEntity does it: stored numbers missing from the request are
					// removed and new ones are added.
					ForwardingEntity currentEntity = context.Forwardings.Where(x => x.UserId == userId).FirstOrDefault();

					if (currentEntity != null)
					{
						currentEntity.EnableParallelCalls = forwardingConfiguration.IsParallelCallsEnabled;
						currentEntity.VoiceMailFile = forwardingConfiguration.AnnouncementFilename;
						currentEntity.MaxVoiceMailRecLen = forwardingConfiguration.MaxRecordLengthForVoiceMail;
						List<ParallelCallEntity> currentPCEntities = currentEntity.ParallelCalls.ToList();
						List<string> currentNumbers = currentEntity.ParallelCalls.Select(x => x.Number).ToList();

						foreach (ParallelCallEntity parallelCall in currentPCEntities)
						{
							if (!forwardingConfiguration.ParallelNumbers.Contains(parallelCall.Number))
							{
								context.ParallelCalls.Remove(parallelCall);
							}
						}

						foreach (string parallelNumber in forwardingConfiguration.ParallelNumbers)
						{
							if (!currentNumbers.Contains(parallelNumber))
							{
								ParallelCallEntity newNumber = new ParallelCallEntity()
								{
									UserId = userId,
									Number = parallelNumber,
									ForwardingEntity = currentEntity
								};
								currentEntity.ParallelCalls.Add(newNumber);
							}
						}

						// Disabled only clears the flag and leaves the stored number in place.
						// ToVoiceMail stores the literal "voicemail" as the number, which
						// LoadForwardingConfiguration recognises in any case to report ToVoiceMail
						// again. The switch has no default, so a state outside these three cases
						// changes nothing.
						switch (forwardingConfiguration.Unconditional.State)
						{
							case ForwardingState.Disabled:
								currentEntity.DefaultFwd = 0;
								break;
							case ForwardingState.Enabled:
								currentEntity.DefaultFwd = 1;
								currentEntity.DefaultFwdNum = forwardingConfiguration.Unconditional.Number;
								break;
							case ForwardingState.ToVoiceMail:
								currentEntity.DefaultFwd = 1;
								currentEntity.DefaultFwdNum = "voicemail";
								break;
						}

						switch (forwardingConfiguration.NoReply.State)
						{
							case ForwardingState.Disabled:
								currentEntity.FwdOnNoAnswer = 0;
								break;
							case ForwardingState.Enabled:
								currentEntity.FwdOnNoAnswer = 1;
								// Example: NoReply {State Enabled, Number "200", Timeout 20} sets
								// FwdOnNoAnswer to 1, FwdOnNoAnswerNumber to "200" and, below, the
								// timeout to 20.
								currentEntity.FwdOnNoAnswerNumber = forwardingConfiguration.NoReply.Number;
								break;
							case ForwardingState.ToVoiceMail:
								currentEntity.FwdOnNoAnswer = 1;
								currentEntity.FwdOnNoAnswerNumber = "voicemail";
								break;
						}
						// The timeout is written whatever the NoReply state is, including
						// Disabled.
						currentEntity.FwdOnNoAnswerTimeout = forwardingConfiguration.NoReply.Timeout;

						switch (forwardingConfiguration.Busy.State)
						{
							case ForwardingState.Disabled:
								currentEntity.FwdOnBusy = 0;
								break;
							case ForwardingState.Enabled:
								currentEntity.FwdOnBusy = 1;
								currentEntity.FwdOnBusyNumber = forwardingConfiguration.Busy.Number;
								break;
							case ForwardingState.ToVoiceMail:
								currentEntity.FwdOnBusy = 1;
								currentEntity.FwdOnBusyNumber = "voicemail";
								break;
						}

						// SaveChanges returns the number of rows written. A request that changes
						// no column therefore yields false even though the row exists.
						return context.SaveChanges() > 0;
					}
					return false;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's call configuration.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public CallConfiguration GetCallConfiguration(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					return LoadCallConfiguration(context, userId, UserProfiles.LineKeyListName.Mobile);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Update call configuration for given <param name="userId"> and <param name="callConfiguration">.
		/// </summary>
		public CallConfiguration PutCallConfiguration(int userId, CallConfiguration callConfiguration)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Only the three boolean flags and the line-key list can be changed. The
					// encryption type and the set of intrusion numbers must come back unchanged,
					// or an UnauthorizedAccessException is thrown. Because these checks run before
					// SaveChanges, a rejected request writes nothing, and the flags already set on
					// the entity are discarded with the context.
					CallConfigurationEntity callConfigurationEntity = context.CallConfigurations
						.Where(x => x.UserId == userId)
						.FirstOrDefault();

					if (callConfigurationEntity != null)
					{
						// The flags are stored as short values: Convert.ToInt16 turns true into 1
						// and false into 0. LoadCallConfiguration's Convert.ToBoolean turns any
						// non-zero value back into true.
						callConfigurationEntity.IsOwnNumberSuppressed = Convert.ToInt16(callConfiguration.IsOwnNumberSuppressed);
						callConfigurationEntity.IsRedialImmediatelyEnabled = Convert.ToInt16(callConfiguration.IsRedialImmediatelyEnabled);
						callConfigurationEntity.IsSecondCallEnabled = Convert.ToInt16(callConfiguration.IsSecondCallEnabled);

						if (callConfigurationEntity.DefaultMediaEncryptionType != (short)callConfiguration.DefaultMediaEncryptionType)
						{
							throw new UnauthorizedAccessException("Not allowed to change DefaultMediaEncryptionType.");
						}

						List<UserIntrusionNumberEntity> currentIntrusionNumberEntities = callConfigurationEntity.UserIntrusionNumbers.ToList();
						List<string> currentIntrusionNumbers = callConfigurationEntity.UserIntrusionNumbers.Select(x => x.Number).ToList();

						// Together the two loops require the stored and submitted numbers to form
						// the same set. Example: with stored {10, 20}, submitting {10} fails the
						// first loop on 20, submitting {10, 20, 30} fails the second loop on 30,
						// and {20, 10} passes. Duplicates in the submission pass as long as each
						// value is stored.
						foreach (UserIntrusionNumberEntity intrusionNumberEntity in currentIntrusionNumberEntities)
						{
							if (!callConfiguration.UserIntrusionNumbers.Contains(intrusionNumberEntity.Number))
							{
								throw new UnauthorizedAccessException("Not allowed to remove Numbers from UserIntrusionNumbers.");
							}
						}

						foreach (string intrusionNumber in callConfiguration.UserIntrusionNumbers)
						{
							if (!currentIntrusionNumbers.Contains(intrusionNumber))
							{
								throw new UnauthorizedAccessException("Not allowed to add Numbers to UserIntrusionNumbers.");
							}
						}
						
						// The entity is saved before the line keys, which UserProfiles then saves
						// on this same context. The reload returns the configuration as read from
						// that context afterwards.
						context.SaveChanges();
						UserProfiles.SaveLineKeyConfiguration(context, userId, UserProfiles.LineKeyListName.Mobile, callConfiguration.LineKeyConfiguration);
						return LoadCallConfiguration(context, userId, UserProfiles.LineKeyListName.Mobile);
					}

					// A missing call configuration row is raised as an exception rather than
					// returned as false, and it still passes through HandleException.
					throw new SystemException(string.Format("Reference to the CallConfiguration of the user {0} is missing.", userId));
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's cti configuration.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public CtiConfiguration GetCtiConfiguration(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					bool use3pccAllowed;
					// The 3PCC flag is computed but dropped here; GetUse3pccAllowed returns it on
					// its own.
					return LoadCtiConfiguration(context, userId, out use3pccAllowed);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns use3pccAllowed flag.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public bool GetUse3pccAllowed(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// FirstOrDefault on the nullable projection gives null both when the user has
					// no CTI row and when the column is null. Both cases return false.
					bool? use3pccAllowed =
						context.CtiConfigurations.Where(x => x.UserId == userId).Select(x => x.Use3pccAllowed).FirstOrDefault();
					if (use3pccAllowed != null)
					{
						return (bool)use3pccAllowed;
					}

					return false;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Update cti configuration for given <param name="userId"> and <param name="ctiConfiguration">.
		/// </summary>
		public bool PutCtiConfiguration(int userId, CtiConfiguration ctiConfiguration)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Upsert: a missing CTI row is created for the user. Only ControlledNumber,
					// IsDeliveryTo3pccEnabled and UseAsSystemPhone are taken from the request, so
					// this call never changes Use3pccAllowed.
					CtiConfigurationEntity ctiConfigurationEntity = context.CtiConfigurations.Where(x => x.UserId == userId).FirstOrDefault();

					if (ctiConfigurationEntity == null)
					{
						ctiConfigurationEntity = new CtiConfigurationEntity
						{
							UserId = userId
						};

						context.CtiConfigurations.Add(ctiConfigurationEntity);
					}

					ctiConfigurationEntity.ControlledNumber = ctiConfiguration.ControlledNumber;
					ctiConfigurationEntity.IsDeliveryTo3pccEnabled = ctiConfiguration.IsDeliveryTo3pccEnabled;
					ctiConfigurationEntity.UseAsSystemPhone = ctiConfiguration.UseAsSystemPhone;

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's chat configuration.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public ChatConfiguration GetChatConfiguration(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					return LoadChatConfiguration(context, userId);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		private static ChatConfiguration LoadChatConfiguration(IPbxUserContext context, int userId)
		{
			// Callers never get null. A user without a chat row gets a new ChatConfiguration with
			// ChatUserId at its default.
			ChatConfiguration chatConfiguration = new ChatConfiguration();

			ChatConfigurationEntity entity = context.ChatConfiguration
				.Where(x => x.UserId == userId).FirstOrDefault();
			if (entity == null)
			{
				return chatConfiguration;
			}

			chatConfiguration.ChatUserId = entity.ChatUserId;

			return chatConfiguration;
		}

		/// <summary>
		/// Update chat configuration for given <param name="userId"> and <param name="chatConfiguration">.
		/// </summary>
		public bool PutChatConfiguration(int userId, ChatConfiguration chatConfiguration)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Upsert keyed by UserId; ChatUserId is the only value copied.
					ChatConfigurationEntity chatEntity = context.ChatConfiguration
						.Where(x => x.UserId == userId).FirstOrDefault();

					if (chatEntity == null)
					{
						chatEntity = new ChatConfigurationEntity
						{
							UserId = userId
						};

						context.ChatConfiguration.Add(chatEntity);
					}

					chatEntity.ChatUserId = chatConfiguration.ChatUserId;

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Delete chat configuration for given <param name="userId">.
		/// </summary>
		public bool DeleteChatConfiguration(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Unlike the Put methods, a missing row counts as an error. It raises
					// UserDbException with UserIdEntryDoesNotExist, which is passed on through
					// HandleException.
					ChatConfigurationEntity chatEntity = context.ChatConfiguration.Where(x => x.UserId == userId).FirstOrDefault();

					if (chatEntity == null)
					{
						throw new UserDbException(UserDbException.Err.UserIdEntryDoesNotExist, "User has no chat configuration");
					}

					context.ChatConfiguration.Remove(chatEntity);

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's remote inquiry configuration.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public RemoteInquiryConfiguration GetRemoteInquiryConfiguration(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					return LoadRemoteInquiryConfiguration(context, userId);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Update remote inquiry configuration for given <param name="userId"> and <param name="remoteInquiryConfiguration">.
		/// </summary>
		public bool PutRemoteInquiryConfiguration(int userId, RemoteInquiryConfiguration remoteInquiryConfiguration)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Updates an existing row only and returns false if there is none. The PIN
					// passes through SCrypt.EncryptDES before it is stored, and
					// LoadRemoteInquiryConfiguration applies DecryptDES on the way out, so the
					// model carries the value as it was before EncryptDES.
					RemoteInquiryConfigurationEntity remoteInquiryConfigurationEntity = context.RemoteInquiryConfigurations.Where(x => x.UserId == userId).FirstOrDefault();

					if (remoteInquiryConfigurationEntity != null)
					{
						SCrypt crypt = new SCrypt();

						remoteInquiryConfigurationEntity.Enabled = remoteInquiryConfiguration.Enabled;
						remoteInquiryConfigurationEntity.UsePIN = remoteInquiryConfiguration.UsePIN;
						// The PIN goes through EncryptDES whatever UsePIN says, and a null or
						// empty PIN is passed in as it is. What EncryptDES returns for it decides
						// whether the load side later reports PIN as null.
						remoteInquiryConfigurationEntity.PIN = crypt.EncryptDES(remoteInquiryConfiguration.PIN);

						return context.SaveChanges() > 0;
					}

					return false;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's remote inquiry credentials.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public RemoteInquiryCredentials GetRemoteInquiryCredentials(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					return LoadRemoteInquiryCredentials(context, userId);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's remote inquiry credentials entity.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public RemoteInquiryCredentialsEntity GetRemoteInquiryCredentialsEntity(int userId)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Returns the stored entity with Password still as EncryptDES produced it.
					// GetRemoteInquiryCredentials returns the model with DecryptDES applied
					// instead.
					return context.RemoteInquiryCredentials.FirstOrDefault(x => x.UserId == userId);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Update remote inquiry credentials for given <param name="userId"> and <param name="remoteInquiryCredentials">.
		/// </summary>
		public bool PutRemoteInquiryCredentials(int userId, RemoteInquiryCredentials remoteInquiryCredentials)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Follows the same pattern as the remote inquiry configuration: it only
					// updates, returns false when the row is missing, and passes the password
					// through EncryptDES. All six fields are overwritten with the request's
					// values, nulls included.
					RemoteInquiryCredentialsEntity remoteInquiryCredentialsEntity = context.RemoteInquiryCredentials.Where(x => x.UserId == userId).FirstOrDefault();

					if (remoteInquiryCredentialsEntity != null)
					{
						SCrypt crypt = new SCrypt();

						remoteInquiryCredentialsEntity.UserName = remoteInquiryCredentials.UserName;
						remoteInquiryCredentialsEntity.Password = crypt.EncryptDES(remoteInquiryCredentials.Password);
						remoteInquiryCredentialsEntity.Folder = remoteInquiryCredentials.Folder;
						remoteInquiryCredentialsEntity.ServerName = remoteInquiryCredentials.ServerName;
						remoteInquiryCredentialsEntity.UseSsl = remoteInquiryCredentials.UseSsl;
						remoteInquiryCredentialsEntity.UseFromAddress = remoteInquiryCredentials.UseFromAddress;

						return context.SaveChanges() > 0;
					}

					return false;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns tenant.
		/// </summary>
		/// <param name="siteId">The site-id.</param>
		/// <param name="userId">The user ID.</param>
		/// <returns>The tenant or null if tenant does not exist.</returns>
		public Tenant GetTenant(int siteId, int userId)
		{
			// Only checks that the user exists and then builds the same placeholder tenant GetUser
			// uses. An InvalidOperationException from Find returns null here without being traced.
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					try
					{
						if (context.UserEntities.Find(userId) == null)
						{
							return null;
						}
					}
					catch (InvalidOperationException)
					{
						return null;
					}

					return new Tenant()
					{
						DomainName = string.Empty,
						Name = string.Empty,
						ResellerName = string.Empty,
						TenantId = 0,
						SiteId = siteId,
					};
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns a feature profile.
		/// </summary>
		public FeatureProfile GetFeatureProfile(int userId)
		{
			// Maps every feature of the profile with MapFeature and applies no license filter.
			// MapFeature throws SSystemCodeException for a GUID it does not know, whereas the
			// licensed overload skips such GUIDs.
			try
			{
				ConnectionManager.CreateDbConnection(this.ConnectionString);

				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					UserEntity userEntity = null;
					try
					{
						userEntity = context.UserEntities.Find(userId);
					}
					catch (InvalidOperationException)
					{
						return null;
					}

					if (userEntity == null)
					{
						return null;
					}

					FeatureProfile featureProfile = context.FeatureProfiles.Where(x => x.FeatureProfileId == userEntity.FeatureProfileId).FirstOrDefault();
					// The mapped list replaces whatever EnabledFeatures the fetched profile held.
					featureProfile.EnabledFeatures = GetFeatureList(context.FeatureEntities.Where(x => x.FeatureProfileId == userEntity.FeatureProfileId).ToList());

					return featureProfile;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns the user's feature list.
		/// </summary>
		public ICollection<Feature> GetUserFeatureList(int userId, out int featureProfileId)
		{
			try
			{
				ConnectionManager.CreateDbConnection(this.ConnectionString);

				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					// FirstOrDefault gives 0 when the user does not exist, so the out value is 0
					// and the feature query then looks for profile 0.
					featureProfileId = context.UserEntities.Where(x => x.UserId == userId).Select(x => x.FeatureProfileId).FirstOrDefault();
					// The value is copied to a local because C# does not allow an out parameter to
					// be used inside a lambda.
					int featureProfileIdLocalScope = featureProfileId;
					return GetFeatureList(context.FeatureEntities.Where(x => x.FeatureProfileId == featureProfileIdLocalScope).ToList());
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns a feature profile.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="licensedFeatures">Licensed Feature List.</param>
		/// <returns></returns>
		public FeatureProfile GetFeatureProfile(int userId, ICollection<Guid> licensedFeatures)
		{
			try
			{
				// This licensed variant of GetFeatureProfile skips the ConnectionManager call.
				// Unlicensed or unknown feature GUIDs are dropped without error.
				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					UserEntity userEntity = null;
					try
					{
						userEntity = context.UserEntities.Find(userId);
					}
					catch (InvalidOperationException)
					{
						return null;
					}

					if (userEntity == null)
					{
						return null;
					}

					FeatureProfile featureProfile = context.FeatureProfiles.Where(x => x.FeatureProfileId == userEntity.FeatureProfileId).FirstOrDefault();
					featureProfile.EnabledFeatures = GetFeatureList(context.FeatureEntities.Where(x => x.FeatureProfileId == userEntity.FeatureProfileId).ToList(), licensedFeatures);

					return featureProfile;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns the feature info list.
		/// </summary>
		public ICollection<FeatureInfo> GetFeatureInfoList()
		{
			try
			{
				ConnectionManager.CreateDbConnection(this.ConnectionString);

				using (IPbxUserContext context = this.CreateContext())
				{
					// Every FeatureList row is converted, so a single unknown GUID makes
					// MapFeature throw and the whole call fails through HandleException.
					return GetFeatureInfoList(context.FeatureList.ToList());
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		private static ICollection<FeatureInfo> GetFeatureInfoList(ICollection<FeatureListEntry> featureEntries)
		{
			// Name fills both Name and DisplayName, and FeatureGuid keeps the raw id next to the
			// mapped enum value.
			List<FeatureInfo> list = new List<FeatureInfo>(featureEntries.Count);

			foreach (FeatureListEntry featureEntity in featureEntries)
			{
				FeatureInfo featureInfo = new FeatureInfo()
				{
					FeatureID = MapFeature(featureEntity.FeatureID),
					FeatureGuid = featureEntity.FeatureID,
					Name = featureEntity.Name,
					DisplayName = featureEntity.Name,
					Description = featureEntity.Description
				};

				list.Add(featureInfo);
			}

			return list;
		}

		private static ICollection<Feature> GetFeatureList(ICollection<FeatureEntity> featureEntityList)
		{
			// The output follows the input rows one to one, in order, duplicates included.
			List<Feature> featureList = new List<Feature>(featureEntityList.Count);

			foreach (FeatureEntity featureEntity in featureEntityList)
			{
				featureList.Add(MapFeature(featureEntity.FeatureId));
			}

			return featureList;
		}

		private static Feature MapFeature(Guid featureId)
		{
			// Compares the id against each known feature GUID in turn and returns the first match;
			// an id that matches none reaches the throw at the end. A new Feature member needs a
			// branch here and another in the licensed GetFeatureList, which uses the same pairs
			// but skips unknown ids.
			if (featureId == FeatureListBase.SClFeatureBasicFunctionality)
			{
				return Feature.BasicFunctionality;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexCTI)
			{
				return Feature.VelvodexCTI;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexFax)
			{
				return Feature.VelvodexFax;
			}

			if (featureId == FeatureListBase.SClFeatureOptionPackVelvodexVoicemail)
			{
				return Feature.OptionPackVelvodexVoicemail;
			}

			if (featureId == FeatureListBase.SClFeatureOptionPackVelvodexRecord)
			{
				return Feature.OptionPackVelvodexRecord;
			}

			if (featureId == FeatureListBase.SClFeatureCallRouting)
			{
				return Feature.CallRouting;
			}

			if (featureId == FeatureListBase.SClFeatureOptionPackVelvodexECR)
			{
				return Feature.OptionPackVelvodexECR;
			}

			if (featureId == FeatureListBase.SClFeatureConferencing)
			{
				return Feature.Conferencing;
			}

			if (featureId == FeatureListBase.SClFeatureThirdPartyVelvodexPhone)
			{
				return Feature.ThirdPartyVelvodexPhone;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexPhoneDCF)
			{
				return Feature.VelvodexPhoneDCF;
			}

			if (featureId == FeatureListBase.SClFeatureOptionPackVelvodexMonitor)
			{
				return Feature.OptionPackVelvodexMonitor;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexMobile)
			{
				return Feature.VelvodexMobile;
			}

			if (featureId == FeatureListBase.SClFeatureOptionPackLotusNotesAccess)
			{
				return Feature.OptionPackLotusNotesAccess;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexPlusVisualContacts)
			{
				return Feature.VelvodexPlusVisualContacts;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexPlusDATEV)
			{
				return Feature.VelvodexPlusDATEV;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexPlusVisualApps)
			{
				return Feature.VelvodexPlusVisualApps;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexPlusVisualGroupsStandard)
			{
				return Feature.VelvodexPlusVisualGroupsStandard;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexPlusVisualGroupsEnhanced)
			{
				return Feature.VelvodexPlusVisualGroupsEnhanced;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexCTIPlus)
			{
				return Feature.VelvodexCTIPlus;
			}

			if (featureId == FeatureListBase.SClFeatureVelvodexSkypeConnector)
			{
				return Feature.VelvodexSkypeConnector;
			}

			if (featureId == FeatureListBase.SClUserFeatureVelvodexPlusVisualGroupsStandard)
			{
				return Feature.UserFeatureVelvodexPlusVisualGroupsStandard;
			}

			if (featureId == FeatureListBase.SClUserFeatureVelvodexPlusVisualGroupsEnhanced)
			{
				return Feature.UserFeatureVelvodexPlusVisualGroupsEnhanced;
			}

			// The message carries the GUID, so the exception shows which feature had no mapping.
			throw new SSystemCodeException(string.Format("Missing Feature Mapping for REST Client API: {0}", featureId));
		}

		/// <summary>
		/// Returns the user's licensed feature list.
		/// </summary>
		public ICollection<Feature> GetUserFeatureList(int userId, out int featureProfileId, ICollection<Guid> licensedFeatures)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					// Same lookup as the unlicensed overload, including 0 for an unknown user, but
					// the list passes through the license filter.
					featureProfileId = context.UserEntities.Where(x => x.UserId == userId).Select(x => x.FeatureProfileId).FirstOrDefault();
					int featureProfileIdLocalScope = featureProfileId;
					return GetFeatureList(context.FeatureEntities.Where(x => x.FeatureProfileId == featureProfileIdLocalScope).ToList(), licensedFeatures);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns the licensed feature list of a feature profile.
		/// </summary>
		/// <param name="featureProfileId">The feature profile ID.</param>
		/// <param name="licensedFeatures">Licensed Feature List.</param>
		/// <returns></returns>
		public ICollection<Feature> GetFeatureList(int featureProfileId, ICollection<Guid> licensedFeatures)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					// Works directly on a profile id without looking up a user. An id without
					// feature rows gives an empty list.
					return GetFeatureList(context.FeatureEntities.Where(x => x.FeatureProfileId == featureProfileId).ToList(), licensedFeatures);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's favorites.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="index">The optional index.</param>
		/// <param name="name">The favorite-list name.</param>
		/// <returns></returns>
		public ICollection<Favorite> GetFavorites(int userId, string index, FavoriteListName name)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// A null or empty index returns the whole list. Otherwise Convert.ToInt32
					// parses it: a non-numeric index throws FormatException into HandleException,
					// and a numeric one gives at most the one favorite at that position.
					if (string.IsNullOrEmpty(index))
					{
						return LoadFavorites(context, userId, name);
					}

					return LoadFavoritesWithIndex(context, userId, Convert.ToInt32(index), name);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's favorite.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="favoriteId">The favorite ID.</param>
		/// <param name="name">The favorite-list name.</param>
		/// <returns>The favorite or null if favorite not present.</returns>
		public Favorite GetFavorite(int userId, int favoriteId, FavoriteListName name)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Lists are matched by user and by name.ToString(), so the enum member's name
					// is the text compared with the Name column.
					FavoriteListEntity list = context.FavoriteLists.Where(x => (x.UserId == userId && x.Name == name.ToString())).FirstOrDefault();

					if (list == null)
					{
						return null;
					}

					// The favorite is searched for among this list's Favorites only. An id
					// belonging to another user's list is not found, and the method returns null.
					FavoriteEntity favoriteEntity = list.Favorites.Where(x => x.FavoriteId == favoriteId).FirstOrDefault();

					if (favoriteEntity == null)
					{
						return null;
					}

					return MapFavorite(favoriteEntity);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Update favorites.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="favorites">The modified favorites.</param>
		/// <param name="name">The favorite-list name.</param>
		/// <returns></returns>
		public bool PutFavorites(int userId, ICollection<Favorite> favorites, FavoriteListName name)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Replaces the user's favorite list with the submitted set, matching favorites
					// by Index rather than FavoriteId. An entry at the same index is updated, an
					// unknown index gets a new entry with DeleteForDial true, and stored entries
					// whose index was not submitted are deleted. A missing list is created first,
					// with Created and Updated set to the current UTC time.
					FavoriteListEntity list = context.FavoriteLists.Where(x => (x.UserId == userId && x.Name == name.ToString())).FirstOrDefault();

					// create new one if necessary
					if (list == null)
					{
						list = new FavoriteListEntity()
						{
							Name = name.ToString(),
							UserId = userId,
							Created = DateTime.UtcNow,
							Updated = DateTime.UtcNow
						};

						context.FavoriteLists.Add(list);
					}
					else
					{
						// An existing list only has Updated refreshed; Created keeps its stored
						// value.
						list.Updated = DateTime.UtcNow;
					}

					// Update existing or add new favorites.
					List<int> existingFavoriteIds = new List<int>();
					foreach (Favorite modifiedFavorite in favorites)
					{
						// The search runs in memory over list.Favorites, which also holds the
						// entries added earlier in this loop. Two submitted favorites with the
						// same Index therefore end up in one entry carrying the last one's values.
						FavoriteEntity entity = list.Favorites.Where(x => x.Index == modifiedFavorite.Index).FirstOrDefault();
						if (entity == null)
						{
							entity = new FavoriteEntity()
							{
								Index = modifiedFavorite.Index,
								DeleteForDial = true
							};
							list.Favorites.Add(entity);
						}

						entity.Number = modifiedFavorite.Number;
						entity.Label = modifiedFavorite.Label;
						entity.IsDialImmediatelyEnabled = modifiedFavorite.IsDialImmediatelyEnabled;
						entity.IsDirectCallEnabled = modifiedFavorite.IsDirectCallEnabled;

						// With an employee, EmployeeType is set to EntityUser, the value
						// MapFavorite checks before it rebuilds the Employee. Without one,
						// EmployeeId and SiteId are zeroed.
						if (modifiedFavorite.Employee != null)
						{
							entity.EmployeeId = modifiedFavorite.Employee.EmployeeId;
							entity.SiteId = modifiedFavorite.Employee.SiteId;
							entity.EmployeeType = QualilifiedEntityType.EntityUser;
						}
						else
						{
							entity.EmployeeId = 0;
							entity.SiteId = 0;
						}

						// Only stored entries have an id above 0. A new entry keeps 0 until
						// SaveChanges, so it is neither recorded here nor selected by the deletion
						// below.
						if (entity.FavoriteId > 0)
						{
							existingFavoriteIds.Add(entity.FavoriteId);
						}
					}

					// Delete obsolete. The favorites with id == 0 are the new ones.
					List<FavoriteEntity> removedFavorites = list.Favorites.Where(x => x.FavoriteId > 0 && !existingFavoriteIds.Contains(x.FavoriteId)).ToList();
					// Example: stored ids 5 at index 1 and 6 at index 2, with indexes 1 and 3
					// submitted. Id 5 is updated and recorded, a new entry with id 0 is added for
					// index 3, and id 6 is removed. An empty submission removes every stored
					// favorite.
					context.Favorites.RemoveRange(removedFavorites);

					// MaxFavoriteCount is taken from the Favorites collection as it stands after
					// the removal call, just before saving.
					list.MaxFavoriteCount = list.Favorites.Count;

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Update favorite.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="favoriteId">The favorite ID.</param>
		/// <param name="favorite">The modified favorite.</param>
		/// <param name="name">The favorite-list name.</param>
		/// <returns></returns>
		public bool PutFavorite(int userId, int favoriteId, Favorite favorite, FavoriteListName name)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// Updates one favorite by FavoriteId and returns false, not an exception, when
					// the list or the favorite is missing. Index is left as it is, so the favorite
					// keeps its position.
					FavoriteListEntity list = context.FavoriteLists.Where(x => (x.UserId == userId && x.Name == name.ToString())).FirstOrDefault();

					if (list == null)
					{
						return false;
					}

					FavoriteEntity entity = list.Favorites.Where(x => x.FavoriteId == favoriteId).FirstOrDefault();

					if (entity == null)
					{
						return false;
					}

					entity.Number = favorite.Number;
					entity.Label = favorite.Label;
					entity.IsDialImmediatelyEnabled = favorite.IsDialImmediatelyEnabled;
					entity.IsDirectCallEnabled = favorite.IsDirectCallEnabled;

					if (favorite.Employee != null)
					{
						entity.EmployeeId = favorite.Employee.EmployeeId;
						entity.SiteId = favorite.Employee.SiteId;
						entity.EmployeeType = QualilifiedEntityType.EntityUser;
					}
					else
					{
						entity.EmployeeId = 0;
						entity.SiteId = 0;
					}

					list.MaxFavoriteCount = list.Favorites.Count;
					list.Updated = DateTime.UtcNow;

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Delete favorite.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		/// <param name="favoriteId">The favorite ID.</param>
		/// <param name="name">The favorite-list name.</param>
		/// <returns></returns>
		public bool DeleteFavorite(int userId, int favoriteId, FavoriteListName name)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					// A missing list or favorite raises UserDbException with
					// UserIdEntryDoesNotExist, whereas PutFavorite returns false in the same
					// situations.
					FavoriteListEntity list = context.FavoriteLists.Where(x => (x.UserId == userId && x.Name == name.ToString())).FirstOrDefault();

					if (list == null)
					{
						throw new UserDbException(UserDbException.Err.UserIdEntryDoesNotExist, "User has no favorite list.");
					}

					FavoriteEntity entity = list.Favorites.Where(x => x.FavoriteId == favoriteId).FirstOrDefault();

					if (entity == null)
					{
						throw new UserDbException(UserDbException.Err.UserIdEntryDoesNotExist, string.Format("Favorite with Id:{0} doesn't exist.", favoriteId));
					}

					context.Favorites.Remove(entity);
					list.MaxFavoriteCount = list.Favorites.Count;
					list.Updated = DateTime.UtcNow;

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Names of the favorite lists: default or mobile.
		/// </summary>
		public enum FavoriteListName
		{
			/// <summary>
			/// The member names are stored as text in the favorite list Name column through
			/// ToString, so renaming a member changes which stored lists it matches. The @ prefix
			/// allows the C# keyword default as a member name, and ToString yields "default".
			/// </summary>
			@default = 0,
			mobile,
			Favorites
		};

		/// <summary>
		/// Update presence configuration for given <param name="userId"> and <param name="presenceConfiguration">.
		/// </summary>
		public bool PutPresenceConfiguration(int userId, PresenceConfiguration presenceConfiguration)
		{
			try
			{
				using (IPbxUserContext context = this.CreateContext())
				{
					UserEntity user = null;

					// Where and FirstOrDefault are used instead of Find, so an unknown id simply
					// gives null and the method returns false without writing.
					user = context.UserEntities.Where(x => x.UserId == userId).FirstOrDefault();
					if (user == null)
					{
						return false;
					}

					// The presence row is upserted with all six fields. The user row's
					// LoginDeviceType change below goes out in the same SaveChanges.
					UserPresenceEntity entity = context.PresenceConfiguration.Where(x => x.UserId == userId).FirstOrDefault();
					if (entity == null)
					{
						entity = new UserPresenceEntity()
						{
							UserId = userId,
							AppointmentExpirationDate = presenceConfiguration.AppointmentExpiration,
							AppointmentText = presenceConfiguration.AppointmentText,
							AwayText = presenceConfiguration.AwayText,
							DoNotDisturb = presenceConfiguration.DoNotDisturb,
							ExpirationDate = presenceConfiguration.Expiration,
							IsAway = presenceConfiguration.IsAway
						};

						context.PresenceConfiguration.Add(entity);
					}
					else
					{
						entity.AppointmentExpirationDate = presenceConfiguration.AppointmentExpiration;
						entity.AppointmentText = presenceConfiguration.AppointmentText;
						entity.AwayText = presenceConfiguration.AwayText;
						entity.DoNotDisturb = presenceConfiguration.DoNotDisturb;
						entity.ExpirationDate = presenceConfiguration.Expiration;
						entity.IsAway = presenceConfiguration.IsAway;
					}

					// The WinRt flag is masked off before storing: the value is cast to byte and
					// ANDed with the complement of WinRt. A value of X | WinRt is stored as X, and
					// X without WinRt stays unchanged.
					user.LoginDeviceType = (byte)((byte)presenceConfiguration.LoginDeviceType & ~(byte)LoginDeviceType.WinRt);

					return context.SaveChanges() > 0;
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		/// <summary>
		/// Returns user's presence configuration.
		/// </summary>
		/// <param name="userId">The user ID.</param>
		public PresenceConfiguration GetPresenceConfiguration(int userId)
		{
			try
			{
				// Returns null for an unknown user, tracing an InvalidOperationException from Find
				// first, as GetUser does. A user without a presence row still gets a default
				// configuration.
				using (IPbxUserContext context = this.CreateContext())
				{
					context.Configuration.AutoDetectChangesEnabled = false;

					UserEntity userEntity = null;
					try
					{
						userEntity = context.UserEntities.Find(userId);
					}
					catch (InvalidOperationException ex)
					{
						classTrace.TraceException(ex, true);
						return null;
					}

					if (userEntity == null)
					{
						return null;
					}

					return LoadPresenceConfiguration(context, userEntity);
				}
			}
			catch (Exception e)
			{
				throw HandleException(e);
			}
		}

		private static ICollection<Group> MapGroups(ICollection<MembershipEntity> collection)
		{
			// One Group per membership, in the order of the collection, read from each
			// membership's Group navigation property.
			List<Group> groupEntries = new List<Group>();

			foreach (MembershipEntity membershipEntity in collection)
			{
				groupEntries.Add(membershipEntity.Group);
			}

			return groupEntries;
		}

		private static ICollection<Number> MapNumbers(IPbxUserContext context, ICollection<InternalNumberEntity> collection, int userId, Dictionary<int, string> groupIds, string userName)
		{
			// Classifies each number by the first rule that fits: a positive GroupId makes it
			// Member; a substitution entry for userId, or for one of the groups in groupIds, makes
			// it Substituted; the fax flag makes it FaxReceipt; anything else is Default. The
			// owner starts as userName and is replaced for Member and Substituted numbers.
			List<Number> numbers = new List<Number>(collection.Count);

			foreach (InternalNumberEntity internalNumberEntity in collection)
			{
				string numberOwner = userName;
				NumberType numberType = NumberType.Default;

				if (internalNumberEntity.GroupId != null && internalNumberEntity.GroupId > 0)
				{
					numberType = NumberType.Member;
					// TryGetValue sets numberOwner to null when the group id is missing from the
					// dictionary. Example: GroupId 4 with groupIds {4: "Sales"} gives Owner
					// "Sales" and Type Member, while GroupId 9 gives Owner null.
					groupIds.TryGetValue((int)internalNumberEntity.GroupId, out numberOwner);
				}
				else if (internalNumberEntity.SubstitutedNumbers != null && internalNumberEntity.SubstitutedNumbers.Count(x => x.UserId == userId) > 0)
				{
					// The owner of a substituted number is resolved from the number's text through
					// GetInternalNumberOwner, not from this entity's ids.
					numberOwner = GetInternalNumberOwner(context, internalNumberEntity.Number);
					numberType = NumberType.Substituted;
				}
				else if (internalNumberEntity.SubstitutedNumbers != null && internalNumberEntity.SubstitutedNumbers.Count(x => x.GroupId != null && groupIds.ContainsKey((int)x.GroupId)) > 0)
				{
					// Reached for numbers substituted to one of the groups whose ids are keys of
					// groupIds rather than to the user directly.
					numberOwner = GetInternalNumberOwner(context, internalNumberEntity.Number);
					numberType = NumberType.Substituted;
				}
				else if (internalNumberEntity.IsFaxNumber)
				{
					numberType = NumberType.FaxReceipt;
				}

				// Public numbers are copied in the order of the entity's PublicNumbers collection.
				// A number without any gets an empty list, not null.
				List<string> publicNumbers = new List<string>();
				foreach (PublicNumberEntity publicNumberEntity in internalNumberEntity.PublicNumbers)
				{
					publicNumbers.Add(publicNumberEntity.Number);
				}

				Number number = new Number()
				{
					InternalNumber = internalNumberEntity.Number,
					Owner = numberOwner,
					Type = numberType,
					PublicNumbers = publicNumbers
				};

				numbers.Add(number);
			}

			return numbers;
		}

		private static string GetInternalNumberOwner(IPbxUserContext context, string number)
		{
			// Looks the number up by its text and takes the first match. A group owner wins over a
			// user owner when both ids are set, and null is returned when the number is unknown or
			// has neither id.
			InternalNumberEntity internalNumber = context.InternalNumbers.Where(x => x.Number == number).FirstOrDefault();
			if (internalNumber == null)
			{
				return null;
			}

			if (internalNumber.GroupId != null)
			{
				return context.Groups.Where(x => x.GroupId == internalNumber.GroupId.Value).Select(x => x.Name).FirstOrDefault();
			}

			if (internalNumber.UserId != null)
			{
				return context.UserEntities.Where(x => x.UserId == (int)internalNumber.UserId).Select(x => x.Name).FirstOrDefault();
			}

			return null;
		}

		/// <summary>
		/// Maps fax configuration entity to fax configuration
		/// </summary>
		/// <param name="faxConfigurationEntity">The fax configuration entity</param>
		/// <returns>The fax configuration</returns>
		public static FaxConfiguration MapFaxConfiguration(FaxConfigurationEntity faxConfigurationEntity)
		{
			// Null input gives an empty FaxConfiguration; otherwise FaxStationId is the only value
			// copied.
			FaxConfiguration faxConfiguration = new FaxConfiguration();

			if (faxConfigurationEntity != null)
			{
				faxConfiguration.FaxStationId = faxConfigurationEntity.FaxStationId;
			}

			return faxConfiguration;
		}

		private static Favorite MapFavorite(FavoriteEntity favoriteEntity)
		{
			Favorite favorite = new Favorite()
			{
				FavoriteId = favoriteEntity.FavoriteId,
				Index = favoriteEntity.Index,
				Number = favoriteEntity.Number,
				Label = favoriteEntity.Label,
				IsDialImmediatelyEnabled = favoriteEntity.IsDialImmediatelyEnabled,
				IsDirectCallEnabled = favoriteEntity.IsDirectCallEnabled,
			};

			// An Employee is attached only when EmployeeType is EntityUser. Otherwise Employee
			// keeps its default even if EmployeeId is set.
			if (favoriteEntity.EmployeeType == QualilifiedEntityType.EntityUser)
			{
				favorite.Employee = new Employee()
				{
					EmployeeId = favoriteEntity.EmployeeId,
					SiteId = favoriteEntity.SiteId
				};
			}

			return favorite;
		}

		private static ICollection<Favorite> LoadFavorites(IPbxUserContext context, int userId, FavoriteListName name)
		{
			List<Favorite> favorites = new List<Favorite>();
			// An absent list gives an empty collection. The order is that of the list's Favorites
			// collection; nothing sorts by Index.
			FavoriteListEntity list = context.FavoriteLists.Where(x => (x.UserId == userId && x.Name == name.ToString())).FirstOrDefault();

			if (list != null)
			{
				foreach (FavoriteEntity favoriteEntity in list.Favorites)
				{
					Favorite favorite = MapFavorite(favoriteEntity);
					favorites.Add(favorite);
				}
			}

			return favorites;
		}

		private static ICollection<Favorite> LoadFavoritesWithIndex(IPbxUserContext context, int userId, int index, FavoriteListName name)
		{
			List<Favorite> favorites = new List<Favorite>();
			FavoriteListEntity list = context.FavoriteLists.Where(x => (x.UserId == userId && x.Name == name.ToString())).FirstOrDefault();

			if (list != null)
			{
				// Returns at most one favorite: the first one with the requested Index.
				FavoriteEntity favoriteEntity = list.Favorites.Where(x => x.Index == index).FirstOrDefault();
				if (favoriteEntity != null)
				{
					Favorite favorite = MapFavorite(favoriteEntity);
					favorites.Add(favorite);
				}
			}

			return favorites;
		}

		private static ForwardingConfiguration LoadForwardingConfiguration(IPbxUserContext context, int userId)
		{
			// Each forwarding is derived from a flag column and a number column: a flag of null or
			// 0 means Disabled, otherwise "voicemail" in any case means ToVoiceMail, otherwise
			// Enabled. Example: DefaultFwd 1 with DefaultFwdNum "VoiceMail" gives Unconditional
			// ToVoiceMail, while DefaultFwd 0 gives Disabled and still returns the stored number.
			// Without a row, all three are Disabled with empty numbers.
			ForwardingConfiguration forwardingConfiguration = new ForwardingConfiguration();

			ForwardingEntity forwardingEntity = context.Forwardings.Where(x => x.UserId == userId).FirstOrDefault();

			if (forwardingEntity != null)
			{
				forwardingConfiguration.IsParallelCallsEnabled = forwardingEntity.EnableParallelCalls;
				forwardingConfiguration.AnnouncementFilename = forwardingEntity.VoiceMailFile;
				forwardingConfiguration.MaxRecordLengthForVoiceMail = forwardingEntity.MaxVoiceMailRecLen;
				// ParallelNumbers and the other three values are set only when a row exists;
				// otherwise they keep the model's defaults.
				forwardingConfiguration.ParallelNumbers = forwardingEntity.ParallelCalls.Select(x => x.Number).ToList();
			}

			forwardingConfiguration.Unconditional = new Forwarding();
			forwardingConfiguration.Unconditional.Number = forwardingEntity != null ? forwardingEntity.DefaultFwdNum : string.Empty;
			// Only NoReply carries a stored timeout; Unconditional and Busy always report 0.
			forwardingConfiguration.Unconditional.Timeout = 0;

			if (forwardingEntity == null || forwardingEntity.DefaultFwd == null || forwardingEntity.DefaultFwd == 0)
			{
				forwardingConfiguration.Unconditional.State = ForwardingState.Disabled;
			}
			else if ("voicemail".Equals(forwardingEntity.DefaultFwdNum, StringComparison.OrdinalIgnoreCase))
			{
				forwardingConfiguration.Unconditional.State = ForwardingState.ToVoiceMail;
			}
			else
			{
				forwardingConfiguration.Unconditional.State = ForwardingState.Enabled;
			}

			forwardingConfiguration.NoReply = new Forwarding();
			forwardingConfiguration.NoReply.Number = forwardingEntity != null ? forwardingEntity.FwdOnNoAnswerNumber : string.Empty;
			// Without a forwarding row, the null-conditional operator leaves the NoReply timeout
			// null rather than 0.
			forwardingConfiguration.NoReply.Timeout = forwardingEntity?.FwdOnNoAnswerTimeout;

			if (forwardingEntity == null || forwardingEntity.FwdOnNoAnswer == null || forwardingEntity.FwdOnNoAnswer == 0)
			{
				forwardingConfiguration.NoReply.State = ForwardingState.Disabled;
			}
			else if ("voicemail".Equals(forwardingEntity.FwdOnNoAnswerNumber, StringComparison.OrdinalIgnoreCase))
			{
				forwardingConfiguration.NoReply.State = ForwardingState.ToVoiceMail;
			}
			else
			{
				forwardingConfiguration.NoReply.State = ForwardingState.Enabled;
			}

			forwardingConfiguration.Busy = new Forwarding();
			forwardingConfiguration.Busy.Number = forwardingEntity != null ? forwardingEntity.FwdOnBusyNumber : string.Empty;
			forwardingConfiguration.Busy.Timeout = 0;

			if (forwardingEntity == null || forwardingEntity.FwdOnBusy == null || forwardingEntity.FwdOnBusy == 0)
			{
				forwardingConfiguration.Busy.State = ForwardingState.Disabled;
			}
			else if ("voicemail".Equals(forwardingEntity.FwdOnBusyNumber, StringComparison.OrdinalIgnoreCase))
			{
				forwardingConfiguration.Busy.State = ForwardingState.ToVoiceMail;
			}
			else
			{
				forwardingConfiguration.Busy.State = ForwardingState.Enabled;
			}

			return forwardingConfiguration;
		}

		private static RemoteInquiryConfiguration LoadRemoteInquiryConfiguration(IPbxUserContext context, int userId)
		{
			// Without a row, the default model is returned. With one, the stored PIN goes through
			// DecryptDES only when it is non-null and non-empty; otherwise PIN is null.
			RemoteInquiryConfiguration remoteInquiryConfiguration = new RemoteInquiryConfiguration();
			RemoteInquiryConfigurationEntity entity = context.RemoteInquiryConfigurations.Where(x => x.UserId == userId).FirstOrDefault();

			if (entity != null)
			{
				SCrypt crypt = new SCrypt();
				remoteInquiryConfiguration.Enabled = entity.Enabled;
				remoteInquiryConfiguration.UsePIN = entity.UsePIN;

				if (entity.PIN != null && entity.PIN.Length > 0)
				{
					remoteInquiryConfiguration.PIN = crypt.DecryptDES(entity.PIN);
				}
				else
				{
					remoteInquiryConfiguration.PIN = null;
				}
			}

			return remoteInquiryConfiguration;
		}

		private static RemoteInquiryCredentials LoadRemoteInquiryCredentials(IPbxUserContext context, int userId)
		{
			// Returns the password through DecryptDES, or null when none is stored. All other
			// fields are copied unchanged, and the default model is returned when no row exists.
			RemoteInquiryCredentials remoteInquiryCredentials = new RemoteInquiryCredentials();
			RemoteInquiryCredentialsEntity entity = context.RemoteInquiryCredentials.Where(x => x.UserId == userId).FirstOrDefault();

			if (entity != null)
			{
				SCrypt crypt = new SCrypt();
				remoteInquiryCredentials.UserName = entity.UserName;
				remoteInquiryCredentials.Folder = entity.Folder;
				remoteInquiryCredentials.ServerName = entity.ServerName;
				remoteInquiryCredentials.UseSsl = entity.UseSsl;
				remoteInquiryCredentials.UseFromAddress = entity.UseFromAddress;

				if (entity.Password != null && entity.Password.Length > 0)
				{
					remoteInquiryCredentials.Password = crypt.DecryptDES(entity.Password);
				}
				else
				{
					remoteInquiryCredentials.Password = null;
				}
			}

			return remoteInquiryCredentials;
		}

		private static ICollection<Feature> GetFeatureList(ICollection<FeatureEntity> featureEntityList, ICollection<Guid> licensedFeatures)
		{
			// Keeps a feature only if its GUID is in licensedFeatures and matches one of the known
			// GUIDs; anything else is skipped without error. Example: profile rows for
			// BasicFunctionality and CallRouting with only BasicFunctionality licensed yield
			// [BasicFunctionality].
			List<Feature> featureList = new List<Feature>(featureEntityList.Count);

			foreach (FeatureEntity featureEntity in featureEntityList)
			{
				if (licensedFeatures.Contains(featureEntity.FeatureId))
				{
					if (featureEntity.FeatureId == FeatureListBase.SClFeatureBasicFunctionality)
					{
						featureList.Add(Feature.BasicFunctionality);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexCTI)
					{
						featureList.Add(Feature.VelvodexCTI);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexFax)
					{
						featureList.Add(Feature.VelvodexFax);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureOptionPackVelvodexVoicemail)
					{
						featureList.Add(Feature.OptionPackVelvodexVoicemail);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureOptionPackVelvodexRecord)
					{
						featureList.Add(Feature.OptionPackVelvodexRecord);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureCallRouting)
					{
						featureList.Add(Feature.CallRouting);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureOptionPackVelvodexECR)
					{
						featureList.Add(Feature.OptionPackVelvodexECR);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureConferencing)
					{
						featureList.Add(Feature.Conferencing);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureThirdPartyVelvodexPhone)
					{
						featureList.Add(Feature.ThirdPartyVelvodexPhone);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexPhoneDCF)
					{
						featureList.Add(Feature.VelvodexPhoneDCF);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureOptionPackVelvodexMonitor)
					{
						featureList.Add(Feature.OptionPackVelvodexMonitor);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexMobile)
					{
						featureList.Add(Feature.VelvodexMobile);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureOptionPackLotusNotesAccess)
					{
						featureList.Add(Feature.OptionPackLotusNotesAccess);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexPlusVisualContacts)
					{
						featureList.Add(Feature.VelvodexPlusVisualContacts);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexPlusDATEV)
					{
						featureList.Add(Feature.VelvodexPlusDATEV);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexPlusVisualApps)
					{
						featureList.Add(Feature.VelvodexPlusVisualApps);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexPlusVisualGroupsStandard)
					{
						featureList.Add(Feature.VelvodexPlusVisualGroupsStandard);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexPlusVisualGroupsEnhanced)
					{
						featureList.Add(Feature.VelvodexPlusVisualGroupsEnhanced);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexCTIPlus)
					{
						featureList.Add(Feature.VelvodexCTIPlus);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClFeatureVelvodexSkypeConnector)
					{
						featureList.Add(Feature.VelvodexSkypeConnector);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClUserFeatureVelvodexPlusVisualGroupsStandard)
					{
						featureList.Add(Feature.UserFeatureVelvodexPlusVisualGroupsStandard);
					}
					else if (featureEntity.FeatureId == FeatureListBase.SClUserFeatureVelvodexPlusVisualGroupsEnhanced)
					{
						featureList.Add(Feature.UserFeatureVelvodexPlusVisualGroupsEnhanced);
					}
				}
			}

			return featureList;
		}

		private static CallConfiguration LoadCallConfiguration(IPbxUserContext context, int userId, UserProfiles.LineKeyListName lineKeyListName)
		{
			// Without a call configuration row, the model is returned as constructed and no line
			// keys are loaded. With a row, the line keys of the given list come from
			// UserProfiles.LoadLineKeyConfiguration.
			CallConfiguration callConfiguration = new CallConfiguration();
			CallConfigurationEntity entity = context.CallConfigurations.Where(x => x.UserId == userId).FirstOrDefault();

			if (entity != null)
			{
				callConfiguration.IsOwnNumberSuppressed = Convert.ToBoolean(entity.IsOwnNumberSuppressed);
				callConfiguration.IsRedialImmediatelyEnabled = Convert.ToBoolean(entity.IsRedialImmediatelyEnabled);
				callConfiguration.IsSecondCallEnabled = Convert.ToBoolean(entity.IsSecondCallEnabled);
				// The stored short is cast straight to the enum, so a value without a named member
				// passes through as a bare number.
				callConfiguration.DefaultMediaEncryptionType = (DefaultMediaEncryptionType)entity.DefaultMediaEncryptionType;
				callConfiguration.LineKeyConfiguration = UserProfiles.LoadLineKeyConfiguration(context, userId, lineKeyListName);
				callConfiguration.UserIntrusionNumbers = entity.UserIntrusionNumbers.Select(x => x.Number).ToList();
			}

			return callConfiguration;
		}

		private static CtiConfiguration LoadCtiConfiguration(IPbxUserContext context, int userId, out bool use3pccAllowed)
		{
			// Set to false first so the out parameter has a value on every path, as C# requires
			// before returning.
			use3pccAllowed = false;
			CtiConfiguration ctiConfiguration = new CtiConfiguration();
			CtiConfigurationEntity entity = context.CtiConfigurations.Where(x => x.UserId == userId).FirstOrDefault();

			if (entity != null)
			{
				ctiConfiguration.ControlledNumber = entity.ControlledNumber;
				ctiConfiguration.IsDeliveryTo3pccEnabled = entity.IsDeliveryTo3pccEnabled;
				ctiConfiguration.UseAsSystemPhone = entity.UseAsSystemPhone;
				if (entity.Use3pccAllowed != null)
				{
					use3pccAllowed = (bool)entity.Use3pccAllowed;
				}
			}

			return ctiConfiguration;
		}

		private static PresenceConfiguration LoadPresenceConfiguration(IPbxUserContext context, UserEntity user)
		{
			// LoginDeviceType always comes from the user row, in both branches. With no presence
			// row, the text and date fields are null and DoNotDisturb and IsAway are false.
			PresenceConfiguration presenceConfiguration = null;
			UserPresenceEntity userPresenceEntity = context.PresenceConfiguration.Where(x => x.UserId == user.UserId).FirstOrDefault();

			if (userPresenceEntity == null)
			{
				presenceConfiguration = new PresenceConfiguration()
				{
					AppointmentExpiration = null,
					AppointmentText = null,
					AwayText = null,
					DoNotDisturb = false,
					Expiration = null,
					IsAway = false,
					LoginDeviceType = (LoginDeviceType)user.LoginDeviceType
				};
			}
			else
			{
				presenceConfiguration = new PresenceConfiguration()
				{
					AppointmentExpiration = userPresenceEntity.AppointmentExpirationDate,
					AppointmentText = userPresenceEntity.AppointmentText,
					AwayText = userPresenceEntity.AwayText,
					DoNotDisturb = userPresenceEntity.DoNotDisturb,
					Expiration = userPresenceEntity.ExpirationDate,
					IsAway = userPresenceEntity.IsAway,
					LoginDeviceType = (LoginDeviceType)user.LoginDeviceType
				};
			}

			return presenceConfiguration;
		}
	}
}
