/*
 * Builds a principal from an internal number in a digest header and checks the digest against the
 * phone PIN of the user owning that number. Construction and the digest-taking Refresh both look
 * up the user by internal number and then validate, under the base class's lockThis, so a wrong
 * PIN or an unknown number ends in an SSecurityException. The parameterless Refresh only reloads
 * the user and does not check a digest again. Validate records every failure and every success at
 * the user through UserDataAdapter.
 */
using System.Security.Principal;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Info;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Security.HTTPDigest;

namespace RenviLix.Security
{
    /// <summary>
    /// A user logging on at a desk phone with an internal number and the phone PIN of that number's
    /// user (the digest password). Failed PINs are counted at the user, a success clears the count.
    /// </summary>
    public class SDcfPrincipalInternal : SDcfPrincipal
    {
        public SDcfPrincipalInternal(DigestHeaderInternal digestHeader)
            : base(new GenericIdentity(digestHeader.GetIdentityName(), "DcfDigest"))
        {
            InternalNumber = digestHeader.InternalNumber;
            // The principal is validated while it is being built, so creating one with a bad
            // digest throws and no instance is returned.
            Refresh(digestHeader);
        }

        public string InternalNumber { get; private set; }

        /// <summary>
        /// This refresh reloads the user for the stored internal number but does not check a PIN,
        /// because no digest header is at hand.
        /// </summary>
        public override void Refresh()
        {
            lock (lockThis)
            {
                LoadUser();
            }
        }

        public void Refresh(DigestHeaderInternal digestHeader)
        {
            lock (lockThis)
            {
                InternalNumber = digestHeader.InternalNumber;
                LoadUser();
                // Validate comes after LoadUser because it checks against the PIN and user id that
                // LoadUser has just passed to SetUser.
                Validate(digestHeader);
            }
        }

        public void Validate(DigestHeaderInternal digestHeader)
        {
            var adapter = new UserDataAdapter();
            // A user with no PIN can never pass. The failure count is raised before the exception,
            // so every rejected attempt is counted, including ones against an empty PIN.
            if (string.IsNullOrEmpty(m_Pin) || !digestHeader.IsValid(m_Pin))
            {
                adapter.IncreasePhonePinAuthFailedCount(GetIpPbxUserID());
                ClassTrace.TraceWarning("Validate", "Digest of internal number {0} does not match", InternalNumber);
                throw new SSecurityException("Digest authentication failed for internal number " + InternalNumber);
            }
            // The count is reset only after the digest matched.
            adapter.ResetPhonePinAuthFailedCount(GetIpPbxUserID());
        }

        private void LoadUser()
        {
            UserPhoneConfig phoneConfig = null;
            // An empty internal number skips the lookup and ends in the same "no user" error as an
            // unknown number.
            UserInfo userInfo = string.IsNullOrEmpty(InternalNumber) ? null : new UserDataAdapter().GetUserInfoByInternalNumber(InternalNumber, out phoneConfig);
            if (userInfo == null)
            {
                ClassTrace.TraceWarning("LoadUser", "No user with internal number {0}", InternalNumber);
                throw new SSecurityException("No user with internal number " + InternalNumber);
            }
            // A user found without phone settings gets a null PIN, so any later Validate against
            // that user fails.
            SetUser(userInfo.UserId, phoneConfig?.ObleRoPin);
        }
    }
}
