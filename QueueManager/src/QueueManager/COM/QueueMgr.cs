/*
 * Exposes the queue manager to COM. QueueMgrClass implements IQueueManager by forwarding each call
 * unchanged to the queue pool and casting the result to uint, and MyClassFactory hands out new
 * QueueMgrClass objects through IClassFactory. Every instance takes its pool from the same static
 * Instance property, so queue state is held by the pool and not by the QueueMgrClass object a
 * client happens to use.
 */
using System;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using PP = QueuePerformer;
using QueueManager.Properties;
using System.Resources;

namespace QueueManager.COM;

[ComVisible(true), Guid("f8e554f2-4c00-11d3-80bc-00105a653379")]
public class QueueMgrClass : IQueueManager
{
  public QueueMgrClass()
  {
  }

  // utPool is the pool of the QueueInstances
  PP.SQueuePool utQueuePool = PP.SQueuePool.Instance;

  #region IQueueManager Members

  public uint CreateQueue(string QueueID)
  {
    // The pool's status is cast to uint, so COM callers receive its numeric value rather than an
    // enum.
    return (uint)utQueuePool.CreateQueue(QueueID);
  } //-CreateQueue

  public uint SetQueueAttributes(string QueueID, string Destination, uint MaxQueueSize, uint QueueTimeout,
    string WaitMusic, string SayPositionPre, string SayPositionPost, string SayRemainingTimePre,
    string SayRemainingTimePost, uint TimeToNextAnnouncement, uint AverageCallTime)
  {
    return (uint)utQueuePool.SetQueueAttributes(QueueID, Destination, MaxQueueSize, QueueTimeout, WaitMusic,
      SayPositionPre, SayPositionPost, SayRemainingTimePre, SayRemainingTimePost, TimeToNextAnnouncement,
      AverageCallTime);
  } //-SetQueueAttributes

  public uint GetQueueAttributes(string QueueID, ref string Destination, ref uint AktQueueSize,
    ref uint MaxQueueSize, ref uint QueueTimeout, ref string WaitMusic, ref string SayPositionPre,
    ref string SayPositionPost, ref string SayRemainingTimePre, ref string SayRemainingTimePost,
    ref uint TimeToNextAnnouncement, ref uint AverageCallTime)
  {
    return (uint)utQueuePool.GetQueueAttributes(QueueID, ref Destination, ref AktQueueSize, ref MaxQueueSize,
      ref QueueTimeout, ref WaitMusic, ref SayPositionPre, ref SayPositionPost, ref SayRemainingTimePre,
      ref SayRemainingTimePost, ref TimeToNextAnnouncement, ref AverageCallTime);
  } //-GetQueueAttributes

  public uint DeleteQueue(string QueueID)
  {
    return (uint)utQueuePool.DeleteQueue(QueueID);
  } //-DeleteQueue

  public uint GetQueueStatus(string QueueID, uint CallID, ref uint AktQueueSize, ref uint Position,
    ref uint QueueTime)
  {
    return (uint)utQueuePool.GetQueueStatus(QueueID, CallID, ref AktQueueSize, ref Position, ref QueueTime);
  } //-GetQueueStatus

  public uint AddCallToQueue(string QueueID, uint CallID, uint Position)
  {
    return (uint)utQueuePool.AddCallToQueue(QueueID, CallID, Position);
  } //-AddCallToQueue

  public uint RemoveCallFromQueue(string QueueID, uint CallID)
  {
    return (uint)utQueuePool.RemoveCallFromQueue(QueueID, CallID);
  } //-RemoveCallFromQueue

  #endregion
} //-

class MyClassFactory : IClassFactory
{
  #region IClassFactory Members

  public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
  {
    ppvObject = IntPtr.Zero;

    // Aggregation is refused: a non-null outer unknown makes ThrowExceptionForHR throw, so no
    // object is created below.
    if (pUnkOuter != IntPtr.Zero)
    {
      // CLASS_E_NOAGGREGATION
      Marshal.ThrowExceptionForHR(unchecked((int)0x80040110));
    }

    // Only the IQueueManager interface ID or IUnknown is accepted; in both cases the returned
    // pointer is the IQueueManager interface of a fresh QueueMgrClass, so each call yields a new
    // object.
    if (riid == new Guid("f8e554f1-4c00-11d3-80bc-00105a653379") || riid == new Guid("00000000-0000-0000-C000-000000000046"))
    {
      ppvObject = Marshal.GetComInterfaceForObject(new QueueMgrClass(), typeof(IQueueManager));
    }
    else
    {
      // E_NOINTERFACE
      Marshal.ThrowExceptionForHR(unchecked((int)0x80004002));
    }

    // Failures leave by exception above, so reaching here means ppvObject holds an interface
    // pointer and S_OK (0) is returned.
    return 0;
  }

  /// <summary>
  /// Server locks are not counted; the call always reports success.
  /// </summary>
  public int LockServer(bool lockIt)
  {
    return 0;
  }

  #endregion
} //-
