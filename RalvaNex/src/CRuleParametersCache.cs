/*
 * Caches rule parameter values read from CContext.Controllers.Parameters in a process-wide
 * singleton dictionary keyed by parameter name. Get loads a missing key once and starts a
 * one-minute timer. Each tick drops entries older than a minute, so a value is re-read after
 * roughly one to two minutes. The timer stops when a tick finds the cache empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SelleNia;
using System.Timers;

namespace RalvaNex
  {
  public class CRuleParametersCache : Dictionary < string, CRuleParametersCache.ParameterValue >
    {
    private static Timer timer = null;

    public CRuleParametersCache ()
      {
      timer = new Timer (60000);
      timer.Elapsed += OnTimer;
      }

    private static CRuleParametersCache __instance = null;

    public static CRuleParametersCache Instance
      {
      get
        {
        if (__instance == null)
          {
          __instance = new CRuleParametersCache ();
          }
        return __instance;
        }
      }

    public class ParameterValue
      {
      public object ParamValue;
      public DateTime AddTime;
      }


    public T Get < T > (string key, T defaultvalue)
      {
      lock (this)
        {
        // The default only matters on first load; later calls get the cached value whatever
        // default they pass.
        if (ContainsKey (key) == false)
          {
          ParameterValue val = new ParameterValue ();
          val.AddTime = DateTime.Now;
          val.ParamValue = CContext.Controllers.Parameters.GetValue < T > (key, defaultvalue);
          Add (key, val);
          if (timer.Enabled == false)
            {
            timer.Enabled = true;
            }
          }

        // Requesting a cached key with a different T than the stored value's type throws
        // InvalidCastException.
        return (T)this [key].ParamValue;



        }
      }
    private void OnTimer (object source, ElapsedEventArgs e)
      {
      if (Count > 0)
        {
        lock (this)
          {
          DateTime now = DateTime.Now;
          // Keys are copied to a list first because removing from the dictionary while enumerating
          // it would throw. Example: an entry added at 10:00:30 is 0.5 minutes old at the 10:01:00
          // tick and kept, then 1.5 minutes old at 10:02:00 and removed.
          List < string > list = this.Where (entry => (now - entry.Value.AddTime).TotalMinutes > 1).Select (entry => entry.Key).ToList ();
          list.ForEach (delegate (string a)
            {
            Remove (a);
            });
          }
        }
      else
        {
        // Get re-enables the timer when it adds the next entry.
        timer.Enabled = false;
        }
      }

    }



  }
