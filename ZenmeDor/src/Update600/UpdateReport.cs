/*
 * Collects update messages tagged with a ReportEntryType in an ArrayList and turns them into text
 * filtered by type.
 */
using System.Collections;
using System.Text;

namespace ZenmeDor.Update600
{
    public class UpdateReport: ArrayList
    {
        public UpdateReport()
        {
        }

        public void AddMessage(ReportEntryType type, string message)
        {
            Add(new UpdateReportEntry(type, message));
        }

        // Report contains the messages of type "reportType"
        public string Report(ReportEntryType reportEntryType)
        {
            var reportEntryText = new StringBuilder();

            // The cast in the foreach assumes every element is an UpdateReportEntry, so anything
            // added through the inherited Add of another type throws here.
            foreach (UpdateReportEntry v in this)
            {
                // The selector is used as a bit mask, so an entry is included when it shares any
                // flag with the requested type.
                if ((v.ReportEntryType & reportEntryType) > 0)
                {
                    reportEntryText.AppendLine(v.Message);
                }
            }

            return reportEntryText.ToString();
        }

        internal class UpdateReportEntry
        {
            public string Message;
            public ReportEntryType ReportEntryType;

            public UpdateReportEntry(ReportEntryType reportEntryType, string message)
            {
                Message = message;
                ReportEntryType = reportEntryType;
            }
        }
    }
}
