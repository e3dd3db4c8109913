/*
 * Checks that the empty user-settings blob from DMBlob survives SetBLOB followed by GetBLOB, byte
 * for byte.
 */
using LanvaNex.Datamanager;
using Xunit;

namespace LanvaNexTests
{
    public class BlobTests
    {
        [Fact]
        public void EmptyBlobImportsAndExportsUnchanged()
        {
            byte[] blob = new DMBlob().GetEmptyBlob();
            Assert.NotEmpty(blob);

            var settings = new IpPbxBLOB.UserSettings();
            settings.SetBLOB(blob);

            Assert.Equal(blob, settings.GetBLOB());
        }
    }
}
