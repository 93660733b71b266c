/*
 * Records update events as database rows keyed by kind and parameter, and passes them to callbacks
 * subscribed per kind. SignalUpdate inserts or refreshes a CUpdate row stamped with the current
 * time. triggerMethodCalls reads the rows stamped after the previous check and invokes the
 * delegate registered for each row's kind with that row's parameter. A background thread started
 * by the constructor repeats this check on a fixed delay, so rows saved outside this instance also
 * reach subscribers. Exceptions are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_UpdateController
{
    public class CUpdateController : IUpdateController
    {
        #region variables
        /// <summary>
        /// Static, so dispatch is serialized across every instance of the controller, not just this
        /// one.
        /// </summary>
        private static object _syncMethodCalls = new object();

        private Thread _updateCheckThread;

        /// <summary>
        /// Set at construction, so rows stamped before the controller existed are never dispatched.
        /// </summary>
        private DateTime _lastUpdateCheck = DateTime.Now;

        /// <summary>
        /// Keys are EUpdateWhat.ToString(), matching CUpdate.What, and each value is a multicast
        /// delegate holding every subscriber for that kind.
        /// </summary>
        private Dictionary<string, Action<string>> _methods = new Dictionary<string, Action<string>>();
        #endregion

        #region constructors
        public CUpdateController()
        {
            lock(this)
            {
                try
                {
                    if (_updateCheckThread == null)
                    {
                        _updateCheckThread = new Thread(UpdateCheckLoop);
                        // A background thread does not keep the process alive on shutdown.
                        _updateCheckThread.IsBackground = true;

                        _updateCheckThread.Start();
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }
        #endregion

        #region IUpdateController Members
        public void Subscribe(EUpdateWhat what, Action<string> action)
        {
            lock (this)
            {
                try
                {
                    if (!_methods.ContainsKey(what.ToString()))
                    {
                        // The null entry lets the += below work; combining null with an action
                        // yields just that action.
                        _methods.Add(what.ToString(), null);
                    }
                    _methods[what.ToString()] += action;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }

        public void SignalUpdate(EUpdateWhat what)
        {
            SignalUpdate(what, null, true);
        }

        public void SignalUpdate(EUpdateWhat what, string[] parameters)
        {
            // Each parameter is saved without dispatching, then one dispatch pass handles them
            // all.
            foreach (string p in parameters) SignalUpdate(what, p, false);
            triggerMethodCalls();
        }

        public void SignalUpdate(EUpdateWhat what, string parameter, bool trigger = true)
        {
            //  check if this event is already present
            lock (this)
            {
                try
                {
                    // There is at most one row per kind and parameter pair: a repeated signal
                    // refreshes When, so several signals between checks dispatch only once.
                    CUpdate update = CContext.Database.Queryable<CUpdate>().Where(u => u.What == what.ToString() && u.Parameter == parameter).FirstOrDefault();
                    //  if update is null then this is a new one
                    if (update == null)
                    {
                        update = new CUpdate();

                        update.What = what.ToString();
                        update.When = DateTime.Now;
                        update.Parameter = parameter;

                        CContext.Database.Save(update);
                    }
                    //  it is a not a new update, it is found so update time for this event
                    else
                    {
                        update.When = DateTime.Now;

                        CContext.Database.Save(update);
                    }
                    //  send signal
                    if (trigger) triggerMethodCalls();
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// thread worker function that checks database for available updates
        /// </summary>
        private void UpdateCheckLoop()
        {
            try
            {
                // The delay is in milliseconds, defaulting to 30000 under the key as spelled here.
                int updateCheckDelay = CContext.Controllers.Parameters.GetValue<int>("UpdateCkeckDelay", 30000);

                while (_updateCheckThread.IsAlive)
                {
                    try
                    {
                        triggerMethodCalls();
                    }
                    catch (Exception ex)
                    {
                        // An abort ends the loop; other errors are logged and polling continues
                        // after the sleep.
                        if (ex is ThreadAbortException)
                        {
                            break;
                        }
                        CLogger.Error(ex);
                    }

                    Thread.Sleep(updateCheckDelay);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void triggerMethodCalls()
        {
            lock (_syncMethodCalls)
            {
                // Only rows newer than the last mark are read. For example, with the mark at
                // 10:00:00, a row stamped 10:00:05 is picked up at a 10:00:30 check, and the mark
                // moves to 10:00:30.
                CUpdate[] updates = CContext.Database.Queryable<CUpdate>().Where(u => u.When > _lastUpdateCheck).ToArray();

                // The mark advances before callbacks run, so a row refreshed during a callback is
                // stamped later and is seen on the next pass.
                _lastUpdateCheck = DateTime.Now;
                foreach (CUpdate u in updates)
                {
                    try
                    {
                        // Rows of kinds with no subscriber are skipped and not retried, since the
                        // mark has already moved past them.
                        if (_methods.ContainsKey(u.What) && _methods[u.What] != null)
                        {
                            _methods[u.What](u.Parameter);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Caught per row, so one failing callback does not stop the remaining
                        // rows.
                        CLogger.Error(ex);
                    }
                }
            }
        }
        #endregion
    }
}
