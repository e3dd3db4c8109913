// A user's fax forwarding entry, missing from the repository: written from its callers in Module1,
// which only hold it through a gcroot slot (eh).
internal class UserFwdEntry
{
}
