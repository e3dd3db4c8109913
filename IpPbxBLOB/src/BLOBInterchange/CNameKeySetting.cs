/*
 * Holds the settings of one name key: a dial number, a title, a user bitmap with its path state,
 * int flags for delete-before-dial, dial-immediately and direct call, and a hot key kept in a
 * HotKeyStruct. Ctrl, Shift, Alt, Key, ScanCode and Command have no fields of their own and read
 * and write through m_pHotKeyStruct, so each constructor creates that struct before touching them.
 * The default constructor turns on delete-before-dial and dial-immediately and clears the rest.
 * op_Assign ends by pointing m_pHotKeyStruct at the other object's struct, and the copy
 * constructor undoes that step so that a copy keeps its own struct.
 */
using System;

namespace IpPbxBLOB
{
  public class CNameKeySetting : IDisposable
  {
    public CNameKeySetting(CNameKeySetting objNameKeySetting)
    {
      // The struct must exist before op_Assign runs, because its property setters write the copied
      // hot key values into it. The reference is saved because the last step of op_Assign replaces
      // it with the source's struct.
      m_pHotKeyStruct = new HotKeyStruct();
      HotKeyStruct ownHotKeyStruct = m_pHotKeyStruct;
      op_Assign(objNameKeySetting);
      // Restoring the saved struct leaves this copy with its own HotKeyStruct holding the copied
      // values, so later hot key changes on either object do not reach the other.
      m_pHotKeyStruct = ownHotKeyStruct;
    }

    public CNameKeySetting()
    {
      // Created first because the Alt, Ctrl, Shift and Key setters below dereference it.
      m_pHotKeyStruct = new HotKeyStruct();

        Alt = false;
        Ctrl = false;
        DeleteBeforeDial = 1;
        DirectCall = 0;
        Shift = false;
        DialImmediately = 1;
        DialNumber = "";
        Title = "";
        UserBitmap = "";
        Key = 0;
    }

      public bool op_Assign(CNameKeySetting objother)
      {
        if (this != objother)
        {
            Alt = objother.Alt;
            Ctrl = objother.Ctrl;
            DeleteBeforeDial = objother.DeleteBeforeDial;
            DirectCall = objother.DirectCall;
            DialImmediately = objother.DialImmediately;
            Shift = objother.Shift;
            Command = objother.Command;
            ScanCode = objother.ScanCode;
            DialNumber = objother.DialNumber;
            Title = objother.Title;
            UserBitmap = objother.UserBitmap;
            Key = objother.Key;
            // After this line both objects share one HotKeyStruct, so a later change to Ctrl, Key
            // or any other hot key property on either object shows on both. The values written
            // into this object's previous struct just above can no longer be reached through this
            // object.
            m_pHotKeyStruct = objother.m_pHotKeyStruct;
            return true;
        }
        return false;
      }

      private void ReleaseManaged()
    {
    }

    public string DialNumber
    {
      get => m_szDialnumber;
      set => m_szDialnumber = value;
    }

    public int DeleteBeforeDial
    {
      get => m_bDeleteBeforeDial;
      set => m_bDeleteBeforeDial = value;
    }

    public int DialImmediately
    {
      get => m_bDialImmediately;
      set => m_bDialImmediately = value;
    }

    public int DirectCall
    {
      get => m_bDirectCall;
      set => m_bDirectCall = value;
    }

    public string Title
    {
      get => m_szTitle;
      set => m_szTitle = value;
    }

    public string UserBitmap
    {
      get => m_szUserBitmap;
      set => m_szUserBitmap = value;
    }

    /// <summary>
    /// UserBitmapChanged, UserBitmapFullPath and UserBitmapPathValidated are not set by the default
    /// constructor, so they start as false, null and false.
    /// </summary>
    public bool UserBitmapChanged
    {
      get => m_bUserBitmapChanged;
      set => m_bUserBitmapChanged = value;
    }

    public string UserBitmapFullPath
    {
      get => m_szUserBitmapFullPath;
      set => m_szUserBitmapFullPath = value;
    }

    public bool UserBitmapPathValidated
    {
      get => m_bUserBitmapPathValidated;
      set => m_bUserBitmapPathValidated = value;
    }

    /// <summary>
    /// Any positive value in the struct reads as true, and zero or a negative value reads as false;
    /// setting writes 1 or 0. For example, a struct value of 2 reads as true and is stored back as
    /// 1 after Ctrl = Ctrl.
    /// </summary>
    public bool Ctrl
    {
      get
      {
        return m_pHotKeyStruct.Ctrl > 0;
      }
      set
      {
        int ctrl;
        if (value)
        {
            ctrl = 1;
        }
        else
        {
            ctrl = 0;
        }
        m_pHotKeyStruct.Ctrl = ctrl;
      }
    }

    public bool Shift
    {
      get
      {
        return m_pHotKeyStruct.Shift > 0;
      }
      set
      {
        int shift;
        if (value)
        {
            shift = 1;
        }
        else
        {
            shift = 0;
        }
        m_pHotKeyStruct.Shift = shift;
      }
    }

    public bool Alt
    {
      get
      {
        return m_pHotKeyStruct.Alt > 0;
      }
      set
      {
        int alt;
        if (value)
        {
            alt = 1;
        }
        else
        {
            alt = 0;
        }
        m_pHotKeyStruct.Alt = alt;
      }
    }

    public int Key
    {
      get => m_pHotKeyStruct.Key;
      set => m_pHotKeyStruct.Key = value;
    }

    public int ScanCode
    {
      get => m_pHotKeyStruct.ScanCode;
      set => m_pHotKeyStruct.ScanCode = value;
    }

    public int Command
    {
      get => m_pHotKeyStruct.Command;
      set => m_pHotKeyStruct.Command = value;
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

    private int m_bDeleteBeforeDial;

    private int m_bDialImmediately;

    private int m_bDirectCall;

    private string m_szTitle;

    private string m_szUserBitmap;

    private bool m_bUserBitmapChanged;

    private string m_szUserBitmapFullPath;

    private bool m_bUserBitmapPathValidated;

    /// <summary>
    /// Public and shared by reference after op_Assign, so code that replaces or edits it directly
    /// bypasses the bool conversion done by Ctrl, Shift and Alt.
    /// </summary>
    public HotKeyStruct m_pHotKeyStruct;
  }
}
