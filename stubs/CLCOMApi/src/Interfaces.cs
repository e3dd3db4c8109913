// Stands in for the PBX server's COM interfaces (type libraries CLCOMApi, CLCOMApi4, CLCOMApi8) as the
// wrapper 015_IpPbxSrvRCW holds them: native interface pointers. Each is a pointer to a vtable whose first
// three slots are IUnknown's QueryInterface, AddRef and Release; the wrapper only asks the server's object
// for them and releases them, so no other slot is declared.

/// <summary>The PBX server's first interface.</summary>
public unsafe struct IClPBX { public void** lpVtbl; }

/// <summary>Licence interface, version 4.</summary>
public unsafe struct ICl4PBX { public void** lpVtbl; }

/// <summary>PBX interface, version 6.</summary>
public unsafe struct ICl6PBX { public void** lpVtbl; }

/// <summary>PBX interface, version 7.</summary>
public unsafe struct ICl7PBX { public void** lpVtbl; }

/// <summary>PBX interface, version 8.</summary>
public unsafe struct ICl8PBX { public void** lpVtbl; }

/// <summary>PBX interface, version 11.</summary>
public unsafe struct ICl11PBX { public void** lpVtbl; }

/// <summary>PBX interface, version 12.</summary>
public unsafe struct ICl12PBX { public void** lpVtbl; }

/// <summary>Firmware-update configuration, version 7.</summary>
public unsafe struct ICl7FirmwareUpdConfig { public void** lpVtbl; }

/// <summary>Enumerator of the server's active calls, version 7.</summary>
public unsafe struct ICl7EnumActiveCalls { public void** lpVtbl; }
