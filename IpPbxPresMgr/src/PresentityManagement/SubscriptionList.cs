/*
 * Stores subscriptions in a dictionary keyed by subscription ID, with an Add that refuses
 * duplicate IDs instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace IpPbxPresMgr.PresentityManagement
{
  /// <summary>
  /// Holds a List of Subscriptions
  /// </summary>
  internal class SubscriptionList : Dictionary<Int64, Subscription>
  {
    private static object ms_cLock = new object();

    public SubscriptionList()
      : base(20)
    {
    }

    /// <summary>
    /// Returns false and keeps the existing entry when the ID is already present.
    /// </summary>
    public bool Add(Subscription cSubs)
    {
      if (!ContainsKey(cSubs.ID))
      {
        Add(cSubs.ID, cSubs);
        return true;
      }
      return false;
    }

  }
}
