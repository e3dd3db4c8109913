// Stands in for the TSWizards wizard library (not served): the wizard form that holds named
// steps and moves between them with Back/Next/Cancel. Written from the callers in IfbSetup
// (AddStep, GetStep, MoveTo, FirstStepName, LoadSteps, AllowClose, SideBarImage, wizardTop,
// panelStep, BackEnabled, NextEnabled, ShowCancelButton).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TSWizards
{
    public class BaseWizard : Form
    {
        /// <summary>Top band: title and description of an interior step.</summary>
        protected Panel wizardTop;
        /// <summary>Area that holds the current step.</summary>
        protected Panel panelStep;

        private readonly Panel m_cButtonBar;
        private readonly Label m_cTitle;
        private readonly Label m_cSubTitle;
        private readonly PictureBox m_cSideBar;
        private readonly Button m_cBack;
        private readonly Button m_cNext;
        private readonly Button m_cCancel;

        private readonly Dictionary<string, BaseStep> m_cSteps = new Dictionary<string, BaseStep>();
        private readonly Stack<string> m_cHistory = new Stack<string>();
        private BaseStep m_cCurrent;
        private bool m_bFinished;
        private bool m_bShowTop = true;
        private bool m_bShowSideBar;
        private bool m_bBackEnabled = true;
        private bool m_bNextEnabled = true;

        public BaseWizard()
        {
            FirstStepName = "";
            AllowClose = AllowClose.Always;
            NextText = "Next >";
            FinishText = "Finish";
            CloseQuestion = "Cancel the wizard?";

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 420);

            wizardTop = new Panel();
            wizardTop.Name = "wizardTop";
            wizardTop.Height = 64;
            wizardTop.BackColor = Color.White;
            wizardTop.BackgroundImageLayout = ImageLayout.Stretch;
            m_cTitle = new Label();
            m_cTitle.Location = new Point(16, 8);
            m_cTitle.Size = new Size(600, 20);
            m_cTitle.BackColor = Color.Transparent;
            m_cTitle.Font = new Font(Font, FontStyle.Bold);
            m_cSubTitle = new Label();
            m_cSubTitle.Location = new Point(32, 30);
            m_cSubTitle.Size = new Size(580, 30);
            m_cSubTitle.BackColor = Color.Transparent;
            wizardTop.Controls.Add(m_cTitle);
            wizardTop.Controls.Add(m_cSubTitle);

            m_cSideBar = new PictureBox();
            m_cSideBar.Width = 164;
            m_cSideBar.SizeMode = PictureBoxSizeMode.StretchImage;
            m_cSideBar.Visible = false;

            panelStep = new Panel();
            panelStep.Name = "panelStep";

            m_cButtonBar = new Panel();
            m_cButtonBar.Height = 44;
            m_cBack = new Button();
            m_cBack.Name = "back";
            m_cBack.Text = "< Back";
            m_cBack.Location = new Point(340, 10);
            m_cBack.Click += delegate { Back(); };
            m_cNext = new Button();
            m_cNext.Name = "next";
            m_cNext.Text = NextText;
            m_cNext.Location = new Point(420, 10);
            m_cNext.Click += delegate { Next(); };
            m_cCancel = new Button();
            m_cCancel.Name = "cancel";
            m_cCancel.Text = "Cancel";
            m_cCancel.Location = new Point(530, 10);
            m_cCancel.Click += delegate { Close(); };
            m_cButtonBar.Controls.AddRange(new Control[] { m_cBack, m_cNext, m_cCancel });

            Controls.Add(panelStep);
            Controls.Add(m_cSideBar);
            Controls.Add(wizardTop);
            Controls.Add(m_cButtonBar);
            AcceptButton = m_cNext;
        }

        /// <summary>Name of the step shown when the wizard opens.</summary>
        public string FirstStepName { get; set; }

        public AllowClose AllowClose { get; set; }

        /// <summary>Image at the left of exterior (start and end) steps.</summary>
        public Image SideBarImage
        {
            get { return m_cSideBar.Image; }
            set { m_cSideBar.Image = value; }
        }

        /// <summary>Caption of the Next button; FinishText on a step without NextStep.</summary>
        public string NextText { get; set; }
        public string FinishText { get; set; }
        /// <summary>Question asked when AllowClose is Ask.</summary>
        public string CloseQuestion { get; set; }

        /// <summary>Raised once when the form loads: add the steps here.</summary>
        public event EventHandler LoadSteps;

        [Browsable(false)]
        public BaseStep CurrentStep { get { return m_cCurrent; } }

        [Browsable(false)]
        public string CurrentStepName { get { return m_cCurrent == null ? "" : m_cCurrent.Name; } }

        public bool BackEnabled
        {
            get { return m_bBackEnabled; }
            set { m_bBackEnabled = value; UpdateButtons(); }
        }

        public bool NextEnabled
        {
            get { return m_bNextEnabled; }
            set { m_bNextEnabled = value; UpdateButtons(); }
        }

        public void ShowCancelButton(bool bShow)
        {
            m_cCancel.Visible = bShow;
        }

        public void AddStep(string sName, BaseStep cStep)
        {
            cStep.Name = sName;
            cStep.Wizard = this;
            cStep.Visible = false;
            cStep.Dock = DockStyle.Fill;
            m_cSteps[sName] = cStep;
            panelStep.Controls.Add(cStep);
        }

        /// <returns>The step added under the name; throws for an unknown name.</returns>
        public BaseStep GetStep(string sName)
        {
            BaseStep cStep;
            if (!m_cSteps.TryGetValue(sName, out cStep))
                throw new ArgumentException("Unknown wizard step '" + sName + "'", "sName");
            return cStep;
        }

        /// <summary>Shows the named step and raises its ShowStep event.</summary>
        public void MoveTo(string sName)
        {
            BaseStep cStep = GetStep(sName);
            string sPrevious = CurrentStepName;
            if (m_cCurrent != null)
            {
                if (m_cCurrent != cStep) m_cHistory.Push(sPrevious);
                m_cCurrent.Visible = false;
            }
            m_cCurrent = cStep;
            m_bBackEnabled = true;
            m_bNextEnabled = true;

            bool bExterior = cStep is BaseExteriorStep;
            m_bShowTop = !bExterior;
            m_bShowSideBar = bExterior && m_cSideBar.Image != null;
            wizardTop.Visible = m_bShowTop;
            m_cSideBar.Visible = m_bShowSideBar;
            UpdateHeader();
            PerformLayout();
            cStep.Visible = true;
            cStep.BringToFront();
            UpdateButtons();
            cStep.RaiseShowStep(sPrevious);
        }

        /// <summary>Validates the current step and moves to its NextStep; on a step without
        /// NextStep the wizard ends.</summary>
        public void Next()
        {
            if (m_cCurrent == null || !m_bNextEnabled) return;
            if (!m_cCurrent.RaiseValidateStep()) return;
            if (string.IsNullOrEmpty(m_cCurrent.NextStep))
            {
                m_bFinished = true;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            MoveTo(m_cCurrent.NextStep);
        }

        /// <summary>Moves to the step's PreviousStep, else to the step shown before it.</summary>
        public void Back()
        {
            if (m_cCurrent == null || !m_bBackEnabled) return;
            string sTarget = m_cCurrent.PreviousStep;
            if (string.IsNullOrEmpty(sTarget))
            {
                if (m_cHistory.Count == 0) return;
                sTarget = m_cHistory.Pop();
            }
            else if (m_cHistory.Count > 0 && m_cHistory.Peek() == sTarget)
            {
                m_cHistory.Pop();
            }
            BaseStep cTarget = GetStep(sTarget);
            m_cCurrent.Visible = false;
            m_cCurrent = null;
            MoveTo(sTarget);
        }

        internal void UpdateHeader()
        {
            if (m_cCurrent == null) return;
            m_cTitle.Text = m_cCurrent.StepTitle;
            m_cSubTitle.Text = m_cCurrent.StepDescription;
        }

        private void UpdateButtons()
        {
            bool bHasBack = m_cCurrent != null &&
                (!string.IsNullOrEmpty(m_cCurrent.PreviousStep) || m_cHistory.Count > 0);
            m_cBack.Enabled = m_bBackEnabled && bHasBack;
            m_cNext.Enabled = m_bNextEnabled;
            m_cNext.Text = (m_cCurrent != null && string.IsNullOrEmpty(m_cCurrent.NextStep)) ? FinishText : NextText;
        }

        /// <summary>
        /// Places the bands by hand, so a derived wizard that adds wizardTop or panelStep to its
        /// Controls again does not change the layout: buttons at the bottom, the top band (interior
        /// steps) or the side bar (exterior steps), the step in the rest.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_cButtonBar == null) return;
            Size cClient = ClientSize;
            m_cButtonBar.SetBounds(0, cClient.Height - m_cButtonBar.Height, cClient.Width, m_cButtonBar.Height);
            int iTop = m_bShowTop ? wizardTop.Height : 0;
            wizardTop.SetBounds(0, 0, cClient.Width, wizardTop.Height);
            int iHeight = Math.Max(0, cClient.Height - m_cButtonBar.Height - iTop);
            int iLeft = m_bShowSideBar ? m_cSideBar.Width : 0;
            m_cSideBar.SetBounds(0, iTop, m_cSideBar.Width, iHeight);
            panelStep.SetBounds(iLeft, iTop, Math.Max(0, cClient.Width - iLeft), iHeight);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (LoadSteps != null) LoadSteps(this, EventArgs.Empty);
            if (FirstStepName.Length > 0 && m_cSteps.ContainsKey(FirstStepName)) MoveTo(FirstStepName);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || m_bFinished || e.CloseReason != CloseReason.UserClosing) return;
            if (AllowClose == AllowClose.Never)
                e.Cancel = true;
            else if (AllowClose == AllowClose.Ask)
                e.Cancel = MessageBox.Show(this, CloseQuestion, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
        }
    }
}
