// Stands in for the TSWizards wizard library (not served): how the wizard answers a close
// request (Cancel button or window close box) before the last step. Written from the callers.
namespace TSWizards
{
    public enum AllowClose
    {
        Always,
        Ask,
        Never
    }
}
