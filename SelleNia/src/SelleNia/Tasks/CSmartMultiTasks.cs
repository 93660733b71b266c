/*
 * Runs queued items on a bounded set of background tasks that all drain one shared queue, and in
 * auto mode grows or shrinks how many run. Enqueue adds an item and then calls AddExecution, which
 * restarts empty, finished or exiting slots in the WorkerSlot array and, in auto mode, adjusts the
 * worker count from queue backlog counters. Each worker loops in RealDoTask, pulling items through
 * TryDequeue until the queue is empty. The m_Exiting flags let a worker that is about to stop and
 * a producer agree on which side takes over the slot.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Concurrent;
using TWS_Logger;
using TaskModels;
using TaskSlots;

namespace SelleNia.Tasks
{
    /// <summary>
    /// Task smart multi thread...
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CSmartMultiTasks<T>
    {
        /// <summary>
        /// Shared work queue; any worker may take any item, whichever call enqueued it.
        /// </summary>
        private ConcurrentQueue<T> m_Queue;
        /// <summary>
        /// Created on the first AddExecution with m_nNBCoreBase entries and never resized, so that
        /// value caps the number of workers.
        /// </summary>
        private WorkerSlot[] m_Tasks = null;
        /// <summary>
        /// Per-slot flag: a worker sets 1 after its drain empties; whichever side swaps it from 1
        /// to 0 first claims the slot, the producer to restart it or the worker to keep draining.
        /// </summary>
        private Int32[] m_Exiting = null;
        /// <summary>
        /// Worker cap: processors times 4 on two or fewer cores, otherwise times 2, or the forced
        /// count.
        /// </summary>
        private Int32 m_nNBCoreBase = 2;
        private Int32 m_nMAXTaskAuthorized = 5;
        private Int32 m_nMinTaskDefault = 2;
        /// <summary>
        /// Used both as a queue-length limit and as the number of AddExecution calls counted before
        /// auto mode adds or removes a worker.
        /// </summary>
        private int m_nMinSwitchStateByConfig = 5;
        /// <summary>
        /// Negative means auto (dynamic), 0 means use m_nNBCoreBase, positive is a fixed count.
        /// </summary>
        private int m_nForceTaskCount = 0;
        /// <summary>
        /// Number of leading slots AddExecution checks; auto mode recounts it from available slots.
        /// </summary>
        private int m_nNewTasksCurrentCount = 2;
        /// <summary>
        /// Calls seen with a short queue since the last reset.
        /// </summary>
        private int m_nLv1StatCountMax = 0;
        /// <summary>
        /// Calls since the last reset, whatever the queue length.
        /// </summary>
        private int m_nLv2StatCountMax = 0;
        /// <summary>
        /// Running sum, not an average, of milliseconds from each dequeue attempt to the end of its
        /// action, over all items.
        /// </summary>
        public double moyTreatEvts = 0;
        /// <summary>
        /// Time a worker last left RealDoTask.
        /// </summary>
        public DateTime endStats;
        private static Object m_SyncRoot;

        /// <summary>
        /// Initialize...
        /// </summary>
        public CSmartMultiTasks()
        {
            this.m_Queue = new ConcurrentQueue<T>();
            // process in threads...
            // available processor?
            String strKeyForceTasks =
                SelleNia.CContext.Controllers.Parameters.GetValue(
                CExecutionLabels.THREAD_POOL_LABEL,
                CExecutionLabels.THREAD_NUMBER_LABEL);
            this.m_nMinSwitchStateByConfig =
                SelleNia.CContext.Controllers.Parameters.GetValue<Int32>(
                CExecutionLabels.THREAD_POOL_LABEL,
                this.m_nMinSwitchStateByConfig);
            if (strKeyForceTasks == CExecutionLabels.AUTO_MODE)
            {
                // Auto becomes -2 so the parsed value is negative and selects the dynamic branch
                // in AddExecution.
                strKeyForceTasks = "-2";
            }
            else if (strKeyForceTasks == CExecutionLabels.MAX_MODE)
            {
                strKeyForceTasks = "0"; //index 0 yes...
            }
            if (!Int32.TryParse(strKeyForceTasks, out this.m_nForceTaskCount))
            {
                // A value that does not parse behaves like max mode.
                this.m_nForceTaskCount = 0; // auto...
            }
            Int32 nProcessor = System.Environment.ProcessorCount;
            // Example: 2 processors give 8, 8 processors give 16.
            if (nProcessor > 0)
            {
                //processors
                if (nProcessor <= 2)
                {
                    this.m_nNBCoreBase = nProcessor * 4;
                }
                else
                {
                    this.m_nNBCoreBase = nProcessor * 2;
                }
            }
            this.m_nMAXTaskAuthorized = this.m_nMinSwitchStateByConfig;
            // test if user select one value.
            if (this.m_nForceTaskCount < 0)
            {
                // Auto mode starts with two workers and grows from the backlog counters.
                this.m_nNewTasksCurrentCount = this.m_nMinTaskDefault;
            }
            else if (this.m_nForceTaskCount > 0)
            {
                // A forced count also replaces the cap, so the slot array gets exactly that many
                // entries.
                this.m_nNewTasksCurrentCount = this.m_nNBCoreBase = this.m_nForceTaskCount;
            }
            else
            {
                this.m_nNewTasksCurrentCount = this.m_nNBCoreBase;
            }
            // Lock guarding the auto-mode counters in AddExecution.
            CSmartMultiTasks<T>.m_SyncRoot = new Object();
        }
        /// <summary>
        /// Test if have object contains.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Boolean Contains(T obj)
        {
            Boolean bRes = false;
            if (this.m_Queue != null)
            {
                // Enumerates a snapshot of the queue with default equality, so cost grows with
                // queue length.
                bRes = this.m_Queue.Contains<T>(obj);
            }
            return bRes;
        }
        /// <summary>
        /// Add new attribute...
        /// </summary>
        public void Enqueue(T obj, Action<T> actionDo)
        {
            if (this.m_Queue != null)
            {
                this.m_Queue.Enqueue(obj);
                // The item is already queued, so a running worker may take it before any slot is
                // restarted.
                this.AddExecution(actionDo);
            }
        }
        /// <summary>
        /// Add execution.
        /// </summary>
        private void AddExecution(Action<T> pActionDo)
        {
            if (this.m_Tasks == null)
            {
                this.m_Tasks =
                    new WorkerSlot[this.m_nNBCoreBase];
                this.m_Exiting = new Int32[this.m_nNBCoreBase];
            }
            for (
                Int32 nCompteur = 0;
                (nCompteur < this.m_nNewTasksCurrentCount) &&
                (nCompteur < this.m_Tasks.Length); nCompteur++)
            {
                // A slot is restarted when it was never used, its task was cleared, its task
                // finished while still available, or its worker flagged 1 (about to exit) and this
                // swap won the flag back to 0, which makes the worker's own swap fail so it stops.
                if (
                    (this.m_Tasks[nCompteur] == null) ||
                    (
                    (this.m_Tasks[nCompteur].task == null) ||
                    (
                    (this.m_Tasks[nCompteur].task.IsCompleted) &&
                        (this.m_Tasks[nCompteur].isAvailable)
                    ) ||
                    (
                    (this.m_Tasks[nCompteur].isAvailable) &&
                        (Interlocked.CompareExchange(ref this.m_Exiting[nCompteur], 0, 1) == 1)
                    )
                    )
                    )
                {
                    Interlocked.Exchange(ref this.m_Exiting[nCompteur], 0);
                    this.m_Tasks[nCompteur] = new WorkerSlot();
                    // The action is bound when the worker starts, so a running worker applies its
                    // own action to every item it dequeues, including items queued by later calls
                    // with another action.
                    this.m_Tasks[nCompteur].task = Task.Factory.StartNew(
                        new Action<Object>(this.RealDoTask),
                        new WorkItem<T> { action = pActionDo, workerIndex = nCompteur },
                        CancellationToken.None, TaskCreationOptions.PreferFairness,
                        TaskScheduler.Default);
                }
            }
            // if the future state...
            if (this.m_nForceTaskCount < 0)
            {
                Boolean bAdd = false;
                Boolean bRemove = false;
                DateTime dtStart = DateTime.Now;
                lock (CSmartMultiTasks<T>.m_SyncRoot)
                {
                    this.m_nLv2StatCountMax++;
                    Int32 nLv2StatCountMax = this.m_nLv2StatCountMax;
                    Int32 nQueueCount = this.m_Queue.Count;
                    // now have the max task count...
                    this.m_nNewTasksCurrentCount =
                        this.m_Tasks.Where(
                        (t) =>
                        {
                            return (t != null) && (t.task != null) && (t.isAvailable);
                        }).Count();
                    CLogger.Info("This count is : {0} and queue count: {1} with lv2 stat {2}; lv1stat: {3}",
                        this.m_nNewTasksCurrentCount, nQueueCount, nLv2StatCountMax, this.m_nLv1StatCountMax);
                    // Example with threshold 5: after five calls with more than five items queued,
                    // counters reset and one worker is added if below the cap.
                    if (
                        (nQueueCount > this.m_nMinSwitchStateByConfig) &&
                        (nLv2StatCountMax >= this.m_nMinSwitchStateByConfig))
                    {
                        this.m_nLv1StatCountMax = this.m_nLv2StatCountMax = 0;
                        this.m_nNewTasksCurrentCount =
                            this.m_Tasks.Where(
                            (t) =>
                            {
                                return (t != null) && (t.task != null) && (t.isAvailable);
                            }).Count();
                        if (this.m_nNewTasksCurrentCount < this.m_nNBCoreBase)
                        {
                            bAdd = true;
                        }
                    } // if more than...
                    else if (nQueueCount <= this.m_nMinSwitchStateByConfig)
                    {
                        this.m_nLv1StatCountMax++;
                        // Five consecutive short-queue checks at threshold 5 reset the counters
                        // and allow dropping one worker while more than two are available.
                        if (this.m_nLv1StatCountMax == this.m_nMinSwitchStateByConfig)
                        {
                            this.m_nLv1StatCountMax = this.m_nLv2StatCountMax = 0;
                            if (
                                (this.m_nNewTasksCurrentCount > this.m_nMinTaskDefault) &&
                                    (this.m_nNewTasksCurrentCount <= this.m_nNBCoreBase)
                                )
                            {
                                bRemove = true;
                            }
                        } // if lv1 stat...
                    } // if lesser to state...
                }
                // start new task... ?
                if (bAdd)
                {
                    // The new worker takes the index equal to the available count, which relies on
                    // available slots filling the front of the array; bAdd is only set while that
                    // count is below the cap, so the index stays in range.
                    this.m_Tasks[this.m_nNewTasksCurrentCount] = new WorkerSlot();
                    this.m_Tasks[this.m_nNewTasksCurrentCount].task = Task.Factory.StartNew(
                        new Action<Object>(this.DOTaskNonBlocking),
                        new WorkItem<T> { action = pActionDo, workerIndex = this.m_nNewTasksCurrentCount },
                        CancellationToken.None, TaskCreationOptions.PreferFairness,
                        TaskScheduler.Default);
                    this.m_nNewTasksCurrentCount =
                        this.m_Tasks.Where(
                        (t) =>
                        {
                            return (t != null) && (t.task != null) && (t.isAvailable);
                        }).Count();
                } // if need add...
                if (bRemove)
                {   // we can suppress one...
                    // Removal targets the last counted slot.
                    if (
                        (this.m_Tasks[this.m_nNewTasksCurrentCount - 1] != null) &&
                        (this.m_Tasks[this.m_nNewTasksCurrentCount - 1].task.IsCompleted))
                    {
                        // A cleared task drops the slot from the available count.
                        this.m_Tasks[this.m_nNewTasksCurrentCount - 1].task = null;
                    }
                    else
                    {
                        if (this.m_Tasks[this.m_nNewTasksCurrentCount - 1] != null)
                        {
                            // The running task keeps draining; marked unavailable, it leaves the
                            // counts and the restart tests that require isAvailable.
                            this.m_Tasks[this.m_nNewTasksCurrentCount - 1].isAvailable = false;
                        }
                    }
                } // if need suppress?
            } // if dynamic...
        }
        /// <summary>
        /// Do some sub task..
        /// </summary>
        /// <param name="pParamTask"></param>
        private void RealDoTask(WorkItem<T> pParamTask)
        {
            T objToProcess;
            DateTime dtNow;
            while (true)
            {
            while (this.TryDequeue(out objToProcess, out dtNow))
            {
                if (pParamTask != null)
                {
                    // do action...
                    pParamTask.action(objToProcess);
                }
                // Time of elapse to add...
                this.moyTreatEvts += (DateTime.Now - dtNow).TotalMilliseconds;
            }
                // A missing work item gives one drain pass in which items are dequeued but no
                // action runs.
                if (pParamTask == null) break;
                Interlocked.Exchange(ref this.m_Exiting[pParamTask.workerIndex], 1);
                // Exits when the queue is empty or the producer already claimed the flag; if the
                // worker's own swap succeeds with items left, it drains again.
                if (this.m_Queue.IsEmpty ||
                    Interlocked.CompareExchange(ref this.m_Exiting[pParamTask.workerIndex], 0, 1) != 1)
                {
                    break;
                }
            }
            this.endStats = DateTime.Now;
        }
        /// <summary>
        /// Try Dque element asynchronously by object.
        /// </summary>
        /// <param name="item">Information</param>
        /// <param name="pdtStart">Start time.</param>
        /// <returns>True if ok.</returns>
        private Boolean TryDequeue(
            out T item, out DateTime pdtStart)
        {
            Boolean bRes = false;
            item = default(T);
            // Stamped before the dequeue so the measured time covers dequeue and action.
            pdtStart = DateTime.Now;
            // request to get events...
            if (this.m_Queue.Count > 0)
            {
                lock (this.m_Queue)
                {
                    bRes = this.m_Queue.TryDequeue(out item);
                }
            }
            return bRes;
        }
        /// <summary>
        /// Real doer...
        /// </summary>
        /// <param name="workItem"></param>
        private void RealDoTask(Object workItem)
        {
            // StartNew takes an Action<Object>; a work item of another type arrives here as null.
            this.RealDoTask(workItem as WorkItem<T>);
        }
        /// <summary>
        /// Do Task...
        /// </summary>
        /// <param name="workItem"></param>
        private void DOTaskNonBlocking(Object workItem)
        {
            // Started for workers added by auto growth; behaves the same as the restart path.
            this.RealDoTask(workItem as WorkItem<T>);
        }
    } // CSmartMultiTasks
} // namespace...
