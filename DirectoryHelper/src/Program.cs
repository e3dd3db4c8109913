// The start of DirectoryHelper (not in the code): the login, then the wizard.
using System;
using System.Resources;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Wizzard;

namespace DirectoryHelper
{
    static class Program
    {
        /// <summary>The program's strings.</summary>
        internal static ResourceManager sResourceManager = Properties.Resources.ResourceManager;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SWConfigDataClientLib.LibManager libManager = UserImportManager.CreateLibManager();
            if (libManager == null)
            {
                return;
            }
            Application.Run(new WizzardForm(new UserImportManager(libManager)));
        }
    }
}
