namespace RenviLix.Server.Licensing
{
    using IpPbx.Cloud.RegistrationApi.Model.Licensing;
    using IpPbx.Configuration.Model.Info;
    using IpPbx.Web.Model;

    /// <summary>
    /// The document is returned twice: parsed, and as the raw string, so a signature can be checked
    /// against the exact text.
    /// </summary>
    public interface IPublicActivationApi
    {
        Version GetApiVersion();

        /// <summary>
        /// Gets a partially signed <see cref="ActivationDocument" /> from license server contacted by cloud.
        /// </summary>
        ActivationDocument GetActivationDocument(ActivationRequest request, out string documentAsString, out ActivationResultInfo result);
    }
}
