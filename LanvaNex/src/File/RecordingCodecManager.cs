/*
 * Loads the built-in recording codec list from an XML file next to the assembly and hands it out
 * as a new list on each request. A single lazily created instance holds the last parsed list and
 * the file's write time. Every GetRecordingCodecList call goes through init, which rereads the
 * file only when its write time is newer than the stored one. A missing file yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using static SWConfigDataSharedLib.Tracing.STraceInfo;


namespace LanvaNex.File
{
    public class RecordingCodecManager
    {
        /// <summary>
        /// Created on the first init call and kept for the life of the process.
        /// </summary>
        private static RecordingCodecManager sRecordingCodecManager = null;
        private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.RECORDINGCODECSLIB, typeof(RecordingCodecManager));

        #region Locator for Files
        private string m_BuildInFile;
        #endregion

        #region fields for configuration from build in lists

        private RecordingCodecsListType m_BuildInRecCodecList;

        #endregion

        #region Lastmodificationdates
        private System.DateTime m_BuildInRecCodecLastModificationDate;
        #endregion

        #region Other Private fields and methods

        /// <summary>
        /// One serializer instance is shared by every file read.
        /// </summary>
        private static readonly XmlSerializer Serializer =
            new XmlSerializer(typeof(RecordingCodecsListType));

        private RecordingCodecManager()
        {
            //Find the current path:
            String path = Assembly.GetAssembly(GetType()).CodeBase;
            if (path.LastIndexOf('\\') >= 0)
                path = path.Substring(0, path.LastIndexOf('\\') + 1);

            if (path.LastIndexOf('/') >= 0)
                path = path.Substring(0, path.LastIndexOf('/') + 1);
            
            if (path.StartsWith("file:///"))
                path = new Uri(path).LocalPath;

            if (path.StartsWith("file://"))
                path = path.Substring(7);

            ClassTrace.TraceVerbose("()", "Filepath: {0}", path);
            m_BuildInFile = path + "BuiltInRecordingCodecs.xml"; 

            //Initialize fields:
            m_BuildInRecCodecList = new RecordingCodecsListType();

            // MinValue ensures the first read parses any existing file.
            m_BuildInRecCodecLastModificationDate = System.DateTime.MinValue;
        }
        private void ReadFiles()
        {
            m_BuildInRecCodecList = readSingleList(new System.IO.FileInfo(m_BuildInFile), m_BuildInRecCodecList, ref m_BuildInRecCodecLastModificationDate);
        }

        private RecordingCodecsListType readSingleList(System.IO.FileInfo fileInfo, RecordingCodecsListType currentList, ref System.DateTime LastModificationDate)
        {
            // Resetting the date means a file that disappears and later comes back is parsed
            // again.
            if (!fileInfo.Exists)
            {
                LastModificationDate = System.DateTime.MinValue;
                return new RecordingCodecsListType();
            }

            System.DateTime currentLastWriteTime = fileInfo.LastWriteTime;

            // An unchanged or older file returns the cached list without parsing.
            if (currentLastWriteTime <= LastModificationDate)
                return currentList;

            RecordingCodecsListType resultList;

            System.IO.FileStream fileStream = fileInfo.OpenRead();
            resultList = (RecordingCodecsListType)Serializer.Deserialize(fileStream);
            fileStream.Close();
            // The date is stored only after a successful parse; if Deserialize throws, the
            // exception propagates and the old date stays.
            LastModificationDate = currentLastWriteTime;

            return resultList;
        }

        private static void init()
        {
            if (sRecordingCodecManager == null)
                sRecordingCodecManager = new RecordingCodecManager();

            sRecordingCodecManager.ReadFiles();
        }
        #endregion

        /// <summary>
        /// Gets the complete list of available recording codecs
        /// </summary>
        public static List<RecordingCodecType> GetRecordingCodecList()
        {
            ClassTrace.TraceInfo("GetRecordingCodecList", "()");
            init();
            List<RecordingCodecType> codecs = new List<RecordingCodecType>();
            // recordingcodec is null for a freshly constructed list or a file with no entries, and
            // the caller then gets an empty list.
            if (sRecordingCodecManager.m_BuildInRecCodecList.recordingcodec != null)
                codecs.AddRange(sRecordingCodecManager.m_BuildInRecCodecList.recordingcodec);
            ClassTrace.TraceVerbose("GetRecordingCodecList", "Returning {0} RecordingCodecs", codecs.Count);
            return codecs;
        }
    }
}
