/*
 * Holds the settings of one phone: a type name, ringing tones and their volumes, speaker and
 * microphone volumes, self-labeling flags, contrast values and an array of programmable key
 * settings. The key count is stored in NumberOfProgKeys apart from the array. SetProgKeyNumber
 * resizes the array and updates that count together, while the NumberOfProgKeys setter changes
 * only the number. op_Assign copies every scalar and deep-copies the key array element by element,
 * and the copy constructor uses it.
 */
using System;

namespace IpPbxBLOB
{
  public class CPhoneSettings : IDisposable
  {
    public CPhoneSettings(CPhoneSettings objPhoneSettings)
    {
      op_Assign(objPhoneSettings);
    }

    public CPhoneSettings()
    {
        NumberOfProgKeys = 0;
        RingingToneExternal = 0;
        RingingToneInternal = 0;
        VolumeOfHandsfreeSpeaker = 0;
        VolumeOfHandsfreeMicrophone = 0;
        VolumeOfHandsfreeSpeaker = 0;
        VolumeOfHeadsetSpeaker = 0;
        VolumeOfRingingToneInternal = 0;
        VolumeOfRingingToneExternal = 0;
        PhoneType = "";
        SelfLabelingFlags = 0;
        // Starts empty, not null, so SetProgKeyNumber and op_Assign can read its Length at once.
        m_ProgKeySettings = new CProgKeySetting[0];
    }

      /// <summary>
      /// The contrast values are copied as well. Each programmable key is copied into a new array, so
      /// the two objects share no key.
      /// </summary>
      public bool op_Assign(CPhoneSettings objother)
      {
        if (this != objother)
        {
          NumberOfProgKeys = objother.NumberOfProgKeys;
          RingingToneExternal = objother.RingingToneExternal;
          RingingToneInternal = objother.RingingToneInternal;
          VolumeOfHandsetSpeaker = objother.VolumeOfHandsetSpeaker;
          VolumeOfHandsfreeMicrophone = objother.VolumeOfHandsfreeMicrophone;
          VolumeOfHandsfreeSpeaker = objother.VolumeOfHandsfreeSpeaker;
          VolumeOfHeadsetSpeaker = objother.VolumeOfHeadsetSpeaker;
          VolumeOfRingingToneInternal = objother.VolumeOfRingingToneInternal;
          VolumeOfRingingToneExternal = objother.VolumeOfRingingToneExternal;
          PhoneType = objother.PhoneType;
          SelfLabelingFlags = objother.SelfLabelingFlags;
          LcdContrastValue = objother.LcdContrastValue;
          LabelContrastValue = objother.LabelContrastValue;
          OptionLabelContrastValue1 = objother.OptionLabelContrastValue1;
          OptionLabelContrastValue2 = objother.OptionLabelContrastValue2;
          OptionLabelContrastValue3 = objother.OptionLabelContrastValue3;
          OptionLabelContrastValue4 = objother.OptionLabelContrastValue4;
          try
          {
            // The new array takes the source array's length, which can differ from the copied
            // NumberOfProgKeys if that value was set through the property. Each element is built
            // by the CProgKeySetting copy constructor.
            m_ProgKeySettings = new CProgKeySetting[objother.m_ProgKeySettings.Length];
            for (int i = 0; i < m_ProgKeySettings.Length; i++)
              m_ProgKeySettings[i] = new CProgKeySetting(objother.m_ProgKeySettings[i]);
          }
          catch (Exception ex)
          {
            Exception exception = ex;
            // If allocating or copying throws, the message goes to the console and the method
            // still returns true. The key array is then either the previous one, when the throw
            // came before the assignment, or a new array whose later slots are null.
            Console.WriteLine("Unable to allocate Memory for CProgKeySettings", exception.Message);
          }
          return true;
        }
        return false;
      }

      private void ReleaseManaged()
    {
    }

    /// <summary>
    /// Resizes the key array to iNumberOfProgKeys and returns that count, or returns -1 and changes
    /// nothing when the count is negative. Shrinking disposes the dropped elements before cutting
    /// the array, growing appends new default key settings, and an equal size keeps the array and
    /// only stores the count. For example, starting from 5 keys, SetProgKeyNumber(3) disposes
    /// elements 3 and 4 and returns 3, while SetProgKeyNumber(7) adds new elements at 5 and 6 and
    /// returns 7.
    /// </summary>
    public int SetProgKeyNumber(int iNumberOfProgKeys)
    {
      int newCount = -1;
      int newSize = m_ProgKeySettings.Length;
      if (iNumberOfProgKeys >= 0)
      {
        if (iNumberOfProgKeys < newSize)
        {
          int i;
          for (i = iNumberOfProgKeys; i < newSize; i++)
          {
            // Null slots are skipped, so an array left partly filled by op_Assign can still be
            // shrunk.
            IDisposable idisposable = m_ProgKeySettings[i];
            if (idisposable != null)
            {
              idisposable.Dispose();
            }
          }
          // Array.Resize copies the kept elements into a new array, so any other reference to the
          // old array still sees the disposed elements.
          Array.Resize(ref m_ProgKeySettings, iNumberOfProgKeys);
        }
        if (iNumberOfProgKeys > newSize)
        {
          Array.Resize(ref m_ProgKeySettings, iNumberOfProgKeys);
          for (int i = newSize; i < iNumberOfProgKeys; i++)
          {
            m_ProgKeySettings[i] = new CProgKeySetting();
          }
        }
        newCount = iNumberOfProgKeys;
        // Only a nonnegative request reaches this line, so after a call that returns a count,
        // NumberOfProgKeys matches the array length.
        m_iNumberOfProgKeys = newCount;
      }
      return newCount;
    }

