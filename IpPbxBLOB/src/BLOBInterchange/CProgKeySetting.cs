/*
 * Holds one programmable key's three integer values and copies them between instances.
 * CPhoneSettings fills its key array with these objects: SetProgKeyNumber creates default ones
 * when the array grows, and op_Assign deep-copies each one through the copy constructor.
 */
using System;

namespace IpPbxBLOB
{
  /// <summary>
  /// The only class here marked Serializable.
  /// </summary>
  [Serializable]
  public class CProgKeySetting : IDisposable
  {
    public CProgKeySetting(CProgKeySetting objProgKeySetting)
    {
      // A null source passes the self-assignment check and then throws NullReferenceException on
      // the first field read.
      op_Assign(objProgKeySetting);
    }

    public CProgKeySetting()
    {
        ItspKeyCode = 0;
        Mapping = 0;
        SortOfKey = 0;
    }

      /// <summary>
      /// Copies all three values and returns true, except on self-assignment, where it returns
      /// false.
      /// </summary>
      public bool op_Assign(CProgKeySetting objother)
      {
        // This is a reference comparison, so a separate instance with equal values is still copied
        // and returns true.
        if (this != objother)
        {
            ItspKeyCode = objother.ItspKeyCode;
            Mapping = objother.Mapping;
            SortOfKey = objother.SortOfKey;
            return true;
        }
        return false;
      }

      private void ReleaseManaged()
    {
    }

    public int ItspKeyCode
    {
      get => m_iItspKeyCode;
      set => m_iItspKeyCode = value;
    }

    public int SortOfKey
    {
      get => m_iSortOfKey;
      set => m_iSortOfKey = value;
    }

    public int Mapping
    {
      get => m_iMapping;
      set => m_iMapping = value;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // SetProgKeyNumber calls Dispose on the keys it removes, but this path releases nothing,
        // so disposing has no effect on the values.
        ReleaseManaged();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private int m_iItspKeyCode;

    private int m_iSortOfKey;

    private int m_iMapping;
  }
}
