/*
 * Main-thread component that pairs a queue of actions drained in Update with an optional
 * CAsyncThread worker. The main thread is identified by the managed thread id recorded in Awake,
 * and the Invoke methods use it to run a call directly when already on the target side or hand it
 * over otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace SolvoTix
{
	public class CThreadController : MonoBehaviour
	{
		public ErrorEventHandler errorEvent = (sender, args) =>
		                                      {
			                                      var e = args.GetException();

			                                      CDebug.LogError(e.Message + "\n" + e.StackTrace);
		                                      };

		private int                      mainThreadId;
		private readonly Queue<Action> mainThreadQueue = new Queue<Action>();
		public int maxTasksPerUpdate = int.MaxValue;


		public CAsyncThread asyncThread { get; private set; }

		public bool inMainThread => Thread.CurrentThread.ManagedThreadId == this.mainThreadId;

		private void Awake()
		{
			// Awake runs on Unity's main thread, so this id is the one inMainThread compares
			// against.
			this.mainThreadId = Thread.CurrentThread.ManagedThreadId;
		}



		public void StartAsyncThread(int pPriorityCount = 1)
		{
			if (pPriorityCount < 1)
			{
				Debug.LogError("Invalid priority count: " + pPriorityCount);
				return;
			}

			if (this.asyncThread != null)
			{
				Debug.LogError("Async thread is already running. Call StopAsyncThread() to stop the thread first.");
				return;
			}
			this.asyncThread = new CAsyncThread(pPriorityCount);
			this.asyncThread.StartAsyncThread();
		}

		public void StopAsyncThread()
		{
			if (this.asyncThread != null)
			{
				this.asyncThread.StopAsyncThread();
				// Dropping the reference lets StartAsyncThread create a new worker; tasks still
				// queued on the old one are not run.
				this.asyncThread = null;
			}
		}

		private void Update()
		{
			int tasksThisUpdate = 0;
			while (true)
			{
				Action action;
				// Only the dequeue is locked; actions run outside the lock, so they may queue more
				// work without deadlocking.
				lock (mainThreadQueue)
				{
					if (mainThreadQueue.Count == 0)
						return;
					action = mainThreadQueue.Dequeue();
				}

				try
				{
					action();
				}
				catch (Exception e)
				{
					if (errorEvent != null)
					{
						errorEvent(this, new ErrorEventArgs((e)));
					}
				}

				// With maxTasksPerUpdate 3 and five queued actions, three run this frame and two
				// wait for the next.
				if (++tasksThisUpdate == maxTasksPerUpdate)
					break;
			}
		}

		public void InvokeMain(Action pAction)
		{
			if (inMainThread)
			{
				pAction();
			}
			else
			{
				AddToMainThread(pAction);
			}
		}


		public void InvokeAsync(Action pAction, int pPriority = 0)
		{
			if (inMainThread)
			{
				// From the main thread the worker must have been started, since asyncThread is
				// null until StartAsyncThread; from any other thread the action runs inline on
				// that caller.
				this.asyncThread.Enqueue(pAction, pPriority);
			}
			else
			{
				pAction();
			}
		}

		public void InvokeAsync(WaitCallback pTask, object pArgs = null, int pPriority = 0)
		{
			if (inMainThread)
			{
				this.asyncThread.Enqueue(pTask, pArgs, pPriority);
			}
			else
			{
				pTask(pArgs);
			}
		}

		public void AddToMainThread(Action pAction)
		{
			lock (mainThreadQueue)
			{
				mainThreadQueue.Enqueue(pAction);
			}
		}

		public void AddToAsyncThread(Action pAction, int pPriority = 0)
		{
			this.asyncThread.Enqueue(pAction, pPriority);
		}

		public void AddToAsyncThread(WaitCallback pTask, object pArgs = null, int pPriority = 0)
		{
			this.asyncThread.Enqueue(pTask, pArgs, pPriority);
		}
	}
}
