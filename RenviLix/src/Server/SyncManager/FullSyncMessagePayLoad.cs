using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager.Sync;
using LanvaNex.Datamanager;

namespace RenviLix.Server.SyncManager
{
  /// <summary>
  /// full sync message that is sent between the two sides
  /// </summary>
  public class FullSyncMessagePayLoad
  {
    /// <summary>
    /// client side constructor
    /// </summary>
    public FullSyncMessagePayLoad()
    {
      // Empty arrays rather than null, so a message with no entries can be iterated without null
      // checks.
      this.UserItems = new SyncUserItem[0];
      this.GroupItems = new SyncGroupItem[0];
      this.RelationItems = new SyncRelationItem[0];
      this.UserEmailAddresses = new SyncUserEmailAddress[0];
      this.RemovedRelationItems = new Guid[0];
      m_bIncludeBitmaps = false;
    }

    /// <summary>
    /// server side constructor
    /// </summary>
    /// <param name="ds">sync database dataset</param>
    /// <param name="bInternalNumbers">state of the "include internal numbers in sync" flag</param>
    /// <param name="bPublicNumbers">state of the "include public numbers in sync" flag</param>
    /// <param name="bIncludeBitmaps">wether or not the avatar bitmaps will be included in the load</param>
    internal FullSyncMessagePayLoad(DataSetSyncManager ds, bool bInternalNumbers, bool bPublicNumbers, bool bIncludeBitmaps)
    {
      // Capacities are taken from the dataset tables so the lists do not have to grow while they
      // are filled.
      List<SyncGroupItem> groupList = new List<SyncGroupItem>(ds.LocalGroupList.Count);
      List<SyncUserItem> userList = new List<SyncUserItem>(ds.LocalUserList.Count);
      List<SyncRelationItem> relationList = new List<SyncRelationItem>(ds.SignalRelations.Count);
      List<SyncUserEmailAddress> userEmailAddressList = new List<SyncUserEmailAddress>(ds.LocalUserEmailAddressList.Count);

      this.RemovedRelationItems = SyncManager.GetRemovedSignalRelationEntries();
      // Every local user is sent, stamped with this side's global ID. The two number flags decide
      // which numbers each item carries.
      foreach (DataSetSyncManager.LocalUserListRow localUserItem in ds.LocalUserList)
      {
        SyncUserItem item = new SyncUserItem(SyncManager.gSideID, localUserItem, bInternalNumbers, bPublicNumbers);
        userList.Add(item);
      }

      foreach (DataSetSyncManager.LocalGroupListRow groupItem in ds.LocalGroupList)
      {
        SyncGroupItem item = new SyncGroupItem(SyncManager.gSideID, groupItem, bInternalNumbers, bPublicNumbers);
        groupList.Add(item);
      }

      foreach (DataSetSyncManager.LocalUserEmailAddressListRow localUserEmailAddressListRow in ds.LocalUserEmailAddressList)
      {
        SyncUserEmailAddress emailAddressItem = new SyncUserEmailAddress(SyncManager.gSideID, localUserEmailAddressListRow);
        userEmailAddressList.Add(emailAddressItem);
      }

      foreach (DataSetSyncManager.SignalRelationsRow row in ds.SignalRelations)
      {
        // Relations without a global ID are skipped.
        if (!row.IsGlobalIDNull())
        {
          // A relation is sent only if at least one end lies on another site. For example, on site
          // 1 a relation from site 1 to site 1 stays out, while one from site 1 to site 2 is sent.
          if (row.SiteId != SyncManager.iSideID || row.SignalToSiteId != SyncManager.iSideID)
          {
            // Local site IDs are translated to global site IDs, so the receiver can map them to
            // its own sites.
            SyncRelationItem item = new SyncRelationItem(row, SyncManager.GetGlobalSiteID(row.SiteId), SyncManager.GetGlobalSiteID(row.SignalToSiteId));
            relationList.Add(item);
          }
        }
      }

      this.UserItems = userList.ToArray();
      this.GroupItems = groupList.ToArray();
      this.RelationItems = relationList.ToArray();
      this.UserEmailAddresses = userEmailAddressList.ToArray();


      // AvatarBitmaps is null, not empty, when bitmaps are not included, so receivers have to
      // allow for null.
      if (bIncludeBitmaps)
      {
        this.AvatarBitmaps = AvatarBitmapManager.GetAvatarBitmaps().ToArray();
      }
      else
      {
        this.AvatarBitmaps = null;
      }

      // Sent along so the receiver can tell that a null AvatarBitmaps means the bitmaps were not
      // requested.
      m_bIncludeBitmaps = bIncludeBitmaps;
      this.RemovedRelationItems = SyncManager.GetRemovedSignalRelationEntries();
    }


