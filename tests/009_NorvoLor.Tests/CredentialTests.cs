using System;
using Xunit;

namespace NorvoLor.Tests
{
    public class CredentialTests
    {
        // Under Mono the Windows credential store (advapi32 Cred*) is missing: reading and saving
        // fail with DllNotFoundException (SetCredentials catches only Win32Exception), removing reports false.
        [Fact]
        public void CredentialStore_WithoutAdvapi32_ReadAndSaveThrow_RemoveReportsFalse()
        {
            Assert.Throws<DllNotFoundException>(() => CredentialMgr.GetCredential());
            Assert.Throws<DllNotFoundException>(() => CredentialMgr.SetCredentials("alice", "secret"));
            Assert.False(CredentialMgr.RemoveCredentials());
        }
    }
}
