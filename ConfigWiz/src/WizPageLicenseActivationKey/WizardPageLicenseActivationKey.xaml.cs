/*
 * Holds the state of a license activation key check: the key text, whether it is valid, whether an
 * exception occurred, and an ActivationResultInfo. Each public property reads and writes its own
 * private field with no checks, so callers may set and read them in any order.
 */
using System.Security.Cryptography.X509Certificates;

using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model.Info;

namespace WizPageLicenseActivationKey
{
    /// <summary>
    /// Starts no thread itself; it only carries values between code that sets and reads them.
    /// </summary>
    class WorkThread
    {
        private string m_ActivationKey;
        /// <summary>
        /// False by default until a caller sets it, like the other bool field.
        /// </summary>
        private bool m_IsValidActivationKey;
        private bool m_ExceptionOccurred;
        /// <summary>
        /// Null until a caller assigns a result.
        /// </summary>
        private ActivationResultInfo m_ActivationResult;

        //-----------------------------------------------------------------------

        public string ActivationKey
        {
            get { return (m_ActivationKey); }
            set { m_ActivationKey = value; }
        }

        //-----------------------------------------------------------------------

        public bool ActivationKeyIsValid
        {
            get { return (m_IsValidActivationKey); }
            set { m_IsValidActivationKey = value; }
        }

        //-----------------------------------------------------------------------

        public bool ActivationExceptionOccurred
        {
            get { return (m_ExceptionOccurred); }
            set { m_ExceptionOccurred = value; }
        }

        //-----------------------------------------------------------------------

        public ActivationResultInfo ActivationResultInfo
        {
            get { return (m_ActivationResult); }
            set { m_ActivationResult = value; }
        }
    }
}
