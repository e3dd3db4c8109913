/*
 * Reads, writes and deletes call detail records and the metadata row for their file, each method
 * opening its own context through the base class's CreateContext. Inserts go through the entity
 * set, while range reads and deletes use parameterized SQL against dbo.CallDetailRecords. The two
 * read methods hand their open context and lazy query to a CallDetailRecordStreamReader instead of
 * disposing it, so the query runs after the method has returned. Every failure is passed to
 * HandleException and the exception it returns is thrown.
 */
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Model.Entities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Data.SqlClient;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    /// Output format passed through to the stream reader; Csv is 0 and Json is 1.
    /// </summary>
    public enum ResponseType
    {
        Csv,
        Json
    }

    public class CdrDataAdapter : Common.Controller
    {
        public CdrDataAdapter():base()
        {
        }

        public CdrDataAdapter(string connectionString) : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Adds all records and writes them in a single SaveChanges call, then disposes the
        /// context.
        /// </summary>
        public void AddCallDetailRecord(ICollection<CallDetailRecord> records)
        {
            try
            {
                using (IpPbxContext context = CreateContext())
                {
                    context.CallDetailRecords.AddRange(records);

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Selects records with EntryDate from fromDate inclusive up to toDate exclusive, so
        /// midnight to the next midnight covers exactly one day and adjacent ranges never overlap.
        /// The format version and logging callback are only forwarded to the reader.
        /// </summary>
        public CallDetailRecordStreamReader GetCallDetailRecords(DateTime fromDate, DateTime toDate, ResponseType responseType, int formatVersion, Action<int> logDownloadedEntries)
        {
            try
            {
                // Not disposed here: the reader receives the context together with the unexecuted
                // query, which still needs it when enumerated.
                var context = CreateContext();
                var dataSet = context.Database.SqlQuery<CallDetailRecord>(
                    "select * from dbo.CallDetailRecords where EntryDate>=@fromDate and EntryDate<@toDate",
                    new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate));

                return new CallDetailRecordStreamReader(context, dataSet, responseType, formatVersion, logDownloadedEntries);
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns the records entered after the record of the given call, ordered by EntryId
        /// position rather than by date.
        /// </summary>
        public CallDetailRecordStreamReader GetCallDetailRecords(int callId, ResponseType responseType, int formatVersion, Action<int> logDownloadedEntries)
        {
            try
            {
                var context = CreateContext();

                // Takes the EntryId of the first row found with this CallId; with no match
                // FirstOrDefault gives the default value, and the @EntryId>0 test in the query
                // then yields no rows instead of the whole table.
                var callId_EntryId = context.CallDetailRecords.Where(x => x.CallId == callId).Select(x => x.EntryId).FirstOrDefault();                
                var dataSet = context.Database.SqlQuery<CallDetailRecord>(
                    "select * from dbo.CallDetailRecords where EntryId >@EntryId and @EntryId>0",
                    new SqlParameter("@EntryId", callId_EntryId));

                return new CallDetailRecordStreamReader(context, dataSet, responseType, formatVersion, logDownloadedEntries);
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Deletes the half-open range from newerThan inclusive to olderThan exclusive and returns
        /// the affected row count; when newerThan is not earlier than olderThan no row matches and
        /// 0 is returned.
        /// </summary>
        public int DeleteCallDetailRecords(DateTime olderThan, DateTime newerThan)
        {
            try
            {
                string command = "delete from dbo.CallDetailRecords where EntryDate < @olderThan and EntryDate >= @newerThan";
                return CreateContext().Database.ExecuteSqlCommand(command, new SqlParameter("@olderThan", olderThan), new SqlParameter("@newerThan", newerThan));
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Unlike the two-date overload, this bound is inclusive, so a record stamped exactly at
        /// olderThan is deleted too.
        /// </summary>
        public int DeleteCallDetailRecords(DateTime olderThan)
        {
            try
            {
                string command = "delete from dbo.CallDetailRecords where EntryDate <= @olderThan";
                return CreateContext().Database.ExecuteSqlCommand(command, new SqlParameter("@olderThan", olderThan));
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public CallDetailRecordFileMetaData GetCallDetailRecordFileMetaData()
        {
            try
            {
                // The metadata table is read as holding a single row; null comes back when it is
                // empty.
                return CreateContext().CallDetailRecordFileMetaData.FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public void SetCallDetailRecordFileMetaData(CallDetailRecordFileMetaData data)
        {
            try
            {
                var context = CreateContext();
                // Marking the detached object Modified makes SaveChanges write all its columns as
                // an update keyed by its id, without loading the row first.
                context.Entry(data).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public CallDetailRecordFileMetaData AddCallDetailRecordFileMetaData(CallDetailRecordFileMetaData data)
        {
            try
            {
                var context = CreateContext();
                context.CallDetailRecordFileMetaData.Add(data);
                context.SaveChanges();
                // Returns the first row read back from the table after the save, not the object
                // passed in.
                return context.CallDetailRecordFileMetaData.FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public void ResetCallDetailRecordFileMetaData()
        {
            try
            {
                var context = CreateContext();
                // Removes every metadata row, so GetCallDetailRecordFileMetaData returns null
                // until AddCallDetailRecordFileMetaData runs again.
                context.CallDetailRecordFileMetaData.RemoveRange(context.CallDetailRecordFileMetaData);
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
