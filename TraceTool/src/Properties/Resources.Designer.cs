// The strongly typed resource class of TraceTool (its designer file was not in the code), read from Resources.resx.
namespace TraceTool.Properties {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TraceTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap AddFiles {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("AddFiles", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap AutomaticCleanUp {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("AutomaticCleanUp", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap ConfigInfo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ConfigInfo", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap FileOpen {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("FileOpen", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Info {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Info", resourceCulture)));
            }
        }

        internal static string StringAskContinueWithoutApply {
            get {
                return ResourceManager.GetString("StringAskContinueWithoutApply", resourceCulture);
            }
        }

        internal static string StringButtonFinish {
            get {
                return ResourceManager.GetString("StringButtonFinish", resourceCulture);
            }
        }

        internal static string StringButtonNext {
            get {
                return ResourceManager.GetString("StringButtonNext", resourceCulture);
            }
        }

        internal static string StringDescriptionBrowseMemoryDumpFolder {
            get {
                return ResourceManager.GetString("StringDescriptionBrowseMemoryDumpFolder", resourceCulture);
            }
        }

        internal static string StringDescriptionBrowseTraceFolder {
            get {
                return ResourceManager.GetString("StringDescriptionBrowseTraceFolder", resourceCulture);
            }
        }

        internal static string StringErrorBackupDirNotFound {
            get {
                return ResourceManager.GetString("StringErrorBackupDirNotFound", resourceCulture);
            }
        }

        internal static string StringErrorBits {
            get {
                return ResourceManager.GetString("StringErrorBits", resourceCulture);
            }
        }

        internal static string StringErrorBitsUpload {
            get {
                return ResourceManager.GetString("StringErrorBitsUpload", resourceCulture);
            }
        }

        internal static string StringErrorCancel {
            get {
                return ResourceManager.GetString("StringErrorCancel", resourceCulture);
            }
        }

        internal static string StringErrorConnect {
            get {
                return ResourceManager.GetString("StringErrorConnect", resourceCulture);
            }
        }

        internal static string StringErrorDirNotUnique {
            get {
                return ResourceManager.GetString("StringErrorDirNotUnique", resourceCulture);
            }
        }

        internal static string StringErrorExportRegistryToFile {
            get {
                return ResourceManager.GetString("StringErrorExportRegistryToFile", resourceCulture);
            }
        }

        internal static string StringErrorFileNotFound {
            get {
                return ResourceManager.GetString("StringErrorFileNotFound", resourceCulture);
            }
        }

        internal static string StringErrorMsInfoNotFound {
            get {
                return ResourceManager.GetString("StringErrorMsInfoNotFound", resourceCulture);
            }
        }

        internal static string StringErrorNoCustomTraceFile {
            get {
                return ResourceManager.GetString("StringErrorNoCustomTraceFile", resourceCulture);
            }
        }

        internal static string StringErrorProgramError {
            get {
                return ResourceManager.GetString("StringErrorProgramError", resourceCulture);
            }
        }

        internal static string StringErrorTicketID {
            get {
                return ResourceManager.GetString("StringErrorTicketID", resourceCulture);
            }
        }

        internal static string StringErrorZipNotFound {
            get {
                return ResourceManager.GetString("StringErrorZipNotFound", resourceCulture);
            }
        }

        internal static string StringFileListGroupBackup {
            get {
                return ResourceManager.GetString("StringFileListGroupBackup", resourceCulture);
            }
        }

        internal static string StringFileListGroupConfigFiles {
            get {
                return ResourceManager.GetString("StringFileListGroupConfigFiles", resourceCulture);
            }
        }

        internal static string StringFileListGroupDumps {
            get {
                return ResourceManager.GetString("StringFileListGroupDumps", resourceCulture);
            }
        }

        internal static string StringFileListGroupEventLogs {
            get {
                return ResourceManager.GetString("StringFileListGroupEventLogs", resourceCulture);
            }
        }

        internal static string StringFileListGroupFileSize {
            get {
                return ResourceManager.GetString("StringFileListGroupFileSize", resourceCulture);
            }
        }

        internal static string StringFileListGroupOtherFiles {
            get {
                return ResourceManager.GetString("StringFileListGroupOtherFiles", resourceCulture);
            }
        }

        internal static string StringFileListGroupSoundRec {
            get {
                return ResourceManager.GetString("StringFileListGroupSoundRec", resourceCulture);
            }
        }

        internal static string StringFileListGroupSysInfo {
            get {
                return ResourceManager.GetString("StringFileListGroupSysInfo", resourceCulture);
            }
        }

        internal static string StringFileListGroupTraceFiles {
            get {
                return ResourceManager.GetString("StringFileListGroupTraceFiles", resourceCulture);
            }
        }

        internal static string StringInfoPathChanged {
            get {
                return ResourceManager.GetString("StringInfoPathChanged", resourceCulture);
            }
        }

        internal static string StringInfoSetDefaultTraceLevel {
            get {
                return ResourceManager.GetString("StringInfoSetDefaultTraceLevel", resourceCulture);
            }
        }

        internal static string StringInfoTraveLevelLoaded {
            get {
                return ResourceManager.GetString("StringInfoTraveLevelLoaded", resourceCulture);
            }
        }

        internal static string StringLimitDay {
            get {
                return ResourceManager.GetString("StringLimitDay", resourceCulture);
            }
        }

        internal static string StringLimitDays {
            get {
                return ResourceManager.GetString("StringLimitDays", resourceCulture);
            }
        }

        internal static string StringLimitFile {
            get {
                return ResourceManager.GetString("StringLimitFile", resourceCulture);
            }
        }

        internal static string StringLimitFiles {
            get {
                return ResourceManager.GetString("StringLimitFiles", resourceCulture);
            }
        }

        internal static string StringLimitNo {
            get {
                return ResourceManager.GetString("StringLimitNo", resourceCulture);
            }
        }

        internal static string StringProgressAddConfigFiles {
            get {
                return ResourceManager.GetString("StringProgressAddConfigFiles", resourceCulture);
            }
        }

        internal static string StringProgressAddGacFiles {
            get {
                return ResourceManager.GetString("StringProgressAddGacFiles", resourceCulture);
            }
        }

        internal static string StringProgressAddMemoryDumps {
            get {
                return ResourceManager.GetString("StringProgressAddMemoryDumps", resourceCulture);
            }
        }


        internal static string StringProgressAddTraceFiles {
            get {
                return ResourceManager.GetString("StringProgressAddTraceFiles", resourceCulture);
            }
        }

        internal static string StringProgressAddingDir {
            get {
                return ResourceManager.GetString("StringProgressAddingDir", resourceCulture);
            }
        }

        internal static string StringProgressAddSx2Files {
            get {
                return ResourceManager.GetString("StringProgressAddSx2Files", resourceCulture);
            }
        }

        internal static string StringProgressBackup {
            get {
                return ResourceManager.GetString("StringProgressBackup", resourceCulture);
            }
        }

        internal static string StringProgressCompressFiles {
            get {
                return ResourceManager.GetString("StringProgressCompressFiles", resourceCulture);
            }
        }

        internal static string StringProgressCreateSysinfo {
            get {
                return ResourceManager.GetString("StringProgressCreateSysinfo", resourceCulture);
            }
        }

        internal static string StringProgressDone {
            get {
                return ResourceManager.GetString("StringProgressDone", resourceCulture);
            }
        }

        internal static string StringProgressEventlog {
            get {
                return ResourceManager.GetString("StringProgressEventlog", resourceCulture);
            }
        }

        internal static string StringProgressExternalTool {
            get {
                return ResourceManager.GetString("StringProgressExternalTool", resourceCulture);
            }
        }

        internal static string StringProgressMsInfoComplete {
            get {
                return ResourceManager.GetString("StringProgressMsInfoComplete", resourceCulture);
            }
        }

        internal static string StringProgressReconnect {
            get {
                return ResourceManager.GetString("StringProgressReconnect", resourceCulture);
            }
        }

        internal static string StringProgressResponse {
            get {
                return ResourceManager.GetString("StringProgressResponse", resourceCulture);
            }
        }

        internal static string StringProgressSaveReg {
            get {
                return ResourceManager.GetString("StringProgressSaveReg", resourceCulture);
            }
        }

        internal static string StringProgressUploadDone {
            get {
                return ResourceManager.GetString("StringProgressUploadDone", resourceCulture);
            }
        }

        internal static string StringProgressUploadFile {
            get {
                return ResourceManager.GetString("StringProgressUploadFile", resourceCulture);
            }
        }

        internal static string StringProgressValidateTicketId {
            get {
                return ResourceManager.GetString("StringProgressValidateTicketId", resourceCulture);
            }
        }

        internal static string StringProgressWarningTransient {
            get {
                return ResourceManager.GetString("StringProgressWarningTransient", resourceCulture);
            }
        }

        internal static string StringProgressZipDone {
            get {
                return ResourceManager.GetString("StringProgressZipDone", resourceCulture);
            }
        }

        internal static string StringSizeKB {
            get {
                return ResourceManager.GetString("StringSizeKB", resourceCulture);
            }
        }

        internal static string StringToolTipBrowseFolder {
            get {
                return ResourceManager.GetString("StringToolTipBrowseFolder", resourceCulture);
            }
        }

        internal static string StringTotalSize {
            get {
                return ResourceManager.GetString("StringTotalSize", resourceCulture);
            }
        }

        internal static string StringTraceLevelCustom {
            get {
                return ResourceManager.GetString("StringTraceLevelCustom", resourceCulture);
            }
        }

        internal static string StringTraceLevelDefault {
            get {
                return ResourceManager.GetString("StringTraceLevelDefault", resourceCulture);
            }
        }

        internal static string StringUsedGB {
            get {
                return ResourceManager.GetString("StringUsedGB", resourceCulture);
            }
        }

        internal static string StringUsedKB {
            get {
                return ResourceManager.GetString("StringUsedKB", resourceCulture);
            }
        }

        internal static string StringUsedMB {
            get {
                return ResourceManager.GetString("StringUsedMB", resourceCulture);
            }
        }

        internal static string StringWarningDatabaseNoAccess {
            get {
                return ResourceManager.GetString("StringWarningDatabaseNoAccess", resourceCulture);
            }
        }

        internal static string StringWarningDatabaseNotConfigured {
            get {
                return ResourceManager.GetString("StringWarningDatabaseNotConfigured", resourceCulture);
            }
        }

        internal static string StringWarningDatabaseRemote {
            get {
                return ResourceManager.GetString("StringWarningDatabaseRemote", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap TraceLevel {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("TraceLevel", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap TraceLevelDefault {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("TraceLevelDefault", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap TraceLevelFile {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("TraceLevelFile", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Upload {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Upload", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap bg {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bg", resourceCulture)));
            }
        }
    }
}
