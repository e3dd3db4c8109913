/*
 * Immutable ID, name and value triple exposed to COM under a fixed GUID, with dispatch IDs 1 to 3
 * so late-bound callers can read each property by number.
 */
namespace OutlookAccessLib
{
    using System.Runtime.InteropServices;
    using IpPbx.Client.Interfaces;

    [ComVisible(true)]
    [Guid("B468E8C6-3FBF-4610-9D26-9A6668437FDC")]
    public class GenericNameValueItem : IGenericNameValueItem
    {
        public GenericNameValueItem(string id, string name, string value)
        {
            ID = id;
            Name = name;
            Value = value;
        }

        [DispId(1)]
        public string ID { get; }

        [DispId(2)]
        public string Name { get; }

        [DispId(3)]
        public string Value { get; }
    }
}
