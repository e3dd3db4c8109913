// Stand-in for the e-mail client's folders and item collections: an in-memory folder tree with 1-based item
// collections, Sort, Restrict (the "[Property] op 'value'" filter language joined by AND / OR and
// parentheses), GetFirst/GetNext and the ItemAdd / ItemChange / ItemRemove events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    public class StandInStore : Store
    {
        public StandInStore(string storeId, string displayName, OlExchangeStoreType type)
        {
            StoreID = storeId;
            DisplayName = displayName;
            ExchangeStoreType = type;
        }
        public string StoreID { get; }
        public string DisplayName { get; }
        public OlExchangeStoreType ExchangeStoreType { get; }
        public bool IsDataFileStore => ExchangeStoreType == OlExchangeStoreType.olNotExchange;
    }

    public class StandInFolder : Folder
    {
        private static int lastId;

        public StandInFolder(StandInApplication application, string name, OlItemType defaultItemType, StandInStore store, StandInFolder parent = null)
        {
            Application = application;
            Name = name;
            DefaultItemType = defaultItemType;
            StandInStore = store;
            ParentFolder = parent;
            EntryID = "F000" + System.Threading.Interlocked.Increment(ref lastId).ToString("X8");
            StandInItems = new StandInItems(this);
        }

        public StandInApplication Application { get; }
        public string Name { get; set; }
        public string EntryID { get; }
        public StandInStore StandInStore { get; }
        public string StoreID => StandInStore.StoreID;
        public Store Store => StandInStore;
        public StandInItems StandInItems { get; }
        public Items Items => StandInItems;
        public StandInFolders SubFolders { get; } = new StandInFolders();
        public Folders Folders => SubFolders;
        public OlItemType DefaultItemType { get; }
        public StandInFolder ParentFolder { get; }
        public dynamic Parent => ParentFolder;
        public string FolderPath => (ParentFolder == null ? "\\\\" : ParentFolder.FolderPath + "\\") + Name;
        public void Display() => Application.Show("Display", this);

        public StandInFolder AddFolder(string name, OlItemType defaultItemType)
        {
            var folder = new StandInFolder(Application, name, defaultItemType, StandInStore, this);
            SubFolders.List.Add(folder);
            return folder;
        }

        public IEnumerable<StandInFolder> SelfAndDescendants()
        {
            yield return this;
            foreach (StandInFolder sub in SubFolders.List)
                foreach (StandInFolder f in sub.SelfAndDescendants())
                    yield return f;
        }
    }

    public class StandInFolders : Folders
    {
        public List<StandInFolder> List { get; } = new List<StandInFolder>();
        public int Count => List.Count;
        /// <summary>
        /// A name with no match gives null in this stub, unlike Outlook, which raises an error for
        /// a folder name it cannot find.
        /// </summary>
        public MAPIFolder this[object Index] => Index is string name ? List.FirstOrDefault(f => f.Name == name) : List[Convert.ToInt32(Index) - 1];
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class StandInItems : Items
    {
        private readonly List<object> list;
        private int cursor;

        public StandInItems(StandInFolder folder) : this(folder, new List<object>()) { }

        private StandInItems(StandInFolder folder, List<object> items)
        {
            Folder = folder;
            list = items;
        }

        public StandInFolder Folder { get; }
        public IReadOnlyList<object> List => list;
        public int Count => list.Count;
        public dynamic this[object Index] => list[Convert.ToInt32(Index) - 1];
        /// <summary>
        /// Stored but never read here, so recurring appointments are not expanded into occurrences
        /// as Outlook does when this is true.
        /// </summary>
        public bool IncludeRecurrences { get; set; }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;
        public event ItemsEvents_ItemChangeEventHandler ItemChange;
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

        internal void Stored(StandInItem item, bool isNew)
        {
            if (!list.Contains(item))
            {
                list.Add(item);
                ItemAdd?.Invoke(item);
            }
            else if (!isNew)
            {
                ItemChange?.Invoke(item);
            }
        }

        internal void Removed(StandInItem item)
        {
            if (list.Remove(item)) ItemRemove?.Invoke();
        }

        public dynamic Add(object Type = null)
        {
            OlItemType type = Type == null ? Folder.DefaultItemType : (OlItemType)Convert.ToInt32(Type);
            return Folder.Application.NewItem(type, Folder);
        }

        public void Sort(string Property, object Descending = null)
        {
            string name = Property.Trim('[', ']');
            bool descending = Descending is bool d && d;
            var sorted = list.OrderBy(i => Value(i, name) as IComparable).ToList();
            if (descending) sorted.Reverse();
            list.Clear();
            list.AddRange(sorted);
        }

        public Items Restrict(string Filter)
        {
            // Only the bracketed property syntax is parsed; a DASL filter that starts with @SQL=
            // throws here, while Outlook accepts it.
            Func<object, bool> predicate = new FilterParser(Filter).Parse();
            return new StandInItems(Folder, list.Where(predicate).ToList());
        }

        public dynamic GetFirst()
        {
            cursor = 0;
            return GetNext();
        }

        public dynamic GetNext()
        {
            return cursor < list.Count ? list[cursor++] : null;
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();

        internal static object Value(object item, string property)
        {
            return item.GetType().GetProperty(property)?.GetValue(item);
        }

        /// <summary>
        /// Parses "[Start] &lt;= '1/2/2026 10:00' AND ([BusyStatus] = 2 OR [BusyStatus] = 3)"; dates are read in the
        /// current culture, as the client reads them.
        /// </summary>
        private sealed class FilterParser
        {
            private readonly List<string> tokens;
            private int pos;

            public FilterParser(string filter)
            {
                tokens = Regex.Matches(filter ?? string.Empty, @"\[[^\]]+\]|'[^']*'|""[^""]*""|<=|>=|<>|[=<>()]|[^\s()=<>]+")
                    .Cast<Match>().Select(m => m.Value).ToList();
            }

            public Func<object, bool> Parse()
            {
                Func<object, bool> result = ParseOr();
                if (pos != tokens.Count) throw new ArgumentException("Cannot parse the filter near '" + tokens[pos] + "'.");
                return result;
            }

            private string Peek => pos < tokens.Count ? tokens[pos] : null;

            private Func<object, bool> ParseOr()
            {
                Func<object, bool> left = ParseAnd();
                while (string.Equals(Peek, "OR", StringComparison.OrdinalIgnoreCase))
                {
                    pos++;
                    Func<object, bool> l = left, r = ParseAnd();
                    left = i => l(i) || r(i);
                }
                return left;
            }

            private Func<object, bool> ParseAnd()
            {
                Func<object, bool> left = ParseTerm();
                while (string.Equals(Peek, "AND", StringComparison.OrdinalIgnoreCase))
                {
                    pos++;
                    Func<object, bool> l = left, r = ParseTerm();
                    left = i => l(i) && r(i);
                }
                return left;
            }

            private Func<object, bool> ParseTerm()
            {
                if (Peek == "(")
                {
                    pos++;
                    Func<object, bool> inner = ParseOr();
                    if (Peek != ")") throw new ArgumentException("Missing ')' in the filter.");
                    pos++;
                    return inner;
                }
                if (Peek == null || !Peek.StartsWith("[")) throw new ArgumentException("A property in [] was expected in the filter.");
                string property = tokens[pos++].Trim('[', ']');
                string op = tokens[pos++];
                string literal = tokens[pos++].Trim('\'', '"');
                return item => Compare(Value(item, property), op, literal);
            }

            private static bool Compare(object value, string op, string literal)
            {
                int cmp;
                if (value is DateTime date)
                    cmp = date.CompareTo(DateTime.Parse(literal, CultureInfo.CurrentCulture));
                else if (value is Enum || value is int || value is long || value is double)
                    cmp = Convert.ToDouble(value).CompareTo(double.Parse(literal, CultureInfo.InvariantCulture));
                else if (value is bool b)
                    cmp = b.CompareTo(literal == "1" || string.Equals(literal, "true", StringComparison.OrdinalIgnoreCase));
                else
                    cmp = string.Compare(Convert.ToString(value), literal, StringComparison.OrdinalIgnoreCase);

                switch (op)
                {
                    case "=": return cmp == 0;
                    case "<>": return cmp != 0;
                    case "<": return cmp < 0;
                    case "<=": return cmp <= 0;
                    case ">": return cmp > 0;
                    case ">=": return cmp >= 0;
                    default: throw new ArgumentException("Unknown operator '" + op + "' in the filter.");
                }
            }
        }
    }
}
