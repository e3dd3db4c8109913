// Stands in for the PBX server's COM interfaces (type libraries CLCOMApi, CLCOMApi4, CLCOMApi8, SnapinIfKeepAlive) as the
// wrapper IpPbxSrvRCW holds them: native interface pointers. Each is a pointer to a vtable whose first
// seven slots are IUnknown's QueryInterface, AddRef and Release and IDispatch's four methods. The methods the
// wrapper calls follow in the order declared here; the server's type libraries are not in the code, so the
// slot order is this stand-in's own. Strings are BSTRs, held as 32-bit values as the wrapper's records hold
// them; arrays the server hands out are COM task memory (a count and a pointer), freed by the caller.

/// <summary>The PBX server's first interface: calls, logins, users, trunks, mail boxes, CDR.</summary>
public unsafe struct IClPBX
{
    public void** lpVtbl;

    public int ForceLogoffUser(int userId) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int>)lpVtbl[7])(self, userId); }
    public int ForceLogoffTrunk(int trunkId) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int>)lpVtbl[8])(self, trunkId); }
    public int CancelCall(uint callId) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, uint, int>)lpVtbl[9])(self, callId); }
    public int CallsLoginsEnabled(int* callsEnabled, int* loginsAllowed) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int*, int*, int>)lpVtbl[10])(self, callsEnabled, loginsAllowed); }
    public int EnableCallsLogins(int enableCalls, int enableLogins) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int, int>)lpVtbl[11])(self, enableCalls, enableLogins); }
    public int HasMailbox(int name, int* displayName, int* mailboxId) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int*, int*, int>)lpVtbl[12])(self, name, displayName, mailboxId); }
    public int CheckLinkAddress(int remoteAddress, int* result) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int*, int>)lpVtbl[13])(self, remoteAddress, result); }
    public int GetHoldMusicVolume(int* volume) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int*, int>)lpVtbl[14])(self, volume); }
    public int AdjustHoldMusicVolume(int volume, int commit) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int, int>)lpVtbl[15])(self, volume, commit); }
    public int CheckCDRFilePath(int path) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int>)lpVtbl[16])(self, path); }
    public int TestCDRDBConnection(int connectionString, int* errorMessage) { fixed (IClPBX* self = &this) return ((delegate* unmanaged[Stdcall]<IClPBX*, int, int*, int>)lpVtbl[17])(self, connectionString, errorMessage); }
}

/// <summary>Licence interface, version 4.</summary>
public unsafe struct ICl4PBX
{
    public void** lpVtbl;

    public int GetAllLicenses(uint* count, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057** licenses) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint*, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057**, int>)lpVtbl[7])(self, count, licenses); }
    public int GetLicenseParameter(uint licenseId, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* license) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057*, int>)lpVtbl[8])(self, licenseId, license); }
    public int GetCustomerInformation(__MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* customer) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002*, int>)lpVtbl[9])(self, customer); }
    public int GenerateLicenseRequest(uint count, uint* licenseIds, __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* customer, int sendViaMail, int copyToSender, int* pkrBuffer, uint* results) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint, uint*, __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002*, int, int, int*, uint*, int>)lpVtbl[10])(self, count, licenseIds, customer, sendViaMail, copyToSender, pkrBuffer, results); }
    public int DecodeLicenses(uint size, byte* keyBuffer, uint* count, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057** licenses) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint, byte*, uint*, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057**, int>)lpVtbl[11])(self, size, keyBuffer, count, licenses); }
    public int AddLicenses(uint size, byte* keyBuffer, uint* count, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057** licenses, uint** results) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint, byte*, uint*, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057**, uint**, int>)lpVtbl[12])(self, size, keyBuffer, count, licenses, results); }
    public int RemoveLicense(uint licenseId) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint, int>)lpVtbl[13])(self, licenseId); }
    public int GetServerSerialNumber(int* serialNumber, uint* result) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, int*, uint*, int>)lpVtbl[14])(self, serialNumber, result); }
    public int GetNextExpirationDate(SYSTEMTIME* expirationDate) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, SYSTEMTIME*, int>)lpVtbl[15])(self, expirationDate); }
    public int GetRequiredUpdateLicenses(uint* count, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057** licenses) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint*, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057**, int>)lpVtbl[16])(self, count, licenses); }
    public int GetTotalLicenses(uint* users, uint* channels, uint* userResult, uint* channelResult) { fixed (ICl4PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl4PBX*, uint*, uint*, uint*, uint*, int>)lpVtbl[17])(self, users, channels, userResult, channelResult); }
}

/// <summary>PBX interface, version 6: the product information.</summary>
public unsafe struct ICl6PBX
{
    public void** lpVtbl;

