/*
 * Runs SClPbx and SClLicense calls against fake COM objects built in unmanaged memory, whose
 * vtables point to test delegates. ConnectedPbx and ConnectedLicense skip construction and set the
 * interface pointer directly. Each call then reaches the delegate in vtable slot 7, which hands
 * back data as the server would. The tests check what the wrapper makes of that data, and how
 * often the other slots, all counted as Release, are hit.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using IpPbxSrvRCW;
using Xunit;

// The wrapper's server calls against a native object whose vtable is made here: the test plays the
// PBX server's part behind the interface pointers SClPbx holds after Connect.
public unsafe class ServerCallTests
{
    /// <summary>
    /// StdCall is COM's calling convention for these methods; every delegate takes the object
    /// pointer as its first argument.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int Unknown(IntPtr self);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int OutPointer(IntPtr self, IntPtr* result);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int NextCall(IntPtr self, __MIDL___MIDL_itf_CLCOMApi7_ActiveCall* call);
    [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int LicenseList(IntPtr self, uint* count, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057** list);

    /// <summary>
    /// Holds the delegates so the GC cannot collect them while native code still holds their
    /// function pointers.
    /// </summary>
    readonly System.Collections.Generic.List<object> keepAlive = new System.Collections.Generic.List<object>();
    /// <summary>
    /// Counts calls to every vtable slot except 7, since all the others point to the release
    /// delegate.
    /// </summary>
    int released;

    // A native object: one vtable pointer; slot 2 (Release) counts, slot 7 is the method under test.
    IntPtr NativeObject(Delegate method)
    {
        Unknown release = self => ++released;
        keepAlive.Add(release);
        keepAlive.Add(method);
        IntPtr* vtable = (IntPtr*)Marshal.AllocHGlobal(8 * IntPtr.Size);
        // Slots 0 to 6 all count, so a QueryInterface or AddRef would also raise released; slot 7
        // is then overwritten with the method under test.
        for (int i = 0; i < 8; i++) vtable[i] = Marshal.GetFunctionPointerForDelegate(release);
        vtable[7] = Marshal.GetFunctionPointerForDelegate(method);
        IntPtr* obj = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
        *obj = (IntPtr)vtable;
        return (IntPtr)obj;
    }

    // Connected wrappers without COM activation: the interface pointers are set as Connect sets them.
    class ConnectedPbx : SClPbx
    {
        ConnectedPbx() : base(null) { }
        /// <summary>
        /// GetUninitializedObject creates the object without running any constructor, so base(null)
        /// never runs and only m_pPbx7 is set.
        /// </summary>
        public static ConnectedPbx With7(IntPtr p) { var pbx = (ConnectedPbx)FormatterServices.GetUninitializedObject(typeof(ConnectedPbx)); pbx.m_pPbx7 = (ICl7PBX*)p; return pbx; }
    }

    class ConnectedLicense : SClLicense
    {
        ConnectedLicense() : base(null) { }
        public static ConnectedLicense With4(IntPtr p) { var lic = (ConnectedLicense)FormatterServices.GetUninitializedObject(typeof(ConnectedLicense)); lic.m_pPbx4 = (ICl4PBX*)p; return lic; }
    }

    [Fact]
    public void GetActiveCalls_AddsARowPerCallUntilTheEnumeratorEnds()
    {
        uint next = 0;
        IntPtr enumerator = NativeObject((NextCall)((self, call) =>
        {
            // The first two calls give call IDs 100 and 101 with durations of 30 s and 31 s; next
            // is raised only in the duration line.
            if (next == 2) return 1; // S_FALSE: no call left
            *call = default;
            call->m_CallID = 100 + next;
            call->m_CallStatus = 3;
            call->m_Start = new SYSTEMTIME { wYear = 2026, wMonth = 12, wDay = 15, wHour = 10 };
            call->m_DurationTicks = TimeSpan.FromSeconds(30 + next++).Ticks;
            return 0;
        }));
        // The PBX method writes the enumerator's pointer into the out parameter and returns S_OK.
        IntPtr pbx7 = NativeObject((OutPointer)((self, result) => { *result = enumerator; return 0; }));
        var pbx = ConnectedPbx.With7(pbx7);

        var ds = new DataSetActiveCalls();
        // 0 is success; ds is filled in place with one row per enumerated call.
        Assert.Equal(0, pbx.GetActiveCalls(ref ds));

        Assert.Equal(2, ds.ActiveCalls.Rows.Count);
        var second = (DataSetActiveCalls.ActiveCallsRow)ds.ActiveCalls.Rows[1];
        Assert.Equal((101u, 3, new DateTime(2026, 12, 15, 10, 0, 0), TimeSpan.FromSeconds(31).Ticks),
            (second.CallID, second.CallStatus, second.Start, second.Duration));
        // The origination number was never set in the native record, so that column is null in the
        // row.
        Assert.True(second.IsOriginationNumberNull());
        // Exactly one counted call across both fake objects.
        Assert.Equal(1, released);
    }

    [Fact]
    public void GetAllLicenses_ReplacesTheCallersArrayWithTheServersLicences()
    {
        IntPtr pbx4 = NativeObject((LicenseList)((self, count, list) =>
        {
            // Allocated with CoTaskMem, the COM allocator for memory a callee hands to its caller.
            var records = (__MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057*)Marshal.AllocCoTaskMem(2 * sizeof(__MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057));
            records[0] = new __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057 { m_LicenseId = 7, m_ProductID = 21, m_SerialNumber = 4711 };
            records[1] = new __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057 { m_LicenseId = 8, m_ExpirationDate = new SYSTEMTIME { wYear = 2027, wMonth = 1, wDay = 31 } };
            *count = 2;
            *list = records;
            return 0;
        }));
        var license = ConnectedLicense.With4(pbx4);

        // As the report does: a fixed array of 32 entries, every one read afterwards.
        var licenses = new TSCl4LicenseInfo[32];
        // The 32-entry array is replaced, not filled: its length afterwards is the server's count,
        // 2.
        Assert.Equal(0, license.GetAllLicenses(ref licenses));

        Assert.Equal(2, licenses.Length);
        // A SYSTEMTIME left all zero maps to DateTime.MinValue.
        Assert.Equal((7u, 21u, 4711u, DateTime.MinValue), (licenses[0].m_LicenseId, licenses[0].m_ProductID, licenses[0].m_SerialNumber, licenses[0].m_ExpirationDate));
        Assert.Equal(new DateTime(2027, 1, 31), licenses[1].m_ExpirationDate);
    }

    [Fact]
    public void ALicenceCallToAServerWithoutTheInterface_ReturnsENoInterface()
    {
        // With no ICl4PBX pointer, the call returns E_NOINTERFACE (0x80004002) without touching
        // features, which stays null.
        var license = ConnectedLicense.With4(IntPtr.Zero);
        TSClEnabledFeature[] features = null;
        Assert.Equal(unchecked((int)0x80004002), license.GetEnabledFeaturesList(ref features));
        Assert.Null(features);
    }
}
