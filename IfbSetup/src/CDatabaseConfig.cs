/*
 * Prepares a local SQL Server installation to accept TCP connections by editing its registry
 * settings, usually probing the 64-bit registry view before the 32-bit one. EnableTcp handles the
 * layout under MSSQLServer\MSSQLServer\SuperSocketNetLib: it adds tcp to the protocol list and
 * writes port and hide-flag defaults when they are missing. EnableTcp2005 first maps the instance
 * name to its internal name through GetInternalInstanceName, then sets Enabled and ListenOnAllIPs
 * under that instance's Tcp key. EnableTcp and EnableTcp2005 store failure text in a field that
 * GetErrorText returns; it is never cleared, so it is meaningful only after a false result.
 */
using SWConfigDataSharedLib.Tracing;
using System;
using System.Diagnostics;
using IpPbx.Win32;

internal class CDatabaseConfig
{
    /// <summary>
    /// The DBConfig switch defaults to level 3 (Info), so both the TraceInfo and the TraceError
    /// calls are written unless configuration lowers the level.
    /// </summary>
    private static STraceInfo ClassTrace = new STraceInfo(new TraceSwitch("DBConfig", "DBConfig", "3"), typeof(CDatabaseConfig), true);
    private string m_sProtocolListKey = "ProtocolList";
    /// <summary>
    /// Compared with lowercased list entries, so it must stay lowercase for a match to be found.
    /// </summary>
    private string m_sTcpValue = "tcp";
    private string m_sPortKey = "TcpPort";
    private string m_sHideFlagKey = "TcpHideFlag";
    /// <summary>
    /// Set by EnableTcp, EnableTcp2005 and the internal-name lookup; a 64-bit miss followed by a
    /// 32-bit hit still leaves its message here.
    /// </summary>
    private string m_sError;

    public string GetErrorText()
    {
        return this.m_sError;
    }

    /// <summary>
    /// a_bAlreadyEnabled starts true and is set false whenever a value has to be written or no
    /// installation exists, so it ends true only when TCP was already fully configured.
    /// </summary>
    public bool EnableTcp( ref bool a_bAlreadyEnabled )
    {
        RegistryKey rk;
        bool fReturn;
        a_bAlreadyEnabled = true;

        try
        {
            RegistryTargetView target = RegistryTargetView.Target64Bit;
            // Opened read-only just to detect the installation; when both views have the key, the
            // 64-bit view wins and is used for every write below.
            RegistryKey rkEngine = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer", false, target );

            if( rkEngine == null )
            {
                target = RegistryTargetView.Target32Bit;
                rkEngine = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer", false, target );
            }

            if( rkEngine == null )
            {
                this.m_sError = "No DB installed.";
                a_bAlreadyEnabled = false;
                ClassTrace.TraceError("EnableTcp", "No Database installation found" );
                fReturn = false;
            }
            else
            {
                ClassTrace.TraceInfo("EnableTcp", "Found Database in {0}", target );

                // CreateSubKey opens the key for writing, creating it if absent, in the same view
                // where the engine key was found.
                rk = Registry.LocalMachine.CreateSubKey( @"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\SuperSocketNetLib", Microsoft.Win32.RegistryKeyPermissionCheck.Default, target );

                // Enable TCP on SQL express
                {
                    // We have to set network library to tcp
                    string[] cData = (string[])rk.GetValue( this.m_sProtocolListKey );
                    // With no protocol list present, a one-entry multi-string holding just tcp is
                    // written.
                    if( cData == null )
                    {
                        string[] s = { this.m_sTcpValue };
                        rk.SetValue( this.m_sProtocolListKey, s, RegistryValueKind.MultiString );
                        a_bAlreadyEnabled = false;
                    }
                    else
                    {
                        // Stays true only when no entry equals tcp case-insensitively; the first
                        // match sets it false and ends the scan, and then nothing is written.
                        bool fTcpAlreadyInList = true;
                        for( int i = 0; i < cData.Length; i++ )
                        {
                            if( cData[ i ].ToLower() == this.m_sTcpValue )
                            {
                                fTcpAlreadyInList = false;
                                break;
                            }
                        }
                        if( fTcpAlreadyInList == true )
                        {
                            a_bAlreadyEnabled = false;
                            // tcp is placed first, ahead of the existing entries: a list {np, sm}
                            // becomes {tcp, np, sm}.
                            String[] s = new String[ cData.Length + 1 ];
                            s[ 0 ] = this.m_sTcpValue;
                            for( int i = 0; i < cData.Length; i++ )
                            {
                                s[ i + 1 ] = cData[ i ];
                            }
                            rk.SetValue( this.m_sProtocolListKey, s );
                        }
                    }

                    // open subkey for port entry
                    rk = Registry.LocalMachine.CreateSubKey( @"SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\SuperSocketNetLib\Tcp", Microsoft.Win32.RegistryKeyPermissionCheck.Default, target );
                    
                    // Existing port and hide-flag values are left as they are; only absent ones
                    // receive the defaults, 1433 stored as a string and 0 stored as a DWORD.
                    object cPort = rk.GetValue( this.m_sPortKey );
                    if( cPort == null )
                    {
                        rk.SetValue( this.m_sPortKey, "1433", RegistryValueKind.String );
                        a_bAlreadyEnabled = false;
                    }
                    
                    object cHideFlag = rk.GetValue( this.m_sHideFlagKey );
                    if( cHideFlag == null )
                    {
                        rk.SetValue( this.m_sHideFlagKey, 0, RegistryValueKind.DWord );
                        a_bAlreadyEnabled = false;
                    }
                }

                fReturn = true;
            }
        }
        catch( Exception e )
        {
            // The full exception text, including the stack trace, becomes the error message, and
            // a_bAlreadyEnabled keeps whatever value it had when the exception occurred.
            this.m_sError = e.ToString();
            fReturn = false;
        }

        return fReturn;
    }
    
