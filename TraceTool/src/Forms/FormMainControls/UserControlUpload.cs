/*
 * Builds a list of files to upload, using drag and drop (folders are walked recursively), a file
 * dialog, or an add-files wizard. The list is held in the nested FileList dictionary. After each
 * change, FileList.Display rebuilds the list view: it drops files that no longer exist, groups
 * rows by extension, and adds a total-size row. SetSubmitButtonState then enables Apply when any
 * rows are shown. Apply or OnAccept hands a copy of the list to FormWizardUpload. If that dialog
 * returns OK, the list is emptied and the temporary files reported by the add wizard are deleted.
 */
#nullable disable
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using TraceTool.Forms;
using System.Linq;

namespace TraceTool.Forms.FormMainControls;

public partial class UserControlUpload : TraceTool.Forms.FormMainControls.UserControlTraceTool
{

    /// <summary>
    /// Keyed by lower-cased path with the original path as value, so paths differing only in case
    /// count once.
    /// </summary>
    FileList fileList = new FileList();

    /// <summary>
    /// Paths the add wizard created, deleted after a successful upload.
    /// </summary>
    private List<string> filesToDelete = new List<string>();

    public UserControlUpload()
    {
        InitializeComponent();
        SetSubmitButtonState();
        // Display assigns groups by position 0–8, so the resource file must supply exactly nine
        // groups; their headers are then replaced with localized strings.
        if (listViewFiles.Groups.Count != 9)
        {
            throw new ApplicationException("Wrong number of list view groups");
        }
        listViewFiles.Groups[0].Header = TraceTool.Properties.Resources.StringFileListGroupTraceFiles;
        listViewFiles.Groups[1].Header = TraceTool.Properties.Resources.StringFileListGroupSoundRec;
        listViewFiles.Groups[2].Header = TraceTool.Properties.Resources.StringFileListGroupDumps;
        listViewFiles.Groups[3].Header = TraceTool.Properties.Resources.StringFileListGroupBackup;
        listViewFiles.Groups[4].Header = TraceTool.Properties.Resources.StringFileListGroupSysInfo;
        listViewFiles.Groups[5].Header = TraceTool.Properties.Resources.StringFileListGroupEventLogs;
        listViewFiles.Groups[6].Header = TraceTool.Properties.Resources.StringFileListGroupConfigFiles;
        listViewFiles.Groups[7].Header = TraceTool.Properties.Resources.StringFileListGroupOtherFiles;
        listViewFiles.Groups[8].Header = TraceTool.Properties.Resources.StringFileListGroupFileSize;
    }

    public override bool CanHide()
    {
        return true;
    }

    public List<string> UploadFileList
    {
        get
        {
            // Returns a new list of the original-case paths, so the upload dialog cannot change
            // fileList through it.
            return new List<string>(fileList.Values);
        }
    }

    public override void OnAccept()
    {
        UploadFiles();
    }

    public void DisableAddDefaultFiles()
    {
        buttonAddWizard.Enabled = false;
    }

    private void buttonApply_Click(object sender, EventArgs e)
    {
        UploadFiles();
    }

