/*
 * Carries the outcome of an activation request: whether an exception occurred and the
 * ActivationResultInfo. Both properties pass straight through to private fields without
 * validation.
 */
using System.Net.Mail;

using Microsoft.Win32;

using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model.Info;

namespace WizPageLicenseActivationRequest
{
    class WorkThread
    {
        /// <summary>
        /// False by default, and the result field stays null until assigned.
        /// </summary>
        private bool m_ExceptionOccurred;
        private ActivationResultInfo m_ActivationResult;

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
