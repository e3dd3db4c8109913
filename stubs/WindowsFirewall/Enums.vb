' Stands in for the enums of the Windows Firewall COM API (netfw.h / icftypes.h of the Windows SDK),
' which a type-library import of the firewall (HNetCfg) would give. Values as in the SDK headers.
Namespace WindowsFirewall

    ''' <summary>NET_FW_PROFILE_TYPE2: firewall profiles as bit flags.</summary>
    <System.Flags>
    Public Enum NET_FW_PROFILE_TYPE2_
        NET_FW_PROFILE2_DOMAIN = &H1
        NET_FW_PROFILE2_PRIVATE = &H2
        NET_FW_PROFILE2_PUBLIC = &H4
        NET_FW_PROFILE2_ALL = &H7FFFFFFF
    End Enum

    ''' <summary>NET_FW_ACTION: what a rule or a default does with matching traffic.</summary>
    Public Enum NET_FW_ACTION_
        NET_FW_ACTION_BLOCK = 0
        NET_FW_ACTION_ALLOW = 1
    End Enum

    ''' <summary>NET_FW_IP_PROTOCOL: IANA protocol numbers used by rules.</summary>
    Public Enum NET_FW_IP_PROTOCOL_
        NET_FW_IP_PROTOCOL_TCP = 6
        NET_FW_IP_PROTOCOL_UDP = 17
        NET_FW_IP_PROTOCOL_ANY = 256
    End Enum

    ''' <summary>NET_FW_RULE_DIRECTION: inbound or outbound traffic.</summary>
    Public Enum NET_FW_RULE_DIRECTION_
        NET_FW_RULE_DIR_IN = 1
        NET_FW_RULE_DIR_OUT = 2
    End Enum

    ''' <summary>NET_FW_SCOPE: which remote addresses an authorized application accepts.</summary>
    Public Enum NET_FW_SCOPE_
        NET_FW_SCOPE_ALL = 0
        NET_FW_SCOPE_LOCAL_SUBNET = 1
        NET_FW_SCOPE_CUSTOM = 2
    End Enum

End Namespace