    /// <summary>
    /// Tries the 64-bit view, then the 32-bit view. When neither has the instance, it returns an
    /// empty string and reports RegistryTargetView.Default through the out parameter.
    /// </summary>
    public string GetInternalInstanceName( string a_sInstanceName, out RegistryTargetView SQLServerRegistryTargetView )
    {
        // Determine 32 or 64 bit registry
        SQLServerRegistryTargetView = RegistryTargetView.Target64Bit;         
        string internalName = _GetInternalInstanceName( a_sInstanceName, SQLServerRegistryTargetView );

        // Check 32-Bit for SQL Server instance
        if (internalName.Length == 0 )
        {
            SQLServerRegistryTargetView = RegistryTargetView.Target32Bit;
            internalName = _GetInternalInstanceName( a_sInstanceName, SQLServerRegistryTargetView );

            if (internalName.Length == 0 )
            {
                SQLServerRegistryTargetView = RegistryTargetView.Default;
            }
        }

        ClassTrace.TraceInfo("GetInternalInstanceName", "()={0}, Found Database in {1}", internalName, SQLServerRegistryTargetView );
        return internalName;
    }

    /// <summary>
    /// The Instance Names\SQL key holds one value per instance, mapping its name to an internal
    /// name. A missing key or value returns "" and records the reason in m_sError.
    /// </summary>
    private string _GetInternalInstanceName( string a_sInstanceName, RegistryTargetView target )
    {
        ClassTrace.TraceInfo("_GetInternalInstanceName", "({0},{1})", a_sInstanceName, target);

        RegistryKey rkInstanceSub;
        rkInstanceSub = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false, target );

        if( rkInstanceSub == null )
        {
            this.m_sError = "No DB installed.";
            ClassTrace.TraceInfo( "_GetInternalInstanceName", "{0}:No DB installed.", target );
            return "";
        }

        // If user has supplied only "." with no other name (es "./InstanceName"), we'll use
        // MSSQLSERVER, although other installation have used the Computer Name...
        string sInstanceName = a_sInstanceName;
        // Only exactly "." is mapped to the default instance; an empty name is looked up
        // unchanged.
        if( sInstanceName == "." )
        {
            sInstanceName = "MSSQLSERVER";
            ClassTrace.TraceInfo("_GetInternalInstanceName", "Setting instance name to {0}", sInstanceName );
        }