    public int GetProductInformation(__MIDL___MIDL_itf_swyxver_0000_0003_0001* info) { fixed (ICl6PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl6PBX*, __MIDL___MIDL_itf_swyxver_0000_0003_0001*, int>)lpVtbl[7])(self, info); }
}

/// <summary>PBX interface, version 7: the active calls.</summary>
public unsafe struct ICl7PBX
{
    public void** lpVtbl;

    public int EnumActiveCalls(ICl7EnumActiveCalls** enumerator) { fixed (ICl7PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl7PBX*, ICl7EnumActiveCalls**, int>)lpVtbl[7])(self, enumerator); }
}

/// <summary>PBX interface, version 8: licence summaries, enabled features, customer data with dealer.</summary>
public unsafe struct ICl8PBX
{
    public void** lpVtbl;

    public int GetTotalLicenses9(__MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001* summary) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, __MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001*, int>)lpVtbl[7])(self, summary); }
    public int GetTotalLicenses14(__MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001* summary) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, __MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001*, int>)lpVtbl[8])(self, summary); }
    public int GetTotalLicenses15(__MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001* summary) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, __MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001*, int>)lpVtbl[9])(self, summary); }
    public int GetEnabledFeaturesList(uint* count, __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002** features) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, uint*, __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002**, int>)lpVtbl[10])(self, count, features); }
    public int IsFeatureInstalled(int featureGuid, int* installed) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, int, int*, int>)lpVtbl[11])(self, featureGuid, installed); }
    public int GetCustomerInformation(__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* customer) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001*, int>)lpVtbl[12])(self, customer); }
    public int GenerateLicenseRequest(uint count, uint* licenseIds, __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* customer, int sendViaMail, int copyToSender, int* pkrBuffer, uint* results) { fixed (ICl8PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl8PBX*, uint, uint*, __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001*, int, int, int*, uint*, int>)lpVtbl[13])(self, count, licenseIds, customer, sendViaMail, copyToSender, pkrBuffer, results); }
}

/// <summary>PBX interface, version 11.</summary>
public unsafe struct ICl11PBX { public void** lpVtbl; }

/// <summary>PBX interface, version 12: a test mail through the server's SMTP settings.</summary>
public unsafe struct ICl12PBX
{
    public void** lpVtbl;

    public int SendTestEMail(int host, int senderAndRecipient, int userName, int password, int port, int useSsl) { fixed (ICl12PBX* self = &this) return ((delegate* unmanaged[Stdcall]<ICl12PBX*, int, int, int, int, int, int, int>)lpVtbl[7])(self, host, senderAndRecipient, userName, password, port, useSsl); }
}

/// <summary>Firmware-update configuration, version 7.</summary>
public unsafe struct ICl7FirmwareUpdConfig
{
    public void** lpVtbl;

    public int FirmwareUpdateAvailable(int* available) { fixed (ICl7FirmwareUpdConfig* self = &this) return ((delegate* unmanaged[Stdcall]<ICl7FirmwareUpdConfig*, int*, int>)lpVtbl[7])(self, available); }
}

/// <summary>Enumerator of the server's active calls, version 7: Next fills one record and returns S_FALSE
/// (1) once no call is left.</summary>
public unsafe struct ICl7EnumActiveCalls
{
    public void** lpVtbl;

    public int Next(__MIDL___MIDL_itf_CLCOMApi7_ActiveCall* call) { fixed (ICl7EnumActiveCalls* self = &this) return ((delegate* unmanaged[Stdcall]<ICl7EnumActiveCalls*, __MIDL___MIDL_itf_CLCOMApi7_ActiveCall*, int>)lpVtbl[7])(self, call); }
}

/// <summary>The standby keep-alive interface (type library SnapinIfKeepAlive): the server's keep-alive state
/// (one server record followed by its clients' records, COM task memory freed by the caller), its standby state
/// and type, and the switch between active and standby.</summary>
public unsafe struct ISnapinIfKeepAlive
{
    public void** lpVtbl;

    public int GetKeepAliveStates(__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003** states) { fixed (ISnapinIfKeepAlive* self = &this) return ((delegate* unmanaged[Stdcall]<ISnapinIfKeepAlive*, __MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003**, int>)lpVtbl[7])(self, states); }
    public int GetServerStateAndType(int* active, ushort* type, int* connected) { fixed (ISnapinIfKeepAlive* self = &this) return ((delegate* unmanaged[Stdcall]<ISnapinIfKeepAlive*, int*, ushort*, int*, int>)lpVtbl[8])(self, active, type, connected); }
    public int SetServerState(int active) { fixed (ISnapinIfKeepAlive* self = &this) return ((delegate* unmanaged[Stdcall]<ISnapinIfKeepAlive*, int, int>)lpVtbl[9])(self, active); }
}

/// <summary>A date and time as the server passes it (Win32 SYSTEMTIME, 16 bytes).</summary>
public struct SYSTEMTIME
{
    public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
}
