namespace IpPbxConfigUtility
{
    /// <summary>
    /// Result of <see cref="NativeMethods.MsiLocateComponent"/>: the install state of a Windows
    /// Installer component and the path of its key file or registry key.
    /// </summary>
    public class MsiLocateComponentResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MsiLocateComponentResult"/> class.
        /// </summary>
        /// <param name="state">Install state of the component</param>
        /// <param name="location">Path of the component; empty when the installer returned none</param>
        public MsiLocateComponentResult(NativeMethods.InstallState state, string location)
        {
            this.State = state;
            this.Location = location ?? string.Empty;
        }

        /// <summary>
        /// Install state of the component.
        /// </summary>
        public NativeMethods.InstallState State { get; private set; }

        /// <summary>
        /// Path of the component's key file, empty when unknown.
        /// </summary>
        public string Location { get; private set; }
    }
}