    public string PhoneType
    {
      get => m_sPhoneType;
      set => m_sPhoneType = value;
    }

    /// <summary>
    /// Setting this does not resize m_ProgKeySettings; SetProgKeyNumber is the member that keeps
    /// the two in step.
    /// </summary>
    public int NumberOfProgKeys
    {
      get => m_iNumberOfProgKeys;
      set => m_iNumberOfProgKeys = value;
    }

    public int RingingToneInternal
    {
      get => m_iRingingToneInternal;
      set => m_iRingingToneInternal = value;
    }

    public int VolumeOfRingingToneInternal
    {
      get => m_iVolumeOfRingingToneInternal;
      set => m_iVolumeOfRingingToneInternal = value;
    }

    public int RingingToneExternal
    {
      get => m_iRingingToneExternal;
      set => m_iRingingToneExternal = value;
    }

    public int VolumeOfRingingToneExternal
    {
      get => m_iVolumeOfRingingToneExternal;
      set => m_iVolumeOfRingingToneExternal = value;
    }

    public int VolumeOfHandsfreeSpeaker
    {
      get => m_iVolumeOfHandsfreeSpeaker;
      set => m_iVolumeOfHandsfreeSpeaker = value;
    }

    public int VolumeOfHandsetSpeaker
    {
      get => m_iVolumeOfHandsetSpeaker;
      set => m_iVolumeOfHandsetSpeaker = value;
    }

    public int VolumeOfHeadsetSpeaker
    {
      get => m_iVolumeOfHeadsetSpeaker;
      set => m_iVolumeOfHeadsetSpeaker = value;
    }

    public int VolumeOfHandsfreeMicrophone
    {
      get => m_iVolumeOfHandsfreeMicrophone;
      set => m_iVolumeOfHandsfreeMicrophone = value;
    }

    /// <summary>
    /// Unsigned 32-bit value that is copied as a whole; this class reads none of its bits.
    /// </summary>
    public uint SelfLabelingFlags
    {
      get => m_dwSelfLabelingFlags;
      set => m_dwSelfLabelingFlags = value;
    }

    public int LcdContrastValue
    {
      get => m_iLcdContrastValue;
      set => m_iLcdContrastValue = value;
    }

    public int LabelContrastValue
    {
      get => m_iLabelContrastValue;
      set => m_iLabelContrastValue = value;
    }

    public int OptionLabelContrastValue1
    {
      get => m_iOptionLabelContrastValue1;
      set => m_iOptionLabelContrastValue1 = value;
    }

    public int OptionLabelContrastValue2
    {
      get => m_iOptionLabelContrastValue2;
      set => m_iOptionLabelContrastValue2 = value;
    }

    public int OptionLabelContrastValue3
    {
      get => m_iOptionLabelContrastValue3;
      set => m_iOptionLabelContrastValue3 = value;
    }

    public int OptionLabelContrastValue4
    {
      get => m_iOptionLabelContrastValue4;
      set => m_iOptionLabelContrastValue4 = value;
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

    /// <summary>
    /// Public, so callers can replace or edit it directly without NumberOfProgKeys following.
    /// </summary>
    public CProgKeySetting[] m_ProgKeySettings;

    private string m_sPhoneType;

    private int m_iNumberOfProgKeys;

    private int m_iRingingToneInternal;

    private int m_iVolumeOfRingingToneInternal;

    private int m_iRingingToneExternal;

    private int m_iVolumeOfRingingToneExternal;

    private int m_iVolumeOfHandsfreeSpeaker;

    private int m_iVolumeOfHandsetSpeaker;

    private int m_iVolumeOfHeadsetSpeaker;

    private int m_iVolumeOfHandsfreeMicrophone;

    private int m_iLcdContrastValue;

    private int m_iLabelContrastValue;

    private int m_iOptionLabelContrastValue1;

    private int m_iOptionLabelContrastValue2;

    private int m_iOptionLabelContrastValue3;

    private int m_iOptionLabelContrastValue4;

    private uint m_dwSelfLabelingFlags;
  }
}
