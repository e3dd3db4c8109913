/*
 * Serializable reporting period with a begin and an end time. It can be built from a report
 * licensing row, copied from another period or built from two times; no constructor checks that
 * the begin comes before the end.
 */
using System;
using System.Runtime.Serialization;
using RenviLix.Transport.IppbxServer;
using LanvaNex.Datamanager;

namespace RenviLix.Transport
{
    [DataContract]
    public class TReportingPeriod
    {
        [DataMember]
        public DateTime m_PeriodBegin;
        [DataMember]
        public DateTime m_PeriodEnd;

        public TReportingPeriod()
        {
        }

        internal TReportingPeriod(DataSetReportLicensing.ReportingPeriodsRow row)
        {
            // Both values come from typed accessors, so a DBNull in either column throws
            // StrongTypingException.
            m_PeriodBegin = row.PeriodBegin;
            m_PeriodEnd = row.PeriodEnd;
        }

        /// <summary>
        /// Copies a period received from another store's registration service, whose contract
        /// sends this same type.
        /// </summary>
        internal TReportingPeriod(TReportingPeriod period)
        {
            m_PeriodBegin = period.m_PeriodBegin;
            m_PeriodEnd = period.m_PeriodEnd;
        }

        internal TReportingPeriod(DateTime Begin, DateTime End)
        {
            m_PeriodBegin = Begin;
            m_PeriodEnd = End;
        }
    }
}
