/*
 * Status codes numbered from Created = 0 to SizeExceeded = 5.
 */
using QueueManager;
using System.Resources;

namespace QueuePerformer;

public enum RESULT
{
  Created = 0,
  AlreadyExists,
  NotCreated,
  OK,
  NotOK,
  SizeExceeded
} //-
