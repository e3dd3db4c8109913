/*
 * Declares the native layouts and netapi32 entry points used to create and remove domain DFS roots
 * and links, create shares and read DFS information. The public wrappers pass their arguments
 * straight through and return the API status code unchanged, where 0 means success. GetDfsInfo is
 * the one wrapper that owns memory: the API allocates the result buffer, the wrapper copies it
 * into a managed struct and then releases it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
namespace IfbSetup
{
	/// <summary>
	/// Summary description for DfsConfig.
	/// </summary>
	public class DfsConfig
	{
		#region DfsConfig data structure
		/// <summary>
		/// Offsets advance by 4 bytes per field, so each string occupies a 4-byte pointer slot; the
		/// 16-byte size matches a process whose pointers are 4 bytes wide.
		/// </summary>
		[StructLayout(LayoutKind.Explicit,Size=16,CharSet=CharSet.Unicode)]
		public struct CDfsInfo2
		{
			[FieldOffset(0 ) ]
			public string m_sDfsLinkOrRoot;
			[FieldOffset(4 ) ]
			public string m_sComment;
			[FieldOffset(8 ) ]
			public uint		m_u32State;
			[FieldOffset(12) ]
			public uint		m_u32NumberOfStorages;
		}
		#endregion // DfsConfig data structure

		#region CShareInfo2 data structure
		/// <summary>
		/// Eight 4-byte slots make up the 32 bytes. Comment and password are IntPtr rather than
		/// string so a caller can pass IntPtr.Zero for an absent value.
		/// </summary>
		[StructLayout(LayoutKind.Explicit,Size=32,CharSet=CharSet.Unicode)]
		public struct CShareInfo2 
		{
			//! String ending with '$' and containing valid chars only
			[FieldOffset(0	) ]
			public string	m_sShareName;		
			//! Share type mask
			[FieldOffset(4 ) ]
			public uint		m_u32Type;			
			//! String or NULL
			[FieldOffset(8 ) ]
			public System.IntPtr	m_Comment;			
			//! Any value allowed
			[FieldOffset(12) ]
			public uint		m_u32Permissions	;	
			//! Any value allowed
			[FieldOffset(16) ]
			public uint		m_u32MaxUses;		
			//! Any value allowed, will usually be 0
			[FieldOffset(20) ]
			public uint		m_u32CurrentUses;	
			//! Path to share
			[FieldOffset(24) ]
			public string	m_sPath;		
			//! String or NULL		
			[FieldOffset(28) ]
			public System.IntPtr	m_Password;			
		}
		#endregion // CShareInfo2 data structure

		#region Dll-Import
		[DllImport("netapi32.dll",
			 EntryPoint="NetDfsAddFtRoot",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		private static extern uint NetDfsAddFtRoot(string a_sServerName, string a_sRootShare, string a_sFtDfsName, string a_sComment, uint a_u32Flags);


		[DllImport("netapi32.dll",
			 EntryPoint="NetDfsAdd",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		private static extern uint NetDfsAdd(string a_sUncPath, string a_sTargetServer, string a_sTargetPath, string a_sComment, uint a_u32Flags);

		[DllImport("netapi32.dll",
			 EntryPoint="NetDfsRemove",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		private static extern uint NetDfsRemove(string a_sUncPath, string a_sTargetServer, string a_sTargetPath);


		[DllImport("netapi32.dll",
			 EntryPoint="NetDfsRemoveFtRoot",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		private static extern uint NetDfsRemoveFtRoot(string a_sTargetServer, string a_sTargetPath, string a_sDfsName, uint a_u32Flags);


		[DllImport("netapi32.dll",
			 EntryPoint="NetShareAdd",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		public static extern uint NetShareAdd(
			System.IntPtr		a_Local, 
			uint					a_u32Level, 
			ref CShareInfo2	a_cData,
			ref uint				a_ru32ErrIndex);


		[DllImport("netapi32.dll",
			 EntryPoint="NetDfsGetInfo",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		public static extern uint NetDfsGetInfo(
			string a_sDfsLinkOrRoot,
			System.IntPtr a_sServer,
			System.IntPtr a_sShare,
			uint a_u32Level, 
			ref CDfsInfo2	a_cInfo);

		/// <summary>
		/// Binds the same NetDfsGetInfo export a second time, but receives the API-allocated buffer
		/// pointer instead of filling a struct. That buffer must later be released with
		/// NetApiBufferFree.
		/// </summary>
		[DllImport("netapi32.dll",
			 EntryPoint="NetDfsGetInfo",
			 CharSet=CharSet.Auto,
			 SetLastError=false
			 )]
		private static extern uint NetDfsGetInfoBuffer(
			string a_sDfsLinkOrRoot,
			System.IntPtr a_sServer,
			System.IntPtr a_sShare,
			uint a_u32Level, 
			out System.IntPtr	a_pBuffer);

		[DllImport("netapi32.dll",
			 EntryPoint="NetApiBufferFree",
			 SetLastError=false
			 )]
		private static extern uint NetApiBufferFree(System.IntPtr a_pBuffer);
		#endregion

		public static uint GetDfsInfo(string a_sDfsLinkOrRoot, ref CDfsInfo2 a_cInfo)
		{
			System.IntPtr pBuffer;
			// Level 2 selects the layout that CDfsInfo2 mirrors. Zero server and share pointers
			// query the DFS path itself.
			uint u32Result = NetDfsGetInfoBuffer(a_sDfsLinkOrRoot, System.IntPtr.Zero, System.IntPtr.Zero , 2, out pBuffer);
			// On failure the API may leave the pointer zero, so freeing happens only when a buffer
			// was actually returned.
			if (pBuffer != System.IntPtr.Zero)
			{
				try
				{
					// The struct is copied only on success, so on any other code a_cInfo keeps
					// whatever the caller passed in.
					if (u32Result == 0)
						a_cInfo = (CDfsInfo2)Marshal.PtrToStructure(pBuffer, typeof(CDfsInfo2));
				}
				finally
				{
					// PtrToStructure has already copied the strings into managed strings, so
					// releasing the native buffer here leaves a_cInfo valid.
					NetApiBufferFree(pBuffer);
				}
			}
			return(u32Result);
		}
		public static uint AddRoot(string a_sServer, string a_sRootShare)
		{
			// The root share name is also used as the DFS name, with an empty comment and flags 0.
			// For example, a share named "Data" produces a DFS named "Data".
			return(NetDfsAddFtRoot(a_sServer, a_sRootShare, a_sRootShare, "", 0));
		}
		public static uint AddLink(string a_sUncPath, string a_sTargetServer, string a_sTargetPath)
		{
			return(NetDfsAdd(a_sUncPath , a_sTargetServer, a_sTargetPath, "", 0));
		}
		public static uint RemoveLink(string a_sUncPath, string a_sTargetServer, string a_sTargetPath)
		{
			return(NetDfsRemove(a_sUncPath , a_sTargetServer, a_sTargetPath));
		}
		public static uint RemoveRoot(string a_sServer, string a_sRootShare)
		{
			// This mirrors AddRoot, passing the share name again as the DFS name, so a root is
			// removed with the same two arguments used to create it.
			return(NetDfsRemoveFtRoot(a_sServer, a_sRootShare, a_sRootShare, 0));
		}

	}
}
