using IpPbx.Client.PlugIns.ContactStore.Common;
using IpPbx.Client.PlugIns.ContactStore.Common.Interfaces;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
	/// <summary>
	/// Holds line related call number and client info.
	/// </summary>
	public class ContactStoreServerLineInfoDict : LineInfoDict<LineInfo>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContactStoreServerLineInfoDict"/> class.
		/// </summary>
		/// <param name="clmgr">The line manager interface.</param>
		public ContactStoreServerLineInfoDict(IClientLineManager clmgr)
			: base(clmgr)
		{			
		}

		/// <summary>
		/// Creates the reference type value for a new key.
		/// </summary>
		/// <param name="n">line number</param>
		/// <returns>new value objct</returns>
		protected override LineInfo CreateLineInfoValue(int n) {
            // ContactList starts null, not empty, so readers must check it for null before use.
            return new LineInfo() {
                LineNo = n, 
                PeerNumber = string.Empty, 
                ContactList = null
            };
		}
	}
}
