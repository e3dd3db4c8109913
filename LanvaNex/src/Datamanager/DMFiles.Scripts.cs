using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace LanvaNex.Datamanager
{
    // The call routing scripts (category Script, VBScript .vbs): the names of the scripts a script
    // includes, kept in FileIncludes (one row per script, ';'-separated) from its include
    // statements, a comment line
    //     '#include "name.vbs"
    // and the script lists the script service loads with everything they include.
    public partial class DMFiles
    {
        private static readonly Regex IncludeStatement = new Regex(@"^\s*'\s*#include\s+""(?<name>[^""]+)""", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        /// <summary>
        /// Sets the file's includes (its FileIncludes row in the file's DataSet) from the include
        /// statements of its data; written with the file entries.
        /// </summary>
        public static void ParseIncludes(DataSetFiles.FilesRow file, DataSetFiles.FileDataRow data)
        {
            string text = (data == null || data.IsFileDataNull()) ? string.Empty : ScriptText(data.FileData, file.Compressed);
            List<string> includes = IncludeStatement.Matches(text).Cast<Match>().Select(m => m.Groups["name"].Value.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            SetIncludes(file, includes.Count == 0 ? null : string.Join(";", includes));
        }

        /// <summary>The file includes nothing (its FileIncludes row goes when the file entries are written).</summary>
        public static void ClearIncludes(DataSetFiles.FilesRow file)
        {
            SetIncludes(file, null);
        }

        private static void SetIncludes(DataSetFiles.FilesRow file, string includes)
        {
            var ds = (DataSetFiles)file.Table.DataSet;
            DataSetFiles.FileIncludesRow row = ds.FileIncludes.FindByFileID(file.FileID);
            if (row == null)
            {
                row = ds.FileIncludes.NewFileIncludesRow();
                row.FileID = file.FileID;
                ds.FileIncludes.AddFileIncludesRow(row);
            }
            if (includes == null)
                row.SetIncludesNull();
            else
                row.Includes = includes;
        }

        /// <summary>
        /// Whether a script may be stored by a caller who may not store script code: anything but a
        /// VBScript (.vbs), or a VBScript that holds no statement (only comments and blank lines).
        /// </summary>
        public static bool IsUploadableScript(string name, bool compressed, int originalFileSize, byte[] data)
        {
            if (!name.ToLower().EndsWith(".vbs") || originalFileSize == 0 || data == null)
                return true;
            foreach (string line in ScriptText(data, compressed).Split('\n'))
            {
                string statement = line.Trim();
                if (statement.Length > 0 && !statement.StartsWith("'") && !statement.StartsWith("rem ", StringComparison.OrdinalIgnoreCase)
                    && !statement.Equals("rem", StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The script files (FileList) of the user and those of no user for the script of that name
        /// (empty: every script), with every script they include, the user's own file before one of
        /// no user; hidden files only with includeHidden; culture empty: any. Returns the included
        /// names no such script has.
        /// </summary>
        public string[] fillDataSetWithScriptFileList(ref DataSetFiles ds, string name, int userID, bool includeHidden, string culture, IsolationLevel level)
        {
            const string where = " WHERE Category = @Category AND (UserID IS NULL OR UserID = @UserID) AND (@IncludeHidden = 1 OR Hidden = 0)" +
                " AND (@Culture = '' OR ISNULL(Culture, '') = '' OR Culture = @Culture)";
            Func<System.Data.SqlClient.SqlParameter[]> parameters = () => new[] { DMSqlHelper.P("@Category", PreDefinedFileCategory.Script.ToString()),
                DMSqlHelper.P("@UserID", userID), DMSqlHelper.P("@IncludeHidden", includeHidden), DMSqlHelper.P("@Culture", culture ?? "") };
            var scripts = new DataSetFiles();
            FillFiles(scripts.Files, where, level, parameters());
            DMSqlHelper.Fill(ConnectionString, scripts.FileIncludes, "SELECT * FROM FileIncludes WHERE FileID IN (SELECT FileID FROM Files" + where + ")",
                level, m_CommandTimeout, parameters());

            var byName = new Dictionary<string, DataSetFiles.FilesRow>(StringComparer.OrdinalIgnoreCase);
            foreach (DataSetFiles.FilesRow file in scripts.Files.Rows)
            {
                DataSetFiles.FilesRow known;
                if (!byName.TryGetValue(file.Name, out known) || (known.IsUserIDNull() && !file.IsUserIDNull()))
                    byName[file.Name] = file;
            }

            var found = new List<Guid>();
            var notFound = new List<string>();
            var pending = new Queue<string>(string.IsNullOrEmpty(name) ? byName.Keys.ToList() : new List<string> { name });
            var seen = new HashSet<string>(pending, StringComparer.OrdinalIgnoreCase);
            while (pending.Count > 0)
            {
                string next = pending.Dequeue();
                DataSetFiles.FilesRow file;
                if (!byName.TryGetValue(next, out file))
                {
                    notFound.Add(next);
                    continue;
                }
                found.Add(file.FileID);
                DataSetFiles.FileIncludesRow includes = scripts.FileIncludes.FindByFileID(file.FileID);
                if (includes == null || includes.IsIncludesNull())
                    continue;
                foreach (string include in includes.Includes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    if (seen.Add(include))
                        pending.Enqueue(include);
            }

            foreach (Guid fileID in found)
                FillFiles(ds.FileList, " WHERE FileID = @FileID", level, DMSqlHelper.P("@FileID", fileID));
            return notFound.ToArray();
        }

        private static List<Guid> DeletedFileIDs(DataSetFiles ds)
        {
            return ds.Files.Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Deleted)
                .Select(r => (Guid)r["FileID", DataRowVersion.Original]).ToList();
        }

        /// <summary>
        /// Each changed FileIncludes row replaces what the store holds for its file (Includes null:
        /// nothing); the includes of the deleted files go with them.
        /// </summary>
        private void WriteIncludes(DataSetFiles ds, List<Guid> deletedFiles)
        {
            foreach (Guid fileID in deletedFiles)
                DMSqlHelper.Execute(ConnectionString, "DELETE FROM FileIncludes WHERE FileID = @FileID", m_CommandTimeout, DMSqlHelper.P("@FileID", fileID));
            foreach (DataSetFiles.FileIncludesRow row in ds.FileIncludes.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
            {
                if (row.IsIncludesNull())
                    DMSqlHelper.Execute(ConnectionString, "DELETE FROM FileIncludes WHERE FileID = @FileID", m_CommandTimeout, DMSqlHelper.P("@FileID", row.FileID));
                else
                    DMSqlHelper.Execute(ConnectionString,
                        "DELETE FROM FileIncludes WHERE FileID = @FileID; INSERT INTO FileIncludes (FileID, Includes) VALUES (@FileID, @Includes)", m_CommandTimeout,
                        DMSqlHelper.P("@FileID", row.FileID), DMSqlHelper.P("@Includes", row.Includes));
                row.AcceptChanges();
            }
        }

        private static string ScriptText(byte[] data, bool compressed)
        {
            Stream stream = new MemoryStream(data);
            if (compressed)
                stream = new Xceed.Compression.CompressedStream(stream);
            using (var reader = new StreamReader(stream, Encoding.Default, true))
                return reader.ReadToEnd();
        }
    }
}
