/*
 * Validates WCF user-name credentials by treating the user name as a JSON web token and passing
 * it, together with the password, to SLoginManager.VerifyJasonWebToken. Every failure becomes a
 * FaultException, so the caller receives a SOAP fault.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.IdentityModel.Selectors;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Security.WCF
{
    /// <summary>
    /// Example: curl -v -X POST -d '{"username":"anonymousR", "password":"foobar" }' http:/127.0.0.1:10003/login
    /// 
    /// </summary>
    public class JasonWebTokenValidator : UserNamePasswordValidator
    {
        /// <summary>
        /// The called validate method checks whether the jason web token(JWT)
        /// is issued by the cloud authentication service.
        /// The cloud service signature is verified by an import public key which is
        /// installed on this node, too.
        /// </summary>
        /// <param name="userName">JSON web token issued by the cloud autheticating service</param>
        /// <param name="password">Passed on to the login manager together with the token.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="FaultException"></exception>
        public override void Validate(string userName, string password)
        {
            // This check sits outside the try, so a null argument surfaces as
            // ArgumentNullException rather than as a FaultException.
            if (userName == null || password == null)
            {
                // should never happens, because after preheauth the login manager validates the  the method parameter already
                throw new ArgumentNullException();
            }

            try
            {
                // jwt is the username from SOAP-header or appropriate json field
                SLoginManager.VerifyJasonWebToken(userName, password);
            }
            catch (SSecurityAccessException e)
            {
                // Only access exceptions carry an error code, which becomes the fault code name;
                // the other two catches keep just the message.
                throw new FaultException(e.Message, new FaultCode(e.ErrorCode.ToString()));
            }
            catch (SSecurityException e)
            {
                throw new FaultException(e.Message);
            }
            catch (Exception e)
            {
                throw new FaultException(e.Message);
            }
        }
    }
}
