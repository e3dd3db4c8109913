/*
 * Static helpers let managed code work on native-layout objects by reading and writing 32-bit
 * words at fixed byte offsets: binary buffers, certificate contexts and stores, wide and narrow
 * strings, int vectors, rectangles, dialog members and an app flag word. A second group keeps
 * managed objects (strings, trace info, service arrays, connections, fax settings, forwarding
 * entries) behind GCHandles whose pointer sits in the first word of a small holder. Each holder
 * moves through the same order of calls: an allocator stores a handle to null, a setter assigns
 * Target, getters cast Target back, and a freer releases the handle and zeroes the word. The
 * string helpers share one layout: length at offset 20, capacity at offset 24, and characters from
 * offset 4, either inline or behind a pointer stored there.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceProcess;
using ATL;
using IpPbxConfigurationEngine;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Tracing;

namespace ConfigWiz {
internal partial class Module1
{
	/// <summary>
	/// Marks the buffer empty by zeroing its first word, the data pointer that btb and bte delete,
	/// and its second word, the size. Nothing is freed, so it suits only memory that holds no block
	/// yet.
	/// </summary>
	internal static unsafe CBinaryBuffer* bta(CBinaryBuffer* b)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		return b;
	}

	/// <summary>
	/// Starts from the same empty state as the one-argument form before handing other to bte, so
	/// that step never finds a stale pointer in b.
	/// </summary>
	[SpecialName]
	internal static unsafe CBinaryBuffer* bta(CBinaryBuffer* b, CBinaryBuffer* other)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		bte(b, other);
		return b;
	}

	/// <summary>
	/// Deletes the block only when the pointer word is nonzero and always leaves both words zero. A
	/// second call therefore sees a null pointer and just rewrites zeros.
	/// </summary>
	internal static unsafe void btb(CBinaryBuffer* b)
	{
		uint buffer = (uint)(*(int*)b);
		if (buffer != 0u)
		{
			delete(buffer);
		}
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
	}

	internal static unsafe void btc(CBinaryBuffer* b, CBinaryBuffer* other)
	{
		bte(b, other);
	}

	/// <summary>
	/// Replaces the contents with a fresh block of cbBinaryBuffer bytes from esc. Any old block is
	/// deleted and both words are zeroed first, and the size word is set only once the allocation
	/// succeeds. Returns true only for a nonzero size with a non-null block; a zero size leaves the
	/// buffer empty and returns false. Example: cbBinaryBuffer 16 with success leaves the block
	/// pointer in word 0, 16 in word 1, and returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bte(CBinaryBuffer* b, uint cbBinaryBuffer)
	{
		void* memory;
		uint buffer = (uint)(*(int*)b);
		if (buffer != 0u)
		{
			delete(buffer);
		}
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		if (cbBinaryBuffer != 0u)
		{
			memory = esc(cbBinaryBuffer);
			*(int*)b = (int)memory;
			if (memory != null)
			{
				*(int*)((byte*)b + 4) = (int)cbBinaryBuffer;
				return true;
			}
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bth(CBinaryBuffer* b, std.al* strHexBinaryBuffer)
	{
		return btg(b, strHexBinaryBuffer, 4u);
	}

	/// <summary>
	/// True when the first word holds a nonzero context, the same word that btn frees and replaces
	/// and that btw advances.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool btm(CCertificate* b)
	{
		int hasContext;
		if (*(int*)b == 0)
		{
			hasContext = 0;
		}
		else
		{
			hasContext = 1;
		}
		return hasContext != 0;
	}

	/// <summary>
	/// Assigns other's context to b: the held context is released and the word cleared, then it is
	/// filled from CertDuplicateCertificateContext. b thus holds its own reference, and freeing
	/// other's context does not invalidate it.
	/// </summary>
	internal static unsafe void btn(CCertificate* b, CCertificate* other)
	{
		uint context = (uint)(*(int*)b);
		if (context != 0u)
		{
			CertFreeCertificateContext(context);
		}
		*(int*)b = 0;
		*(int*)b = CertDuplicateCertificateContext(*(int*)other);
	}

	/// <summary>
	/// Treats the extended certificate as a base certificate followed by a CBinaryBuffer at byte
	/// offset 36 and passes both to btq with the algorithm id. btt returns a pointer to that same
	/// embedded buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bts(CCertificateEx* b, uint Algid)
	{
		return btq((CCertificate*)b, (CBinaryBuffer*)((byte*)b + 36), Algid);
	}

	internal static unsafe CBinaryBuffer* btt(CCertificateEx* b)
	{
		return (CBinaryBuffer*)((byte*)b + 36);
	}

	/// <summary>
	/// Advances an enumeration of the store held in b's first word. The certificate's current
	/// context serves as the previous position, and the next one is written back into it; starting
	/// from a zero context yields the first entry. CertEnumCertificatesInStore releases the
	/// previous context it receives, so the certificate word must not be freed separately between
	/// steps. Returns false when the store word is zero or when the enumeration ends, and in the
	/// latter case the certificate word is left null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool btw(CCertificateStore* b, CCertificate* certificate)
	{
		_CERT_CONTEXT* nextContext;
		_CERT_CONTEXT* previousContext;
		bool found;
		uint store = (uint)(*(int*)b);
		if (store != 0u)
		{
			previousContext = (_CERT_CONTEXT*)*(int*)certificate;
			nextContext = CertEnumCertificatesInStore(store, previousContext);
			*(int*)certificate = (int)nextContext;
			if (nextContext != null)
			{
				found = true;
			}
			else
			{
				found = false;
			}
			return found;
		}
		return false;
	}

	/// <summary>
	/// Reallocates storage through buy only when _Newcap is not below the current length and
	/// differs from the current capacity; otherwise nothing changes. After a successful buy the
	/// saved length is written back and a terminating zero is placed right after it. Example:
	/// length 5, capacity 7, _Newcap 20 calls buy, then writes 5 and a zero at index 5.
	/// </summary>
	internal static unsafe void bua(std.al* b, uint _Newcap)
	{
		char* data;
		uint length;
		uint currentLength = (uint)(*(int*)((byte*)b + 20));
		if (currentLength <= _Newcap && *(int*)((byte*)b + 24) != (int)_Newcap)
		{
			length = currentLength;
			if (buy(b, _Newcap, true))
			{
				*(int*)((byte*)b + 20) = (int)length;
				// A capacity of 8 or more means the word at offset 4 points to heap characters;
				// below 8, the characters sit inline starting at offset 4. Every wide-string
				// helper here repeats this test against the capacity as it now stands.
				if (8u <= (uint)(*(int*)((byte*)b + 24)))
				{
					data = (char*)*(int*)((byte*)b + 4);
				}
				else
				{
					data = (char*)((byte*)b + 4);
				}
				*(short*)(data + length) = 0;
			}
		}
	}

	/// <summary>
	/// Counts characters up to the first zero and forwards the count to the length-taking bub
	/// overload. _Ptr must be non-null and zero-terminated. Example: "ab" stops two characters past
	/// _Ptr, giving length 2.
	/// </summary>
	internal static unsafe std.al* bub(std.al* b, char* _Ptr)
	{
		char* end;
		uint length;
		if (*(ushort*)_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			end = _Ptr;
			do
			{
				end++;
			}
			while (*(short*)end != 0);
			length = (uint)(end - _Ptr);
		}
		return bub(b, _Ptr, length);
	}

	/// <summary>
	/// Shrinking, or keeping the same size, only rewrites the length and the terminator, and
	/// capacity is untouched. Growing appends (_Newsize − length) copies of _Ch through bub.
	/// Example: length 3 and _Newsize 5 append two _Ch.
	/// </summary>
	internal static unsafe void buc(std.al* b, uint _Newsize, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		char* data;
		uint length = (uint)(*(int*)((byte*)b + 20));
		if (_Newsize <= length)
		{
			*(int*)((byte*)b + 20) = (int)_Newsize;
			if (8u <= (uint)(*(int*)((byte*)b + 24)))
			{
				data = (char*)*(int*)((byte*)b + 4);
			}
			else
			{
				data = (char*)((byte*)b + 4);
			}
			*(short*)(data + _Newsize) = 0;
			return;
		}
		bub(b, _Newsize - length, _Ch);
	}

	/// <summary>
	/// Overwrites _Count characters from _Off with _Ch, with a direct single-character path.
	/// Callers must keep _Off + _Count within the string's storage, and a count of zero writes
	/// nothing.
	/// </summary>
	internal static unsafe void bud(std.al* b, uint _Off, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		char* data;
		uint remaining;
		char* start;
		if (_Count == 1u)
		{
			if (8u <= (uint)(*(int*)((byte*)b + 24)))
			{
				data = (char*)*(int*)((byte*)b + 4);
			}
			else
			{
				data = (char*)((byte*)b + 4);
			}
			*(data + _Off) = _Ch;
			return;
		}
		if (8u <= (uint)(*(int*)((byte*)b + 24)))
		{
			start = (char*)*(int*)((byte*)b + 4);
		}
		else
		{
			start = (char*)((byte*)b + 4);
		}
		remaining = _Count;
		char* target = start + _Off;
		if (_Count != 0u)
		{
			do
			{
				*target = _Ch;
				target++;
				remaining--;
			}
			while (remaining != 0u);
		}
	}

	/// <summary>
	/// Turns a failing HRESULT into an MFC exception: that one code goes to
	/// AfxThrowMemoryException, and any other value goes to AfxThrowOleException.
	/// </summary>
	internal static void bue(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Copies _Parent's first word into the iterator; a null parent leaves the iterator as it was.
	/// </summary>
	internal static unsafe void bug(std._Iterator_base12* b, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)b = *(int*)_Parent;
		}
	}

	internal static unsafe void buk(std.bp* b)
	{
		esh((std._Container_base12*)b);
	}

	/// <summary>
	/// Tells whether _Ptr points into the narrow string's characters, the range [start, start +
	/// length). Inline storage ends at a capacity of 16 here, against 8 for wide strings. Null, a
	/// pointer before start and a pointer at the terminator all give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bum(std.bo* b, sbyte* _Ptr)
	{
		if (_Ptr != null)
		{
			std.bo* storage;
			sbyte* data;
			sbyte* start;
			uint capacity = (uint)(*(int*)((byte*)b + 24));
			if (16u <= capacity)
			{
				storage = (std.bo*)((byte*)b + 4);
				start = (sbyte*)*(int*)storage;
			}
			else
			{
				storage = (std.bo*)((byte*)b + 4);
				start = (sbyte*)storage;
			}
			if (_Ptr >= start)
			{
				if (16u <= capacity)
				{
					data = (sbyte*)*(int*)storage;
				}
				else
				{
					data = (sbyte*)storage;
				}
				if (data + *(int*)((byte*)b + 20) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Wide counterpart of bum using the 8-character threshold; char* arithmetic scales the length
	/// at offset 20 by two bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool but(std.al* b, char* _Ptr)
	{
		if (_Ptr != null)
		{
			std.al* storage;
			char* data;
			char* start;
			uint capacity = (uint)(*(int*)((byte*)b + 24));
			if (8u <= capacity)
			{
				storage = (std.al*)((byte*)b + 4);
				start = (char*)*(int*)storage;
			}
			else
			{
				storage = (std.al*)((byte*)b + 4);
				start = (char*)storage;
			}
			if (_Ptr >= start)
			{
				if (8u <= capacity)
				{
					data = (char*)*(int*)storage;
				}
				else
				{
					data = (char*)storage;
				}
				if (data + *(int*)((byte*)b + 20) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Measures _Ptr up to its terminator, as bub does, and passes that count to the three-argument
	/// buu.
	/// </summary>
	internal static unsafe std.al* buu(std.al* b, char* _Ptr)
	{
		char* end;
		uint length;
		if (*(ushort*)_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			end = _Ptr;
			do
			{
				end++;
			}
			while (*(short*)end != 0);
			length = (uint)(end - _Ptr);
		}
		return buu(b, _Ptr, length);
	}

	/// <summary>
	/// Moves _Right into b. An inline string (capacity under 8) is copied with memmove for length +
	/// 1 characters so the terminator comes along; for example, length 3 copies 8 bytes. A heap
	/// string hands over its pointer, and _Right's pointer word is zeroed so b is left as the only
	/// holder. Length and capacity are then copied, and _Right is reset through bvh.
	/// </summary>
	internal static unsafe void buv(std.al* b, std.al* _Right)
	{
		char** target;
		if ((uint)(*(int*)((byte*)_Right + 24)) < 8u)
		{
			uint count = (uint)(*(int*)((byte*)_Right + 20) + 1);
			if (count != 0u)
			{
				memmove((void*)((byte*)b + 4), (void*)((byte*)_Right + 4), count << 1);
			}
		}
		else
		{
			target = (char**)((byte*)b + 4);
			char** placement = target;
			bool constructed = false;
			try
			{
				if (target != null)
				{
					*(int*)target = *(int*)((byte*)_Right + 4);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)placement, (void*)target);
				}
			}
			*(int*)((byte*)_Right + 4) = 0;
		}
		*(int*)((byte*)b + 20) = *(int*)((byte*)_Right + 20);
		*(int*)((byte*)b + 24) = *(int*)((byte*)_Right + 24);
		bvh(_Right, false, 0u);
	}

	/// <summary>
	/// Copy-assigns all of _Right through buu, from offset 0 with the largest count.
	/// Self-assignment is skipped, and b is returned for chaining.
	/// </summary>
	internal static unsafe std.al* buz(std.al* b, std.al* _Right)
	{
		if (b != _Right)
		{
			buu(b, _Right, 0u, uint.MaxValue);
		}
		return b;
	}

	internal static unsafe void delete(void* p, void* place)
	{
	}

	internal static unsafe void bvd(std.bv* b)
	{
		esh((std._Container_base12*)b);
	}

	/// <summary>
	/// Runs esi on the container before deleting the block in the first word, then zeroes that
	/// word.
	/// </summary>
	internal static unsafe void bve(std.bu* b)
	{
		esi((std._Container_base12*)b);
		delete(*(int*)b);
		*(int*)b = 0;
	}

	/// <summary>
	/// Sets the length and terminator without checking capacity, so callers keep _Newsize within
	/// the current storage.
	/// </summary>
	internal static unsafe void bvg(std.al* b, uint _Newsize)
	{
		char* data;
		*(int*)((byte*)b + 20) = (int)_Newsize;
		if (8u <= (uint)(*(int*)((byte*)b + 24)))
		{
			data = (char*)*(int*)((byte*)b + 4);
		}
		else
		{
			data = (char*)((byte*)b + 4);
		}
		*(short*)(data + _Newsize) = 0;
	}

	internal static unsafe void bvl(CCancelDlg* b)
	{
		esp((CDialog*)b);
	}

	internal static unsafe AFX_MSGMAP* bvn(CCancelDlg* b)
	{
		return bvo();
	}

	/// <summary>
	/// Casts the first word back to a GCHandle and returns its Target as STraceInfo. A holder
	/// already cleared by bzc has a zero word and cannot be read.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe STraceInfo bvs(ca* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (STraceInfo)handle.Target;
	}

	internal static unsafe int bvt(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
	{
		return bvt(b, (ushort)nIDTemplate, pParentWnd);
	}

	/// <summary>
	/// Reads the window handle from offset 32 of the CWnd; bvv below passes 0 to the same call.
	/// </summary>
	internal static unsafe void bvu(CWnd* b)
	{
		EnableWindow(*(int*)((byte*)b + 32), 1);
	}

	internal static unsafe void bvv(CWnd* b)
	{
		EnableWindow(*(int*)((byte*)b + 32), 0);
	}

	internal static unsafe void bvw(CObject* b, CDumpContext* dc)
	{
	}

	internal static unsafe void bvx(CObject* b)
	{
	}

	internal static unsafe void bvy(CObject* b, CArchive* ar)
	{
	}

	internal static unsafe void bvz(CWnd* b, CDataExchange* pDX)
	{
	}

	internal static unsafe void bwa(void* p)
	{
		delete(p);
	}

	/// <summary>
	/// The application pointer is the word at offset 4 of the module state.
	/// </summary>
	internal static unsafe CWinApp* AfxGetApp()
	{
		return (CWinApp*)*(int*)((byte*)AfxGetModuleState() + 4);
	}

	[SecuritySafeCritical]
	internal static unsafe string bwb(cz* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (string)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ConfigFax bwc(da* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (ConfigFax)handle.Target;
	}

	/// <summary>
	/// Calls bwq, then calls bwu twice with names from bwp for ids 117 and 110, passing bAskRetry
	/// to both. Only the second call receives the single "setup" argument, and only when
	/// bIpPbxConfigMode is set. Both calls always run even if the first fails, and the result is
	/// true only when both succeed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bwt(CConfigWizApp* b, [MarshalAs(UnmanagedType.U1)] bool bAskRetry, [MarshalAs(UnmanagedType.U1)] bool bIpPbxConfigMode)
	{
		int result;
		string[] arguments = null;
		if (bIpPbxConfigMode)
		{
			arguments = new string[1];
			arguments[0] = "setup";
		}
		bwq(b);
		bool firstStarted = bwu(b, bwp(b, 117u), bAskRetry, null);
		bool secondStarted = bwu(b, bwp(b, 110u), bAskRetry, arguments);
		if (firstStarted && secondStarted)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Allocates a handle targeting null and stores its pointer as 32 bits in the holder. Every
	/// handle allocated here must be released by byq, or it stays allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe cz* byp(cz* b)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)pointer.ToPointer();
		return b;
	}

	/// <summary>
	/// Frees the handle and zeroes the word. A second call would build a GCHandle from zero, and
	/// Free would throw, so it runs once per allocation.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void byq(cz* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)b = 0;
	}

	/// <summary>
	/// Retargets the existing handle to t instead of allocating one, so byp must have run first.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe cz* byr(cz* b, string t)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = t;
		return b;
	}

	/// <summary>
	/// The same holder cycle for ServiceController arrays: bys allocates, byu sets, byv and byw
	/// read Target identically, and byt frees.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe df* bys(df* b)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)pointer.ToPointer();
		return b;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void byt(df* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)b = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe df* byu(df* b, ServiceController[] t)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = t;
		return b;
	}

	[SecuritySafeCritical]
	internal static unsafe ServiceController[] byv(df* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (ServiceController[])handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ServiceController[] byw(df* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (ServiceController[])handle.Target;
	}

	/// <summary>
	/// The same holder cycle for SDBConnection: byx allocates, byz and bza read, and byy frees.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe dg* byx(dg* b)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)pointer.ToPointer();
		return b;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void byy(dg* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)b = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe SDBConnection byz(dg* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (SDBConnection)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe SDBConnection bza(dg* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (SDBConnection)handle.Target;
	}

	/// <summary>
	/// The same holder cycle for STraceInfo: bzb allocates, bzd sets, bvs reads, and bzc frees.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ca* bzb(ca* b)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)pointer.ToPointer();
		return b;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void bzc(ca* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)b = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ca* bzd(ca* b, STraceInfo t)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = t;
		return b;
	}

	/// <summary>
	/// The same holder cycle for ConfigFax: bze allocates, bzg sets, bwc reads, and bzf frees.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe da* bze(da* b)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)pointer.ToPointer();
		return b;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void bzf(da* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)b = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe da* bzg(da* b, ConfigFax t)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = t;
		return b;
	}

	internal static unsafe uint bzi(CWinApp* b)
	{
		return 5000u;
	}

	internal static unsafe void* bzj(CWinApp* b)
	{
		return null;
	}

	internal static unsafe uint bzk(CWinApp* b)
	{
		return 0u;
	}

	/// <summary>
	/// These six readers each mask one bit of the flag word at offset 172: 32, 16, 8, 4, 2 and 1 in
	/// turn. The result is the bit's own value rather than 1; for example, bzl gives 32 when the
	/// bit is set. Callers therefore test it against zero.
	/// </summary>
	internal static unsafe int bzl(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 32;
	}

	internal static unsafe int bzm(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 16;
	}

	internal static unsafe int bzn(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 8;
	}

	internal static unsafe int bzo(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 4;
	}

	internal static unsafe int bzp(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 2;
	}

	internal static unsafe int bzq(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 1;
	}

	internal static unsafe void* bzr(uint nSize)
	{
		return @new(nSize);
	}

	/// <summary>
	/// The resource id is cut to 16 bits, so ids above 65535 lose their high bits.
	/// AfxFindResourceHandle picks the module holding the resource, LoadBitmapW loads the bitmap
	/// from it, and etn attaches the resulting handle to the bitmap object.
	/// </summary>
	internal static unsafe int bzs(CBitmap* b, uint nIDResource)
	{
		ushort resourceId = (ushort)nIDResource;
		return etn((CGdiObject*)b, (void*)LoadBitmapW(AfxFindResourceHandle(resourceId, 2), resourceId));
	}

	internal static unsafe void bzv(CObject* b)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bzz(CConfigWizPage* b)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool caa(CConfigWizPage* b)
	{
		return true;
	}

	internal static unsafe CRuntimeClass* cad()
	{
		return eul();
	}

	/// <summary>
	/// Resets the list words at offsets 4, 8, 12 and 16 to zero, then passes the word at offset 20
	/// to eua and zeroes it.
	/// </summary>
	internal static unsafe void cba(cc* b)
	{
		cc.CNode* node = (cc.CNode*)*(int*)((byte*)b + 4);
		if (node != null)
		{
			do
			{
				node = (cc.CNode*)*(int*)node;
			}
			while (node != null);
		}
		*(int*)((byte*)b + 12) = 0;
		*(int*)((byte*)b + 16) = 0;
		*(int*)((byte*)b + 8) = 0;
		*(int*)((byte*)b + 4) = 0;
		eua(*(int*)((byte*)b + 20));
		*(int*)((byte*)b + 20) = 0;
	}

	internal static unsafe CRuntimeClass* cbc()
	{
		return euz();
	}

	/// <summary>
	/// Transfers nCount page pointers as raw 4-byte values. A nonzero count with null elements
	/// throws an invalid-argument exception first. When bit 1 of the archive word at offset 24 is
	/// set, each chunk goes through eum, and a returned count different from the requested bytes
	/// throws AfxThrowArchiveException; otherwise chunks go through eun. Chunks hold at most
	/// 536870911 entries, so chunk * 4 (2147483644) fits in a uint. Example: nCount 3 is one chunk
	/// of 12 bytes.
	/// </summary>
	internal static unsafe void cbp(CArchive* ar, CConfigWizPage** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((*(int*)((byte*)ar + 24) & 1) != 0)
		{
			uint remaining = (uint)nCount;
			CConfigWizPage** pages = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					uint chunk = remaining >= 536870911u ? 536870911u : remaining;
					uint byteCount = chunk * 4u;
					if (eum(ar, (void*)pages, byteCount) != byteCount)
					{
						AfxThrowArchiveException(3, 0);
						return;
					}
					remaining = remaining - chunk;
					pages = (CConfigWizPage**)((byte*)pages + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			CConfigWizPage** pages = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					uint chunk = remaining >= 536870911u ? 536870911u : remaining;
					eun(ar, (void*)pages, chunk * 4u);
					remaining = remaining - chunk;
					pages = (CConfigWizPage**)((byte*)pages + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
	}

	internal static unsafe AFX_MSGMAP* cbu(CDialogAddKey* b)
	{
		return cbv();
	}

	internal static unsafe AFX_MSGMAP* cco(CDialogCertificatePassword* b)
	{
		return ccp();
	}

	internal static unsafe CRuntimeClass* ccu()
	{
		return evv();
	}

	/// <summary>
	/// Binds dialog members at fixed offsets: a check state at 732, texts at 736 and 740, a combo
	/// index at 744, and five control objects. Ids 637, 642 and 638 are each bound twice, once as a
	/// value and once as a control.
	/// </summary>
	internal static unsafe void ccz(CDialogConfigureFaxFwd* b, CDataExchange* pDX)
	{
		DDX_Check(pDX, 189, (int*)((byte*)b + 732));
		DDX_Control(pDX, 636, (CWnd*)((byte*)b + 152));
		DDX_Control(pDX, 641, (CWnd*)((byte*)b + 500));
		DDX_Text(pDX, 637, (ct*)((byte*)b + 736));
		DDX_Text(pDX, 642, (ct*)((byte*)b + 740));
		DDX_CBIndex(pDX, 638, (int*)((byte*)b + 744));
		DDX_Control(pDX, 637, (CWnd*)((byte*)b + 268));
		DDX_Control(pDX, 642, (CWnd*)((byte*)b + 616));
		DDX_Control(pDX, 638, (CWnd*)((byte*)b + 384));
	}

	internal static unsafe AFX_MSGMAP* cda(CDialogConfigureFaxFwd* b)
	{
		return cdb();
	}

	/// <summary>
	/// Replaces the target of the handle holder at offset 748 with entryUserFwd through cdu.
	/// </summary>
	internal static unsafe void cde(CDialogConfigureFaxFwd* b, ref UserFwdEntry entryUserFwd)
	{
		cdu((eh*)((byte*)b + 748), entryUserFwd);
	}

	internal static unsafe void cdh(std.ec* b)
	{
	}

	internal static unsafe void cdi(std.ee* b)
	{
	}

	internal static unsafe void cdk(std.eg* b)
	{
	}

	/// <summary>
	/// Calls evn on the dialog and returns 0 regardless of wParam and lParam.
	/// </summary>
	internal static unsafe int cdn(CDialogConfigureFaxFwd* b, uint wParam, int lParam)
	{
		evn((CWnd*)b, (CCmdTarget*)b, 0);
		return 0;
	}

	/// <summary>
	/// The same holder cycle for UserFwdEntry: cds allocates, cdu sets, cdv reads, and cdt frees.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe eh* cds(eh* b)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)pointer.ToPointer();
		return b;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void cdt(eh* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)b = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe eh* cdu(eh* b, UserFwdEntry t)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = t;
		return b;
	}

	[SecuritySafeCritical]
	internal static unsafe UserFwdEntry cdv(eh* b)
	{
		IntPtr pointer = new IntPtr(*(int*)b);
		GCHandle handle = (GCHandle)pointer;
		return (UserFwdEntry)handle.Target;
	}

	/// <summary>
	/// Appends *_Val to the int vector whose first, last and end pointers sit at offsets 4, 8 and
	/// 12. Growth through ceh is requested only when last equals end. When _Val points inside the
	/// vector, its index is saved before growth, and the value is reread at that index from the
	/// possibly new block. Example: _Val at first + 2 gives index 2, so element 2 is copied even
	/// after reallocation. Each append moves last forward by 4 bytes.
	/// </summary>
	internal static unsafe void cdz(std.eb* b, int* _Val)
	{
		int* target;
		int* last = (int*)*(int*)((byte*)b + 8);
		int* first = (int*)*(int*)((byte*)b + 4);
		if (!(_Val >= last) && !(first > _Val))
		{
			int index = (int)(_Val - first);
			if ((int)last == *(int*)((byte*)b + 12))
			{
				ceh(b, 1u);
			}
			int* source = (int*)*(int*)((byte*)b + 4) + index;
			target = (int*)*(int*)((byte*)b + 8);
			int* placement = target;
			bool constructed = false;
			try
			{
				if (target != null)
				{
					*target = *source;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)placement, (void*)target);
				}
			}
			*(int*)((byte*)b + 8) = *(int*)((byte*)b + 8) + 4;
			return;
		}
		if ((int)last == *(int*)((byte*)b + 12))
		{
			ceh(b, 1u);
		}
		target = (int*)*(int*)((byte*)b + 8);
		if (target != null)
		{
			*target = *_Val;
		}
		*(int*)((byte*)b + 8) = *(int*)((byte*)b + 8) + 4;
	}

	/// <summary>
	/// Empties the vector without freeing it: last is set back to first, so capacity is kept.
	/// </summary>
	internal static unsafe void cea(std.eb* b)
	{
		esi((std._Container_base12*)b);
		*(int*)((byte*)b + 8) = *(int*)((byte*)b + 4);
	}

	/// <summary>
	/// Frees and zeroes all three pointers only when first is nonzero; a vector that never
	/// allocated is left unchanged.
	/// </summary>
	internal static unsafe void cei(std.eb* b)
	{
		if (*(int*)((byte*)b + 4) != 0)
		{
			esi((std._Container_base12*)b);
			delete(*(int*)((byte*)b + 4));
			*(int*)((byte*)b + 4) = 0;
			*(int*)((byte*)b + 8) = 0;
			*(int*)((byte*)b + 12) = 0;
		}
	}

	internal static unsafe void cek(std.ek* b)
	{
		esh((std._Container_base12*)b);
	}

	internal static unsafe void cen(std.ei* b)
	{
		esi((std._Container_base12*)b);
		delete(*(int*)b);
		*(int*)b = 0;
	}

	/// <summary>
	/// Copies [_First, _Last) to _Dest with memmove, which allows the ranges to overlap, and
	/// returns the address one past the last copied int. Example: 3 ints copy 12 bytes and return
	/// _Dest + 3.
	/// </summary>
	internal static unsafe int* ceu(int* _First, int* _Last, int* _Dest, std.ej* _Al, int* _Unused, std._Scalar_ptr_iterator_tag _Tag)
	{
		uint byteCount = (uint)((_Last - _First) * 4);
		return (int*)((byte*)memmove((void*)_Dest, (void*)_First, byteCount) + (int)byteCount);
	}

	/// <summary>
	/// Width is the right word at offset 8 minus the left word at offset 0, and it is negative when
	/// right lies left of left.
	/// </summary>
	internal static unsafe int cev(CRect* b)
	{
		return *(int*)((byte*)b + 8) - *(int*)b;
	}

	internal static unsafe CRect* cew(CRect* b)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)b + 8) = 0;
		*(int*)((byte*)b + 12) = 0;
		return b;
	}

	internal static unsafe AFX_MSGMAP* cfe(CDialogDbError* b)
	{
		return cff();
	}

	internal static unsafe AFX_MSGMAP* cfo(CDialogDbWarning* b)
	{
		return cfp();
	}

	internal static unsafe AFX_MSGMAP* cfy(CDialogEditFeatureFallback* b)
	{
		return cfz();
	}

	/// <summary>
	/// Sends message 334 with nSelect as wParam to the window handle at offset 32 and returns
	/// SendMessageW's result.
	/// </summary>
	internal static unsafe int cgf(CComboBox* b, int nSelect)
	{
		return SendMessageW(*(int*)((byte*)b + 32), 334u, (uint)nSelect, 0);
	}

	internal static unsafe AFX_MSGMAP* cgr(CDialogUserPassword* b)
	{
		return cgs();
	}

	internal static unsafe void cgz(CInfoDlg* b)
	{
		esp((CDialog*)b);
	}

	internal static unsafe AFX_MSGMAP* chb(CInfoDlg* b)
	{
		return chc();
	}

	/// <summary>
	/// Calls evk with 0 only while the byte at offset 160 is zero, and returns 0 either way.
	/// </summary>
	internal static unsafe int chi(CInfoDlg* b, uint wParam, int lParam)
	{
		if (*((byte*)b + 160) == 0)
		{
			evk((CWnd*)b, 0);
		}
		return 0;
	}

	/// <summary>
	/// Registers cis through _atexit_m to run at process exit.
	/// </summary>
	internal static unsafe void cir()
	{
		_atexit_m(cis);
	}

	/// <summary>
	/// Conditions are equal only when both the category pointer at offset 4 and the value at offset
	/// 0 match, so the same value under another category compares unequal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool civ(std.error_condition* b, std.error_condition* _Right)
	{
		int equal;
		if (*(int*)((byte*)b + 4) == *(int*)((byte*)_Right + 4) && *(int*)b == *(int*)_Right)
		{
			equal = 1;
		}
		else
		{
			equal = 0;
		}
		return equal != 0;
	}

	/// <summary>
	/// Fills c in the layout civ compares: _Errval at offset 0 and the category pointer b at offset
	/// 4. Returns c.
	/// </summary>
	internal static unsafe std.error_condition* ciw(std.error_category* b, std.error_condition* c, int _Errval)
	{
		*(int*)c = _Errval;
		*(int*)((byte*)c + 4) = (int)b;
		return c;
	}
}
}
