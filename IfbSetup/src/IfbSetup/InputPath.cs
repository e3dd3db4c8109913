/*
 * Provides a wizard step that asks for a folder path through a text box, with a browse button that
 * opens a folder picker. The picker starts from the current text and writes the chosen folder back
 * only when the user confirms. ValidateFolderPath lets a caller check the entered text before
 * moving on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IfbSetup.Properties;

namespace IfbSetup
{
	/// <summary>
	/// Summary description for InputPath.
	/// </summary>
	public class InputPath : TSWizards.BaseInteriorStep
	{
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.TextBox textBox1;
        private FolderBrowserDialog folderBrowserDialog1;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Button button1;

		public InputPath()
		{
			InitializeComponent();
			button1.Text = Resources.browse;
			button1.Click+=new EventHandler(button1_Click);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Starting the picker at the current text lets the user adjust an existing entry.
			folderBrowserDialog1.SelectedPath=textBox1.Text;
			DialogResult dr=folderBrowserDialog1.ShowDialog();
			if (dr==DialogResult.OK)
			{
				textBox1.Text=folderBrowserDialog1.SelectedPath;
			}
		}

		/// <summary>
		/// check szPath is valid directory
		/// </summary>
		/// <param name="a_sPath">path to store dfs RootShare</param>
		public bool ValidateFolderPath(ref string a_sPath)
		{
            try
            {
                // The path is rejected unless it is already fully qualified and normalized. For
                // example, "C:\Data\..\Share" expands to "C:\Share", which differs from the input,
                // so the method returns false.
                if (System.IO.Path.GetFullPath(a_sPath) != a_sPath) return false;
                // A directory that does not exist yet passes this check. Only a path naming an
                // existing file is rejected.
                if (System.IO.File.Exists(a_sPath)) return false;
            }
            catch(Exception)
            {
                // GetFullPath throws on empty text or malformed input, and any such exception is
                // treated here as an invalid path. The ref argument is never modified.
                return false;
            }
            return true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 152);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "label1";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(22, 169);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(428, 20);
			this.textBox1.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(20, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(431, 130);
			this.label2.TabIndex = 3;
			this.label2.Text = "label2";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(350, 198);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(100, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// InputPath
			// 
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Name = "InputPath";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
