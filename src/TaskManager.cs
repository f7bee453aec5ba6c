/*
 * Runs the game's coroutines on one MonoBehaviour host that survives scene loads. CreateTask sets
 * up a CoroutineTask, and StartTask lists it and calls Begin, which starts the task's Run wrapper.
 * Run steps the wrapped enumerator; when it ends normally, Run unlists the task through Finished
 * and then calls its callback. StopTask calls End, which marks the task stopped and halts its
 * coroutine, so the callback is skipped. EndAllTask stops only the tasks whose canStop flag is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Coroutine host of the game. Created on first use on its own object, kept across scenes.
    /// Tasks (CoroutineTask) can be stopped one by one or all at once by EndAllTask, except the
    /// ones created unstoppable; plain coroutines (StartNormalCoroutine) are left to their owner.
    /// </summary>
    public class TaskManager : MonoBehaviour
    {
        public static readonly WaitForSeconds PointFiveSeconds = new WaitForSeconds(0.5f);
        public static readonly WaitForSeconds PointTwoSecond = new WaitForSeconds(0.2f);
        public static readonly WaitForSeconds WaitFOrZero = new WaitForSeconds(0f);

        private static TaskManager instance;
        private readonly List<CoroutineTask> tasks = new List<CoroutineTask>();
        /// <summary>
        /// Cache keyed by the exact float, so 0.5f and 0.50001f get separate entries.
        /// </summary>
        private readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

        public static TaskManager Instance
        {
            get
            {
                // Unity's == also counts a destroyed host as null, so a destroyed host is replaced
                // by a new one.
                if (instance == null)
                {
                    GameObject host = new GameObject("TaskManager");
                    DontDestroyOnLoad(host);
                    instance = host.AddComponent<TaskManager>();
                }
                return instance;
            }
        }

        /// <summary>Makes sure the host exists (called once a level has finished loading).</summary>
        public void SetUp()
        {
            // An existing instance is kept; this component takes over only when there is none.
            if (instance == null) instance = this;
        }

        public CoroutineTask CreateTask(IEnumerator routine, Action callback = null, bool canStop = true, bool autoStart = true)
        {
            CoroutineTask task = new CoroutineTask();
            task.Init(routine, callback, canStop);
            // With autoStart false the task stays out of the list until StartTask is called.
            if (autoStart) StartTask(task);
            return task;
        }

        /// <summary>A task that EndAllTask leaves running; only StopTask ends it.</summary>
        public CoroutineTask CreateUnStopTask(IEnumerator routine)
        {
            return CreateTask(routine, null, false, true);
        }

        /// <summary>Calls callback(true) after the given seconds, unless the task is stopped first.</summary>
        public CoroutineTask CreateTimeTask(float seconds, Action<bool> callback)
        {
            return CreateTask(WaitAndCall(seconds, callback));
        }

        private IEnumerator WaitAndCall(float seconds, Action<bool> callback)
        {
            yield return GetWaitForSecond(seconds);
            if (callback != null) callback(true);
        }

        public void StartTask(CoroutineTask task)
        {
            // A running task is not started twice. A finished or stopped task can be started
            // again, and it goes on with the same enumerator rather than restarting it.
            if (task == null || task.isRun()) return;
            // Listed before Begin because Run runs synchronously up to its first yield. A routine
            // that ends at once calls Finished inside Begin, and adding it afterwards would leave
            // a finished task in the list.
            tasks.Add(task);
            task.Begin(this);
        }

        /// <summary>Stops the task at once; its completion callback is not called.</summary>
        public void StopTask(CoroutineTask task, bool immediately = true)
        {
            if (task == null) return;
            task.End(this);
            tasks.Remove(task);
        }

        internal void Finished(CoroutineTask task)
        {
            tasks.Remove(task);
        }

        public void EndAllTask()
        {
            // Copied first because StopTask removes entries while the loop runs.
            foreach (CoroutineTask task in tasks.ToArray())
            {
                if (task.CanStop) StopTask(task);
            }
        }

        public Coroutine StartNormalCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public new void StopCoroutine(Coroutine routine)
        {
            if (routine != null) base.StopCoroutine(routine);
        }

        public WaitForSeconds GetWaitForSecond(float seconds)
        {
            WaitForSeconds wait;
            if (!waits.TryGetValue(seconds, out wait))
            {
                wait = new WaitForSeconds(seconds);
                waits.Add(seconds, wait);
            }
            return wait;
        }
    }

    /// <summary>
    /// One coroutine run by TaskManager. Yielding a task waits until it has finished or stopped.
    /// </summary>
    public class CoroutineTask : CustomYieldInstruction
    {
        private IEnumerator routine;
        private Action callback;
        private bool canStop = true;
        private bool running;
        private bool stopped;
        private Coroutine handle;

        public bool CanStop { get { return canStop; } }

        /// <summary>
        /// A task that was never started does not make a yielding caller wait.
        /// </summary>
        public override bool keepWaiting { get { return running; } }

        public void Init(IEnumerator routine, Action callback, bool canStop)
        {
            this.routine = routine;
            this.callback = callback;
            this.canStop = canStop;
        }

        public bool isRun()
        {
            return running;
        }

        public void SetStop(bool stop)
        {
            // SetStop(false) does nothing.
            if (stop && running) TaskManager.Instance.StopTask(this);
        }

        internal void Begin(TaskManager manager)
        {
            running = true;
            stopped = false;
            handle = manager.StartCoroutine(Run(manager));
            // Without a handle the task counts as not running, so StartTask can try it again.
            if (handle == null) running = false;
        }

        internal void End(TaskManager manager)
        {
            stopped = true;
            running = false;
            if (handle != null) manager.StopCoroutine(handle);
            handle = null;
        }

        private IEnumerator Run(TaskManager manager)
        {
            // Steps the enumerator by hand so an exception in it can be caught.
            while (!stopped && routine != null)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    // An exception counts as a normal end: the task is still unlisted and its
                    // callback still runs.
                    more = false;
                }
                // The routine may stop its own task during MoveNext; checking stopped here keeps
                // it from yielding again.
                if (!more || stopped) break;
                // Yields the inner Current, so WaitForSeconds, nested routines and other
                // CoroutineTasks behave as the routine intends.
                yield return routine.Current;
            }
            // StopTask has already unlisted the task, and a stopped task must not call its
            // callback.
            if (stopped) yield break;
            // Cleared before the callback, so waiters are released and the callback can start the
            // task again.
            running = false;
            handle = null;
            manager.Finished(this);
            if (callback != null) callback();
        }
    }
}
