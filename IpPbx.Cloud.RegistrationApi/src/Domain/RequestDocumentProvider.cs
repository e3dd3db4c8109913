using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using IpPbx.Cloud.RegistrationApi.DataAnnotations;
using IpPbx.Cloud.RegistrationApi.Interfaces;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;

namespace IpPbx.Cloud.RegistrationApi.Domain {
    /// <summary>
    /// Builds the documents a PBX instance sends to the licence server: activation requests of each
    /// kind, the instance's id and the machine hash.
    /// </summary>
    public class RequestDocumentProvider {
        readonly ITrace _trace;

        public RequestDocumentProvider(ITrace trace) {
            _trace = trace;
        }

        /// <summary>
        /// Hash of this machine (its name and domain) together with the licence server's address,
        /// SHA-256 as upper-case hex: the same machine gives the same hash for the same server.
        /// </summary>
        public static string CreateRequestHash(string baseAddress) {
            string identity = Environment.MachineName + "|" + Environment.UserDomainName + "|" + (baseAddress ?? string.Empty).TrimEnd('/').ToLowerInvariant();
            using (var sha = SHA256.Create()) {
                var sb = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(identity))) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        /// <summary>A new id for this instance: a random GUID in Base58 with its check character.</summary>
        public string CreateLocalInstanceId() {
            string id = Base58.Encode(Guid.NewGuid());
            _trace?.TraceLine(TraceLevel.Info, nameof(CreateLocalInstanceId), "Created instance id " + id);
            return id;
        }

        /// <summary>
        /// A new activation key for a standard activation: a random GUID in Base58 with its check
        /// character, as ValidateActivationKey (Base58.CeckCrc8) checks it. The licence server decides
        /// whether the key activates anything.
        /// </summary>
        public string CreateNewActivationKey() {
            string key = Base58.Encode(Guid.NewGuid());
            _trace?.TraceLine(TraceLevel.Info, nameof(CreateNewActivationKey), "Created activation key");
            return key;
        }

        /// <summary>
        /// Asks for the current activation document of an instance already activated: a standard
        /// request without an activation key.
        /// </summary>
        public ActivationRequest CreateInfoActivationRequest(string instanceId, string challengePassword) {
            return Create(ActivationType.Standard, instanceId, challengePassword);
        }

        public ActivationRequest CreateStandardActivationRequest(string activationKey, string instanceId, string challengePassword) {
            if (string.IsNullOrEmpty(activationKey)) throw new ArgumentException("An activation key is required", nameof(activationKey));
            var request = Create(ActivationType.Standard, instanceId, challengePassword);
            request.ActivationKey = activationKey;
            return request;
        }

        public ActivationRequest CreateEvaluationActivationRequest(string instanceId, string challengePassword) {
            return Create(ActivationType.Evaluation, instanceId, challengePassword);
        }

        /// <summary>Activation of a server identified by its enterprise licence's serial number.</summary>
        public ActivationRequest CreateTrustedRelationActivationRequest(string instanceId, string challengePassword, string serverSerialNumber, string reactivationCode) {
            if (string.IsNullOrEmpty(serverSerialNumber)) throw new ArgumentException("A server serial number is required", nameof(serverSerialNumber));
            var request = Create(ActivationType.TrustedRelation, instanceId, challengePassword);
            request.ServerSerialNumber = serverSerialNumber;
            request.ReactivationCode = reactivationCode;
            return request;
        }

        ActivationRequest Create(ActivationType type, string instanceId, string challengePassword) {
            if (string.IsNullOrEmpty(instanceId)) throw new ArgumentException("An instance id is required", nameof(instanceId));
            if (string.IsNullOrEmpty(challengePassword)) throw new ArgumentException("A challenge password is required", nameof(challengePassword));
            _trace?.TraceLine(TraceLevel.Info, "CreateActivationRequest", type + " activation request for instance " + instanceId);
            return new ActivationRequest {
                Type = type,
                InstanceId = instanceId,
                ChallengePassword = challengePassword,
                MachineHash = CreateRequestHash(null),
                RequestDate = DateTime.UtcNow
            };
        }
    }
}
