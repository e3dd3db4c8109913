/*
 * Holds one callback-on-busy entry as plain fields: an item id, a date and time split into six
 * integers, the peer's number, PBX user name and user id, the own extension and line, and a
 * signaled value kept as an int. The default constructor sets every number to zero and every
 * string to empty. The copy constructor and op_Assign copy all thirteen fields from another item.
 * Disposing does nothing beyond suppressing finalization, because ReleaseManaged is empty.
 */
using System;

namespace IpPbxBLOB
{
  public class CCallbackOnBusyItem : IDisposable
  {
    /// <summary>
    /// Builds a copy by running op_Assign on a fresh object, which can never be the argument, so
    /// the copy always happens. A null argument throws NullReferenceException as soon as its fields
    /// are read.
    /// </summary>
    public CCallbackOnBusyItem(CCallbackOnBusyItem objCallBackOnBusyItem)
    {
      op_Assign(objCallBackOnBusyItem);
    }

    public CCallbackOnBusyItem()
    {
        Signaled = 0;
        Day = 0;
        Hour = 0;
        OwnLine = 0;
        ItemId = 0;
        Minute = 0;
        Month = 0;
        PeerUserId = 0;
        Second = 0;
        Year = 0;
        OwnExtension = "";
        PeersNumber = "";
        PeersPbxUserName = "";
    }

    private void ReleaseManaged()
    {
    }

    /// <summary>
    /// Copies field by field and returns true, or returns false and changes nothing when passed
    /// this same object. The != is a reference comparison, so a distinct item with equal values is
    /// still copied. Strings are immutable, so sharing their references keeps the two items
    /// independent.
    /// </summary>
    public bool op_Assign(CCallbackOnBusyItem objother)
    {
      if (this != objother)
      {
          Signaled = objother.m_bSignaled;
          Day = objother.m_day;
          Hour = objother.m_hour;
          OwnLine = objother.m_iOwnLine;
          ItemId = objother.m_ItemId;
          Minute = objother.m_minute;
          Month = objother.m_month;
          PeerUserId = objother.m_PeerUserId;
          Second = objother.m_second;
          Year = objother.m_year;
          OwnExtension = objother.m_sOwnExtension;
          PeersNumber = objother.m_sPeersNumber;
          PeersPbxUserName = objother.m_sPeersPbxUserName;
          return true;
      }
      return false;
    }

    public int ItemId
    {
      get => m_ItemId;
      set => m_ItemId = value;
    }

    /// <summary>
    /// Year through Second hold the parts of a time stamp as separate ints with no range check, so
    /// a value such as month 13 is stored as given.
    /// </summary>
    public int Year
    {
      get => m_year;
      set => m_year = value;
    }

    public int Month
    {
      get => m_month;
      set => m_month = value;
    }

    public int Day
    {
      get => m_day;
      set => m_day = value;
    }

    public int Hour
    {
      get => m_hour;
      set => m_hour = value;
    }

    public int Minute
    {
      get => m_minute;
      set => m_minute = value;
    }

    public int Second
    {
      get => m_second;
      set => m_second = value;
    }

    public string PeersNumber
    {
      get => m_sPeersNumber;
      set => m_sPeersNumber = value;
    }

    public string PeersPbxUserName
    {
      get => m_sPeersPbxUserName;
      set => m_sPeersPbxUserName = value;
    }

    public int PeerUserId
    {
      get => m_PeerUserId;
      set => m_PeerUserId = value;
    }

    public string OwnExtension
    {
      get => m_sOwnExtension;
      set => m_sOwnExtension = value;
    }

    /// <summary>
    /// Kept as an int, not a bool; this class only zeroes and copies it.
    /// </summary>
    public int Signaled
    {
      get => m_bSignaled;
      set => m_bSignaled = value;
    }

    public int OwnLine
    {
      get => m_iOwnLine;
      set => m_iOwnLine = value;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        ReleaseManaged();
      }
    }

    /// <summary>
    /// Calls Dispose(true), which runs the empty ReleaseManaged, so disposing changes no state and
    /// the object can still be used afterwards.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private int m_ItemId;

    private int m_year;

    private int m_month;

    private int m_day;

    private int m_hour;

    private int m_minute;

    private int m_second;

    private string m_sPeersNumber;

    private string m_sPeersPbxUserName;

    private int m_PeerUserId;

    private string m_sOwnExtension;

    private int m_bSignaled;

    private int m_iOwnLine;
  }
}
