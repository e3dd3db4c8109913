using System.Linq;

using LanvaNex.Datamanager;

using RenviLix.ChangeManagement.Logging;


namespace RenviLix.ChangeManagement.Detection
{
	/// <summary>
	/// Only provides copies of signal relation settings taken from their data rows.
	/// </summary>
	public class RelationChangeDetection
	{
		// creates a new configuration object from the DataRow values
		internal static TSignalRelation getConfig(DataSetIppbxServer.SignalRelationsRow relationRow)
		{
			TSignalRelation r = new TSignalRelation();
			applyRelationConfig(r, relationRow);
			return r;
		}

		// modifies object config from DataRow
		private static void applyRelationConfig(TSignalRelation config, DataSetIppbxServer.SignalRelationsRow relationRow)
		{
			Helper.ApplyPropertyValues(config, relationRow);
		}
	}
}
