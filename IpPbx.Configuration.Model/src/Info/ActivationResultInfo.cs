// The product's activation result record, missing from the repository: added for ConfigWiz,
// whose license-activation holders only store and return it (no members are read).
namespace IpPbx.Configuration.Model.Info
{
    public class ActivationResultInfo
    {
    }
}
