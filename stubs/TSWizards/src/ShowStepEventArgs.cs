// Stands in for the TSWizards wizard library (not served): the event raised when a wizard step
// is shown. Written from the callers in IfbSetup.
using System;

namespace TSWizards
{
    public class ShowStepEventArgs : EventArgs
    {
        public ShowStepEventArgs(string sPreviousStep)
        {
            PreviousStep = sPreviousStep;
        }

        /// <summary>Name of the step shown before, or "" for the first one.</summary>
        public string PreviousStep { get; private set; }
    }

    public delegate void ShowStepEventHandler(object sender, ShowStepEventArgs e);
}
