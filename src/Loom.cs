using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自己实现的多线程解决方案
/// </summary>
public class Loom : MonoBehaviour
{
    //Actions queued from the main thread and awaiting execution
    private readonly List<Action> _actions = new List<Action>();
    //Delayed queue
    private readonly List<DelayedQueueItem> _delayed = new List<DelayedQueueItem>();
    //Actions in queue can be temporarily stored here and then executed
    private readonly List<DelayedQueueItem> _currentDelayed = new List<DelayedQueueItem>();
    //List of actions to execute temporarily stored here
    private readonly List<Action> _currentActions = new List<Action>();
        
    //Number of threads this Loom should have
    public static int MaxThreads = 8;
    /// <summary>
    /// The count of running background jobs is shared across all callers.
    /// </summary>
    private static int _numOfThreads = 0;
    //Instance of Loom
    private static Loom _current;
    private static bool isInitialized;
    private int _count;
    // Time.time as of the main thread's last Awake or Update, since other threads cannot read the engine time.
    private float _time;

    //Return a reference to Loom
    public static Loom Instance
    {
        get
        {
            Initialize();
            return _current;
        }
    }

    public static Loom GetInstance()
    {
        return Instance;
    }

    private static void Initialize()
    {
        //If Loom has already been initialized, stop
        if (isInitialized == true)
            return;

        //Stop initialization if the application is not playing
        if (!Application.isPlaying)
            return;

        // The flag is set before AddComponent, because Awake also sets it.
        isInitialized = true;
        var g = new GameObject("Loom");
        _current = g.AddComponent<Loom>();
    }

    /// <summary>
    /// Execute action in the main thread
    /// </summary>
    /// <param name="action">Action to be executed</param>
    /// <param name="delay">Delay time 延时</param>
    public static void RunOnMainThread(Action action, float delay = 0f)
    {
        // The delay counts in scaled Time.time, so pausing with timeScale 0 holds delayed actions.
        // It is added to the main thread's last reading of it, so any thread may queue one.
        if (delay > 0)
        {
            //Lock delayed queue and add a delayed queue item in the delayed queue
            lock (Instance._delayed)
            {
                // Instance must be called from the main thread the first time, since it creates a
                // GameObject.
                Instance._delayed.Add(new DelayedQueueItem { time = Instance._time + delay, action = action });
            }
        }
        else
        {
            //Lock the actions queue and add action to queue
            lock (Instance._actions)
            {
                Instance._actions.Add(action);
            }
        }
    }

    /// <summary>
    /// Execute code asynchronously in a different thread from the thread pool
    /// </summary>
    /// <param name="action">Action needed to be executed</param>
    public static Thread RunAsync(Action action)
    {
        Initialize();
        // The caller blocks, polling every millisecond, until fewer than MaxThreads jobs are
        // running. The increment is the check, so callers at once cannot pass the limit together.
        while (Interlocked.Increment(ref _numOfThreads) > MaxThreads) //Track numbers of threads currently active
        {
            Interlocked.Decrement(ref _numOfThreads);
            Thread.Sleep(1); //Wait until one of the threads have finished executing
        }
        //Queue the action on the thread pool
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                //Decrease the number of Threads active
                Interlocked.Decrement(ref _numOfThreads);
            }
        });

        // Work runs on the thread pool, so no Thread object is returned.
        return null;
    }

    private void Awake()
    {
        _current = this;
        isInitialized = true;
        _time = Time.time;
    }

    void Start()
    {
        //Do Nothing
    }

    void OnDisable()
    {
        // Only when this one was the current one: the next Instance call then creates a new one.
        if (_current == this)
        {
            _current = null;
            isInitialized = false;
        }
    }
        

    // Update is called once per frame
    void Update()
    {
        _time = Time.time;
        //Move all items in _actions queue to _currentActions list
        //This is quick so that we are not locking the _actions queue too long
        lock (_actions)
        {
            // The queue is swapped under the lock, so actions queued while running wait for the
            // next frame.
            _currentActions.Clear();
            _currentActions.AddRange(_actions);
            _actions.Clear();
        }

        //Run all current actions in the queue
        foreach (var a in _currentActions)
        {
            a();
        }

        //In this part, take out all delayed items that needs to be executed and execute them
        lock (_delayed)
        {
            _currentDelayed.Clear();
            // Due items are removed inside the lock and run after it, so an action can queue more
            // work without deadlocking.
            _currentDelayed.AddRange(_delayed.Where(d => d.time <= Time.time));
            foreach (var item in _currentDelayed)
                _delayed.Remove(item);
        }

        foreach (var delayed in _currentDelayed)
        {
            delayed.action();
        }
    }

    /// <summary>
    /// Define a queue item for delay exectution
    /// </summary>
    public struct DelayedQueueItem
    {
        public float time;
        public Action action;
    }
}
