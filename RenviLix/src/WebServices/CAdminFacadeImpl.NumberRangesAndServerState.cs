/*
 * Admin web-service operations on the facade: listing public numbers that fall in a number range,
 * finding public numbers that no range covers, reading routing tables, and querying or changing
 * PBX server state such as hold music, active devices and calls, logoffs, call and login blocking,
 * and standby. Every public operation follows one sequence: report the call to SDiagnostics,
 * assert the caller's role, then delegate to DMAdmin, DeviceListManager or an SClPbx connection
 * opened on Config.IpPbxServerAddress. The role check sits inside the try block, so an exception
 * from it is handled like any other. For range matching,
 * GetAbandonedPublicNumbersByNumberRangeList tests each number with isNumberInPortNumberRange,
 * which uses IsSqlLikeMatch for SIP wildcard ranges.
 */
using System;
using System.ServiceModel;
using IpPbxSrvRCW;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using RenviLix.Transport.Admin;
using RenviLix.Security;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Controller;
using RenviLix.Server.Devices;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace RenviLix.WebServices
{
	public partial class CAdminFacadeImpl : IAdminFacade
	{
		#region auxillary hander functions

		/// <summary>
		/// Casts the integer range type to the PortNumberRangeType enum and passes the range pieces
		/// unchanged to DMAdmin; the returned list is copied into an array for the service
		/// contract.
		/// </summary>
		public string[] GetDependantPublicNumbersByPortRange(int PortNumberRangeType, string CountryCode, string AreaCode, string HeadNumber, string TailNumberStart, string TailNumberEnd, string Realm)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetDependantPublicNumbersByPortRange", false);

				DMAdmin dma = new DMAdmin();
				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[]{BuildInRoles.TenantAdministrator, BuildInRoles.ConfigurationManager});

				DataSetAdmin ds = new DataSetAdmin();

				IList<string> lsPhoneNumbers = dma.GetDependantPublicNumbersByPortNumberRange((PortNumberRangeType) PortNumberRangeType, 
												CountryCode, AreaCode, HeadNumber, TailNumberStart, 
												TailNumberEnd, Realm);					
				return lsPhoneNumbers.ToArray<string>();
			}
			catch(Exception ioEx)
			{
				// Every public operation here ends in this kind of handler: only the message is
				// traced, and the exception is wrapped through SSoapException.CreateTException, so
				// clients receive a FaultException<TException> rather than the raw exception.
				ClassTrace.TraceError("GetDependantPublicNumbersByPortRange", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Returns the ids of public numbers that match none of the given ranges. Each number is
		/// checked against the ranges in order, so the cost grows with numbers times ranges; a null
		/// range array fails already at the trace call below and becomes a fault.
		/// </summary>
		public int[] GetAbandonedPublicNumbersByNumberRangeList(TNumberRangeAdminViewEnum NumberRanges)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetAbandonedPublicNumbersByNumberRangeList", false);

				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[]{BuildInRoles.TenantAdministrator, BuildInRoles.ConfigurationManager});

				DMAdmin dma = new DMAdmin();

				// Maps public number id to number text; this local dictionary is trimmed in place
				// and its remaining keys become the result.
				Dictionary<int, string> publicNumbers = dma.GetPublicNumbers();

				ClassTrace.TraceVerbose("GetAbandonedPublicNumbersByNumberRangeList", "with {0} numbers and {1} ranges",  publicNumbers.Count, NumberRanges.NumberRangeAdminViewEntries.Length);

				// speed improvement for large data sets
				// instead of removing database items from PublicNumbers - which bascially is a database memory backup 
				// we create a copy storing only abandoned entries which exists as combination of PublicNumbers and PortNumberRanges
				Dictionary<int, string> portNumbers = new Dictionary<int, string>(publicNumbers.Count);

				// Matches are collected in a second dictionary and removed afterwards, because
				// removing entries from publicNumbers while enumerating its Keys would throw
				// InvalidOperationException.
				foreach (int r in publicNumbers.Keys)
				{
					string aNumber = publicNumbers[r];

					// check each port number type 
					foreach (TNumberRangeAdminViewEnum.TNumberRangeAdminViewEntry aPortRange in NumberRanges.NumberRangeAdminViewEntries)
					{
						// is number represented by port range
						if (isNumberInPortNumberRange(aPortRange.m_NumberType,
							aPortRange.m_CountryCode, 
							aPortRange.m_AreaCode,
							aPortRange.m_HeadNumber,
							aPortRange.m_TailNumberStart,
							aPortRange.m_TailNumberEnd,
							aPortRange.m_Realm,
							aNumber))
						{
							// yes we found a matching Port Range, therefore we assume the number is 
							// part of any range and is therefore not an abandoned number
							portNumbers.Add(r, aNumber);
							// One matching range is enough; stopping here also keeps Add from
							// being called twice with the same key, which would throw
							// ArgumentException.
							break;
						}
					}
				}

				foreach (int iKey in portNumbers.Keys)
				{
					publicNumbers.Remove(iKey);
				}

				// The abandoned-number listing is only built when the switch is exactly at
				// Verbose, so the string work is skipped at every other level.
				if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
				{
					StringBuilder sb = new StringBuilder(1000);

					foreach (int i in publicNumbers.Keys)
					{
						sb.AppendLine(publicNumbers[i]);
					}

					ClassTrace.TraceVerbose("GetAbandonedPublicNumbersByNumberRangeList", "Abandoned Numbers :");

					STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sb.ToString());
				}

				// Returns ids, not number texts, in the dictionary's enumeration order.
				return publicNumbers.Keys.ToArray<int>();
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetAbandonedPublicNumbersByNumberRangeList", "Failed with {0}", ioEx.Message);
				// The full exception with stack is traced only at Verbose; otherwise just the
				// message is logged above.
				if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
				{
					ClassTrace.TraceException(ioEx, true);
				}

				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Type 0 is a telephone range built from country, area, head and a numeric tail range;
		/// type 1 is a SIP URI range; any other type returns false. compare, ext and DebugDepth are
		/// declared outside the try so the catch block can report how far the check got and with
		/// which values.
		/// </summary>
		private bool isNumberInPortNumberRange(int PortNumberRangeType, string CountryCode, string AreaCode, string Head, string TailStart, string TailEnd, string Domain, string PublicNumber)
		{
			string compare = "";
			string ext = "";
			int DebugDepth = 0;
			try
			{
				// An empty or null number never matches any range.
				if (string.IsNullOrEmpty(PublicNumber))
				{
					return false;
				}	

				// telephone number range
				if (PortNumberRangeType == 0)
				{
					// we expect the presence to storea a telephone in presence result  format E.164
					// Area Code may be supplied and therefore part of the Area code
					if (string.IsNullOrEmpty(Head))
					{
						// Builds the E.164 prefix; for example country "41", area "44" and head
						// "123" give "+4144123". A null part concatenates as an empty string.
						compare = "+" + CountryCode + AreaCode;
					}
					else
					{
						compare = "+" + CountryCode + AreaCode + Head;
					}
					DebugDepth++;
					// the numbers are never smaller, ignore them
					if (compare.Length > PublicNumber.Length)
					{
						// A number shorter than the prefix cannot match, and this also keeps the
						// Substring below within bounds.
						return false;
					}

					DebugDepth++;
					// Equality with the bare prefix counts as a match only when the range has no
					// tail bounds at all.
					if (compare.Equals(PublicNumber, StringComparison.InvariantCultureIgnoreCase) 
						&& string.IsNullOrEmpty(TailStart) 
						&& string.IsNullOrEmpty(TailEnd))
					{
						// exact match
						return true;
					}

					DebugDepth++;
					// Prefix comparison ignores case; a number whose leading characters differ
					// from the prefix is outside the range.
					if (!PublicNumber.Substring(0, compare.Length).Equals(compare, StringComparison.InvariantCultureIgnoreCase))
					{
						// different
						return false;
					}
					// we have matched the head
					// rest should be within range
					// Assuming numbers are in national format, we currently so a trick to compare, we extend the number with 0 to fit to compare to fit the matching criteria

					DebugDepth++;
					// no range => not in ext range
					if (string.IsNullOrEmpty(TailStart) && string.IsNullOrEmpty(TailEnd))
					{
						// A number that extends past the prefix is not matched by a range without
						// tail bounds.
						return false;
					}

					// If we have a length overlap, we extend to last digit to fit a match
					ext = PublicNumber.Substring(compare.Length, PublicNumber.Length - compare.Length);
					DebugDepth++;
					// ext holds the digits after the prefix, e.g. "050" for "+4144123050" and
					// prefix "+4144123". A textual match with either bound counts as inside before
					// any numeric comparison.
					if (ext.Equals(TailStart, StringComparison.InvariantCultureIgnoreCase))
					{
						return true;
					}
					if (ext.Equals(TailEnd, StringComparison.InvariantCultureIgnoreCase))
					{
						return true;
					}

					
					// inner comparison test both directions

					if (TailStart.Length - (PublicNumber.Length - compare.Length) > 0)
					{
						// Aligns ext to the bound lengths so numeric comparison is meaningful:
						// with TailStart "100" and ext "1", two zeros are appended giving "100".
						// The zero string holds 19 digits, which limits how many can be appended.
						ext = ext + "0000000000000000000".Substring(0, TailStart.Length - (PublicNumber.Length - compare.Length));
					}
					else if (PublicNumber.Length - compare.Length - TailEnd.Length > 0)
					{
						// A longer ext is cut to TailEnd's length: with TailEnd "199" and ext
						// "15077", ext becomes "150" and is then compared as 150.
						ext = ext.Substring(0, TailEnd.Length);
					}
					DebugDepth++;

					// Both bounds must be numeric here: long.Parse throws on a null, empty or
					// non-digit value, which the catch block traces and rethrows. The range test
					// is inclusive, so 150 lies in 100..199.
					long x = long.Parse(ext);
					long start = long.Parse(TailStart);
					long end = long.Parse(TailEnd);
					if (x >= start && x <= end)
					{
						return true;
					}
				}

				// SIP URI range
				if (PortNumberRangeType == 1)
				{
					// we expect the presence to store a SIP:URI in presence result format E.164
					DebugDepth++;
					// Head and Domain are joined with no separator added, so any separator must
					// already be part of one of them; the comparison ignores case.
					compare = "SIP:" + Head + Domain;
					if (PublicNumber.ToLower().Equals(compare.ToLower()))
					{
						return true;
					}

					// wildcard search: e.g. head is not specified: look for SIP:%@domain
					DebugDepth++;
					// An empty or "*" head turns the range into a wildcard that accepts any user
					// part followed by Domain.
					if (string.IsNullOrEmpty(Head) || Head.Equals("*"))
					{
						compare = "SIP:%" + Domain;
						if  (IsSqlLikeMatch(PublicNumber.ToLower(), compare.ToLower()))
						{
							return true;
						}
					}
				}

				// Reached for unknown range types and for type 0 numbers whose aligned tail lies
				// outside the bounds.
				return false;
			}
			catch
			{
				ClassTrace.TraceError("isNumberInPortNumberRange", " PortNumberRangeType: {0}, Country: {1}, Area Code: {2}  Head: {3}, TailStart: {4}, TailEnd: {5}, Domain {6}, Number:  {7}, Compare: {8}, Extension {9}, DbgStp {10}",
					PortNumberRangeType, CountryCode, AreaCode, Head, TailStart, TailEnd, Domain, PublicNumber, compare, ext, DebugDepth);
				// Rethrowing with throw; keeps the original stack; the calling operation then
				// wraps the exception into a SOAP fault.
				throw;
			}
		}

		/// <summary>
		/// Matches the string input patterns using the '%' and '_' wildcard characters.
		/// </summary>
		/// <param name="input">String being compared.</param>
		/// <param name="pattern">SQL-like pattern to compare against.</param>
		/// <returns>True, if 'input' is matched by the pattern, false otherwise.</returns>
		internal static bool IsSqlLikeMatch(string input, string pattern)
		{

			// First, we need to escape the special [] characters that might be found
			// in the "pattern" string.
			pattern = Regex.Escape(pattern);

			// Now we replace it back to % and _ that are actually the wildcards used
			// in the LIKE statement within SQL.
			pattern = pattern
					  .Replace("%", ".*?")
					  .Replace("_", ".");
			// Now, we need to escape char used by RegularExpressions to represent
			// sets of characters.
			pattern = pattern
					  .Replace("\\[", "[")
					  .Replace("\\]", "]")
					  .Replace("\\^", "^");

			// \A and \z anchor the pattern to the whole input, as SQL LIKE does. For example
			// "a_c%" becomes "a.c.*?", which matches "abcdef" but not "abxdef".
			return Regex.IsMatch(input, "\\A(?:" + pattern + ")\\z", RegexOptions.IgnoreCase);
		}
		#endregion

		/// <summary>
		/// Lets a wider set of administrative roles read the table; the data layer fills the
		/// DataSetAdmin by reference and the view object is built from it.
		/// </summary>
		public TRoutingTableAdminView1Enum GetRoutingTableAdminView1()
		{			
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetRoutingTableAdminView1", false);
				DMAdmin dma = new DMAdmin();

				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[]{BuildInRoles.TenantAdministrator, BuildInRoles.ConfigurationManager, BuildInRoles.SupportAssistant, BuildInRoles.InternalAdministrator, BuildInRoles.ExternalAdministrator, BuildInRoles.PrisonAdministrator});

				DataSetAdmin ds = new DataSetAdmin();

				dma.fillDataSetWithRoutingTableAdminView(ref ds);
					
				return new TRoutingTableAdminView1Enum(ds);

			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetRoutingTableAdminView1", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}
		
		public TRoutingTableAdminView1Enum GetRoutingTableAdminView2(out TAutomaticRoutingTableAdminViewEnum tAutomaticRoutingTableEnum)
		{			
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetRoutingTableAdminView2", false);
				DMAdmin dma = new DMAdmin();

				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[]{BuildInRoles.TenantAdministrator, BuildInRoles.ConfigurationManager, BuildInRoles.SupportAssistant, BuildInRoles.InternalAdministrator, BuildInRoles.ExternalAdministrator, BuildInRoles.PrisonAdministrator});

				DataSetAdmin ds = new DataSetAdmin();

				// Both fills go into the same DataSetAdmin before either view is built, since each
				// view reads its own table from this one dataset.
				dma.fillDataSetWithRoutingTableAdminView(ref ds);
				dma.fillDataSetWithAutomaticRoutingTableAdminView(ref ds);

				// The out view is assigned only on success; on failure a fault is thrown instead
				// of returning.
				tAutomaticRoutingTableEnum = new TAutomaticRoutingTableAdminViewEnum(ds);

				return new TRoutingTableAdminView1Enum(ds);

			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetRoutingTableAdminView2", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// The return value is the PBX server's error code and the volume comes back through the
		/// out parameter.
		/// </summary>
		public int GetHoldMusicVolume(out int iVolume)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetHoldMusicVolume", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ConfigurationManager);
				ClassTrace.TraceInfo("GetHoldMusicVolume", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// The out parameter must be definitely assigned before it can be passed by ref to
				// the PBX call.
				iVolume = 0;
				int iError = oSClPbx.GetHoldMusicVolume(ref iVolume);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("GetHoldMusicVolume", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetHoldMusicVolume", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		public int CheckCDRFilePath(string sPath)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"CheckCDRFilePath", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ConfigurationManager);
				ClassTrace.TraceInfo("CheckCDRFilePath", "({0})", sPath);
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// The path is checked by the PBX server, not locally, and its result code is
				// returned unchanged.
				int iError = oSClPbx.CheckCDRFilePath(sPath);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("CheckCDRFilePath", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("CheckCDRFilePath", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		public int AdjustHoldMusicVolume(int iVolume, bool bCommit)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"AdjustHoldMusicVolume", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ConfigurationManager);
				ClassTrace.TraceInfo("AdjustHoldMusicVolume", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// The volume and commit flag are forwarded as given; no range check happens here.
				int iError = oSClPbx.AdjustHoldMusicVolume(iVolume, bCommit);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("AdjustHoldMusicVolume", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("AdjustHoldMusicVolume", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Gets the active user devices
		/// </summary>
		public ICollection<UserDeviceInfo> GetActiveUserDevices(int? userId)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetActiveUserDevices", false);
				// A caller asking for its own devices skips the role check; a null userId or
				// another user's id requires the role given below.
				if (!userId.HasValue || userId.Value != CalleNex.GetCurrentIpPbxUserID())
				{
				// Asserts the enum's default value as the required role.
				CalleNex.AssertCallingPrincipalRole(new[] { default(BuildInRoles) });
				}

				ClassTrace.TraceInfo("GetActiveUserDevices", "(userId: {0})", userId);
				// A null userId is passed on as 0.
				var userDevices = DeviceListManager.GetUserDevices(userId.GetValueOrDefault());
				var userDataAdapter = new UserDataAdapter();
				// ToDictionary throws if the tenant list holds the same UserId twice, which would
				// turn the whole request into a fault.
				var userNames = userDataAdapter.GetUserInfoOfTenant().ToDictionary(x => x.UserId);
				return (from ud in userDevices
						select new UserDeviceInfo()
						{
							// Language is always sent as null; the remaining fields are copied one
							// to one from the device record.
							DeviceName = ud.m_sDeviceName,
							InternalDeviceType = ud.m_iDeviceType,
							IpAddress = ud.m_sIPAddress,
							IsCtiMaster = ud.m_bIsCTIMaster,
							Language = null,
							LoginTime = ud.m_dLoginTime,
							MacAddress = ud.m_sMacAddress,
							OS = ud.m_sOS,
							OSVersion = ud.m_sOSVersion,
							PrivateIpAddress = ud.m_sPrivateIPAddress,
							UserId = ud.m_iUserID,
						    Version = ud.m_sVersion
						}).Select(userDevice =>
						    {
						        UserInfo userInfo;
                                // Devices whose user is not in the tenant list get an empty name
                                // rather than null.
                                if(userNames.TryGetValue(userDevice.UserId, out userInfo))
                                    userDevice.UserName = userInfo.Name;
                                else 
                                    userDevice.UserName = String.Empty;
						        return userDevice;
						    }).ToList();
			}
			catch (Exception ioEx)
			{
				ClassTrace.TraceError("GetActiveUserDevices", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Gets the active trunk devices
		/// </summary>
		public ICollection<TrunkDeviceInfo> GetActiveTrunkDevices()
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetActiveTrunkDevices", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ConfigurationManager);
				ClassTrace.TraceInfo("GetActiveTrunkDevices", "()");
			    // ToList materialises the projection inside the try, so any failure while
			    // enumerating the trunk list is still converted into a fault.
			    var trunkDevices = DeviceListManager.GetTrunkDeviceInfoList().Select(
			        x => new TrunkDeviceInfo()
			        {
			            InternalDeviceType = x.InternalDeviceType,
			            IpAddress = x.IpAddress,
			            LoginTime = x.LoginTime,
			            TrunkId = x.TrunkId,
			            Version = x.Version
			        }).ToList();


				return trunkDevices;
			}
			catch (Exception ioEx)
			{
				ClassTrace.TraceError("GetActiveTrunkDevices", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Forces the logoff of the user.
		/// </summary>
		/// <param name="UserID">The user ID.</param>
		/// <returns></returns>
		public int ForceLogoffUser(int UserID)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"ForceLogoffUser", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ForceUserLogoff);
				ClassTrace.TraceInfo("ForceLogoffUser", "(...)");
				int iError;
				// The using block releases the PBX connection before mobile devices are
				// unregistered.
				using (SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress))
				{
					iError = oSClPbx.ForceLogoffUser(UserID);
				}
				// Runs whatever code the logoff returned; if it throws, the caller gets a fault
				// even though the PBX logoff already took place.
				UnregisterAllMobileDevices(UserID);
				ClassTrace.TraceInfo("ForceLogoffUser", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("ForceLogoffUser", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Forces the logoff of the trunk.
		/// </summary>
		/// <param name="TrunkID">The trunk ID.</param>
		/// <returns></returns>
		public int ForceLogoffTrunk(int TrunkID)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetServerRequestTimeOut", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ForceTrunkLogoff);
				ClassTrace.TraceInfo("ForceLogoffTrunk", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// The trunk id is forwarded as given and the PBX result code is returned
				// unchanged.
				int iError = oSClPbx.ForceLogoffTrunk(TrunkID);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("ForceLogoffTrunk", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("ForceLogoffTrunk", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Check the call control link IP adress.
		/// </summary>
		/// <param name="LinkRemoteAddress">The IP adress.</param>
		/// <param name="iResult"></param>
		public int CheckLinkAddress(string LinkRemoteAddress, ref int iResult)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"CheckLinkAddress", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ConfigurationManager);
				ClassTrace.TraceInfo("CheckLinkAddress", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// iResult is passed through by reference and carries the check outcome separately
				// from the returned error code.
				int iError = oSClPbx.CheckLinkAddress(LinkRemoteAddress, ref iResult);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("CheckLinkAddress", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("CheckLinkAddress", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// checks a voice mailbox 
		/// </summary>
		/// <param name="Name">Name of the voice mailbox</param>
		/// <param name="DisplayName">Display Name of the voice mailbox (OUT)</param>
		/// <param name="MailBoxID">ID of the voice mailbox (OUT)</param>
		/// <returns></returns>
		public int HasMailbox(string Name, ref string DisplayName, ref string MailBoxID)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"HasMailbox", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ConfigurationManager);
				ClassTrace.TraceInfo("HasMailbox", "({0},{1})", DisplayName, MailBoxID);
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// Both ref parameters are filled by the PBX server and travel back to the caller
				// with the error code.
				int iError = oSClPbx.HasMailbox(Name, ref DisplayName, ref MailBoxID);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("HasMailbox", "done {0},{1}", DisplayName, MailBoxID);

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("HasMailbox", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}


		/// <summary>
		/// Returns all active calls
		/// </summary>
		public TActiveCallEnum GetAllActiveCalls()
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"GetAllActiveCalls", false);
				CalleNex.AssertCallingPrincipalRole(readActiveCalls);
				ClassTrace.TraceInfo("GetAllActiveCalls", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				DataSetActiveCalls ds = new DataSetActiveCalls();
				// The PBX fills the DataSetActiveCalls by reference; it is converted into the
				// contract type before the connection is disposed.
				oSClPbx.GetActiveCalls(ref ds);

				TActiveCallEnum tActiveCalls = new TActiveCallEnum(ds);
				oSClPbx.Dispose();

				ClassTrace.TraceInfo("GetAllActiveCalls", "done");
				return tActiveCalls;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetAllActiveCalls", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Cancel a call.
		/// </summary>
		/// <param name="CallID">Internal call ID ("CTIConnectionID").</param>
		public int CancelCall(uint CallID)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"CancelCall", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.CancelCall);
				ClassTrace.TraceInfo("CancelCall", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// CallID is forwarded unchanged to the PBX and its result code is returned.
				int iError = oSClPbx.CancelCall(CallID);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("CancelCall", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("CancelCall", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Get calls and logins enable status.
		/// </summary>
		public int CallsLoginsEnabled(out bool bCallsEnabled, out bool bLoginsAllowed)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"CallsLoginsEnabled", false);
				// Either role is sufficient for reading the state.
				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[]{BuildInRoles.LicensedAdministrator, BuildInRoles.LoginsAndCallsStopper});
				ClassTrace.TraceInfo("CallsLoginsEnabled", "(...)");
				
				// Both flags default to true, so a caller sees true for any flag the PBX call
				// leaves untouched.
				bCallsEnabled = true;
				bLoginsAllowed = true;
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				int iError = oSClPbx.CallsLoginsEnabled(ref bCallsEnabled, ref bLoginsAllowed);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("CallsLoginsEnabled", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("CallsLoginsEnabled", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}
		/// <summary>
		/// Enables/disables calls and logins.
		/// </summary>
		public int EnableCallsLogins(bool bEnableCalls, bool bEnableLogins)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, 
					"EnableCallsLogins", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.LoginsAndCallsStopper);
				ClassTrace.TraceInfo("EnableCallsLogins", "(...)");
				
				SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress);
				// The two flags are passed through independently, so calls and logins can be
				// switched separately.
				int iError = oSClPbx.EnableCallsLogins(bEnableCalls, bEnableLogins);
				oSClPbx.Dispose();
				ClassTrace.TraceInfo("EnableCallsLogins", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("EnableCallsLogins", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Gets the standby (keep-alive) states of the PBX server and its clients.
		/// </summary>
		public int GetStandByStates(out TSClKeepAliveStates states)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetStandByStates", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
				ClassTrace.TraceInfo("GetStandByStates", "(...)");
				// states stays null if the PBX call does not fill it.
				states = null;
				int iError;
				using (SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress))
				{
					iError = oSClPbx.GetStandByStates(ref states);
				}
				ClassTrace.TraceInfo("GetStandByStates", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetStandByStates", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Gets the standby state (active or not), type and peer connection of the PBX server.
		/// </summary>
		public int GetServerStateAndType(out bool bIsActive, out UInt16 eType, out bool bConnected)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetServerStateAndType", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ViewServer);
				ClassTrace.TraceInfo("GetServerStateAndType", "(...)");
				// Defaults report an inactive, unconnected server of type 0 unless the PBX call
				// overwrites them; the trace below logs the values actually returned.
				bIsActive = false;
				eType = 0;
				bConnected = false;
				int iError;
				using (SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress))
				{
					iError = oSClPbx.GetServerStateAndType(ref bIsActive, ref eType, ref bConnected);
				}
				ClassTrace.TraceInfo("GetServerStateAndType", "done (active: {0}, type: {1}, connected: {2})", bIsActive, eType, bConnected);

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("GetServerStateAndType", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}

		/// <summary>
		/// Switches the PBX server of a standby pair to active or standby.
		/// </summary>
		public int SetServerState(bool bActive)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "SetServerState", false);
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.ServerAdmin);
				ClassTrace.TraceInfo("SetServerState", "(bActive: {0})", bActive);
				int iError;
				using (SClPbx oSClPbx = new SClPbx(Config.IpPbxServerAddress))
				{
					// Requires the ServerAdmin role; true asks for active, false for standby, and
					// the PBX result code is returned unchanged.
					iError = oSClPbx.SetServerState(bActive);
				}
				ClassTrace.TraceInfo("SetServerState", "done");

				return iError;
			}
			catch(Exception ioEx)
			{
				ClassTrace.TraceError("SetServerState", "Failed with {0}", ioEx.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ioEx));
			}
		}
    }
}
