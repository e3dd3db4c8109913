/*
 * Provides a static per-user check that only loads the global configuration dataset through its
 * data manager, by reference.
 */
namespace RenviLix.Server
{
    public class FileSystemManager
    {
        public static void checkUserFileFolder(LanvaNex.Datamanager.DataSetUser userRow) {
            LanvaNex.Datamanager.DMGlobalConfig gcdm = new LanvaNex.Datamanager.DMGlobalConfig();
            LanvaNex.Datamanager.DataSetGlobalConfig gcds = new LanvaNex.Datamanager.DataSetGlobalConfig();
            gcdm.fillDataSet(ref gcds);
        }
    }
}
