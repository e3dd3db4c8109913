/*
 * Describes a hot key as six ints, the Alt, Ctrl and Shift flags plus Key, ScanCode and Command,
 * together with IsRegistered and Dirty flags. Equals compares only the six key ints, so two
 * structs that differ just in IsRegistered or Dirty are equal. op_Assign and the copy constructor
 * copy the same six values and leave the two flags as they were. CNameKeySetting keeps its hot key
 * in one of these and maps Alt, Ctrl and Shift to 1 or 0.
 */
using System;

namespace IpPbxBLOB
{
  public class HotKeyStruct : IDisposable
  {
    public HotKeyStruct(HotKeyStruct objHotKeyStruct)
    {
      op_Assign(objHotKeyStruct);
    }

    public HotKeyStruct()
    {
        Alt = 0;
        Ctrl = 0;
        Shift = 0;
        Command = 0;
        ScanCode = 0;
        Key = 0;
    }

        public bool op_Assign(HotKeyStruct objother)
        {
            // != is a reference test here because only Equals is overridden, so a distinct struct
            // with equal values is still copied.
            if (objother != this)
            {
                Alt = objother.Alt;
                Ctrl = objother.Ctrl;
                Shift = objother.Shift;
                Command = objother.Command;
                ScanCode = objother.ScanCode;
                Key = objother.Key;
                return true;
            }
            return false;
        }

        private void ReleaseManaged()
    {
    }

    /// <summary>
    /// Returns false for null or for an object whose runtime type differs, so a subclass instance
    /// never equals a base instance even with matching values. Otherwise all six key ints must
    /// match. For example, two structs with Ctrl 1, Key 65 and everything else 0 are equal whatever
    /// their Dirty flags.
    /// </summary>
    public override bool Equals(object obj)
    {
      HotKeyStruct hotKeyStruct = null;
      if (obj == null || GetType() != obj.GetType())
      {
        return false;
      }
      hotKeyStruct = obj as HotKeyStruct;
      bool isEqual;
      if (Alt == hotKeyStruct.Alt && Ctrl == hotKeyStruct.Ctrl && Shift == hotKeyStruct.Shift && Command == hotKeyStruct.Command && ScanCode == hotKeyStruct.ScanCode && Key == hotKeyStruct.Key)
      {
        isEqual = true;
      }
      else
      {
        isEqual = false;
      }
      return isEqual;
    }

        /// <summary>
        /// Held as an int; CNameKeySetting reads any positive value as pressed.
        /// </summary>
        public int Ctrl
        {
            get
            {
                return m_bCtrl;
            }
            set
            {
                m_bCtrl = value;
            }
        }

        public int Shift
        {
            get
            {
                return m_bShift;
            }
            set
            {
                m_bShift = value;
            }
        }

        public int Alt
        {
            get
            {
                return m_bAlt;
            }
            set
            {
                m_bAlt = value;
            }
        }

        public int Key
        {
            get
            {
                return m_uKey;
            }
            set
            {
                m_uKey = value;
            }
        }

        public int ScanCode
        {
            get
            {
                return m_ScanCode;
            }
            set
            {
                m_ScanCode = value;
            }
        }

        public int Command
        {
            get
            {
                return m_iCommand;
            }
            set
            {
                m_iCommand = value;
            }
        }

        /// <summary>
        /// Neither constructor sets it, so it starts false; op_Assign and Equals ignore it.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                return m_bIsRegistered;
            }
            set
            {
                m_bIsRegistered = value;
            }
        }

        /// <summary>
        /// Also starts false, and only its own setter changes it; op_Assign and Equals ignore it.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return m_bDirty;
            }
            set
            {
                m_bDirty = value;
            }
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

    private int m_bCtrl;

    private int m_bShift;

    private int m_bAlt;

    private int m_uKey;

    private int m_ScanCode;

    private int m_iCommand;

    private bool m_bIsRegistered;

    private bool m_bDirty;
  }
}
