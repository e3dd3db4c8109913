/*
 * Looks up a directory entry by telephone number over LDAP and returns its SN attribute. Every
 * instance shares one static root entry, which the first constructor call creates. The number is
 * escaped before it is placed in the search filter.
 */
using System.DirectoryServices;
using System.Text;

namespace LanvaNex.Directory
{
	public class DirectoryManagerBase
	{
		private static DirectoryEntry entryBase;

		public DirectoryManagerBase()
		{
			if (entryBase==null)
				entryBase= new DirectoryEntry(LanvaNex.Config.DBConfig.DirectoryPath ?? "LDAP://ldapserver.example");
		}

		public string GetNameByNumber(string number)
		{
			using (DirectorySearcher searcher = new DirectorySearcher(entryBase))
			{
				searcher.Filter="(telephoneNUmber="+escapeFilterValue(number)+")";
				using (SearchResultCollection results=searcher.FindAll())
				{
					foreach (SearchResult r in results)
					{
						// Returns inside the loop on the first hit, so when several entries share
						// the number only the first one's SN is used; no hit falls through to the
						// empty string below.
						return r.GetDirectoryEntry().Properties["SN"][0].ToString();
					}
				}
			}
			return ""; 
		}

		private static string escapeFilterValue(string value)
		{
			if (value==null) return "";
			StringBuilder escaped=new StringBuilder();
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': escaped.Append("\\5c"); break;
					case '*': escaped.Append("\\2a"); break;
					case '(': escaped.Append("\\28"); break;
					case ')': escaped.Append("\\29"); break;
					case '\0': escaped.Append("\\00"); break;
					default: escaped.Append(c); break;
				}
			}
			return escaped.ToString();
		}

	}
}
