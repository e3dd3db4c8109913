/*
 * Names the PowerCloud events, with explicit values 0 to 5 that stay fixed even if the members are
 * reordered.
 */
namespace RenviLix.Server.PowerCloud
{
    public enum EventName
    {
        ReRegisterInstance = 0,

        FeatureProfilesChanged = 1,

        MaxConferenceRoomsChanged = 2,

        NotifyServerCacheReload = 3,

        NotifyUpdateFirmwareInformation = 4,

        ResetRemoteStatus = 5
    }
}
