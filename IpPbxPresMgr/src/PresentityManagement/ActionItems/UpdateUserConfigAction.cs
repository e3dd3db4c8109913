/*
 * Defines an action item that captures a user's name, login device type and forwarding settings.
 * When performed, it hands them to the presentity context's UpdateConfigData.
 */
using System;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;

namespace IpPbxPresMgr.PresentityManagement.ActionItems
{
    internal class UpdateUserConfigAction : PublicateAction
    {
        private bool m_bFwdToVoiceMail = false;
        private bool m_bFwdToNum = false;
        private string m_sFwdNum = null;
        private string m_sName = null;
        private LoginDeviceType m_eLoginDeviceType = LoginDeviceType.LoginDeviceTypeDefault;
        /// <summary>
        /// Only stores the values, and nothing changes until PerformAction runs; DateTime.MaxValue
        /// is passed as the base constructor's time argument.
        /// </summary>
        public UpdateUserConfigAction(PresentitiyContext presentityContext
            ,string sName
            ,LoginDeviceType eLoginDeviceType
            ,bool bFwdToVoiceMail
            ,bool bFwdToNum
            ,string sFwdNum) : base(presentityContext, DateTime.MaxValue)
        {
            m_bFwdToVoiceMail = bFwdToVoiceMail;
            m_bFwdToNum = bFwdToNum;
            m_sFwdNum = sFwdNum;
            m_sName = sName;
            m_eLoginDeviceType = eLoginDeviceType;
        }

        /// <summary>
        /// Passes the values captured at construction unchanged to m_PresentityContext, which comes
        /// from the base class.
        /// </summary>
        internal override void PerformAction()
        {
            m_PresentityContext.UpdateConfigData(m_sName, m_eLoginDeviceType, m_bFwdToVoiceMail, m_bFwdToNum, m_sFwdNum);
        }
    }
}