    /// <summary>
    /// server side constructor - used by sync and subsync
    /// </summary>
    /// <param name="ds">sync database dataset</param>
    /// <param name="updatedItems">list with updated sync items</param>
    /// <param name="bIncludeBitmaps">wether or not the avatar bitmaps will be included in the load</param>
    internal FullSyncMessagePayLoad(DataSetSyncManager ds, List<SyncItem> updatedItems, bool bIncludeBitmaps)
    {
      List<SyncGroupItem> groupList = new List<SyncGroupItem>(ds.LocalGroupList.Count);
      List<SyncUserItem> userList = new List<SyncUserItem>(ds.LocalUserList.Count);
      List<SyncRelationItem> relationList = new List<SyncRelationItem>(ds.SignalRelations.Count);
      List<SyncUserEmailAddress> userEmailAddressList = new List<SyncUserEmailAddress>(ds.LocalUserEmailAddressList.Count);

      // Passed-in items are added before the local rows, so the same object can appear both as an
      // updated item and as a local row.
      foreach (SyncItem item in updatedItems)
      {
        if (item is UpdateSyncUserItem)
        {
          UpdateSyncUserItem updUSItem = (UpdateSyncUserItem)item;
          userList.Add(updUSItem);
        }
        if (item is UpdateSyncGroupItem)
        {
          UpdateSyncGroupItem updUGItem = (UpdateSyncGroupItem)item;
          groupList.Add(updUGItem);
        }
        if (item is DeletedSyncUserItem)
        {
          DeletedSyncUserItem delUSItem = (DeletedSyncUserItem)item;
          userList.Add(delUSItem);
        }
      }

      foreach (DataSetSyncManager.LocalUserListRow localUserItem in ds.LocalUserList)
      {
        // Both number flags are always on here, unlike in the full sync constructor.
        SyncUserItem item = new SyncUserItem(SyncManager.gSideID, localUserItem, true, true);
        userList.Add(item);
      }

      foreach (DataSetSyncManager.LocalGroupListRow groupItem in ds.LocalGroupList)
      {
        SyncGroupItem item = new SyncGroupItem(SyncManager.gSideID, groupItem, true, true);
        groupList.Add(item);
      }

      foreach (DataSetSyncManager.LocalUserEmailAddressListRow localUserEmailAddressListRow in ds.LocalUserEmailAddressList)
      {
        SyncUserEmailAddress emailAddressItem = new SyncUserEmailAddress(SyncManager.gSideID, localUserEmailAddressListRow);
        userEmailAddressList.Add(emailAddressItem);
      }

      foreach (DataSetSyncManager.SignalRelationsRow row in ds.SignalRelations)
      {
        // Unlike the full sync constructor, relations are sent whatever their sites, including
        // those local to this side, as long as they have a global ID.
        if (!row.IsGlobalIDNull())
        {
          SyncRelationItem item = new SyncRelationItem(row, SyncManager.GetGlobalSiteID(row.SiteId), SyncManager.GetGlobalSiteID(row.SignalToSiteId));
          relationList.Add(item);
        }
      }

      this.UserItems = userList.ToArray();
      this.GroupItems = groupList.ToArray();
      this.RelationItems = relationList.ToArray();
      this.UserEmailAddresses = userEmailAddressList.ToArray();

      if (bIncludeBitmaps)
      {
        this.AvatarBitmaps = AvatarBitmapManager.GetAvatarBitmaps().ToArray();
      }
      else
      {
        this.AvatarBitmaps = null;
      }

      m_bIncludeBitmaps = bIncludeBitmaps;
    }
    /// <summary>
    /// array of full names and global ids
    /// </summary>
    public SyncUserItem[] UserItems;

    /// <summary>
    /// array of group global ID, group name, IsOpenHistory flags and the global ID of the owner
    /// </summary>
    public SyncGroupItem[] GroupItems;

    /// <summary>
    /// array of signal relation items
    /// </summary>
    public SyncRelationItem[] RelationItems;

    /// <summary>
    /// Array of guids of items that were deleted on the signal target
    /// </summary>
    public System.Guid[] RemovedRelationItems;


    /// <summary>
    /// array of avatar bitmaps
    /// </summary>
    public SyncAvatarBitmap[] AvatarBitmaps;

    /// <summary>
    /// Flag to determine if the server or the client has requested to include the bitmaps
    /// </summary>
    public bool m_bIncludeBitmaps;

    /// <summary>
    /// array of additional e-mail address items
    /// </summary>
    public SyncUserEmailAddress[] UserEmailAddresses;
  }
}
