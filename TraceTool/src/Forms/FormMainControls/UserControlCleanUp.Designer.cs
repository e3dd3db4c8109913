#nullable disable
namespace TraceTool.Forms.FormMainControls;

partial class UserControlCleanUp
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
        System.Windows.Forms.Label label1;
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlCleanUp));
        this.panelLimitDays = new System.Windows.Forms.Panel();
        this.NumericUpDownLimitDays = new System.Windows.Forms.NumericUpDown();
        this.panelLimitNumber = new System.Windows.Forms.Panel();
        this.numericUpDownNumberFiles = new System.Windows.Forms.NumericUpDown();
        this.radioButtonNoLimit = new System.Windows.Forms.RadioButton();
        this.radioButtonLimitNumberDays = new System.Windows.Forms.RadioButton();
        this.radioButtonLimitNumberFiles = new System.Windows.Forms.RadioButton();
        this.labelCaption = new System.Windows.Forms.Label();
        this.buttonApply = new System.Windows.Forms.Button();
        this.OpenFileTraceSettings = new System.Windows.Forms.OpenFileDialog();
        label1 = new System.Windows.Forms.Label();
        System.Windows.Forms.GroupBox GroupBoxLevel = new System.Windows.Forms.GroupBox();
        System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
        GroupBoxLevel.SuspendLayout();
        this.panelLimitDays.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownLimitDays)).BeginInit();
        this.panelLimitNumber.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberFiles)).BeginInit();
        this.SuspendLayout();
        //
        // label1
        //
        label1.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
        resources.ApplyResources(label1, "label1");
        label1.Name = "label1";
        //
        // GroupBoxLevel
        //
        resources.ApplyResources(GroupBoxLevel, "GroupBoxLevel");
        GroupBoxLevel.Controls.Add(this.panelLimitDays);
        GroupBoxLevel.Controls.Add(this.panelLimitNumber);
        GroupBoxLevel.Controls.Add(this.radioButtonNoLimit);
        GroupBoxLevel.Controls.Add(this.radioButtonLimitNumberDays);
        GroupBoxLevel.Controls.Add(label7);
        GroupBoxLevel.Controls.Add(this.radioButtonLimitNumberFiles);
        GroupBoxLevel.Name = "GroupBoxLevel";
        GroupBoxLevel.TabStop = false;
        //
        // panelLimitDays
        //
        this.panelLimitDays.Controls.Add(label4);
        this.panelLimitDays.Controls.Add(this.NumericUpDownLimitDays);
        this.panelLimitDays.Controls.Add(label5);
        resources.ApplyResources(this.panelLimitDays, "panelLimitDays");
        this.panelLimitDays.Name = "panelLimitDays";
        //
        // label4
        //
        resources.ApplyResources(label4, "label4");
        label4.Name = "label4";
        //
        // NumericUpDownLimitDays
        //
        resources.ApplyResources(this.NumericUpDownLimitDays, "NumericUpDownLimitDays");
        this.NumericUpDownLimitDays.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
        this.NumericUpDownLimitDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.NumericUpDownLimitDays.Name = "NumericUpDownLimitDays";
        this.NumericUpDownLimitDays.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.NumericUpDownLimitDays.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
        this.NumericUpDownLimitDays.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
        //
        // label5
        //
        resources.ApplyResources(label5, "label5");
        label5.Name = "label5";
        //
        // panelLimitNumber
        //
        this.panelLimitNumber.Controls.Add(label6);
        this.panelLimitNumber.Controls.Add(this.numericUpDownNumberFiles);
        this.panelLimitNumber.Controls.Add(label3);
        resources.ApplyResources(this.panelLimitNumber, "panelLimitNumber");
        this.panelLimitNumber.Name = "panelLimitNumber";
        //
        // label6
        //
        resources.ApplyResources(label6, "label6");
        label6.Name = "label6";
        //
        // numericUpDownNumberFiles
        //
        resources.ApplyResources(this.numericUpDownNumberFiles, "numericUpDownNumberFiles");
        this.numericUpDownNumberFiles.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
        this.numericUpDownNumberFiles.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericUpDownNumberFiles.Name = "numericUpDownNumberFiles";
        this.numericUpDownNumberFiles.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericUpDownNumberFiles.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
        this.numericUpDownNumberFiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
        //
        // label3
        //
        resources.ApplyResources(label3, "label3");
        label3.Name = "label3";
        //
        // radioButtonNoLimit
        //
        resources.ApplyResources(this.radioButtonNoLimit, "radioButtonNoLimit");
        this.radioButtonNoLimit.Name = "radioButtonNoLimit";
        this.radioButtonNoLimit.UseVisualStyleBackColor = true;
        this.radioButtonNoLimit.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
        //
        // radioButtonLimitNumberDays
        //
        resources.ApplyResources(this.radioButtonLimitNumberDays, "radioButtonLimitNumberDays");
        this.radioButtonLimitNumberDays.Name = "radioButtonLimitNumberDays";
        this.radioButtonLimitNumberDays.UseVisualStyleBackColor = true;
        this.radioButtonLimitNumberDays.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
        //
        // label7
        //
        label7.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
        resources.ApplyResources(label7, "label7");
        label7.Name = "label7";
        //
        // radioButtonLimitNumberFiles
        //
        resources.ApplyResources(this.radioButtonLimitNumberFiles, "radioButtonLimitNumberFiles");
        this.radioButtonLimitNumberFiles.Name = "radioButtonLimitNumberFiles";
        this.radioButtonLimitNumberFiles.UseVisualStyleBackColor = true;
        this.radioButtonLimitNumberFiles.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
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
        // OpenFileTraceSettings
        //
        resources.ApplyResources(this.OpenFileTraceSettings, "OpenFileTraceSettings");
        //
        // UserControlCleanUp
        //
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        this.Controls.Add(this.buttonApply);
        this.Controls.Add(this.labelCaption);
        this.Controls.Add(GroupBoxLevel);
        this.Controls.Add(label1);
        this.Name = "UserControlCleanUp";
        GroupBoxLevel.ResumeLayout(false);
        this.panelLimitDays.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownLimitDays)).EndInit();
        this.panelLimitNumber.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberFiles)).EndInit();
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.OpenFileDialog OpenFileTraceSettings;
    private System.Windows.Forms.RadioButton radioButtonLimitNumberFiles;
    private System.Windows.Forms.RadioButton radioButtonLimitNumberDays;
    private System.Windows.Forms.NumericUpDown NumericUpDownLimitDays;
    private System.Windows.Forms.NumericUpDown numericUpDownNumberFiles;
    private System.Windows.Forms.RadioButton radioButtonNoLimit;
    private System.Windows.Forms.Panel panelLimitNumber;
    private System.Windows.Forms.Panel panelLimitDays;
    private System.Windows.Forms.Label labelCaption;
}
