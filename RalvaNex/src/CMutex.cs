/*
 * Opens a named system mutex, or creates it when it is missing, with an access rule that gives the
 * world SID full control so processes under other accounts can share it. Failures while opening or
 * creating are logged through CLogger with the thread id, and the method then returns null instead
 * of throwing. Before returning, it walks the call stack and reads the method names of its caller
 * and of that caller's caller.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using TWS_Logger;


namespace RalvaNex
  {
  public class CMutex
    {
    [MethodImpl (MethodImplOptions.NoInlining)] // preserve stack frame
    public static Mutex CreateOpenMutex (string name)
      {
      // open or create Mutex
      // return null on fail

      Mutex m = null;

      try
        {
        // First try to open the existing mutex.
        try
          {
          // Only ReadPermissions, ChangePermissions and Synchronize are requested; a missing mutex
          // raises WaitHandleCannotBeOpenedException, handled below, while any other failure falls
          // to the outer catch and yields null.
          m = Mutex.OpenExisting (name, MutexRights.ReadPermissions |
                                         MutexRights.ChangePermissions |
                                         MutexRights.Synchronize);

          }
        catch (WaitHandleCannotBeOpenedException)
          {
          // Mutex doesn't exist, do nothing
          m = null;
          }

        // If the mutex doesn't exist, create it.
        if (m == null)
          {
          // Create the Everyone full control rule
          MutexSecurity mSecurity = new MutexSecurity ();
          // WorldSid needs no domain SID, hence the null second argument.
          MutexAccessRule rule = new MutexAccessRule (
                                                     new SecurityIdentifier (WellKnownSidType.WorldSid, null),
                                                     MutexRights.FullControl,
                                                     AccessControlType.Allow);
          mSecurity.AddAccessRule (rule);

          // Create the mutex with the Everyone rule.
          try
            {
            bool result;
            // initiallyOwned is false, so callers must wait on the handle before entering; if
            // another process created the mutex after the open attempt, the constructor still
            // returns a handle to that mutex and result reports false.
            m = new Mutex (false, name, out result, mSecurity);
            }
          catch (Exception e)
            {
            m = null;
            CLogger.Error ("Mutex.CreateOpenMutex {0}, thread:{1}, error:{2}", name, Thread.CurrentThread.ManagedThreadId.ToString (),  e.Message);
            }

          }
        }
      catch (Exception exc)
        {
        CLogger.Error ("Mutex.CreateOpenMutex {0}, thread:{1}, error:{2}", name, Thread.CurrentThread.ManagedThreadId.ToString (), exc.Message);

        m = null;
        }


      // Frame 0 is this method, frame 1 its direct caller and frame 2 the caller's caller;
      // NoInlining keeps those indices from shifting.
      StackTrace stackTrace = new StackTrace ();
      StackFrame[] stackFrames = null;
      StackFrame callingFrame = null;
      MethodInfo method=null;
      if (stackTrace != null)
        {
        stackFrames = stackTrace.GetFrames ();
        }
      if (stackFrames != null && stackFrames.Length > 1)
        {
        callingFrame = stackTrace.GetFrames ()[1];
        }
      if (callingFrame != null)
        {
        method = callingFrame.GetMethod () as MethodInfo;
        }
      if (method != null)
        {
        string methodName = method.Name;
        }

      // With only two frames, callingFrame and method keep their frame 1 values.
      if (stackFrames != null && stackFrames.Length > 2)
        {
        callingFrame = stackTrace.GetFrames ()[2];
        }
      if (callingFrame != null)
        {
        method = callingFrame.GetMethod () as MethodInfo;
        }
      if (method != null)
        {
        string methodName = method.Name;
        }


      return m;
      }
    } //CMutex


  } //RalvaNex
