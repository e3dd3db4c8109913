/*
 * Pairs a partner user id with a relation type, both unsigned and zero by default; op_Assign
 * copies both from another relation, and the copy constructor relies on it.
 */
using System;

namespace IpPbxBLOB
{
  public class CSpecialRelation : IDisposable
  {
    public CSpecialRelation(CSpecialRelation objSpecialRelation)
    {
      op_Assign(objSpecialRelation);
    }

    public CSpecialRelation()
    {
        PartnerUserId = 0;
        RelationType = 0;
    }

      private void ReleaseManaged()
    {
    }

      /// <summary>
      /// Returns false without copying when given this object, and otherwise copies and returns
      /// true; a null argument throws NullReferenceException.
      /// </summary>
      public bool op_Assign(CSpecialRelation objother)
      {
        if (this != objother)
        {
          PartnerUserId = objother.PartnerUserId;
          RelationType = objother.RelationType;
          return true;
        }
        return false;
      }

      public uint PartnerUserId
    {
      get => m_dwPartnerUserId;
      set => m_dwPartnerUserId = value;
    }

    /// <summary>
    /// Stored as a plain number; this class gives no meaning to any particular value.
    /// </summary>
    public uint RelationType
    {
      get => m_RelationType;
      set => m_RelationType = value;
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

    private uint m_dwPartnerUserId;

    private uint m_RelationType;
  }
}
