using System.Data;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    // The members of DMFaxJob that the fax server manager and facade call beyond the first
    // commit's: loading a job by ID with the embedded subtables and deleting a job.
    public partial class DMFaxJob
    {
        /// <summary>Loads the job with the embedded subtables into ds.</summary>
        public void fillDataSetByJobID(DataSetFaxServer ds, int JobID)
        {
            fillDataSetByJobID(ds, JobID, embeddedSubTables);
        }

        /// <summary>Deletes the job and its attachments; a job that no longer exists is only traced.</summary>
        public void DeleteFaxJob(STraceInfo trace, int JobID)
        {
            DataSetFaxServer ds = new DataSetFaxServer();
            fillDataSetByJobID(ds, JobID, SubtableNames.ALL);
            if (ds.FaxJobs.Rows.Count == 0)
            {
                trace.TraceWarning("DeleteFaxJob", "Fax job {0} not found", JobID);
                return;
            }
            foreach (DataRow attachment in ds.FaxAttachments.Select("JobID=" + JobID.ToString()))
                attachment.Delete();
            foreach (DataRow job in ds.FaxJobs.Select("JobID=" + JobID.ToString()))
                job.Delete();
            updateDataSet(ds);
            trace.TraceInfo("DeleteFaxJob", "Fax job {0} deleted", JobID);
        }
    }
}
