using System;
using System.IO;

namespace SWConfigDataSharedLib.Config
{
    public partial class Config
    {
        /// <summary>
        /// Root folder of the data the product's services keep for all users (the machine's
        /// common application data folder).
        /// </summary>
        public static string ApplicationDataRootPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        }
    }
}
