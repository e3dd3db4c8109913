#nullable disable
namespace TraceTool.Forms.FormMainControls;

partial class UserControlUpload
{
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.Windows.Forms.Label label;
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlUpload));
        this.buttonRemoveFile = new System.Windows.Forms.Button();
        this.buttonAddWizard = new System.Windows.Forms.Button();
        this.buttonAddFile = new System.Windows.Forms.Button();
        this.listViewFiles = new System.Windows.Forms.ListView();
        this.ColumnHeaderFile = new System.Windows.Forms.ColumnHeader();
        this.ColumnHeaderSize = new System.Windows.Forms.ColumnHeader();
        this.ColumnHeaderDate = new System.Windows.Forms.ColumnHeader();
        this.labelCaption = new System.Windows.Forms.Label();
        this.buttonApply = new System.Windows.Forms.Button();
        this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
        label = new System.Windows.Forms.Label();
        System.Windows.Forms.GroupBox groupBox = new System.Windows.Forms.GroupBox();
        groupBox.SuspendLayout();
        this.SuspendLayout();
        //
        // label
        //
        label.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
        resources.ApplyResources(label, "label");
        label.Name = "label";
        //
        // groupBox
        //
        resources.ApplyResources(groupBox, "groupBox");
        groupBox.Controls.Add(this.buttonRemoveFile);
        groupBox.Controls.Add(this.buttonAddWizard);
        groupBox.Controls.Add(this.buttonAddFile);
        groupBox.Controls.Add(this.listViewFiles);
        groupBox.Name = "groupBox";
        groupBox.TabStop = false;
        //
        // buttonRemoveFile
        //
        resources.ApplyResources(this.buttonRemoveFile, "buttonRemoveFile");
        this.buttonRemoveFile.Name = "buttonRemoveFile";
        this.buttonRemoveFile.UseVisualStyleBackColor = true;
        this.buttonRemoveFile.Click += new System.EventHandler(this.buttonRemoveFile_Click);
        //
        // buttonAddWizard
        //
        resources.ApplyResources(this.buttonAddWizard, "buttonAddWizard");
        this.buttonAddWizard.Name = "buttonAddWizard";
        this.buttonAddWizard.UseVisualStyleBackColor = true;
        this.buttonAddWizard.Click += new System.EventHandler(this.buttonAddWizard_Click);
        //
        // buttonAddFile
        //
        resources.ApplyResources(this.buttonAddFile, "buttonAddFile");
        this.buttonAddFile.Name = "buttonAddFile";
        this.buttonAddFile.UseVisualStyleBackColor = true;
        this.buttonAddFile.Click += new System.EventHandler(this.buttonAddFile_Click);
        //
        // listViewFiles
        //
        this.listViewFiles.AllowColumnReorder = true;
        this.listViewFiles.AllowDrop = true;
        resources.ApplyResources(this.listViewFiles, "listViewFiles");
        this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderFile,
            this.ColumnHeaderSize,
            this.ColumnHeaderDate});
        this.listViewFiles.FullRowSelect = true;
        this.listViewFiles.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups2"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups3"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups4"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups5"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups6"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups7"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("listViewFiles.Groups8")))});
        this.listViewFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.listViewFiles.Name = "listViewFiles";
        this.listViewFiles.ShowItemToolTips = true;
        this.listViewFiles.UseCompatibleStateImageBehavior = false;
        this.listViewFiles.View = System.Windows.Forms.View.Details;
        this.listViewFiles.DoubleClick += new System.EventHandler(this.listViewFiles_DoubleClick);
        this.listViewFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewFiles_DragDrop);
        this.listViewFiles.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewFiles_ItemSelectionChanged);
        this.listViewFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewFiles_DragEnter);
        this.listViewFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewFiles_KeyDown);
        //
        // ColumnHeaderFile
        //
        resources.ApplyResources(this.ColumnHeaderFile, "ColumnHeaderFile");
        //
        // ColumnHeaderSize
        //
        resources.ApplyResources(this.ColumnHeaderSize, "ColumnHeaderSize");
        //
        // ColumnHeaderDate
        //
        resources.ApplyResources(this.ColumnHeaderDate, "ColumnHeaderDate");
        //
        // labelCaption
        //
        this.labelCaption.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
        resources.ApplyResources(this.labelCaption, "labelCaption");
        this.labelCaption.Name = "labelCaption";
        //
        // buttonApply
        //
        resources.ApplyResources(this.buttonApply, "buttonApply");
        this.buttonApply.Name = "buttonApply";
        this.buttonApply.UseVisualStyleBackColor = true;
        this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
        //
        // openFileDialog
        //
        this.openFileDialog.AddExtension = false;
        this.openFileDialog.Multiselect = true;
        //
        // UserControlUpload
        //
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.Controls.Add(this.buttonApply);
        this.Controls.Add(groupBox);
        this.Controls.Add(label);
        this.Controls.Add(this.labelCaption);
        this.Name = "UserControlUpload";
        resources.ApplyResources(this, "$this");
        groupBox.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.ListView listViewFiles;
    private System.Windows.Forms.ColumnHeader ColumnHeaderFile;
    private System.Windows.Forms.ColumnHeader ColumnHeaderSize;
    private System.Windows.Forms.ColumnHeader ColumnHeaderDate;
    private System.Windows.Forms.Button buttonAddFile;
    private System.Windows.Forms.Button buttonRemoveFile;
    private System.Windows.Forms.Button buttonAddWizard;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
    private System.Windows.Forms.Label labelCaption;
}
