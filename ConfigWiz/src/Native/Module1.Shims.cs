// Stands for the module's missing native side (the real native code isn't in the repository): the MFC
// exports and C/C++ runtime functions Module1 calls. Each does what the library routine does where
// that is plain (allocate, free, copy, throw); routines that need the absent MFC runtime state do
// nothing or return the default value.
using System;
using System.Runtime.InteropServices;

namespace ConfigWiz
{
    internal unsafe partial class Module1
    {
        // ---- C/C++ runtime ----

        /// <summary>operator new: allocates size bytes of unmanaged memory.</summary>
        internal static void* @new(uint size)
        {
            return (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
        }

        /// <summary>operator delete: frees memory from @new; null is ignored.</summary>
        internal static void delete(void* p)
        {
            if (p != null)
            {
                Marshal.FreeHGlobal((IntPtr)p);
            }
        }

        internal static void delete(int p)
        {
            delete((void*)p);
        }

        internal static void delete(uint p)
        {
            delete((void*)p);
        }

        internal static void* memmove(void* dest, void* src, uint count)
        {
            Buffer.MemoryCopy(src, dest, count, count);
            return dest;
        }

        /// <summary>_wtoi: the leading decimal integer of a wide string, 0 when there is none.</summary>
        internal static int _wtoi(char* str)
        {
            if (str == null)
            {
                return 0;
            }
            string s = new string(str).TrimStart();
            int end = 0;
            if (end < s.Length && (s[end] == '-' || s[end] == '+'))
            {
                end++;
            }
            while (end < s.Length && char.IsDigit(s[end]))
            {
                end++;
            }
            int value;
            return int.TryParse(s.Substring(0, end), out value) ? value : 0;
        }

        /// <summary>_atexit_m: runs func when the process exits.</summary>
        internal static void _atexit_m(Action func)
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => func();
        }

        /// <summary>Runs the deleting destructor dtor on p while an exception unwinds.</summary>
        internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p)
        {
            dtor(p);
        }

        internal static void _com_issue_error(int hr)
        {
            throw new COMException(null, hr);
        }

        // ---- MFC exports ----

        internal static void* AfxGetModuleState()
        {
            return null;
        }

        internal static void* AfxFindResourceHandle(ushort lpszName, int lpszType)
        {
            return null;
        }

        internal static void AfxThrowInvalidArgException()
        {
            throw new ArgumentException();
        }

        internal static void AfxThrowArchiveException(int cause, int lpszArchiveName)
        {
            throw new System.IO.IOException("CArchiveException " + cause);
        }

        internal static void AfxThrowMemoryException()
        {
            throw new OutOfMemoryException();
        }

        internal static void AfxThrowOleException(int sc)
        {
            throw new COMException(null, sc);
        }

        internal static void AfxTryCleanup()
        {
        }

        internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
        {
        }

        internal static void DDX_Text(CDataExchange* pDX, int nIDC, ATL.ct* value)
        {
        }

        internal static void DDX_Check(CDataExchange* pDX, int nIDC, int* value)
        {
        }

        internal static void DDX_CBIndex(CDataExchange* pDX, int nIDC, int* index)
        {
        }
    }
}
