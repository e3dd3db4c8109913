/*
 * Lets the user pick a clean-up limit (by file count, by days, or none) and writes that choice
 * back into an AutoCleanUp instance. The constructor copies the instance's current schema and
 * value into the radio buttons and spinners. Every radio or spinner change re-runs
 * UpdateApplyButton, which enables Apply only while the controls differ from the stored settings.
 * Apply or OnAccept copies the controls into the instance, and CanHide asks before leaving while a
 * difference is still pending.
 */
#nullable disable
using System;
using System.Windows.Forms;
using TraceTool.Classes;

namespace TraceTool.Forms.FormMainControls;

public partial class UserControlCleanUp : TraceTool.Forms.FormMainControls.UserControlTraceTool
{

    /// <summary>
    /// Holds the stored limit; the controls are compared against and written into this one
    /// instance.
    /// </summary>
    AutoCleanUp cleanUp = new AutoCleanUp();

    public UserControlCleanUp()
    {
        InitializeComponent();
        // Checking a radio here raises radioButton_CheckedChanged, which sets the panels' enabled
        // state. Assigning a spinner Value outside the designer ranges (1–99 files, 1–365 days)
        // throws ArgumentOutOfRangeException.
        switch (cleanUp.LimitSchema)
        {
            case TraceToolSettings.CleanUpLimit.Files:
                radioButtonLimitNumberFiles.Checked = true;
                numericUpDownNumberFiles.Value = cleanUp.LimitValue;
                break;
            case TraceToolSettings.CleanUpLimit.Days:
                radioButtonLimitNumberDays.Checked = true;
                NumericUpDownLimitDays.Value = cleanUp.LimitValue;
                break;
            case TraceToolSettings.CleanUpLimit.Unlimited:
                radioButtonNoLimit.Checked = true;
                break;
        }
        // Resets Apply after the events raised above, because a radio can be checked before its
        // spinner holds the stored value.
        buttonApply.Enabled = false;
    }

    private void radioButton_CheckedChanged(object sender, EventArgs e)
    {
        panelLimitNumber.Enabled = radioButtonLimitNumberFiles.Checked;
        panelLimitDays.Enabled = radioButtonLimitNumberDays.Checked;
        UpdateApplyButton();
    }

    private void UpdateApplyButton()
    {
        bool enabled = false;
        // For example, stored Files with 5: switching to Days enables Apply, and returning to
        // Files with 5 disables it again. For Unlimited, the spinner values are ignored.
        switch (cleanUp.LimitSchema)
        {
            case TraceToolSettings.CleanUpLimit.Files:
                if (!radioButtonLimitNumberFiles.Checked || (numericUpDownNumberFiles.Value != cleanUp.LimitValue))
                {
                    enabled = true;
                }
                break;
            case TraceToolSettings.CleanUpLimit.Days:
                if (!radioButtonLimitNumberDays.Checked || (NumericUpDownLimitDays.Value != cleanUp.LimitValue))
                {
                    enabled = true;
                }
                break;
            case TraceToolSettings.CleanUpLimit.Unlimited:
                if (!radioButtonNoLimit.Checked)
                {
                    enabled = true;
                }
                break;
        }
        buttonApply.Enabled = enabled;
    }

    public override bool CanHide()
    {
        if (!(buttonApply.Enabled))
        {
            return true;
        }
        // Yes allows hiding and leaves the pending choice unapplied; No keeps the control shown.
        return (MessageBox.Show(Properties.Resources.StringAskContinueWithoutApply, labelCaption.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
    }

    public override void OnAccept()
    {
        if (radioButtonLimitNumberFiles.Checked)
        {
            cleanUp.LimitSchema = TraceToolSettings.CleanUpLimit.Files;
            cleanUp.LimitValue = (int)numericUpDownNumberFiles.Value;
        }
        else if (radioButtonLimitNumberDays.Checked)
        {
            cleanUp.LimitSchema = TraceToolSettings.CleanUpLimit.Days;
            cleanUp.LimitValue = (int)NumericUpDownLimitDays.Value;
        }
        else
        {
            // LimitValue is left unchanged when no limit is chosen.
            cleanUp.LimitSchema = TraceToolSettings.CleanUpLimit.Unlimited;
        }
        buttonApply.Enabled = false;
    }

    private void buttonApply_Click(object sender, EventArgs e)
    {
        OnAccept();
    }

    private void numericUpDown_ValueChanged(object sender, EventArgs e)
    {
        UpdateApplyButton();
    }

    /// <summary>
    /// Reading Value on key release lets typed digits re-evaluate Apply as the user types, not only
    /// after ValueChanged fires.
    /// </summary>
    private void numericUpDown_KeyUp(object sender, KeyEventArgs e)
    {
        UpdateApplyButton();
    }

}
