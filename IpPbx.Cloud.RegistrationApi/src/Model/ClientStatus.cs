namespace IpPbx.Cloud.RegistrationApi.Model {
    /// <summary>The state of a provider's client as stored with it; a deactivated client is left out.</summary>
    public enum ClientStatus {
        Deactivated = 1
    }
}
