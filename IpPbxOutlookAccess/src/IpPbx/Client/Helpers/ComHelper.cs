using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace IpPbx.Client.Helpers
{
    /// <summary>
    /// HRESULTs and return values of the add-in interfaces, the regasm hooks for the local server registration,
    /// and object activation and release. Objects a host registers in this process (its class objects and its
    /// running object, as CoRegisterClassObject and RegisterActiveObject do) are served from here before COM is
    /// asked; a plain managed object is not reference counted by COM, so releasing it does nothing.
    /// </summary>
    public static class ComHelper
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);

        public enum AddInInterfaceReturnValues
        {
            S_OK = 0,
            S_FALSE = 1,
            E_FAIL = unchecked((int)0x80004005)
        }

        /// <summary>
        /// Appointment types as the phone client reads them: the calendar's busy status.
        /// </summary>
        public enum AddInAppointmentType
        {
            FREE = 0,
            TENTATIVE = 1,
            BUSY = 2,
            OUTOFOFFICE = 3
        }

        private static readonly Dictionary<Guid, Func<object>> ClassObjects = new Dictionary<Guid, Func<object>>();
        private static readonly Dictionary<string, object> ActiveObjects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterClassObject(Guid clsid, Func<object> createInstance)
        {
            lock (ClassObjects) ClassObjects[clsid] = createInstance;
        }

        public static void RevokeClassObject(Guid clsid)
        {
            lock (ClassObjects) ClassObjects.Remove(clsid);
        }

        /// <summary>
        /// Creates an object of the class: from a class object registered in this process, else through COM.
        /// </summary>
        public static object CreateInstance(Guid clsid)
        {
            Func<object> createInstance;
            lock (ClassObjects) ClassObjects.TryGetValue(clsid, out createInstance);
            if (createInstance != null) return createInstance();
            return Activator.CreateInstance(Type.GetTypeFromCLSID(clsid, true));
        }

        public static void RegisterActiveObject(string progId, object activeObject)
        {
            lock (ActiveObjects) ActiveObjects[progId] = activeObject;
        }

        public static void RevokeActiveObject(string progId)
        {
            lock (ActiveObjects) ActiveObjects.Remove(progId);
        }

        public static bool IsActiveObjectRegistered(string progId)
        {
            lock (ActiveObjects) return ActiveObjects.ContainsKey(progId);
        }

        /// <summary>
        /// The running object of the ProgID: registered in this process, else from the running object table.
        /// </summary>
        public static object GetActiveObject(string progId)
        {
            lock (ActiveObjects)
            {
                if (ActiveObjects.TryGetValue(progId, out object activeObject)) return activeObject;
            }
            return Marshal.GetActiveObject(progId);
        }

        /// <summary>
        /// Releases a COM object's reference; a managed object (a host living in this process) is left as it is.
        /// </summary>
        public static int ReleaseComObject(object o)
        {
            return o != null && Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0;
        }

        /// <summary>
        /// regasm registers a class as in-process server; this server is an EXE, so the class gets a
        /// LocalServer32 key with the executable's path instead of InprocServer32.
        /// </summary>
        public static void RegAsmRegisterLocalServer(Type t)
        {
            string clsidKey = "CLSID\\" + t.GUID.ToString("B");
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsidKey, true) ?? Registry.ClassesRoot.CreateSubKey(clsidKey))
            {
                key.DeleteSubKeyTree("InprocServer32", false);
                using (RegistryKey localServer = key.CreateSubKey("LocalServer32"))
                {
                    localServer.SetValue(string.Empty, Assembly.GetAssembly(t).Location);
                }
            }
        }

        public static void RegAsmUnRegisterLocalServer(Type t)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\" + t.GUID.ToString("B"), true))
            {
                key?.DeleteSubKeyTree("LocalServer32", false);
            }
        }
    }
}
