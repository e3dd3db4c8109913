// The tests start the sync queue directly: under Mono, Init stops at its WCF start (see README).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("IpPbxPresMgr.Tests")]
