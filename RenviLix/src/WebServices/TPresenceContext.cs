/*
 * Defines WCF data contracts for a site and its per-user presence entries, where a presence entry
 * can be copied with each of its numbers prefixed.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;


namespace RenviLix.WebServices
{
	#region Presence Context
	[DataContract]
	public class TPresenceContext {
		[DataMember]
		public string Name;
		[DataMember]
		public int UserID;
		[DataMember]
		public string[] Numbers;
		
		/// <summary>
		/// Returns a new array whose numbers each have prefix prepended, for example "9" turns
		/// "123" into "9123", leaving the original array unchanged.
		/// </summary>
		internal TPresenceContext CloneWithPrefix (string prefix) {
			TPresenceContext oNew = new TPresenceContext ();
			oNew.UserID = this.UserID;
			oNew.Name = this.Name;
			oNew.Numbers = Numbers;
			oNew.Numbers = new string[Numbers.Length];

			for (int i = 0; i < this.Numbers.Length; i++) {
				oNew.Numbers [i] = string.Format ("{0}{1}", prefix, this.Numbers [i]);
			}

			return oNew;

		}
	}
	
	[DataContract]
	public class TSiteContext {
		[DataMember]
		public System.Guid SiteID;

		[DataMember]
		public string SipRealm;
		
		[DataMember]
		public TPresenceContext[] contextList;
	}		
	#endregion
	

}
