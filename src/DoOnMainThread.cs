/*
 * Lets other threads hand actions to Unity's main thread. QueueOnMainThread adds an action to a
 * static queue shared by every instance, under a lock. Each Update drains that queue. Instance is
 * assigned only in Start, so it is null before then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DoOnMainThread : MonoBehaviour {

    public static DoOnMainThread Instance;
    private static readonly Queue<Action> tasks = new Queue<Action>();

    // Use this for initialization
    void Start () {
        Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
        HandleTasks();
    }

    private void HandleTasks()
    {
        while (tasks.Count > 0)
        {
           Action task = null;

            lock (tasks)
            {
                if (tasks.Count > 0)
                {
                    task = tasks.Dequeue();
                }
            }

            // The action runs outside the lock, so other threads can keep queueing while it runs.
            // Actions queued during the drain run in the same Update.
            task();
        }
    }

    public void QueueOnMainThread(Action task)
    {
        lock (tasks)
        {
            tasks.Enqueue(task);
        }
    }
}
