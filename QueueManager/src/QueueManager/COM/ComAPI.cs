using System;
using System.Runtime.InteropServices;

namespace QueueManager.COM;

/// <summary>
/// ole32 entry points that the service uses to set process-wide COM security and to register its
/// class factory as a local server, with the constants it passes to them.
/// </summary>
public static class ComAPI
{
  /// <summary>
  /// Authentication levels (RPC_C_AUTHN_LEVEL_*) for CoInitializeSecurity.
  /// </summary>
  public enum AuthenticationService : uint
  {
    RPC_C_AUTHN_LEVEL_DEFAULT = 0,
    RPC_C_AUTHN_LEVEL_NONE = 1,
    RPC_C_AUTHN_LEVEL_CONNECT = 2,
    RPC_C_AUTHN_LEVEL_CALL = 3,
    RPC_C_AUTHN_LEVEL_PKT = 4,
    RPC_C_AUTHN_LEVEL_PKT_INTEGRITY = 5,
    RPC_C_AUTHN_LEVEL_PKT_PRIVACY = 6
  }

  /// <summary>
  /// Impersonation levels (RPC_C_IMP_LEVEL_*) for CoInitializeSecurity.
  /// </summary>
  public enum ImpersonationLevel : uint
  {
    RPC_C_IMP_LEVEL_DEFAULT = 0,
    RPC_C_IMP_LEVEL_ANONYMOUS = 1,
    RPC_C_IMP_LEVEL_IDENTIFY = 2,
    RPC_C_IMP_LEVEL_IMPERSONATE = 3,
    RPC_C_IMP_LEVEL_DELEGATE = 4
  }

  /// <summary>
  /// EOLE_AUTHENTICATION_CAPABILITIES flags for CoInitializeSecurity.
  /// </summary>
  [Flags]
  public enum Capabilities : uint
  {
    EOAC_NONE = 0x0,
    EOAC_MUTUAL_AUTH = 0x1,
    EOAC_SECURE_REFS = 0x2,
    EOAC_ACCESS_CONTROL = 0x4,
    EOAC_APPID = 0x8,
    EOAC_DYNAMIC = 0x10,
    EOAC_STATIC_CLOAKING = 0x20,
    EOAC_DYNAMIC_CLOAKING = 0x40,
    EOAC_ANY_AUTHORITY = 0x80,
    EOAC_MAKE_FULLSIC = 0x100,
    EOAC_REQUIRE_FULLSIC = 0x200,
    EOAC_AUTO_IMPERSONATE = 0x400,
    EOAC_DEFAULT = 0x800,
    EOAC_DISABLE_AAA = 0x1000,
    EOAC_NO_CUSTOM_MARSHAL = 0x2000
  }

  /// <summary>
  /// Execution contexts of a class object.
  /// </summary>
  [Flags]
  public enum CLSCTX
  {
    CLSCTX_INPROC_SERVER = 0x1,
    CLSCTX_INPROC_HANDLER = 0x2,
    CLSCTX_LOCAL_SERVER = 0x4,
    CLSCTX_REMOTE_SERVER = 0x10
  }

  /// <summary>
  /// How clients may connect to a registered class object.
  /// </summary>
  [Flags]
  public enum REGCLS
  {
    REGCLS_SINGLEUSE = 0,
    REGCLS_MULTIPLEUSE = 1,
    REGCLS_MULTI_SEPARATE = 2,
    REGCLS_SUSPENDED = 4,
    REGCLS_SURROGATE = 8
  }

  [DllImport("ole32.dll")]
  public static extern int CoInitializeSecurity(IntPtr pSecDesc, int cAuthSvc, IntPtr asAuthSvc, IntPtr pReserved1,
    uint dwAuthnLevel, uint dwImpLevel, IntPtr pAuthList, uint dwCapabilities, IntPtr pReserved3);

  [DllImport("ole32.dll")]
  public static extern int CoRegisterClassObject(ref Guid rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnk,
    int dwClsContext, int flags, out int lpdwRegister);

  [DllImport("ole32.dll")]
  public static extern int CoRevokeClassObject(int dwRegister);
}
