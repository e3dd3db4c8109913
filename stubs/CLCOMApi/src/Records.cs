// Stands in for the records of the PBX server's COM type libraries (CLCOMApi, CLCOMApi4, CLCOMApi8,
// ClCOMApiCommon) that IpPbxSrvRCW copies in and out. The wrapper reads most of them by byte offset
// (4-byte slots, strings as 32-bit BSTR pointers); those are declared with their size only. Where it reads
// fields by name, those fields are declared in its order.
using System.Runtime.InteropServices;

/// <summary>Least-cost-routing rate: nine 4-byte slots.</summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
public struct __MIDL___MIDL_itf_CLCOMApi_0000_0000_0024 { }

/// <summary>Licence information: nine numbers, the two dates, the evaluation flag and the friendly name
/// (a BSTR slot), 72 bytes.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057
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
    public SYSTEMTIME m_ExpirationDate;
    public SYSTEMTIME m_ExpiresOnDate;
    public int m_bEvaluation;
    public int m_bstrFriendlyName;
}

/// <summary>One active call: the valid-entries mask, six BSTR slots for numbers, names and devices, the
/// status, the charges, start and duration, the project number, the called number and name, the call ID.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct __MIDL___MIDL_itf_CLCOMApi7_ActiveCall
{
    public uint m_validEntries;
    public int m_bstrOriginationNumber;
    public int m_bstrDestinationNumber;
    public int m_bstrOriginationName;
    public int m_bstrDestinationName;
    public int m_bstrOriginationDeviceName;
    public int m_bstrDestinationDeviceName;
    public uint m_CallStatus;
    public int m_bstrCharges;
    public SYSTEMTIME m_Start;
    public long m_DurationTicks;
    public int m_bstrProjectNumber;
    public int m_bstrCalledNumber;
    public int m_bstrCalledName;
    public uint m_CallID;
}

/// <summary>Licence customer: seven BSTR slots.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002 { }

/// <summary>Total licence summary: fifteen 4-byte slots.</summary>
[StructLayout(LayoutKind.Sequential, Size = 60)]
public struct __MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001 { }

/// <summary>Total licence summary: twenty-eight 4-byte slots.</summary>
[StructLayout(LayoutKind.Sequential, Size = 112)]
public struct __MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001 { }

/// <summary>Total licence summary: thirty 4-byte slots.</summary>
[StructLayout(LayoutKind.Sequential, Size = 120)]
public struct __MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001 { }

/// <summary>Licence customer with dealer data: twenty BSTR slots (80 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
public struct __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001
{
    public int m_bstrCompanyName;
    public int m_bstrContactName;
    public int m_bstrEmailAddress;
    public int m_bstrStreetAddress;
    public int m_bstrZIPCode;
    public int m_bstrCity;
    public int m_bstrState;
    public int m_bstrContactTitel;
    public int m_bstrCompanyPhone;
    public int m_bstrTotalEmployees;
    public int m_bstrDealerID;
    public int m_bstrDealerCompanyName;
    public int m_bstrDealerContactName;
    public int m_bstrDealerEmailAddress;
    public int m_bstrDealerStreetAddress;
    public int m_bstrDealerZIPCode;
    public int m_bstrDealerCity;
    public int m_bstrDealerState;
    public int m_bstrResellerPhone;
    public int m_bstrSpamFlag;
}

/// <summary>One enabled feature: two IDs and two BSTRs (16 bytes).</summary>
[StructLayout(LayoutKind.Sequential)]
public struct __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002
{
    public int m_EntryID;
    public int m_ParentID;
    public int m_bstrFeatureName;
    public int m_bstrGUID;
}
