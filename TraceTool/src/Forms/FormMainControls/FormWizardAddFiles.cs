/*
 * A five-step dialog wizard gathers a problem description and choices about traces, dumps, system
 * info and a database backup, then runs file collection on a background worker. The steps are user
 * controls chained by their WizardNextControl links, and ShowWizardControl swaps the visible step
 * and relabels the buttons and headings. Entering the last step starts the worker, which copies
 * the checkbox states into a CommandLineCollector and streams its RTF output into that step's text
 * box through WriteRtfBox. Finish closes with OK, and the caller then reads FileList and
 * FileListCreatedByWizard.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using CheckDbUpdate;
using System.Drawing.Imaging;
using TraceTool.Classes;
using TraceTool.Forms.FormWizardAddFilesControls;
using TraceTool.Properties;
using System.Runtime.InteropServices;


namespace TraceTool.Forms.FormMainControls {
	public partial class FormWizardAddFiles : Form {
		const string XmlNamespace = "http://www.vendor.example/TraceTool";
		/// <summary>
		/// Both lists stay empty until a collection run replaces them with the collector's lists.
		/// </summary>
		List<string> fileList = new List<string>();
		List<string> fileListCreated = new List<string>();

		/// <summary>
		/// The step now on screen; it is null only until the constructor shows the first step.
		/// </summary>
		UserControlAddFilesWiz activeControl;

		public FormWizardAddFiles() {
			InitializeComponent();
			// Abort is the result when the window is closed some other way; Cancel and Finish
			// overwrite it.
			DialogResult = DialogResult.Abort;

			if (SystemInformationEx.GetColorDepthInt() < 24) {
				// Disable image. Memory is needed to draw, but system does not have enough memory. 
				this.BackgroundImage = null;
			}

			TraceTool.Classes.StringConfigParser.ReplaceControlText(this.Controls);

			// Only forward links are set here. A null next link marks the last step and turns Next
			// into Finish. Back links are filled in as the user moves forward.
			userControlProblemDescription.WizardNextControl = userControlAddTraceFiles;
			userControlAddTraceFiles.WizardNextControl = userControlSysInfo;
			userControlSysInfo.WizardNextControl = userControlAddDatabase;
			userControlAddDatabase.WizardNextControl = userControlCreateFileList;
			userControlCreateFileList.WizardNextControl = null;
			ShowWizardControl(userControlProblemDescription);
		}

		/// <summary>
		/// These return whatever list the field holds now, so read them after the dialog closes;
		/// DoWork swaps in new list objects.
		/// </summary>
		public List<string> FileList { get { return fileList; } }
		public List<string> FileListCreatedByWizard { get { return fileListCreated; } }

		private void buttonCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Next is enabled again because a failed collection leaves it disabled.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e) {
			if (activeControl == null) {
				return;
			}
			ShowWizardControl(activeControl.WizardBackControl);
			buttonNext.Enabled = true;
		}

		private void buttonNext_Click(object sender, EventArgs e) {
			if (activeControl.WizardNextControl == null) {
				DialogResult = DialogResult.OK;
				this.Close();
			} else {
				// Set "Back" here and not in Designer to support localization.
				activeControl.WizardNextControl.WizardBackControl = activeControl;
				// The back link assigned just above must be set before this call, because
				// ShowWizardControl enables Back from it.
				ShowWizardControl(activeControl.WizardNextControl);
				// Collection reruns every time this step is entered, including after going Back
				// and then Next again.
				if (activeControl == userControlCreateFileList) {
					StartBackgroundWorkerCreateFiles();
				}
			}
		}

		/// <summary>
		/// A null target is ignored and the current step stays. The old step is hidden before the
		/// new one is shown, and activeControl changes last.
		/// </summary>
		private void ShowWizardControl(UserControlAddFilesWiz control) {
			if (control == null) {
				return;
			}
			buttonBack.Enabled = (control.WizardBackControl != null);
			buttonNext.Text = (control.WizardNextControl == null) ? Resources.StringButtonFinish : Resources.StringButtonNext;
			labelHeading.Text = control.WizardHeading;
			labelSubHeading.Text = control.WizardSubHeading;
			if (activeControl != null) {
				activeControl.Hide();
				activeControl.OnHide();
			}
			control.Show();
			control.OnShow();
			activeControl = control;
		}

		/// <summary>
		/// Creates files based on the wizard control content.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorkerCreateFiles_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
			// Get the culture from user settings.
			CultureInfo culture = new CultureInfo(Settings.Default.Culture);
			// Apply culture info on the main application thread. 
			Application.CurrentCulture = culture;
			// Apply culture info on all the threads.
			Thread.CurrentThread.CurrentCulture = culture;
			// The culture is set on the worker thread so the collector's messages and dates follow
			// the user's setting.
			Thread.CurrentThread.CurrentUICulture = culture;

			RtfLineWriter rtfOut = new RtfLineWriter(WriteRtfBox);
			CommandLine.CommandLineCollector.Print errorOut = delegate(string msg) { rtfOut.Write(msg, RtfLineWriter.LineState.Error); };

			// The collector's normal output goes through rtfOut, so it reaches WriteRtfBox on the
			// worker thread.
			CommandLine.CommandLineCollector collect = new CommandLine.CommandLineCollector(rtfOut.Write, errorOut, null, null);
			collect.AddTraces = userControlAddTraceFiles.checkBoxTraceFiles.Checked;
			collect.AddDumps = userControlAddTraceFiles.checkBoxProcessDumps.Checked;
			collect.AddProductInfo = userControlSysInfo.checkBoxIpPbxInfo.Checked;
			collect.AddEventLog = userControlSysInfo.checkBoxEventlog.Checked;
			collect.AddSystemInfo = userControlSysInfo.checkBoxSystemInfo.Checked;
			collect.AddDatabase = userControlAddDatabase.checkBoxBackupIpPbx.Checked;
			collect.Description = userControlProblemDescription.textBoxDescription.Text;

			// Without the limit option, no dates are passed and the collector keeps its own
			// defaults.
			if (userControlAddTraceFiles.radioButtonLimit.Checked) {
				collect.DateBegin = userControlAddTraceFiles.DateTimePickerBegin.Value;
				collect.DateEnd = userControlAddTraceFiles.DateTimePickerEnd.Value;
			}

			// An exception thrown here does not crash the app; it reaches RunWorkerCompleted as
			// e.Error.
			collect.CreateFiles();
			fileList = collect.FileList;
			fileListCreated = collect.FileCreatedList;
		}
		
		private void backgroundWorkerCreateFiles_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
			Cursor = Cursors.Default;
			buttonBack.Enabled = true;
			// After a failure Next stays disabled, so Finish cannot return OK with a partial list;
			// Back allows a retry.
			buttonNext.Enabled = (e.Error == null);
			buttonCancel.Enabled = true;
			// scroll to bottom
			buttonNext.Focus();
			CheckDbUpdate.RtfLineWriter.ScrollToBottom(userControlCreateFileList.richTextBoxOutput.Handle);
			if (e.Error != null) {
				MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void StartBackgroundWorkerCreateFiles() {
			Cursor = Cursors.WaitCursor;
			buttonBack.Enabled = false;
			buttonNext.Enabled = false;
			buttonCancel.Enabled = false;
			// The buttons disabled above stop navigation and closing during the run;
			// RunWorkerAsync throws if the worker is already busy.
			backgroundWorkerCreateFiles.RunWorkerAsync();
		}

		/// <summary>
		/// Add an exception to the RTF output.
		/// </summary>
		/// <param name="ex"></param>
		/// <param name="rtfOut"></param>
		private void HandleException(Exception ex, RtfLineWriter rtfOut) {
			// For example, a message "Access denied" with an inner message "Disk full" becomes
			// bold "Access denied", a line break, then "Disk full", all escaped for RTF.
			string error = @"{\b " + RtfLineWriter.Escape(ex.Message) + "}";
			if (ex.InnerException != null) {
				error += @"\line " + RtfLineWriter.Escape(ex.InnerException.Message);
			}
			rtfOut.Write(error, RtfLineWriter.LineState.Error);
		}

		private void WriteRtfBox(string rtf) {
			RichTextBox richTextBox = userControlCreateFileList.richTextBoxOutput;
			if (richTextBox.InvokeRequired) {
				// Invoke is synchronous, so the worker waits until the text box has been updated.
				this.Invoke(new CheckDbUpdate.RtfLineWriter.WriteRtf(WriteRtfBox), new object[] { rtf });
			} else {
				// This guards against a write arriving after the wizard's controls have been
				// disposed.
				if (richTextBox.IsDisposed) {
					return;
				}
				richTextBox.Rtf = rtf;
				CheckDbUpdate.RtfLineWriter.ScrollToBottom(richTextBox.Handle);
			}
		}

      #region class DisableWow64FsRedirection
      /// <summary>
      /// Turns off WOW64 file-system redirection for the calling thread while an instance lives,
      /// and only in a 32-bit process on 64-bit Windows; use it in a using block.
      /// </summary>
      class DisableWow64FsRedirection : IDisposable {
         [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
         private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
         [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
         private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
         [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
         [return: MarshalAs(UnmanagedType.Bool)]
         private static extern bool IsWow64Process([In] IntPtr hProcess, out bool lpSystemInfo);

         private IntPtr ptrFsRedirection = IntPtr.Zero;

         public DisableWow64FsRedirection() {
            // http://msdn.microsoft.com/en-us/library/windows/desktop/aa384187(v=vs.85).aspx
            // https://msdn.microsoft.com/en-us/library/windows/desktop/aa365743(v=vs.85).aspx
            bool wow64Process;
            if (!IsWow64Process(Process.GetCurrentProcess().Handle, out wow64Process)) {
               throw new Win32Exception();
            }
            // In a process that is not WOW64, the pointer stays zero, so
            // IsWow64RedirectionDisabled is false and Dispose does nothing.
            if (wow64Process && !Wow64DisableWow64FsRedirection(ref ptrFsRedirection)) {
               throw new Win32Exception();
            }
         }

         public bool IsWow64RedirectionDisabled { get { return (ptrFsRedirection != IntPtr.Zero); } }

         public void Dispose() {
            if (ptrFsRedirection != IntPtr.Zero) {
               Wow64RevertWow64FsRedirection(ptrFsRedirection);
               // Clearing the pointer makes a second Dispose a no-op.
               ptrFsRedirection = IntPtr.Zero;
            }
         }
      } 
		#endregion
	}
}
