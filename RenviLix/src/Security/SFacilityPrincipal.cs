namespace RenviLix.Security
{
    /// <summary>
    /// A user principal serialized in place of SIpPbxPrincipal (declared to the XML serializer
    /// there). It signs in and holds its roles as an IpPbx user does.
    /// </summary>
    public class SFacilityPrincipal : SIpPbxPrincipal
    {
        public SFacilityPrincipal(string userName, string plainPassword)
            : base(userName, plainPassword)
        {
        }
    }
}
