using IpPbx.Client.PlugIns.Contacts;
using System.Collections.Generic;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    /// <summary>
    /// Holds details on line status and related contact connection.
    /// </summary>
    public sealed class LineInfo
    {
        /// <summary>
        /// The selected item.
        /// </summary>
        private string selectedItem = string.Empty;

        /// <summary>
        /// Gets or sets the peer number.
        /// </summary>
        /// <value>The peer number.</value>
        public string PeerNumber {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>The line number.</value>
        public int LineNo {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the contact list.
        /// </summary>
        /// <value>The contact list.</value>
        public IList<IContactData> ContactList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the current search text.
        /// </summary>
        /// <value>The current search text.</value>
        public string CurrentSearchText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the search result type.
        /// </summary>
        /// <value>The type of the result.</value>
        public SearchResultType ResultType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public string SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }

        /// <summary>
        /// Sets CurrentSearchText and SearchSourceType.
        /// </summary>
        /// <param name="searchText">Search text.</param>
        /// <param name="resultType">ResultType.</param>
        public void SetCurrentSearchData(string searchText, SearchResultType resultType)
        {
            // Text and type are set together so the stored search text always matches its result
            // type.
            CurrentSearchText = searchText;
            ResultType = resultType;
        }
    }
}
