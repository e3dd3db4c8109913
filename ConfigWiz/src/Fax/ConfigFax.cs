// The fax configuration object, missing from the repository: written from its callers in Module1,
// which only hold it through a gcroot slot (da).
internal class ConfigFax
{
}
