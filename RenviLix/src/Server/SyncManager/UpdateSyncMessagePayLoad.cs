using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager.Sync;

namespace RenviLix.Server.SyncManager 
{
  /// <summary>
  /// Resembles sync message for update sync
  /// </summary>
  public class UpdateSyncMessagePayLoad
  {
    /// <summary>
    /// Empty constructor 
    /// </summary>
    public UpdateSyncMessagePayLoad() { }

    /// <summary>
    /// Consructor for update sync message payload
    /// </summary>
    /// <param name="UpdateList">list of sync items to be updated</param>
    internal UpdateSyncMessagePayLoad(List<SyncItem> UpdateList)
    {
      // ToArray copies the list, so later changes to the list do not alter this payload.
      this.UpdateItems = UpdateList.ToArray();
    }

    /// <summary>
    /// list of updated items.
    /// </summary>
    public SyncItem[] UpdateItems;
  }
}