    private void UploadFiles()
    {
        FormWizardUpload dialog = new FormWizardUpload();
        dialog.Icon = Application.OpenForms[0].Icon;
        // TraceTool needs to know which of the uploaded files it has created for the user so it can delete them.
        // the uploaded files are additional files the user selected.
        dialog.FileListUpload = UploadFileList;
        // If the dialog is cancelled, the list and the temporary files are left as they are.
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            fileList.Clear();
            fileList.Display(listViewFiles);
            DeleteTemporaryFiles();
            SetSubmitButtonState();
        }
    }

    public void DeleteTemporaryFiles()
    {
        // Any exception ends the loop silently and skips Clear. The remaining paths are retried on
        // the next call, and files already deleted are skipped by the File.Exists check.
        try
        {
            for (int i = 0; i < filesToDelete.Count; i++)
            {
                string fileToDelete = filesToDelete.ElementAt(i);
                if (File.Exists(fileToDelete))
                {
                    File.Delete(fileToDelete);
                }
            }
            filesToDelete.Clear();
        }
        catch
        {

        }
    }

    private void listViewFiles_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        buttonRemoveFile.Enabled = (listViewFiles.SelectedItems.Count > 0);
    }

    private void listViewFiles_DragEnter(object sender, DragEventArgs e)
    {
        // Only file drops are accepted; None makes the list refuse any other data.
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            e.Effect = DragDropEffects.Link;
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    private void listViewFiles_DragDrop(object sender, DragEventArgs e)
    {
        try
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            string[] droppedFilenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string filename in droppedFilenames)
            {
                if (File.Exists(filename))
                {
                    fileList.AddUnique(filename);
                }
                else if (Directory.Exists(filename))
                {
                    DirectoryInfo dir = new DirectoryInfo(filename);
                    // A dropped folder adds every file in all of its subfolders. If an error such
                    // as a denied subfolder occurs, the files already added stay in fileList but
                    // are shown only by a later Display.
                    foreach (FileInfo fileInfo in dir.GetFiles("*.*", SearchOption.AllDirectories))
                    {
                        fileList.AddUnique(fileInfo.FullName);
                    }
                }
            }
            fileList.Display(listViewFiles);
            SetSubmitButtonState();
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    private void SetSubmitButtonState()
    {
        // Items include the total row, but Display adds that row only when fileList is non-empty,
        // so an item count of zero still means an empty list.
        buttonApply.Enabled = (listViewFiles.Items.Count > 0);
    }

    private void listViewFiles_KeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Insert:
                // Null is passed because neither button handler reads its EventArgs.
                buttonAddFile_Click(sender, null);
                break;
            case Keys.Delete:
                buttonRemoveFile_Click(sender, null);
                break;
        }
    }

    private void buttonAddFile_Click(object sender, EventArgs e)
    {
        if (openFileDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        foreach (string fileName in openFileDialog.FileNames)
        {
            fileList.AddUnique(fileName);
        }
        fileList.Display(listViewFiles);
        SetSubmitButtonState();
    }

    private void buttonRemoveFile_Click(object sender, EventArgs e)
    {
        if (listViewFiles.SelectedItems.Count < 1)
        {
            return;
        }
        foreach (ListViewItem item in listViewFiles.SelectedItems)
        {
            // ToolTipText holds the full path, which RemoveFile lower-cases into the key. The
            // total row has an empty tooltip, so removing it matches nothing.
            fileList.RemoveFile(item.ToolTipText);
        }
        fileList.Display(listViewFiles);
        SetSubmitButtonState();
    }

    private void buttonAddWizard_Click(object sender, EventArgs e)
    {
        FormWizardAddFiles dialog = new FormWizardAddFiles();
        dialog.Icon = Application.OpenForms[0].Icon;
        dialog.ShowDialog();
        if (dialog.DialogResult == DialogResult.OK)
        {
            // Replaces the previous temporary list instead of appending to it.
            filesToDelete = dialog.FileListCreatedByWizard; // temporary files created by wizard
            foreach (string fileName in dialog.FileList)  // final list of files selected by user
            {
                fileList.AddUnique(fileName);
            }
            fileList.Display(listViewFiles);
            SetSubmitButtonState();
        }
    }

    private void listViewFiles_DoubleClick(object sender, EventArgs e)
    {
        if (listViewFiles.SelectedItems.Count != 1)
        {
            return;
        }
        string fileName = listViewFiles.SelectedItems[0].ToolTipText;
        // The total row has no tooltip, so double-clicking it opens nothing; any other row opens
        // its file with the shell's default handler.
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }
        try
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = fileName;
            psi.UseShellExecute = true;
            Process.Start(psi);
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// Contains all the files that the user would like to upload
    /// The key is the full filename and the value is the filename only
    /// </summary>
    private class FileList : Dictionary<string, string>
    {

        /// <summary>
        /// Returns false for a path that does not exist or is already present, in any letter case;
        /// otherwise it stores the path under its lower-cased key.
        /// </summary>
        public bool AddUnique(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            string key = fileName.ToLowerInvariant();
            if (ContainsKey(key))
            {
                return false;
            }
            Add(key, fileName);
            return true;
        }

        public bool RemoveFile(string fileName)
        {
            // Lower-cases the path the same way as AddUnique so the keys match.
            string key = fileName.ToLowerInvariant();
            return Remove(key);
        }

        public void Display(ListView listView)
        {
            listView.Items.Clear();
            // Missing keys are collected with ToList first, because removing entries while
            // enumerating the dictionary would throw.
            foreach (string missingKey in this.Where(pair => !File.Exists(pair.Value)).Select(pair => pair.Key).ToList())
            {
                Remove(missingKey);
            }
            long filesSize = 0;
            foreach (string fileName in this.Values)
            {
                FileInfo fileInfo = new FileInfo(fileName);
                filesSize += fileInfo.Length;
                // Sizes are shown rounded to whole KB with Math.Round, which rounds ties to even:
                // 1536 bytes gives 1.5, shown as 2, and 2560 bytes gives 2.5, also shown as 2.
                string fileSize = string.Format(Properties.Resources.StringSizeKB, Math.Round(fileInfo.Length / 1024.0));
                string date = string.Format("{0:d} {0:t}", fileInfo.LastWriteTime);
                ListViewItem item = new ListViewItem(fileInfo.Name);
                item.ToolTipText = fileInfo.FullName;
                item.SubItems.Add(fileSize);
                item.SubItems.Add(date);

                string extension = fileInfo.Extension.ToLower();
                // Compressed files are grouped by their inner extension: "trace.log.zip" becomes
                // "trace.log" and goes to group 0, while "data.zip" has no inner extension and
                // falls to group 7.
                if (extension == ".zip")
                {
                    extension = new FileInfo(fileInfo.Name.Substring(0, fileInfo.Name.Length - ".zip".Length)).Extension.ToLower();
                }
                switch (extension)
                {
                    case ".log":
                        item.Group = listView.Groups[0];
                        break;

                    case ".etl":
                        item.Group = listView.Groups[0];
                        break;

                    case ".wav":
                        item.Group = listView.Groups[1];
                        break;

                    case ".dmp":
                        item.Group = listView.Groups[2];
                        break;

                    case ".bak":
                        item.Group = listView.Groups[3];
                        break;

                    case ".dat":
                        item.Group = listView.Groups[3];
                        break;

                    case ".nfo":
                        item.Group = listView.Groups[4];
                        break;

                    case ".evt":
                        item.Group = listView.Groups[5];
                        break;

                    case ".reg":
                        item.Group = listView.Groups[6];
                        break;

                    case ".xml":
                        item.Group = listView.Groups[6];
                        break;

                    case ".config":
                        item.Group = listView.Groups[6];
                        break;

                    default:
                        item.Group = listView.Groups[7];
                        break;
                }
                // These names override the extension grouping and go to group 4. The two exact
                // names are compared ignoring case, while the "output.log" suffix check is
                // case-sensitive.
                if (string.Compare(fileInfo.Name, "TraceToolSysinfo.xml", true) == 0 || string.Compare(fileInfo.Name, "License.dat", true) == 0 || fileInfo.Name.EndsWith("output.log"))
                {
                    item.Group = listView.Groups[4];
                }
                listView.Items.Add(item);
            }
            // The summary row is added only when some file remains after pruning. It carries the
            // summed size of all files, rounded to KB in the same way, and is placed in group 8.
            if (this.Count > 0)
            {
                string totalFilesSize = string.Format(Properties.Resources.StringSizeKB, Math.Round(filesSize / 1024.0));
                ListViewItem item = new ListViewItem(Properties.Resources.StringTotalSize);
                item.SubItems.Add(totalFilesSize);
                item.Group = listView.Groups[8];
                listView.Items.Add(item);
            }
        }

    }

}
