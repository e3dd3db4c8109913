/*
 * Mirrors records exchanged with a native COM server as managed classes, copying between raw
 * structures and public fields. Each Set method reads a native record from a pointer, either
 * through typed members or at fixed byte offsets where every slot is four bytes and a string slot
 * holds a BSTR pointer read as an int. The Get methods work the other way: they allocate a block
 * of the record's size through Module1.CoTaskMemAlloc, write each field at the same offsets, and
 * hand the block to the caller. Native strings are released by the FreeMembers methods and by
 * TakeBSTR, so a record's strings must be copied with Set before they are freed, not after.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
	#region "SCL_LCRRate Structure"
	/// <summary>
	/// Holds one rate entry as managed fields. The native record has nine four-byte slots at
	/// offsets 0 to 32: an id at 0, strings at 4, 16 and 32, and flags at 8, 12, 20, 24 and 28.
	/// </summary>
	public class TSClLCRRate
	{
		/// <summary>
		/// Read from offset 0 as an int and reinterpreted as uint, so a stored -1 arrives as
		/// 4294967295.
		/// </summary>
		public uint m_Id;
		public string m_Name;
		/// <summary>
		/// Each flag is true when its slot is nonzero, so 1 and -1 both read as true and the exact
		/// stored value is not kept.
		/// </summary>
		public bool m_bEnabled;
		public bool m_bRegistrationRequired;
		public string m_DialCode;
		public bool m_bMobile;
		public bool m_bFax;
		public bool m_bForeignCountries;
		public string m_ProviderName;
		/// <summary>
		/// Copies the record without taking ownership: the BSTRs stay allocated and the caller
		/// remains responsible for them. Constructing a string from a char pointer reads up to the
		/// first null character, so a zero slot gives an empty string and a string with an embedded
		/// null is cut off there.
		/// </summary>
		public unsafe void SetSClLCRRate(__MIDL___MIDL_itf_CLCOMApi_0000_0000_0024* pInfo)
		{
			m_Id = (uint)(*(int*)((void*)pInfo));
			// The slot at offset 4 holds a pointer stored as a four-byte int, which is turned back
			// into a char pointer before the characters are copied.
			m_Name = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 4))));
			m_bEnabled = (0 != *(int*)((void*)((IntPtr)((void*)pInfo) + 8)));
			m_bRegistrationRequired = (0 != *(int*)((void*)((IntPtr)((void*)pInfo) + 12)));
			m_DialCode = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 16))));
			m_bMobile = (0 != *(int*)((void*)((IntPtr)((void*)pInfo) + 20)));
			m_bFax = (0 != *(int*)((void*)((IntPtr)((void*)pInfo) + 24)));
			m_bForeignCountries = (0 != *(int*)((void*)((IntPtr)((void*)pInfo) + 28)));
			// The last slot sits at offset 32, so pInfo must address at least 36 readable bytes.
			m_ProviderName = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 32))));
		}
		public unsafe void WriteToSClRate(__MIDL___MIDL_itf_CLCOMApi_0000_0000_0024 Info)
		{
			_ = new IntPtr((void*)Marshal.StringToBSTR(m_Name));
			_ = new IntPtr((void*)Marshal.StringToBSTR(m_DialCode));
			_ = new IntPtr((void*)Marshal.StringToBSTR(m_ProviderName));
		}
	}
	#endregion


	#region "Public Server Data Type Structures"

	#region "TSCl4LicenseInfo Structure"
	/// <summary>
	/// Licence record copied through the typed members of the native structure rather than through
	/// byte offsets, so its layout comes from the interop type itself.
	/// </summary>
	public class TSCl4LicenseInfo
	{
		public uint m_LicenseId;
		public uint m_ProductID;
		public uint m_OEMID;
		public uint m_VersionNumber;
		public uint m_SerialNumber;
		public uint m_LicenseCount;
		public uint m_Type;
		public uint m_LimitationType;
		public uint m_ExpirationDays;
		/// <summary>
		/// Compare against DateTime.MinValue to tell an unset date from a real one.
		/// </summary>
		public DateTime m_ExpirationDate;
		public DateTime m_ExpiresOnDate;
		/// <summary>
		/// Kept as the raw int rather than converted to bool, so callers test it for nonzero.
		/// </summary>
		public int m_bEvaluation;
		public string m_FriendlyName;
		/// <summary>
		/// Copies the server's licence record; a date the server leaves empty (year 0) becomes
		/// DateTime.MinValue.
		/// </summary>
		public unsafe void SetSCl4LicenseInfo(__MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pInfo)
		{
			m_LicenseId = pInfo->m_LicenseId;
			m_ProductID = pInfo->m_ProductID;
			m_OEMID = pInfo->m_OEMID;
			m_VersionNumber = pInfo->m_VersionNumber;
			m_SerialNumber = pInfo->m_SerialNumber;
			m_LicenseCount = pInfo->m_LicenseCount;
			m_Type = pInfo->m_Type;
			m_LimitationType = pInfo->m_LimitationType;
			m_ExpirationDays = pInfo->m_ExpirationDays;
			m_ExpirationDate = ToDateTime(pInfo->m_ExpirationDate);
			m_ExpiresOnDate = ToDateTime(pInfo->m_ExpiresOnDate);
			m_bEvaluation = pInfo->m_bEvaluation;
			// Checked explicitly so a missing name becomes an empty string. The characters are
			// copied, so FreeMembers can release the BSTR afterwards without affecting
			// m_FriendlyName.
			m_FriendlyName = 0 == pInfo->m_bstrFriendlyName ? "" : new string((char*)pInfo->m_bstrFriendlyName);
		}
		/// <summary>
		/// Converts a SYSTEMTIME field by field and drops milliseconds and day of week, so a time
		/// of 10:30:05.250 becomes 10:30:05. Only year zero counts as empty. A nonzero year with
		/// month or day zero makes the DateTime constructor throw ArgumentOutOfRangeException.
		/// TSCl7ActiveCall also uses this converter for its start time.
		/// </summary>
		internal static DateTime ToDateTime(SYSTEMTIME st)
		{
			return 0 == st.wYear ? DateTime.MinValue : new DateTime(st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond);
		}
		/// <summary>
		/// Releases only the friendly-name BSTR of a native licence record and does nothing for a
		/// null pointer or a zero slot. Call it after SetSCl4LicenseInfo has copied the string. The
		/// slot keeps its old value after the free, so each record is passed here once.
		/// </summary>
		public unsafe static void FreeMembers(__MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pInfo)
		{
			if (null != pInfo && 0 != pInfo->m_bstrFriendlyName)
			{
				// The stored int is widened back to an IntPtr so FreeBSTR receives the original
				// string pointer.
				Marshal.FreeBSTR(new IntPtr(pInfo->m_bstrFriendlyName));
			}
		}
		public unsafe void WriteToSCl4LicenseInfo(__MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057 Info)
		{
			_ = m_ExpirationDate.Year;
			_ = m_ExpirationDate.Month;
			_ = m_ExpirationDate.Day;
			_ = m_ExpirationDate.Hour;
			_ = m_ExpirationDate.Minute;
			_ = m_ExpirationDate.Second;
			_ = m_ExpiresOnDate.Year;
			_ = m_ExpiresOnDate.Month;
			_ = m_ExpiresOnDate.Day;
			_ = m_ExpiresOnDate.Hour;
			_ = m_ExpiresOnDate.Minute;
			_ = m_ExpiresOnDate.Second;
			_ = new IntPtr((void*)Marshal.StringToBSTR(m_FriendlyName));
		}
	}
	#endregion

	#region "TSCl4LicenseCustomer Structure"
	/// <summary>
	/// Customer details as seven strings. The native record is 28 bytes, with one four-byte BSTR
	/// slot per field in declaration order at offsets 0 to 24.
	/// </summary>
	public class TSCl4LicenseCustomer
	{
		public string m_CompanyName;
		public string m_ContactName;
		public string m_EmailAddress;
		public string m_StreetAddress;
		public string m_ZIPCode;
		public string m_City;
		public string m_State;
		/// <summary>
		/// Copies each slot's characters without freeing them, and a zero slot becomes an empty
		/// string. Release the native strings with FreeMembers once the copy is made.
		/// </summary>
		public unsafe void SetSCl4LicenseCustomer(__MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* pInfo)
		{
			m_CompanyName = new string((char*)(*(int*)((void*)pInfo)));
			m_ContactName = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 4))));
			m_EmailAddress = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 8))));
			m_StreetAddress = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 12))));
			m_ZIPCode = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 16))));
			m_City = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 20))));
			m_State = new string((char*)(*(int*)((void*)((IntPtr)((void*)pInfo) + 24))));
		}
		/// <summary>
		/// Builds a new native record that the caller owns: the 28-byte block plus one newly
		/// allocated BSTR per field. FreeMembers releases the seven strings but not the block,
		/// which must be released separately. If the allocation yields null, no strings are created
		/// and null is returned, so callers check before dereferencing.
		/// </summary>
		public unsafe __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* GetSCl4LicenseCustomer()
		{
			__MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* result = (__MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002*)Module1.CoTaskMemAlloc(28u);
			if (result != null)
			{
				// Each BSTR is created and stored at once, in the same slot order that
				// SetSCl4LicenseCustomer reads. Changing one order without the other swaps fields
				// on a round trip.
				IntPtr bstrCompanyName = Marshal.StringToBSTR(m_CompanyName);
				*(int*)((void*)result) = (int)bstrCompanyName;
				IntPtr bstrContactName = Marshal.StringToBSTR(m_ContactName);
				*(int*)((void*)((IntPtr)((void*)result) + 4)) = (int)bstrContactName;
				IntPtr bstrEmailAddress = Marshal.StringToBSTR(m_EmailAddress);
				*(int*)((void*)((IntPtr)((void*)result) + 8)) = (int)bstrEmailAddress;
				IntPtr bstrStreetAddress = Marshal.StringToBSTR(m_StreetAddress);
				*(int*)((void*)((IntPtr)((void*)result) + 12)) = (int)bstrStreetAddress;
				IntPtr bstrZIPCode = Marshal.StringToBSTR(m_ZIPCode);
				*(int*)((void*)((IntPtr)((void*)result) + 16)) = (int)bstrZIPCode;
				IntPtr bstrCity = Marshal.StringToBSTR(m_City);
				*(int*)((void*)((IntPtr)((void*)result) + 20)) = (int)bstrCity;
				IntPtr bstrState = Marshal.StringToBSTR(m_State);
				*(int*)((void*)((IntPtr)((void*)result) + 24)) = (int)bstrState;
			}
			return result;
		}
		/// <summary>
		/// Frees each of the seven BSTR slots that is nonzero and tolerates a null record. Each
		/// slot is read as an int and widened to an IntPtr before FreeBSTR. The slots are not
		/// zeroed and the 28-byte block itself is not freed.
		/// </summary>
		public unsafe static void FreeMembers(__MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* pInfo)
		{
			if (pInfo != null)
			{
				int bstrCompanyName = *(int*)((void*)pInfo);
				if (bstrCompanyName != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrCompanyName));
				}
				int bstrContactName = *(int*)((void*)((IntPtr)((void*)pInfo) + 4));
				if (bstrContactName != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrContactName));
				}
				int bstrEmailAddress = *(int*)((void*)((IntPtr)((void*)pInfo) + 8));
				if (bstrEmailAddress != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrEmailAddress));
				}
				int bstrStreetAddress = *(int*)((void*)((IntPtr)((void*)pInfo) + 12));
				if (bstrStreetAddress != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrStreetAddress));
				}
				int bstrZIPCode = *(int*)((void*)((IntPtr)((void*)pInfo) + 16));
				if (bstrZIPCode != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrZIPCode));
				}
				int bstrCity = *(int*)((void*)((IntPtr)((void*)pInfo) + 20));
				if (bstrCity != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrCity));
				}
				int bstrState = *(int*)((void*)((IntPtr)((void*)pInfo) + 24));
				if (bstrState != 0)
				{
					Marshal.FreeBSTR(new IntPtr(bstrState));
				}
			}
		}
	}
	#endregion

	#region "TSCl9TotalLicenseSummary"
	/// <summary>
	/// Licence totals as fifteen four-byte slots, 60 bytes in all: seven effective totals at
	/// offsets 0 to 24, the matching seven results at 28 to 52, and the flag at 56. The record
	/// holds no strings, so only the block itself needs releasing.
	/// </summary>
	public class TSCl9TotalLicenseSummary
	{
		public uint m_EffectiveTotalUsers;
		public uint m_EffectiveTotalChannels;
		public uint m_EffectiveTotalPhone;
		public uint m_EffectiveTotalCTI;
		public uint m_EffectiveTotalFaxUser;
		public uint m_EffectiveTotalFaxChannel;
		public uint m_EffectiveTotalTTSChannel;
		public uint m_UserResult;
		public uint m_ChannelResult;
		public uint m_PhoneResult;
		public uint m_CTIResult;
		public uint m_FaxUserResult;
		public uint m_FaxChannelResult;
		public uint m_TTSChannelResult;
		/// <summary>
		/// Kept as int and copied unchanged in both directions, unlike the uint fields.
		/// </summary>
		public int m_bECRLicensesInstalled;
		/// <summary>
		/// Reads each slot as an int and reinterprets it as uint. The bit pattern is preserved, so
		/// -1 becomes 4294967295.
		/// </summary>
		public unsafe void SetSCl9TotalLicenseSummary(__MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001* pInfo)
		{
			m_EffectiveTotalUsers = (uint)(*(int*)((void*)pInfo));
			m_EffectiveTotalChannels = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 4)));
			m_EffectiveTotalPhone = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 8)));
			m_EffectiveTotalCTI = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 12)));
			m_EffectiveTotalFaxUser = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 16)));
			m_EffectiveTotalFaxChannel = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 20)));
			m_EffectiveTotalTTSChannel = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 24)));
			m_UserResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 28)));
			m_ChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 32)));
			m_PhoneResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 36)));
			m_CTIResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 40)));
			m_FaxUserResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 44)));
			m_FaxChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 48)));
			m_TTSChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 52)));
			m_bECRLicensesInstalled = *(int*)((void*)((IntPtr)((void*)pInfo) + 56));
		}
		/// <summary>
		/// Allocates exactly 60 bytes, the last slot at 56 plus four, and the caller owns the
		/// block. The cast back to int keeps the bits, so 4294967295 is written as -1, and calling
		/// SetSCl9TotalLicenseSummary on the result restores the same values. A null allocation is
		/// returned without anything being written.
		/// </summary>
		public unsafe __MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001* GetSCl9TotalLicenseSummary()
		{
			__MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001* result = (__MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001*)Module1.CoTaskMemAlloc(60u);
			if (result != null)
			{
				*(int*)((void*)result) = (int)m_EffectiveTotalUsers;
				*(int*)((void*)((IntPtr)((void*)result) + 4)) = (int)m_EffectiveTotalChannels;
				*(int*)((void*)((IntPtr)((void*)result) + 8)) = (int)m_EffectiveTotalPhone;
				*(int*)((void*)((IntPtr)((void*)result) + 12)) = (int)m_EffectiveTotalCTI;
				*(int*)((void*)((IntPtr)((void*)result) + 16)) = (int)m_EffectiveTotalFaxUser;
				*(int*)((void*)((IntPtr)((void*)result) + 20)) = (int)m_EffectiveTotalFaxChannel;
				*(int*)((void*)((IntPtr)((void*)result) + 24)) = (int)m_EffectiveTotalTTSChannel;
				*(int*)((void*)((IntPtr)((void*)result) + 28)) = (int)m_UserResult;
				*(int*)((void*)((IntPtr)((void*)result) + 32)) = (int)m_ChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 36)) = (int)m_PhoneResult;
				*(int*)((void*)((IntPtr)((void*)result) + 40)) = (int)m_CTIResult;
				*(int*)((void*)((IntPtr)((void*)result) + 44)) = (int)m_FaxUserResult;
				*(int*)((void*)((IntPtr)((void*)result) + 48)) = (int)m_FaxChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 52)) = (int)m_TTSChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 56)) = m_bECRLicensesInstalled;
			}
			return result;
		}
	}
	#endregion

	#region "TSCl14TotalLicenseSummary"
	/// <summary>
	/// Extends the summary to thirteen totals, thirteen results and two flags: totals at offsets 0
	/// to 48, results at 52 to 100, and flags at 104 and 108, 112 bytes in all. Each result sits 52
	/// bytes after its total, for example the user total at 0 and its result at 52.
	/// </summary>
	public class TSCl14TotalLicenseSummary
	{
		public uint m_EffectiveTotalUsers;
		public uint m_EffectiveTotalChannels;
		public uint m_EffectiveTotalPhone;
		public uint m_EffectiveTotalCTI;
		public uint m_EffectiveTotalFaxUser;
		public uint m_EffectiveTotalFaxChannel;
		public uint m_EffectiveTotalTTSChannel;
		public uint m_EffectiveTotalVelvodexMobile;
		public uint m_EffectiveTotalVelvodexPlusVC;
		public uint m_EffectiveTotalVelvodexPlusDATEV;
		public uint m_EffectiveTotalVelvodexPlusVisualGroupsStandard;
		public uint m_EffectiveTotalVelvodexPlusVisualGroupsEnhanced;
		public uint m_EffectiveTotalCTIPlus;
		public uint m_UserResult;
		public uint m_ChannelResult;
		public uint m_PhoneResult;
		public uint m_CTIResult;
		public uint m_FaxUserResult;
		public uint m_FaxChannelResult;
		public uint m_TTSChannelResult;
		public uint m_VelvodexMobileResult;
		public uint m_VelvodexPlusVCResult;
		public uint m_VelvodexPlusDATEVResult;
		public uint m_VelvodexPlusVisualGroupsStandardResult;
		public uint m_VelvodexPlusVisualGroupsEnhancedResult;
		public uint m_CTIPlusResult;
		public int m_bECRLicensesInstalled;
		/// <summary>
		/// An int flag like m_bECRLicensesInstalled, held in the last slot at offset 108.
		/// </summary>
		public int m_bNotesIntegrationLicenseInstalled;

		/// <summary>
		/// Uses the same slot-by-slot copy as the 60-byte summary. The first seven totals keep
		/// offsets 0 to 24, but the results start at 52 instead of 28, so the two record types
		/// cannot be used in place of each other. pInfo must address a full 112-byte record.
		/// </summary>
		public unsafe void SetSCl14TotalLicenseSummary(__MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001* pInfo)
		{
			m_EffectiveTotalUsers = (uint)(*(int*)((void*)pInfo));
			m_EffectiveTotalChannels = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 4)));
			m_EffectiveTotalPhone = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 8)));
			m_EffectiveTotalCTI = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 12)));
			m_EffectiveTotalFaxUser = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 16)));
			m_EffectiveTotalFaxChannel = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 20)));
			m_EffectiveTotalTTSChannel = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 24)));
			m_EffectiveTotalVelvodexMobile = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 28)));
			m_EffectiveTotalVelvodexPlusVC = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 32)));
			m_EffectiveTotalVelvodexPlusDATEV = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 36)));
			m_EffectiveTotalVelvodexPlusVisualGroupsStandard = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 40)));
			m_EffectiveTotalVelvodexPlusVisualGroupsEnhanced = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 44)));
			m_EffectiveTotalCTIPlus = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 48)));
			m_UserResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 52)));
			m_ChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 56)));
			m_PhoneResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 60)));
			m_CTIResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 64)));
			m_FaxUserResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 68)));
			m_FaxChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 72)));
			m_TTSChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 76)));
			m_VelvodexMobileResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 80)));
			m_VelvodexPlusVCResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 84)));
			m_VelvodexPlusDATEVResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 88)));
			m_VelvodexPlusVisualGroupsStandardResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 92)));
			m_VelvodexPlusVisualGroupsEnhancedResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 96)));
			m_CTIPlusResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 100)));
			m_bECRLicensesInstalled = *(int*)((void*)((IntPtr)((void*)pInfo) + 104));
			m_bNotesIntegrationLicenseInstalled = *(int*)((void*)((IntPtr)((void*)pInfo) + 108));
		}
		/// <summary>
		/// Allocates 112 bytes, 28 slots of four, and writes them in the same order that Set reads.
		/// Adding a field means changing this size and every later offset in both methods. The
		/// caller owns the block, and null is returned unwritten if the allocation fails.
		/// </summary>
		public unsafe __MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001* GetSCl14TotalLicenseSummary()
		{
			__MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001* result = (__MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001*)Module1.CoTaskMemAlloc(112u);
			if (result != null)
			{
				*(int*)((void*)result) = (int)m_EffectiveTotalUsers;
				*(int*)((void*)((IntPtr)((void*)result) + 4)) = (int)m_EffectiveTotalChannels;
				*(int*)((void*)((IntPtr)((void*)result) + 8)) = (int)m_EffectiveTotalPhone;
				*(int*)((void*)((IntPtr)((void*)result) + 12)) = (int)m_EffectiveTotalCTI;
				*(int*)((void*)((IntPtr)((void*)result) + 16)) = (int)m_EffectiveTotalFaxUser;
				*(int*)((void*)((IntPtr)((void*)result) + 20)) = (int)m_EffectiveTotalFaxChannel;
				*(int*)((void*)((IntPtr)((void*)result) + 24)) = (int)m_EffectiveTotalTTSChannel;
				*(int*)((void*)((IntPtr)((void*)result) + 28)) = (int)m_EffectiveTotalVelvodexMobile;
				*(int*)((void*)((IntPtr)((void*)result) + 32)) = (int)m_EffectiveTotalVelvodexPlusVC;
				*(int*)((void*)((IntPtr)((void*)result) + 36)) = (int)m_EffectiveTotalVelvodexPlusDATEV;
				*(int*)((void*)((IntPtr)((void*)result) + 40)) = (int)m_EffectiveTotalVelvodexPlusVisualGroupsStandard;
				*(int*)((void*)((IntPtr)((void*)result) + 44)) = (int)m_EffectiveTotalVelvodexPlusVisualGroupsEnhanced;
				*(int*)((void*)((IntPtr)((void*)result) + 48)) = (int)m_EffectiveTotalCTIPlus;
				*(int*)((void*)((IntPtr)((void*)result) + 52)) = (int)m_UserResult;
				*(int*)((void*)((IntPtr)((void*)result) + 56)) = (int)m_ChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 60)) = (int)m_PhoneResult;
				*(int*)((void*)((IntPtr)((void*)result) + 64)) = (int)m_CTIResult;
				*(int*)((void*)((IntPtr)((void*)result) + 68)) = (int)m_FaxUserResult;
				*(int*)((void*)((IntPtr)((void*)result) + 72)) = (int)m_FaxChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 76)) = (int)m_TTSChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 80)) = (int)m_VelvodexMobileResult;
				*(int*)((void*)((IntPtr)((void*)result) + 84)) = (int)m_VelvodexPlusVCResult;
				*(int*)((void*)((IntPtr)((void*)result) + 88)) = (int)m_VelvodexPlusDATEVResult;
				*(int*)((void*)((IntPtr)((void*)result) + 92)) = (int)m_VelvodexPlusVisualGroupsStandardResult;
				*(int*)((void*)((IntPtr)((void*)result) + 96)) = (int)m_VelvodexPlusVisualGroupsEnhancedResult;
				*(int*)((void*)((IntPtr)((void*)result) + 100)) = (int)m_CTIPlusResult;
				*(int*)((void*)((IntPtr)((void*)result) + 104)) = m_bECRLicensesInstalled;
				*(int*)((void*)((IntPtr)((void*)result) + 108)) = m_bNotesIntegrationLicenseInstalled;
			}
			return result;
		}
	}
	#endregion

	#region "TSCl15TotalLicenseSummary"
	/// <summary>
	/// Adds a phone-related total and result directly after the phone fields, giving 30 slots and
	/// 120 bytes. The insertion shifts every later field by four: the CTI total moves from 12 to
	/// 16, the results start at 56, the added result sits at 68, and the flags move to 112 and 116.
	/// </summary>
	public class TSCl15TotalLicenseSummary
	{
		public uint m_EffectiveTotalUsers;
		public uint m_EffectiveTotalChannels;
		public uint m_EffectiveTotalPhone;
		public uint m_EffectiveTotalPhoneDCF;
		public uint m_EffectiveTotalCTI;
		public uint m_EffectiveTotalFaxUser;
		public uint m_EffectiveTotalFaxChannel;
		public uint m_EffectiveTotalTTSChannel;
		public uint m_EffectiveTotalVelvodexMobile;
		public uint m_EffectiveTotalVelvodexPlusVC;
		public uint m_EffectiveTotalVelvodexPlusDATEV;
		public uint m_EffectiveTotalVelvodexPlusVisualGroupsStandard;
		public uint m_EffectiveTotalVelvodexPlusVisualGroupsEnhanced;
		public uint m_EffectiveTotalCTIPlus;
		public uint m_UserResult;
		public uint m_ChannelResult;
		public uint m_PhoneResult;
		public uint m_PhoneDCFResult;
		public uint m_CTIResult;
		public uint m_FaxUserResult;
		public uint m_FaxChannelResult;
		public uint m_TTSChannelResult;
		public uint m_VelvodexMobileResult;
		public uint m_VelvodexPlusVCResult;
		public uint m_VelvodexPlusDATEVResult;
		public uint m_VelvodexPlusVisualGroupsStandardResult;
		public uint m_VelvodexPlusVisualGroupsEnhancedResult;
		public uint m_CTIPlusResult;
		public int m_bECRLicensesInstalled;
		public int m_bNotesIntegrationLicenseInstalled;
		/// <summary>
		/// Each result sits 56 bytes after its total, for example m_EffectiveTotalPhoneDCF at 12
		/// and m_PhoneDCFResult at 68. pInfo must address a full 120-byte record.
		/// </summary>
		public unsafe void SetSCl15TotalLicenseSummary(__MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001* pInfo)
		{
			m_EffectiveTotalUsers = (uint)(*(int*)((void*)pInfo));
			m_EffectiveTotalChannels = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 4)));
			m_EffectiveTotalPhone = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 8)));
			m_EffectiveTotalPhoneDCF = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 12)));
			m_EffectiveTotalCTI = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 16)));
			m_EffectiveTotalFaxUser = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 20)));
			m_EffectiveTotalFaxChannel = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 24)));
			m_EffectiveTotalTTSChannel = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 28)));
			m_EffectiveTotalVelvodexMobile = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 32)));
			m_EffectiveTotalVelvodexPlusVC = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 36)));
			m_EffectiveTotalVelvodexPlusDATEV = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 40)));
			m_EffectiveTotalVelvodexPlusVisualGroupsStandard = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 44)));
			m_EffectiveTotalVelvodexPlusVisualGroupsEnhanced = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 48)));
			m_EffectiveTotalCTIPlus = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 52)));
			m_UserResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 56)));
			m_ChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 60)));
			m_PhoneResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 64)));
			m_PhoneDCFResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 68)));
			m_CTIResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 72)));
			m_FaxUserResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 76)));
			m_FaxChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 80)));
			m_TTSChannelResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 84)));
			m_VelvodexMobileResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 88)));
			m_VelvodexPlusVCResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 92)));
			m_VelvodexPlusDATEVResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 96)));
			m_VelvodexPlusVisualGroupsStandardResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 100)));
			m_VelvodexPlusVisualGroupsEnhancedResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 104)));
			m_CTIPlusResult = (uint)(*(int*)((void*)((IntPtr)((void*)pInfo) + 108)));
			m_bECRLicensesInstalled = *(int*)((void*)((IntPtr)((void*)pInfo) + 112));
			m_bNotesIntegrationLicenseInstalled = *(int*)((void*)((IntPtr)((void*)pInfo) + 116));
		}
		/// <summary>
		/// Allocates 120 bytes, 30 slots of four, and writes them in Set's order. The caller owns
		/// the block, and null is returned with nothing written if the allocation fails.
		/// </summary>
		public unsafe __MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001* GetSCl15TotalLicenseSummary()
		{
			__MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001* result = (__MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001*)Module1.CoTaskMemAlloc(120u);
			if (result != null)
			{
				*(int*)((void*)result) = (int)m_EffectiveTotalUsers;
				*(int*)((void*)((IntPtr)((void*)result) + 4)) = (int)m_EffectiveTotalChannels;
				*(int*)((void*)((IntPtr)((void*)result) + 8)) = (int)m_EffectiveTotalPhone;
				*(int*)((void*)((IntPtr)((void*)result) + 12)) = (int)m_EffectiveTotalPhoneDCF;
				*(int*)((void*)((IntPtr)((void*)result) + 16)) = (int)m_EffectiveTotalCTI;
				*(int*)((void*)((IntPtr)((void*)result) + 20)) = (int)m_EffectiveTotalFaxUser;
				*(int*)((void*)((IntPtr)((void*)result) + 24)) = (int)m_EffectiveTotalFaxChannel;
				*(int*)((void*)((IntPtr)((void*)result) + 28)) = (int)m_EffectiveTotalTTSChannel;
				*(int*)((void*)((IntPtr)((void*)result) + 32)) = (int)m_EffectiveTotalVelvodexMobile;
				*(int*)((void*)((IntPtr)((void*)result) + 36)) = (int)m_EffectiveTotalVelvodexPlusVC;
				*(int*)((void*)((IntPtr)((void*)result) + 40)) = (int)m_EffectiveTotalVelvodexPlusDATEV;
				*(int*)((void*)((IntPtr)((void*)result) + 44)) = (int)m_EffectiveTotalVelvodexPlusVisualGroupsStandard;
				*(int*)((void*)((IntPtr)((void*)result) + 48)) = (int)m_EffectiveTotalVelvodexPlusVisualGroupsEnhanced;
				*(int*)((void*)((IntPtr)((void*)result) + 52)) = (int)m_EffectiveTotalCTIPlus;
				*(int*)((void*)((IntPtr)((void*)result) + 56)) = (int)m_UserResult;
				*(int*)((void*)((IntPtr)((void*)result) + 60)) = (int)m_ChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 64)) = (int)m_PhoneResult;
				*(int*)((void*)((IntPtr)((void*)result) + 68)) = (int)m_PhoneDCFResult;
				*(int*)((void*)((IntPtr)((void*)result) + 72)) = (int)m_CTIResult;
				*(int*)((void*)((IntPtr)((void*)result) + 76)) = (int)m_FaxUserResult;
				*(int*)((void*)((IntPtr)((void*)result) + 80)) = (int)m_FaxChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 84)) = (int)m_TTSChannelResult;
				*(int*)((void*)((IntPtr)((void*)result) + 88)) = (int)m_VelvodexMobileResult;
				*(int*)((void*)((IntPtr)((void*)result) + 92)) = (int)m_VelvodexPlusVCResult;
				*(int*)((void*)((IntPtr)((void*)result) + 96)) = (int)m_VelvodexPlusDATEVResult;
				*(int*)((void*)((IntPtr)((void*)result) + 100)) = (int)m_VelvodexPlusVisualGroupsStandardResult;
				*(int*)((void*)((IntPtr)((void*)result) + 104)) = (int)m_VelvodexPlusVisualGroupsEnhancedResult;
				*(int*)((void*)((IntPtr)((void*)result) + 108)) = (int)m_CTIPlusResult;
				*(int*)((void*)((IntPtr)((void*)result) + 112)) = m_bECRLicensesInstalled;
				*(int*)((void*)((IntPtr)((void*)result) + 116)) = m_bNotesIntegrationLicenseInstalled;
			}
			return result;
		}
	}
	#endregion

	#region "TSCl7ActiveCall"
	/// <summary>
	/// Active call record held as managed fields, copied from the server's record by
	/// SetSCl7ActiveCall.
	/// </summary>
	public class TSCl7ActiveCall
	{
		/// <summary>
		/// Copied unchanged from the native record; this class does not interpret it.
		/// </summary>
		public uint m_validEntries;
		/// <summary>
		/// String fields are null, not empty, when the native slot was zero, because TakeBSTR
		/// returns null for a zero slot. The other classes here produce empty strings in that case.
		/// </summary>
		public string m_OriginationNumber;
		public string m_DestinationNumber;
		public string m_OriginationName;
		public string m_DestinationName;
		public string m_OriginationDeviceName;
		public string m_DestinationDeviceName;
		public uint m_CallStatus;
		public string m_Charges;
		/// <summary>
		/// DateTime.MinValue when the native start time has year zero.
		/// </summary>
		public DateTime m_Start;
		public TimeSpan m_Duration;
		public string m_ProjectNumber;
		public string m_CalledNumber;
		public string m_CalledName;
		public uint m_CallID;
		/// <summary>
		/// Copies the server's record of one call and frees its strings.
		/// </summary>
		public unsafe void SetSCl7ActiveCall(__MIDL___MIDL_itf_CLCOMApi7_ActiveCall* pInfo)
		{
			m_validEntries = pInfo->m_validEntries;
			// Each TakeBSTR call also zeroes the native slot through the ref. The record therefore
			// holds no string pointers afterwards, and running this method on it again yields
			// nulls instead of reading freed memory.
			m_OriginationNumber = TakeBSTR(ref pInfo->m_bstrOriginationNumber);
			m_DestinationNumber = TakeBSTR(ref pInfo->m_bstrDestinationNumber);
			m_OriginationName = TakeBSTR(ref pInfo->m_bstrOriginationName);
			m_DestinationName = TakeBSTR(ref pInfo->m_bstrDestinationName);
			m_OriginationDeviceName = TakeBSTR(ref pInfo->m_bstrOriginationDeviceName);
			m_DestinationDeviceName = TakeBSTR(ref pInfo->m_bstrDestinationDeviceName);
			m_CallStatus = pInfo->m_CallStatus;
			m_Charges = TakeBSTR(ref pInfo->m_bstrCharges);
			m_Start = TSCl4LicenseInfo.ToDateTime(pInfo->m_Start);
			// Built from a tick count, where one tick is 100 nanoseconds, so 10,000,000 ticks make
			// one second.
			m_Duration = new TimeSpan(pInfo->m_DurationTicks);
			m_ProjectNumber = TakeBSTR(ref pInfo->m_bstrProjectNumber);
			m_CalledNumber = TakeBSTR(ref pInfo->m_bstrCalledNumber);
			m_CalledName = TakeBSTR(ref pInfo->m_bstrCalledName);
			m_CallID = pInfo->m_CallID;
		}
		/// <summary>
		/// Moves a BSTR into a managed string: it copies the characters, frees the native string
		/// and clears the slot, so ownership passes to the managed field. The copy must come before
		/// FreeBSTR, because the characters are no longer valid afterwards. A zero slot returns
		/// null and is left unchanged.
		/// </summary>
		private static unsafe string TakeBSTR(ref int bstr)
		{
			if (0 == bstr)
			{
				return null;
			}
			string value = new string((char*)bstr);
			Marshal.FreeBSTR(new IntPtr(bstr));
			// Zeroing the caller's slot stops the freed pointer from being read or freed again
			// through this record.
			bstr = 0;
			return value;
		}
	}
	#endregion

	#endregion
}
