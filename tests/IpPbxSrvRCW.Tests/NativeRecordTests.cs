/*
 * Checks the IpPbxSrvRCW record wrappers against their native layouts. The license summary theory
 * gives every public field a distinct value and writes the record to a native block through Get*.
 * It reads the block back through Set* into a fresh wrapper, then compares both the raw 4-byte
 * slots and the copied fields. It relies on GetFields returning fields in the native field order.
 * The keep-alive test lays out a native server record, its client array and its UTF-16 strings
 * below 2 GB, and checks what SetSClKeepAliveStates reads from them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using IpPbxSrvRCW;
using Xunit;

public unsafe class NativeRecordTests
{
    // Every public field gets its own value, one above uint.MaxValue / 2 to catch sign handling.
    static void Fill(object record)
    {
        // Values run 0x80000001, 0x80000004, 0x80000007, and so on; int fields take the same bits
        // as a negative number, so a slot read as uint matches either kind.
        uint value = 0x80000001u;
        foreach (FieldInfo f in record.GetType().GetFields())
        {
            f.SetValue(record, f.FieldType == typeof(int) ? (object)unchecked((int)value) : value);
            value += 3;
        }
    }

    // Writes the record through Get*, reads it back through Set* into a new record; the block is freed.
    static object RoundTrip(object source, out uint[] slots)
    {
        IntPtr p;
        object copy;
        switch (source)
        {
            case TSCl9TotalLicenseSummary s9:
                // Get* hands back a native block, and Set* on a new wrapper reads that same block,
                // so both directions are tested on one allocation.
                p = (IntPtr)s9.GetSCl9TotalLicenseSummary();
                var c9 = new TSCl9TotalLicenseSummary();
                c9.SetSCl9TotalLicenseSummary((__MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001*)p);
                copy = c9;
                break;
            case TSCl14TotalLicenseSummary s14:
                p = (IntPtr)s14.GetSCl14TotalLicenseSummary();
                var c14 = new TSCl14TotalLicenseSummary();
                c14.SetSCl14TotalLicenseSummary((__MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001*)p);
                copy = c14;
                break;
            default:
                p = (IntPtr)((TSCl15TotalLicenseSummary)source).GetSCl15TotalLicenseSummary();
                var c15 = new TSCl15TotalLicenseSummary();
                c15.SetSCl15TotalLicenseSummary((__MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001*)p);
                copy = c15;
                break;
        }
        // Each field takes one 4-byte slot, so slot i lies at offset i*4; the slots are read
        // before the block is freed on the next line.
        slots = Enumerable.Range(0, source.GetType().GetFields().Length).Select(i => unchecked((uint)Marshal.ReadInt32(p, i * 4))).ToArray();
        Marshal.FreeCoTaskMem(p);
        return copy;
    }

    [Theory]
    [InlineData(typeof(TSCl9TotalLicenseSummary), 60)]
    [InlineData(typeof(TSCl14TotalLicenseSummary), 112)]
    [InlineData(typeof(TSCl15TotalLicenseSummary), 120)]
    public void LicenseSummary_RoundTripsThroughNativeRecordInFieldOrder(Type type, int size)
    {
        object source = Activator.CreateInstance(type);
        Fill(source);
        FieldInfo[] fields = type.GetFields();
        // The field count times four must equal the native size: 60 bytes is 15 fields, 112 is 28
        // and 120 is 30; a field of another width fails here, before the slot offsets go wrong.
        Assert.Equal(size, fields.Length * 4);

        object copy = RoundTrip(source, out uint[] slots);

        // The slot order must equal the declaration order, with each int field compared by its
        // uint bits.
        Assert.Equal(fields.Select(f => f.GetValue(source) is int n ? unchecked((uint)n) : (uint)f.GetValue(source)), slots);
        // Set* must restore every field exactly as Fill set it.
        Assert.Equal(fields.Select(f => f.GetValue(source)), fields.Select(f => f.GetValue(copy)));
    }

    [DllImport("libc", SetLastError = true)]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
    [DllImport("libc")]
    static extern int munmap(IntPtr addr, UIntPtr length);

    // The wrapper narrows pointers to 32 bits (it is built for an x86 process), so the record and its
    // strings are placed below 2 GB.
    static byte* LowAlloc(int size)
    {
        // The fd of -1 means no file backs the memory; -1 as the result is mmap's failure value,
        // which the next line rejects.
        IntPtr p = mmap(IntPtr.Zero, (UIntPtr)size, 3, 0x02 | 0x20 | 0x40, -1, IntPtr.Zero);
        Assert.NotEqual(new IntPtr(-1), p);
        return (byte*)p;
    }

    static int PutString(byte* at, string s)
    {
        // Writes s as UTF-16 with a terminating null char; the returned address is cut to an int,
        // which holds it only because LowAlloc keeps memory below 2 GB.
        for (int i = 0; i < s.Length; i++) ((char*)at)[i] = s[i];
        ((char*)at)[s.Length] = '\0';
        return (int)at;
    }

    [Fact]
    public void KeepAliveStates_ReadsServerAndEachClientRecord()
    {
        byte* mem = LowAlloc(4096);
        try
        {
            var server = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)mem;
            server->m_uTimeoutIntervalMilliSeconds = 5000;
            server->m_bIsMss = 1;
            // The version's four ushorts are written by raw offset at byte 8 of the server record;
            // the wrapper must read them back as 13, 14, 15 and 16.
            for (int i = 0; i < 4; i++) ((ushort*)(mem + 8))[i] = (ushort)(13 + i);
            server->m_u16Port = 9100;
            // String areas: the server name is at 1024, the client names at 2048 and 2304, and
            // their primaries at 2176 and 2432, each 128 bytes before the next string.
            server->m_sRemoteServer = PutString(mem + 1024, "standby");
            server->m_u16RemoteServersPort = 9101;
            // The 16-byte server IP field lies at byte 42 and is filled with 100 to 115.
            for (int i = 0; i < 16; i++) mem[42 + i] = (byte)(100 + i);
            server->m_bPeerServerAuthenticated = 1;
            server->m_uNumConnectedClients = 2;
            // Client records start at byte 68, after the server record; m_uNumConnectedClients,
            // here 2, tells the wrapper how many to read.
            var clients = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0002*)(mem + 68);
            for (int c = 0; c < 2; c++)
            {
                clients[c].m_eClientType = 2 + c;
                clients[c].m_sName = PutString(mem + 2048 + c * 256, "client" + c);
                clients[c].m_sPrimaryInstance = PutString(mem + 2176 + c * 256, "primary" + c);
                clients[c].m_u16Port = (ushort)(2000 + c);
                clients[c].m_IpAddress[15] = (byte)(7 + c);
                // Client 0 is not alive and client 1 is, so m_bIsAlive must be copied per record.
                clients[c].m_bIsAlive = c;
            }

            var states = new TSClKeepAliveStates();
            states.SetSClKeepAliveStates(server);

            Assert.Equal(new[] { 13, 14, 15, 16 }, states.m_Version);
            Assert.Equal("standby", states.m_sRemoteServer);
            Assert.Equal((ushort)9101, states.m_u16RemoteServersPort);
            Assert.Equal(Enumerable.Range(100, 16).Select(b => (byte)b), states.m_ServerIpAddress);
            Assert.Equal(1, states.m_bPeerServerAuthenticated);
            Assert.Equal(2, states.m_ascList.Length);
            TSClKeepAliveClientStates second = states.m_ascList[1];
            // The second client expects type 2+1=3, port 2001, last IP byte 7+1=8 and alive 1.
            Assert.Equal(("client1", "primary1", (ushort)3, (ushort)2001, (byte)8, 1),
                (second.m_sName, second.m_sPrimaryInstance, second.m_eClientType, second.m_u16Port, second.m_IpAddress[15], second.m_bIsAlive));
        }
        finally
        {
            // The mapping is removed even when an assert fails.
            munmap((IntPtr)mem, (UIntPtr)4096);
        }
    }
}
