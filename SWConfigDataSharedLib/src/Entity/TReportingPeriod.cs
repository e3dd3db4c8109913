using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Entity
{
    /// <summary>
    /// A reporting interval as the registration facade (IServerRegistrationFacade.GetReportingPeriods)
    /// sends it: the data contract of the store's RenviLix.Transport.TReportingPeriod, for clients.
    /// </summary>
    [DataContract(Name = "TReportingPeriod", Namespace = "http://schemas.datacontract.org/2004/07/RenviLix.Transport")]
    public class TReportingPeriod
    {
        [DataMember]
        public DateTime m_PeriodBegin;

        [DataMember]
        public DateTime m_PeriodEnd;
    }
}
