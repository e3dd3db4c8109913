// The product's client library (SWConfigDataClientLib), missing from the repository: the value lists
// (id, text) an enumeration's getValueLists returns, over RenviLix's TValueList.
using System.Collections.Generic;
using System.Linq;
using RenviLix.Transport;

namespace SWConfigDataClientLib.Proxies
{
    /// <summary>One value of a value list: an id and its text.</summary>
    public class ValueItem
    {
        internal ValueItem(TValueEntry entry)
        {
            KeyInt = entry.Value;
            Text = entry.Text;
            Description = entry.Description;
        }

        public int KeyInt { get; private set; }

        public string Text { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>A value list: the values of one kind (locations, groups, profiles, ...).</summary>
    public class ValueList
    {
        internal ValueList(string name, TValueList list)
        {
            Name = name;
            Values = list == null || list.valueList == null ? new List<ValueItem>() : list.valueList.Select(e => new ValueItem(e)).ToList();
        }

        public string Name { get; private set; }

        public List<ValueItem> Values { get; private set; }
    }

    /// <summary>The value lists a caller asked for, by the name of the list it asked for.</summary>
    public class ValueListCollection : Dictionary<string, ValueList>
    {
    }

    /// <summary>A list of strings handed to the store.</summary>
    public class SStringList : List<string>
    {
    }

    /// <summary>A list of numbers the store returns.</summary>
    public class SUIntList : List<uint>
    {
    }

    /// <summary>The access (call permission) profiles.</summary>
    public static class AccessProfile
    {
        /// <summary>
        /// Ids of the profiles a new store holds: ConfigurationTasks's IpPbxSrvConfigTask creates "no calls" first.
        /// </summary>
        public enum DefaultProfileIDs
        {
            NoCalls = 1,
        }
    }
}
