/*
 * Stores profile files in table ProfileFiles and keeps their stored copies in step with the files
 * on disk. The public Add and Delete methods only pass a fixed kind to the private AddFile and
 * DeleteFiles, which share the row key built by AddKey. Each call opens and disposes its own
 * connection through Open, so calls share no state but the connection string.
 * ProviderProfileManager calls SetMissingOrigin once at startup, before any import, so that older
 * rows match the origin filters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IpPbx.Configuration.Controller.Model;
using LanvaNex.Config;
using SWConfigDataSharedLib.Tracing;

namespace IpPbx.Configuration.Controller.Model
{
    /// <summary>Where a provider or number profile file comes from.</summary>
    public enum ProfileOrigin
    {
        /// <summary>
        /// Saved as its int value in column Origin; rows without an origin are given 0 by
        /// SetMissingOrigin.
        /// </summary>
        SYSTEM = 0,
        CUSTOM = 1
    }
}

namespace IpPbx.Configuration.Controller.Adapter
{
    /// <summary>
    /// Stores the provider and number profile files of the application folder in the
    /// configuration database (table ProfileFiles: one row per origin and file name with the
    /// file's text and its last write time). A file is stored again only when its write time
    /// differs from the stored one.
    /// </summary>
    public class ProfileDataAdapter
    {
        /// <summary>
        /// Value of column Kind, sent as NVarChar(20), which separates provider rows from number
        /// rows in the same table.
        /// </summary>
        private const string ProviderKind = "Provider";
        private const string NumberKind = "Number";

        /// <summary>
        /// When null, Open reads DBConfig's connection string again on every call rather than once.
        /// </summary>
        private readonly string m_ConnectionString;

        public ProfileDataAdapter() : this(null) { }

        /// <summary>connectionString null: the configuration database of DBConfig.</summary>
        public ProfileDataAdapter(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        private SqlConnection Open()
        {
            // Opened here and closed by the caller's using block; any connection failure throws to
            // the caller.
            var connection = new SqlConnection(m_ConnectionString ?? DBConfig.getDBConnectionString());
            connection.Open();
            return connection;
        }

        /// <summary>Rows stored before origins were kept count as system files.</summary>
        public void SetMissingOrigin()
        {
            using (var connection = Open())
            using (var cmd = new SqlCommand("UPDATE ProfileFiles SET Origin = @Origin WHERE Origin IS NULL", connection))
            {
                cmd.Parameters.Add("@Origin", SqlDbType.Int).Value = (int)ProfileOrigin.SYSTEM;
                cmd.ExecuteNonQuery();
            }
        }

        public bool AddProviderFile(STraceInfo trace, ProfileOrigin origin, string filename, string localFilename, DateTime lastWriteTime)
        {
            return AddFile(trace, ProviderKind, origin, filename, localFilename, lastWriteTime);
        }

        public bool AddNumberFile(STraceInfo trace, ProfileOrigin origin, string filename, string localFilename, DateTime lastWriteTime)
        {
            return AddFile(trace, NumberKind, origin, filename, localFilename, lastWriteTime);
        }

        /// <summary>Deletes the stored provider files of origin except those named in keep.</summary>
        public void DeleteProviderFile(STraceInfo trace, ProfileOrigin origin, List<string> keep)
        {
            DeleteFiles(trace, ProviderKind, origin, keep);
        }

        public void DeleteNumberFile(STraceInfo trace, ProfileOrigin origin)
        {
            // Passes an empty keep list, so every number file of that origin is deleted; no names
            // can be kept.
            DeleteFiles(trace, NumberKind, origin, new List<string>());
        }

        /// <summary>Lets the database take the emergency numbers from the stored number profiles.</summary>
        public void ImportEmergencyNumbersFromNumberProfile()
        {
            using (var connection = Open())
            using (var cmd = new SqlCommand("ixtenex_ImportEmergencyNumbersFromNumberProfile", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stores the file when it is new or its write time changed; true when it was stored.
        /// </summary>
        private bool AddFile(STraceInfo trace, string kind, ProfileOrigin origin, string filename, string localFilename, DateTime lastWriteTime)
        {
            // The file is read before the database is touched, so an unreadable file throws before
            // any row changes, even when the file would turn out unchanged.
            string content = System.IO.File.ReadAllText(localFilename);
            using (var connection = Open())
            {
                using (var select = new SqlCommand("SELECT LastWriteTime FROM ProfileFiles WHERE Kind = @Kind AND Origin = @Origin AND FileName = @FileName", connection))
                {
                    AddKey(select, kind, origin, filename);
                    // Null means no row exists; DBNull means a row exists but has no
                    // LastWriteTime.
                    object stored = select.ExecuteScalar();
                    // Only an exact match of the two times counts as unchanged; a DBNull time
                    // always leads to a rewrite.
                    if (stored != null && stored != DBNull.Value && (DateTime)stored == lastWriteTime)
                    {
                        trace.TraceInfo("Profile file unchanged: " + filename);
                        return false;
                    }
                    // Only a missing row inserts; a row with DBNull takes the update path.
                    // Example: stored 10:00, file 10:05 gives the UPDATE.
                    string sql = stored == null
                        ? "INSERT INTO ProfileFiles (Kind, Origin, FileName, LastWriteTime, Content) VALUES (@Kind, @Origin, @FileName, @LastWriteTime, @Content)"
                        : "UPDATE ProfileFiles SET LastWriteTime = @LastWriteTime, Content = @Content WHERE Kind = @Kind AND Origin = @Origin AND FileName = @FileName";
                    using (var write = new SqlCommand(sql, connection))
                    {
                        AddKey(write, kind, origin, filename);
                        write.Parameters.Add("@LastWriteTime", SqlDbType.DateTime).Value = lastWriteTime;
                        // Size -1 makes the parameter NVARCHAR(MAX), so the file's text is not cut
                        // off.
                        write.Parameters.Add("@Content", SqlDbType.NVarChar, -1).Value = content;
                        write.ExecuteNonQuery();
                    }
                }
            }
            trace.TraceInfo("Profile file stored: " + filename);
            return true;
        }

        private void DeleteFiles(STraceInfo trace, string kind, ProfileOrigin origin, List<string> keep)
        {
            using (var connection = Open())
            using (var cmd = new SqlCommand("", connection))
            {
                cmd.Parameters.Add("@Kind", SqlDbType.NVarChar, 20).Value = kind;
                cmd.Parameters.Add("@Origin", SqlDbType.Int).Value = (int)origin;
                // Without keep names this deletes every row of the kind and origin; keep must not
                // be null.
                string sql = "DELETE FROM ProfileFiles WHERE Kind = @Kind AND Origin = @Origin";
                for (int i = 0; i < keep.Count; i++)
                {
                    // keep ["a.xml","b.xml"] appends " AND FileName <> @Keep0 AND FileName <>
                    // @Keep1", one parameter per name, so names never enter the SQL text.
                    sql += " AND FileName <> @Keep" + i;
                    cmd.Parameters.Add("@Keep" + i, SqlDbType.NVarChar, 260).Value = keep[i];
                }
                cmd.CommandText = sql;
                // The number of rows deleted, only traced.
                int rows = cmd.ExecuteNonQuery();
                trace.TraceInfo(rows + " profile file(s) deleted");
            }
        }

        private static void AddKey(SqlCommand cmd, string kind, ProfileOrigin origin, string filename)
        {
            // Both the SELECT and the write in AddFile use these same three parameters, so the
            // write hits the row the SELECT found.
            cmd.Parameters.Add("@Kind", SqlDbType.NVarChar, 20).Value = kind;
            cmd.Parameters.Add("@Origin", SqlDbType.Int).Value = (int)origin;
            cmd.Parameters.Add("@FileName", SqlDbType.NVarChar, 260).Value = filename;
        }
    }
}
