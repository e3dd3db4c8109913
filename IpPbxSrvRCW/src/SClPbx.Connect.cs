using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using TYPEATTR = System.Runtime.InteropServices.ComTypes.TYPEATTR;
using TYPEKIND = System.Runtime.InteropServices.ComTypes.TYPEKIND;

namespace IpPbxSrvRCW
{
    /// <summary>
    /// Connection half of SClPbx: creates the PBX server's object on the named host and holds one
    /// pointer per interface version the server offers.
    /// </summary>
    unsafe public partial class SClPbx
    {
        /// <summary>
        /// ProgID under which the PBX server registers its PBX object.
        /// </summary>
        protected const string PbxProgId = "CLCOMApi.ClPBX";

        protected const int E_NOINTERFACE = unchecked((int)0x80004002);

        /// <summary>
        /// Creates the server's PBX object on m_ServerName and asks it for each interface. IClPBX
        /// is required; a newer interface an older server lacks stays null. The interface IDs are
        /// taken by name from the server's own type information.
        /// </summary>
        protected void Connect()
        {
            Type pbxType = Type.GetTypeFromProgID(PbxProgId, m_ServerName, true);
            object pbx = Activator.CreateInstance(pbxType);
            IntPtr pUnknown = Marshal.GetIUnknownForObject(pbx);
            try
            {
                Dictionary<string, Guid> iids = GetInterfaceIds(pbx);
                m_pPbx = (IClPBX*)QueryInterface(pUnknown, iids, "IClPBX");
                if (m_pPbx == null)
                {
                    throw new COMException("The PBX server on " + m_ServerName + " offers no IClPBX interface.", E_NOINTERFACE);
                }
                m_pPbx4 = (ICl4PBX*)QueryInterface(pUnknown, iids, "ICl4PBX");
                m_pPbx6 = (ICl6PBX*)QueryInterface(pUnknown, iids, "ICl6PBX");
                m_pPbx7 = (ICl7PBX*)QueryInterface(pUnknown, iids, "ICl7PBX");
                m_pPbx8 = (ICl8PBX*)QueryInterface(pUnknown, iids, "ICl8PBX");
                m_pPbx11 = (ICl11PBX*)QueryInterface(pUnknown, iids, "ICl11PBX");
                m_pPbx12 = (ICl12PBX*)QueryInterface(pUnknown, iids, "ICl12PBX");
                m_pFirmwareUpdConfig7 = (ICl7FirmwareUpdConfig*)QueryInterface(pUnknown, iids, "ICl7FirmwareUpdConfig");
                m_pKeepAlive = (ISnapinIfKeepAlive*)QueryInterface(pUnknown, iids, "ISnapinIfKeepAlive");
            }
            catch
            {
                Disconnect();
                throw;
            }
            finally
            {
                Marshal.Release(pUnknown);
                Marshal.ReleaseComObject(pbx);
            }
        }

        /// <summary>
        /// Releases every interface pointer held and sets it to null, so a second call does nothing.
        /// </summary>
        public void Disconnect()
        {
            Release(m_pKeepAlive); m_pKeepAlive = null;
            Release(m_pFirmwareUpdConfig7); m_pFirmwareUpdConfig7 = null;
            Release(m_pPbx12); m_pPbx12 = null;
            Release(m_pPbx11); m_pPbx11 = null;
            Release(m_pPbx8); m_pPbx8 = null;
            Release(m_pPbx7); m_pPbx7 = null;
            Release(m_pPbx6); m_pPbx6 = null;
            Release(m_pPbx4); m_pPbx4 = null;
            Release(m_pPbx); m_pPbx = null;
        }

        private static void Release(void* pInterface)
        {
            if (pInterface != null)
            {
                Marshal.Release((IntPtr)pInterface);
            }
        }

        private static void* QueryInterface(IntPtr pUnknown, Dictionary<string, Guid> iids, string interfaceName)
        {
            if (!iids.TryGetValue(interfaceName, out Guid iid))
            {
                return null;
            }
            IntPtr pInterface;
            return Marshal.QueryInterface(pUnknown, ref iid, out pInterface) < 0 ? null : (void*)pInterface;
        }

        /// <summary>
        /// Names and IDs of the interfaces in the object's type library, its classes' interfaces and
        /// their bases.
        /// </summary>
        private static Dictionary<string, Guid> GetInterfaceIds(object pbx)
        {
            var iids = new Dictionary<string, Guid>();
            IDispatchTypeInfo dispatch = pbx as IDispatchTypeInfo;
            ITypeInfo typeInfo;
            if (dispatch == null || dispatch.GetTypeInfo(0, 0, out typeInfo) < 0 || typeInfo == null)
            {
                return iids;
            }
            CollectInterfaces(typeInfo, iids);
            ITypeLib typeLib;
            int index;
            typeInfo.GetContainingTypeLib(out typeLib, out index);
            for (int i = 0; i < typeLib.GetTypeInfoCount(); i++)
            {
                ITypeInfo entry;
                typeLib.GetTypeInfo(i, out entry);
                CollectInterfaces(entry, iids);
            }
            return iids;
        }

        private static void CollectInterfaces(ITypeInfo typeInfo, Dictionary<string, Guid> iids)
        {
            string name, docString, helpFile;
            int helpContext;
            typeInfo.GetDocumentation(-1, out name, out docString, out helpContext, out helpFile);
            IntPtr pAttr;
            typeInfo.GetTypeAttr(out pAttr);
            TYPEATTR attr = Marshal.PtrToStructure<TYPEATTR>(pAttr);
            typeInfo.ReleaseTypeAttr(pAttr);
            bool isInterface = attr.typekind == TYPEKIND.TKIND_INTERFACE || attr.typekind == TYPEKIND.TKIND_DISPATCH;
            if (isInterface && iids.ContainsKey(name))
            {
                return;
            }
            if (isInterface)
            {
                iids[name] = attr.guid;
            }
            for (int i = 0; i < attr.cImplTypes; i++)
            {
                int href;
                ITypeInfo baseInfo;
                typeInfo.GetRefTypeOfImplType(i, out href);
                typeInfo.GetRefTypeInfo(href, out baseInfo);
                CollectInterfaces(baseInfo, iids);
            }
        }

        /// <summary>
        /// The type-information half of the standard IDispatch interface.
        /// </summary>
        [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IDispatchTypeInfo
        {
            [PreserveSig] int GetTypeInfoCount(out uint count);
            [PreserveSig] int GetTypeInfo(uint index, int lcid, out ITypeInfo typeInfo);
        }
    }
}
