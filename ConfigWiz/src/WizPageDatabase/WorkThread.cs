// The page's managed background worker, missing from the repository: written from its callers in
// ConfigWiz.Module1, which only hold it through a gcroot slot.
namespace WizPageDatabase
{
    class WorkThread
    {
    }
}
