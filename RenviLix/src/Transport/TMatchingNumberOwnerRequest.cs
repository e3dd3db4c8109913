namespace RenviLix.Transport
{
    /// <summary>
    /// Not a DataContract, so it is never serialized through WCF as a contract type. PossibleHits
    /// and IsNumberConfiguredOnTrunk start at 0 and false.
    /// </summary>
    public class TMatchingNumberOwnerRequest
    {
        public IppbxServer.TNumberOwnerListEnum NumberOwnerList;
        public int callingPartyID; // identifies the calling party
        public int callingPartyType; // identifies the type of the calling party                               
        public string number; // the number to check
        public bool includePublicNumbers; // determines whether public numbers are taken into account
        public bool includeInternalNumbers; // determines whether internal numbers are taken into account
        public int PossibleHits = 0;
        public bool IsNumberConfiguredOnTrunk = false;
    }
}
