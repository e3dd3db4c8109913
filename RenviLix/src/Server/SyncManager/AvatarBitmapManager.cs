/*
 * Reads and writes avatar bitmaps that are stored as files of the AvatarBitmap category, using
 * DMFiles together with a DataSetFiles instance. GetAvatarBitmaps collects the global-scope
 * bitmaps into SyncAvatarBitmap records. The site overload of UpdateAvatarBitmaps makes a site's
 * user-scope files, named "AS{site}E{user}" plus an extension, match a received list: it adds,
 * replaces and deletes rows, then saves once at the end. The TAvatarBitmap overload looks up and
 * saves each bitmap on its own, and DeleteAvatarBitmaps removes a site's files. Each public method
 * traces exceptions from its try block instead of rethrowing them.
 */
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.Sync;
using PreDefinedFileScope = LanvaNex.Datamanager.FileScope;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Generic;

namespace RenviLix.Server.SyncManager
{
    /// <summary>Avatar bitmap handling in the Config Data Web Service</summary>
    internal class AvatarBitmapManager
    {
        #region private constant

        /// <summary>Trace instance</summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.lWS, typeof(AvatarBitmapManager));

        #endregion

        #region public methods

        /// <summary>Gets the avatar bitmap list from DB</summary>
        public static List<SyncAvatarBitmap> GetAvatarBitmaps()
        {
            // Starting with an empty list means a failure before the query still returns an empty
            // list rather than null. A failure partway through returns the bitmaps collected up to
            // that point.
            List<SyncAvatarBitmap> lstBitmaps = new List<SyncAvatarBitmap>(0);
            long bitmapSizeSum = 0;
            try
            {
                ClassTrace.TraceInfo("GetAvatarFileList", "()");

                DMFiles dmFiles = new DMFiles();
                DataSetFiles dsFiles = new DataSetFiles();
                // This fills only the FileList rows for the category. The bitmap bytes are fetched
                // separately for each row by GetFileDataRowByFileID below.
                dmFiles.fillDataSetWithCategoryFileList(ref dsFiles, PreDefinedFileCategory.AvatarBitmap.ToString(), System.Data.IsolationLevel.ReadCommitted);

                // The capacity counts every listed row, including those that the scope check below
                // skips.
                lstBitmaps = new List<SyncAvatarBitmap>(dsFiles.FileList.Rows.Count);

                foreach (DataSetFiles.FileListRow row in dsFiles.FileList)
                {
                    // Only global-scope files are returned here. User-scope files are the ones the
                    // update and delete methods manage by site prefix.
                    if (row.Scope == (int)PreDefinedFileScope.Global)
                    {
                        DataSetFiles.FileDataRow dataRow = dmFiles.GetFileDataRowByFileID(row.FileID);
                        if (dataRow != null)
                        {
                            // The stored byte length is what gets traced as "uncompressed" and
                            // summed. The division by 1024 is integer division, so 1500 bytes
                            // trace as 1 kb.
                            System.Int64 bitmapSize = dataRow.FileData.Length;
                            string sExtension = string.Empty;
                            // FileInfo throws for a name that is not a valid path. The empty catch
                            // leaves the extension empty, so the bitmap is still returned.
                            try
                            {
                                System.IO.FileInfo fi = new System.IO.FileInfo(row.Name);
                                sExtension = fi.Extension;
                            }
                            catch { }
                            // The record carries the stored bytes and the OriginalFileSize column
                            // as separate values.
                            lstBitmaps.Add(new SyncAvatarBitmap(row.UserID, dataRow.FileData, row.LastModification, sExtension, row.OriginalFileSize));
                            bitmapSizeSum += bitmapSize;
                            ClassTrace.TraceVerbose("GetAvatarFileList", "Adding Bitmap {0} from user {1}. Size uncompressed: {2} kb",
                                        row.Name, row.UserID, bitmapSize / 1024);
                        }
                        else
                        {
                            // A row without a data row is traced and skipped, so the result can
                            // hold fewer entries than there are global rows.
                            ClassTrace.TraceError("GetAvatarFileList", "Bitmap data of file {0} from user {1} cannot be found in file data repository, FileData Location FileSystem is not supported for category AvatarBitmap",
                                        row.Name, row.UserID);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClassTrace.TraceError("GetAvatarBitmaps", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }

            ClassTrace.TraceInfo("GetAvatarFileList", "Done: {0} entries with {1} kb uncompressed data payload", lstBitmaps.Count, bitmapSizeSum / 1024);
            return lstBitmaps;
        }

        /// <summary>Updates the avatar bitmaps in site's directory</summary>
        public static void UpdateAvatarBitmaps(System.Int32 iSiteID, SyncAvatarBitmap[] aBitmaps)
        {
            try
            {
                ClassTrace.TraceInfo("UpdateAvatarBitmaps", "()");

                DMFiles dmFiles = new DMFiles();
                DataSetFiles dsFiles = new DataSetFiles();
                // This loads every file of the category in any scope. The loop below keeps only
                // user-scope rows with this site's prefix.
                dmFiles.fillDataSetWithFileByCategory(ref dsFiles, PreDefinedFileCategory.AvatarBitmap.ToString(), System.Data.IsolationLevel.ReadCommitted);

                // The trailing "E" keeps sites apart: for site 3 the prefix is "AS3E", which does
                // not match "AS31E5.png" from site 31.
                string filePrefix = string.Format("AS{0}E", iSiteID);
                // Rows are keyed by the user ID parsed from the file name. The value 200 is only
                // the initial capacity.
                Dictionary<int, DataSetFiles.FilesRow> dicExistingBitmaps = new Dictionary<int, DataSetFiles.FilesRow>(200);

                foreach (DataSetFiles.FilesRow row in dsFiles.Files)
                {
                    if ((row.Scope == (int)PreDefinedFileScope.User) && (row.Name.StartsWith(filePrefix)))
                    {
                        try
                        {
                            // Worked example: "AS3E42.png" gives "42.png" after the last 'E'. The
                            // dot at index 2 is cut off, leaving "42". A name with no dot, such as
                            // "AS3E42", gives "42" directly.
                            string s = row.Name.Substring(row.Name.LastIndexOf('E') + 1);
                            if (s.LastIndexOf('.') > 0)
                            {
                                s = s.Substring(0, s.LastIndexOf('.'));
                            }
                            // int.Parse throws on non-digits or overflow, and Add throws when a
                            // user ID appears twice. In both cases the catch traces the name, and
                            // the row stays out of the dictionary, so this method neither updates
                            // nor deletes it.
                            int iUserID = int.Parse(s); // Get the userID from the end of the bitmap filename
                            dicExistingBitmaps.Add(iUserID, row);
                        }
                        catch (System.Exception ex)
                        {
                            ClassTrace.TraceError("UpdateAvatarBitmaps", "Cannot get userID from filename {0}", row.Name);
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }

                ClassTrace.TraceInfo("UpdateAvatarBitmaps", "Found {0} existing avatar bitmaps from site {1}", dicExistingBitmaps.Count, iSiteID);

                // If aBitmaps is null, the foreach throws and the outer catch traces it. In that
                // case nothing is saved.
                foreach (var requestedBitmap in aBitmaps)
                {
                    if (dicExistingBitmaps.ContainsKey(requestedBitmap.m_iUserID))
                    {
                        // Only the timestamp decides whether to update. With equal timestamps, the
                        // stored bytes are kept even if the sent bytes differ.
                        if (!dicExistingBitmaps[requestedBitmap.m_iUserID].LastModification.Equals(requestedBitmap.m_dLastModification))
                        {
                            ClassTrace.TraceVerbose("UpdateAvatarBitmaps", "Bitmap of user {0} has been modified", requestedBitmap.m_iUserID);
                            string sFileName = string.Format("AS{0}E{1}{2}", iSiteID, requestedBitmap.m_iUserID, requestedBitmap.m_sExtension);
                            // The row is renamed so that a changed extension shows up in the
                            // stored file name.
                            dicExistingBitmaps[requestedBitmap.m_iUserID].Name = sFileName;
                            dmFiles.SetFile(dsFiles, dicExistingBitmaps[requestedBitmap.m_iUserID], true, false, requestedBitmap.m_dLastModification, "", false, "", true, requestedBitmap.m_aBitmap, requestedBitmap.m_aBitmap.Length, true);
                        }
                        else
                        {
                            ClassTrace.TraceVerbose("UpdateAvatarBitmaps", "Bitmap of user {0}: No Change detected.", requestedBitmap.m_iUserID);
                        }
                        // Removing matched users leaves only stored bitmaps of users missing from
                        // the request, and the loop below deletes those.
                        dicExistingBitmaps.Remove(requestedBitmap.m_iUserID);
                    }
                    else
                    {
                        // A new row gets a fresh GUID and user scope, so later runs of this method
                        // find it through the prefix filter.
                        Guid fileID = Guid.NewGuid();
                        string sFileName = string.Format("AS{0}E{1}{2}", iSiteID, requestedBitmap.m_iUserID, requestedBitmap.m_sExtension);
                        dmFiles.AddNewFile(dsFiles, fileID, sFileName,
                                                (int)PreDefinedFileScope.User, PreDefinedFileCategory.AvatarBitmap.ToString(), 0, true, false, requestedBitmap.m_dLastModification,
                                                "", false, false, "", true, requestedBitmap.m_aBitmap, requestedBitmap.m_iOrigSize, true);
                        ClassTrace.TraceVerbose("UpdateAvatarBitmaps", "New Bitmap of user {0}", requestedBitmap.m_iUserID);
                    }
                }

                // remove all obsolete rows from dataset (deleting rows in the DataSet does not really remove the rows from the DB )
                foreach (DataSetFiles.FilesRow rowToDelete in dicExistingBitmaps.Values)
                {
                    ClassTrace.TraceVerbose("UpdateAvatarBitmaps", "File {0} will be removed", rowToDelete.Name);
                    // Delete only marks the row in the DataSet. It is handed to
                    // updateDataSetWithFileData together with the other changes.
                    rowToDelete.Delete();
                }

                // All additions, replacements and deletions collected above are passed in this one
                // call after both loops.
                dmFiles.updateDataSetWithFileData(dsFiles);
                ClassTrace.TraceInfo("UpdateAvatarBitmaps", "Done");

            }
            catch (System.Exception ex)
            {
                ClassTrace.TraceError("UpdateAvatarBitmaps", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }

        /// <summary>Updates the avatar bitmaps in site's directory. Update is a separate method to ensure compatibility to already implemented clients</summary>
        public static void UpdateAvatarBitmaps(TAvatarBitmap[] aBitmaps)
        {
            try
            {
                ClassTrace.TraceInfo("UpdateAvatarBitmaps", "()");

                // One DMFiles and one DataSet serve every bitmap in the array. The DataSet is
                // cleared before each lookup.
                DMFiles dmFiles = new DMFiles();
                DataSetFiles dsFiles = new DataSetFiles();

                foreach (var requestedBitmap in aBitmaps)
                {
                    // Bitmaps whose site GUID is not known are skipped without any trace entry.
                    if (SyncManager.IsKnownSiteID(requestedBitmap.m_gSiteID))
                    {
                        // The GUID is mapped to the local integer site ID, which is the form used
                        // in file names.
                        int iSiteID = SyncManager.GetLocalSiteID(requestedBitmap.m_gSiteID);

                        string sFileName = string.Format("AS{0}E{1}{2}", iSiteID, requestedBitmap.m_iUserID, requestedBitmap.m_sExtension);
                        // "%" is used as a wildcard on the name, so the lookup finds an existing
                        // avatar for this site and user whatever its extension. It also matches
                        // longer user IDs with the same leading digits, e.g. user 4 matches
                        // "AS3E42.png", so the rows found are checked against the exact base name.
                        string sFilePrefix = string.Format("AS{0}E{1}%", iSiteID, requestedBitmap.m_iUserID);
                        string sBaseName = string.Format("AS{0}E{1}", iSiteID, requestedBitmap.m_iUserID);
                        // The same DataSet is reused for each bitmap. It is cleared so that
                        // only rows for this user are considered and not one left over from the
                        // previous bitmap.
                        dsFiles.Clear();
                        dmFiles.fillDataSetWithFileByCategoryAndName(ref dsFiles, PreDefinedFileCategory.AvatarBitmap.ToString(), sFilePrefix, System.Data.IsolationLevel.ReadCommitted);
                        DataSetFiles.FilesRow existingRow = null;
                        foreach (DataSetFiles.FilesRow row in dsFiles.Files)
                        {
                            // The first row that matches the exact base name, or the base name
                            // followed by a dot, wins. For user 4, "AS3E4.png" matches and
                            // "AS3E42.png" does not.
                            if (row.Name == sBaseName || row.Name.StartsWith(sBaseName + "."))
                            {
                                existingRow = row;
                                break;
                            }
                        }
                        if (existingRow != null)
                        {
                            // The existing row keeps its name. Unlike the site overload, a new
                            // extension is not written into the file name here.
                            dmFiles.SetFile(dsFiles, existingRow, true, false, requestedBitmap.m_dLastModification, "Updated by BitmapMessage", false, "", true, requestedBitmap.m_aBitmap, requestedBitmap.m_aBitmap.Length, true);
                            ClassTrace.Trace("UpdateAvatarBitmaps", "Avatar replaced for user {0}/{1}", iSiteID, requestedBitmap.m_iUserID);
                        }
                        else
                        {
                            Guid fileID = Guid.NewGuid();
                            dmFiles.AddNewFile(dsFiles, fileID, sFileName,
                                                    (int)PreDefinedFileScope.User, PreDefinedFileCategory.AvatarBitmap.ToString(), 0, true, false, requestedBitmap.m_dLastModification,
                                                    "Added by BitmapMessage", false, false, "",
                                                    true, requestedBitmap.m_aBitmap, requestedBitmap.m_iOrigSize, true);
                            ClassTrace.Trace("UpdateAvatarBitmaps", "Avatar added for user {0}/{1}", iSiteID, requestedBitmap.m_iUserID);
                        }
                        // Saving inside the loop means each bitmap is handed over before the next
                        // lookup. An exception in a later bitmap ends the loop without undoing the
                        // earlier calls.
                        dmFiles.updateDataSetWithFileData(dsFiles);
                    }
                }
                ClassTrace.TraceInfo("UpdateAvatarBitmaps", "Done");
            }
            catch (System.Exception ex)
            {
                ClassTrace.TraceError("UpdateAvatarBitmaps", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }

        /// <summary>Remove all avatar bitmaps from database that belongs to a site</summary>
        public static void DeleteAvatarBitmaps(System.Int32 iSiteID)
        {
            try
            {
                ClassTrace.TraceInfo("DeleteAvatarBitmaps", "()");

                DMFiles dmFiles = new DMFiles();
                DataSetFiles dsFiles = new DataSetFiles();
                // As in the site overload of UpdateAvatarBitmaps, this loads the whole category,
                // and the prefix and scope checks below pick this site's user files.
                dmFiles.fillDataSetWithFileByCategory(ref dsFiles, PreDefinedFileCategory.AvatarBitmap.ToString(), System.Data.IsolationLevel.ReadCommitted);

                string filePrefix = string.Format("AS{0}E", iSiteID);
                Dictionary<int, DataSetFiles.FilesRow> dicBitmaps = new Dictionary<int, DataSetFiles.FilesRow>(200);

                foreach (DataSetFiles.FilesRow row in dsFiles.Files)
                {
                    if ((row.Scope == (int)PreDefinedFileScope.User) && (row.Name.StartsWith(filePrefix)))
                    {
                        try
                        {
                            // The user ID is parsed the same way as in UpdateAvatarBitmaps:
                            // "AS3E42.png" gives 42.
                            string s = row.Name.Substring(row.Name.LastIndexOf('E') + 1);
                            if (s.LastIndexOf('.') > 0)
                            {
                                s = s.Substring(0, s.LastIndexOf('.'));
                            }
                            int iUserID = int.Parse(s); // Get the userID from the end of the bitmap filename
                            // A second row with the same user ID makes Add throw. That row is
                            // traced and not deleted.
                            dicBitmaps.Add(iUserID, row);
                        }
                        catch (System.Exception ex)
                        {
                            ClassTrace.TraceError("DeleteAvatarBitmaps", "Cannot get userID from filename {0}", row.Name);
                            ClassTrace.TraceException(ex, true);
                        }
                    }
                }
                // The count covers only rows whose names parsed. Rows with unparsable names stay
                // stored and are not counted.
                int iCountDeleted = dicBitmaps.Count;
                foreach (DataSetFiles.FilesRow rowToDelete in dicBitmaps.Values)
                {
                    rowToDelete.Delete();
                }

                // The rows marked by Delete above are passed to updateDataSetWithFileData in one
                // call.
                dmFiles.updateDataSetWithFileData(dsFiles);
                ClassTrace.TraceInfo("DeleteAvatarBitmaps", "{0} Bitmaps deletd", iCountDeleted);
            }
            catch (System.Exception ex)
            {
                ClassTrace.TraceError("DeleteAvatarBitmaps", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
            }
        }

        #endregion
    }
}
