/*
 * Holds one ringing sound: a name, a number, a sound file name, a ringing interval and an unsigned
 * ringing level. The default constructor zeroes the numbers and empties the strings. op_Assign,
 * which the copy constructor uses, copies all five values unless the source is this same object.
 */
using System;

namespace IpPbxBLOB
{
  public class CRingingSoundSetting : IDisposable
  {
    public CRingingSoundSetting(CRingingSoundSetting objRingingSoundSetting)
    {
      op_Assign(objRingingSoundSetting);
    }

    public CRingingSoundSetting()
    {
        RingingInterval = 0;
        SWWaveEndpoingRingingLevel = 0;
        FileName = "";
        Name = "";
        Number = "";
    }

      private void ReleaseManaged()
    {
    }

      /// <summary>
      /// Returns true after copying and false for self-assignment; a null argument throws
      /// NullReferenceException on the first property read.
      /// </summary>
      public bool op_Assign(CRingingSoundSetting objother)
      {
        if (this != objother)
        {
          RingingInterval = objother.RingingInterval;
          SWWaveEndpoingRingingLevel = objother.SWWaveEndpoingRingingLevel;
          FileName = objother.FileName;
          Name = objother.Name;
          Number = objother.Number;
          return true;
        }
        return false;
      }

      public string Name
    {
      get => m_sName;
      set => m_sName = value;
    }

    public string Number
    {
      get => m_sNumber;
      set => m_sNumber = value;
    }

    public string FileName
    {
      get => m_sFilename;
      set => m_sFilename = value;
    }

    /// <summary>
    /// No range is checked, so a negative interval is stored as given.
    /// </summary>
    public int RingingInterval
    {
      get => m_RingingInterval;
      set => m_RingingInterval = value;
    }

    public uint SWWaveEndpoingRingingLevel
    {
      get => m_dwSWWaveEndpointRingingLevel;
      set => m_dwSWWaveEndpointRingingLevel = value;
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

    private string m_sName;

    private string m_sNumber;

    private string m_sFilename;

    private int m_RingingInterval;

    private uint m_dwSWWaveEndpointRingingLevel;
  }
}
