/*
 * Checks WCF user name credentials through SLoginManager.VerifyPassword and turns every failure
 * into a FaultException, so the client gets a SOAP fault carrying the message instead of a raw
 * exception.
 */
using System;
using System.IdentityModel.Selectors;
using System.Security.Principal;
using System.ServiceModel;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Security
{
    public class SWCFUserNameValidator : UserNamePasswordValidator
    {
        public override void Validate(string userName, string password)
        {
            if (null == userName || null == password)
            {
                throw new ArgumentNullException();
            }

            try
            {
                SLoginManager.VerifyPassword(userName, password);

                // Login works!!
                return;
            }
            catch (SSecurityAccessException ex)
            {
                // Access failures also pass their ErrorCode as the fault code, letting clients
                // tell the denial reasons apart.
                throw new FaultException(ex.Message, new FaultCode(ex.ErrorCode.ToString()));
            }
            catch (SSecurityException ex)
            {
                throw new FaultException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new FaultException(ex.Message);
            }
        }
    }
}
