// Stands in for the record of the PBX server's product-version type library that IpPbxSrvRCW copies
// in and out (TIpPbxProductInformation3): eighteen BSTR slots of 4 bytes (72 bytes).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct __MIDL___MIDL_itf_swyxver_0000_0003_0001
{
    public int m_sProdName;
    public int m_sProdVersion;
    public int m_sHelpLink;
    public int m_sHelpPhone;
    public int m_sInstallLocation;
    public int m_sInstallSource;
    public int m_sInstallDate;
    public int m_sPublisher;
    public int m_sLocalPackage;
    public int m_sURLInfoAbout;
    public int m_sURLUpdateInfo;
    public int m_sVersionMajor;
    public int m_sVersionMinor;
    public int m_sTransforms;
    public int m_sLanguage;
    public int m_sAssigmentType;
    public int m_sPackageCode;
    public int m_sPatches;
}
