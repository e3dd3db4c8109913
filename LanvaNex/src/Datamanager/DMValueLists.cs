using System.Data;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// The value lists a data manager delivers (getValueLists): one table per list, named after
    /// the list, with the value's ID, its text and, where there is one, a description.
    /// </summary>
    public class DMValueLists : DataSet
    {
    }
}
