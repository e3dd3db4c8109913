/*
 * Wraps one dialed number, which starts as an empty string; the copy constructor and op_Assign
 * copy it from another entry unless both are the same object.
 */
using System;

namespace IpPbxBLOB
{
  public class CHistoryEntry : IDisposable
  {
    public CHistoryEntry(CHistoryEntry objHistoryEntry)
    {
      op_Assign(objHistoryEntry);
    }

    public CHistoryEntry()
    {
      DialNumber = "";
    }

    private void ReleaseManaged()
    {
    }

    /// <summary>
    /// Returns true after copying, or false when objother is this object; a null argument throws
    /// NullReferenceException.
    /// </summary>
    public bool op_Assign(CHistoryEntry objother)
    {
      if (this != objother)
      {
          DialNumber = objother.m_szDialnumber;
        return true;
      }
      return false;
    }

    public string DialNumber
    {
      get => m_szDialnumber;
      set => m_szDialnumber = value;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        ReleaseManaged();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private string m_szDialnumber;
  }
}