        string sInternalInstanceName = null;
        try
        {
            // The value name is upper-cased before the lookup. If the value is not a string, the
            // cast throws and the catch leaves the result null, which is then reported as not
            // installed.
            sInternalInstanceName = (string)rkInstanceSub.GetValue( sInstanceName.ToUpper() ); // Hack back for compatibility sake
        }
        catch (Exception e )
        {
            ClassTrace.TraceInfo( "_GetInternalInstanceName", "{0}:{1} not found", target, sInstanceName );
        }

        if( sInternalInstanceName == null )
        {
            // The message uses the caller's spelling of the name, not the mapped or upper-cased
            // one.
            this.m_sError = "Instance '" + a_sInstanceName + "' not installed.";
            ClassTrace.TraceInfo( "_GetInternalInstanceName", "{0}:{1} not found", target, sInstanceName );
            return "";
        }
        ClassTrace.TraceInfo("_GetInternalInstanceName", "Found internal name: {0}", sInternalInstanceName);
        return sInternalInstanceName;
    }
    
    /// <summary>
    /// Unlike the other lookups, this one checks the 32-bit view first. target ends as the view
    /// where the instance key was found, or as the 32-bit view when neither has it. An empty name
    /// or "." is checked as MSSQLSERVER.
    /// </summary>
    public bool CheckForSQL2000( out RegistryTargetView target, string instanceName )
    {
        // Check for 32-Bit SQL2000
        target = RegistryTargetView.Target32Bit;
        //If instance name is empty or selected instance is default instance...
        if (instanceName.Length == 0 || instanceName.Equals("."))
        {
            //...set instance name to default named instance. This is necessary to test Registry for its existance. 
            instanceName = "MSSQLSERVER";
        }
        RegistryKey rkEngine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceName, false, target);
        if( rkEngine == null )
        {
            // Check for 64-bit SQL2000
            rkEngine = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceName, false, RegistryTargetView.Target64Bit);
            if (rkEngine != null)
            {
                target = RegistryTargetView.Target64Bit;
                return true;
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// a_bAlreadyEnabled reports whether Enabled was non-zero before the call; Enabled and
    /// ListenOnAllIPs are both set to 1 either way.
    /// </summary>
    public bool EnableTcp2005( string a_sInstanceName, ref bool a_bAlreadyEnabled )
    {
        RegistryKey rk, rk2;
        bool fReturn;
        a_bAlreadyEnabled = true;

        RegistryTargetView target;
        // When the lookup finds nothing, the name is empty and target is Default, so the path gets
        // an empty segment and the existence check below decides the outcome.
        string sInternalInstanceName = GetInternalInstanceName( a_sInstanceName, out target ); // Internal instance name
        string keyPath = @"SOFTWARE\Microsoft\Microsoft SQL Server\"+sInternalInstanceName+@"\MSSQLServer\SuperSocketNetLib\Tcp";
	    

        try
        {
            // The read-only open confirms that the instance's Tcp key exists, because CreateSubKey
            // below would otherwise create a new key for an instance that is not there.
            rk2 = Registry.LocalMachine.OpenSubKey( keyPath, false, target );
            if( rk2 == null )
            {
                ClassTrace.TraceError("EnableTcp2005", "No Database installation found");
                this.m_sError = "No DB instance '" + a_sInstanceName + "'.";
                a_bAlreadyEnabled = false;
                fReturn = false;
            }
            else
            {
                ClassTrace.TraceInfo("EnableTcp2005", "Found Database in {0}", target);

                // Enable TCP on SQL express
                {
                    rk = Registry.LocalMachine.CreateSubKey( keyPath, Microsoft.Win32.RegistryKeyPermissionCheck.Default, target );
                    // If the Enabled value is missing, unboxing null throws here, and the catch
                    // turns that into a false result carrying the exception text.
                    int iCurrent = (int)rk.GetValue( "Enabled" );
                    a_bAlreadyEnabled = ( iCurrent != 0 );
                    rk.SetValue( "Enabled", 1, RegistryValueKind.DWord );
                    rk.SetValue( "ListenOnAllIPs", 1, RegistryValueKind.DWord );
                }

                fReturn = true;
            }
        }
        catch( Exception e )
        {
            this.m_sError = e.ToString();
            fReturn = false;
        }

        return fReturn;
    }
}
