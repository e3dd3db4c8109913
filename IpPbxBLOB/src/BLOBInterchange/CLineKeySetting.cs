/*
 * Holds the settings of one line key: outgoing and incoming extensions, a title, int flags for an
 * admin-set outgoing extension, a hidden dial number, wrap-up time, a disabled line and the
 * default line, plus a wrap-up timeout. The default constructor zeroes every number and empties
 * every string. op_Assign copies from another setting through its properties, and the copy
 * constructor relies on it. Disposing runs an empty release step.
 */
using System;

namespace IpPbxBLOB
{
  public class CLineKeySetting : IDisposable
  {
    /// <summary>
    /// A null argument throws NullReferenceException inside op_Assign as soon as one of its
    /// properties is read.
    /// </summary>
    public CLineKeySetting(CLineKeySetting objLineKeySetting)
    {
      op_Assign(objLineKeySetting);
    }

    public CLineKeySetting()
    {
        EnableWrapUpTime = 0;
        ExtOutByAdmin = 0;
        HideDialNumber = 0;
        LineDisabled = 0;
        WrapUpTimeout = 0;
        DefaultLine = 0;
        ExtensionInComing = "";
        ExtensionOutGoing = "";
        Title = "";
    }
      /// <summary>
      /// Returns false without copying when objother is this object, and otherwise copies and
      /// returns true. The flags are ints, so any nonzero value passes through unchanged.
      /// </summary>
      public bool op_Assign(CLineKeySetting objother)
      {
        if (this != objother)
        {
            ExtensionOutGoing = objother.ExtensionOutGoing;
            ExtOutByAdmin = objother.ExtOutByAdmin;
            ExtensionInComing = objother.ExtensionInComing;
            Title = objother.Title;
            HideDialNumber = objother.HideDialNumber;
            EnableWrapUpTime = objother.EnableWrapUpTime;
            WrapUpTimeout = objother.WrapUpTimeout;
            LineDisabled = objother.LineDisabled;
            return true;
        }
        return false;
      }

      private void ReleaseManaged()
    {
    }

    public string ExtensionOutGoing
    {
      get => m_szExtensionOutgoing;
      set => m_szExtensionOutgoing = value;
    }

    public string ExtensionInComing
    {
      get => m_szExtensionIncoming;
      set => m_szExtensionIncoming = value;
    }

    public string Title
    {
      get => m_szTitle;
      set => m_szTitle = value;
    }

    public int ExtOutByAdmin
    {
      get => m_bExtOutByAdmin;
      set => m_bExtOutByAdmin = value;
    }

    public int HideDialNumber
    {
      get => m_bHideDialnumber;
      set => m_bHideDialnumber = value;
    }

    public int EnableWrapUpTime
    {
      get => m_bEnableWrapUpTime;
      set => m_bEnableWrapUpTime = value;
    }

    /// <summary>
    /// Stored apart from EnableWrapUpTime; setting a timeout does not turn that flag on.
    /// </summary>
    public int WrapUpTimeout
    {
      get => m_iWrapUpTimeout;
      set => m_iWrapUpTimeout = value;
    }

    public int LineDisabled
    {
      get => m_bLineDisabled;
      set => m_bLineDisabled = value;
    }

    public int DefaultLine
    {
      get => m_bDefaultLine;
      set => m_bDefaultLine = value;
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

    private string m_szExtensionOutgoing;

    private string m_szExtensionIncoming;

    private int m_bExtOutByAdmin;

    private int m_bHideDialnumber;

    private string m_szTitle;

    private int m_bEnableWrapUpTime;

    private int m_iWrapUpTimeout;

    private int m_bLineDisabled;

    private int m_bDefaultLine;
  }
}
