namespace LanvaNex.Datamanager
{
    /// <summary>
    /// The users' client certificate thumbprints as the administration facade reads and writes
    /// them (DMUser implements it).
    /// </summary>
    public interface IUserManager
    {
        /// <summary>True when a thumbprint is stored for the user.</summary>
        bool GetThumbprint(int userId, out string thumbprint, out bool certificateAvailable);

        /// <summary>Stores the user's thumbprint (empty: none); false for an unknown user. oldThumbprint: the one it replaces.</summary>
        bool SetThumbprint(int userId, string thumbprint, out string oldThumbprint);
    }
}
